/*
 * On start, downloads a JSON list of per-platform URLs, picks the entry for the LaohuIOS key and
 * logs it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Linq;
using System.Security.Cryptography;

public class testUpdate : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		StartCoroutine(GetUrl());
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	IEnumerator GetUrl()
	{
        string urlRes = "http://203.0.113.10:80/res/downloadurl.txt";
		Debug.Log("GetUrl from:" + urlRes);
		WWW www = new WWW( urlRes );
		yield return www;
		
		string url = null;
		PlatformManager.PlatformTypeDefine _platformType = PlatformManager.PlatformTypeDefine.LaohuIOS;
		// When the request fails, nothing is parsed or logged.
		if (string.IsNullOrEmpty(www.error))
		{
			// Any parse error, or JSON of an unexpected shape, is swallowed by the empty catch,
			// which leaves url null and logs nothing.
			try
			{
				string adStr = System.Text.UTF8Encoding.UTF8.GetString(www.bytes);
				Dictionary<string, object> adJson = Json.Deserialize(adStr) as Dictionary<string, object>;
		        // Expects an object whose "urls" array holds objects keyed by platform name. Every
		        // matching entry overwrites url, so the last match wins.
		        List<object> ad = adJson["urls"] as List<object>;
		        foreach (Dictionary<string, object> noticeA in ad)
		        {
		            if (noticeA.ContainsKey(_platformType.ToString()) && noticeA[_platformType.ToString()] != null)
		            {
		                url = noticeA[_platformType.ToString()] as string;
		            }
		        }
				Debug.Log("GetUrl:" + url);
			}
			catch (Exception)
			{
			}
		}
	}
}
