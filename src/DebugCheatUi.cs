using UnityEngine;

public class DebugCheatUi : MonoBehaviour
{
	private static DebugCheatUi instance;

	private bool _enable;

	private bool inited;

	private UIInput _input;

	private void Start()
	{
		instance = this;
	}

	private void Update()
	{
		_input.gameObject.SetActive(DebugConsole.IsOpen);
	}

	/// <summary>
	/// A line typed on the console runs, and the field is emptied for the next one.
	/// </summary>
	private void OnSubmit(string line)
	{
		DebugConsole.Execute(line);
		_input.text = string.Empty;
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

	/// <summary>
	/// Puts the console under the UI root: a text field, shown while the console is open, whose
	/// submitted line goes to DebugConsole.Execute.
	/// </summary>
	public static void init()
	{
		if (instance != null)
		{
			return;
		}
		GameObject go = new GameObject("DebugCheatUi");
		go.transform.parent = UIManager.Instance.uiCamera.transform;
		instance = go.AddComponent<DebugCheatUi>();
		GameObject input = new GameObject("input");
		input.transform.parent = go.transform;
		input.AddComponent<UILabel>();
		instance._input = input.AddComponent<UIInput>();
		instance._input.eventReceiver = go;
		input.SetActive(DebugConsole.IsOpen);
	}
}
