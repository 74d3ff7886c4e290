using UnityEngine;

public class DebugCheatUi : MonoBehaviour
{
	private static DebugCheatUi instance;

	private bool _enable;

	private bool inited;

	private void Start()
	{
		instance = this;
	}

	private void OnGUI()
	{
	}

	/// <summary>
	/// A press in the top-left corner, left 10% of width and top 10% of height, toggles the debug
	/// console; pos.y is measured from the bottom.
	/// </summary>
	public static void OnPress(Vector3 pos)
	{
		if (!(instance == null))
		{
			if (pos.x < UICamera.currentCamera.pixelWidth * 0.1f && pos.y > UICamera.currentCamera.pixelHeight * 0.9f)
			{
				DebugConsole.IsOpen = !DebugConsole.IsOpen;
			}
		}
	}

	public static void init()
	{
	}
}
