/*
 * Loading-scene behaviour. Awake caps the frame rate at 30 and inits notifications. Start then
 * unloads unused assets, forces a garbage collection and loads nextLevel asynchronously.
 */
using UnityEngine;

public class LevelLoading : MonoBehaviour
{
	private static string _levelNextString = "ui_001";

	public static string nextLevel{get{return _levelNextString;} set{
		Debug.Log("set next level to:" + value);
		_levelNextString = value;}}


		
	void Awake()
	{
		Application.targetFrameRate = 30;
		NotificationManager.Instance.Init();
	}
	
	void Start()
	{
		LoadLevel();
	}

	void LoadLevel()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Debug.Log("load level:" + nextLevel);
		Application.LoadLevelAsync(nextLevel);
	}	
}
