// Stand-in for the Sina Weibo share plug-in: a script on an object named "SinaWeibo", made on first
// use of SinaWeibo.instance. Nothing is posted: Share/ShareWithImage keep what was shared in public
// lists and answer OnCallBack on the next frame with SinaWeibo.NextResults (queued by a test) or else
// SinaWeibo.DefaultResult (FAILTURE: the service cannot be reached). Authorize() counts the request,
// marks the app authorised and answers OnOauthCallBack.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SinaWeibo : MonoBehaviour
{
	private static SinaWeibo _instance;

	/// <summary>Texts shared with Share.</summary>
	public static readonly List<string> SharedTexts = new List<string>();
	/// <summary>Text and image path of each ShareWithImage.</summary>
	public static readonly List<KeyValuePair<string, string>> SharedImages = new List<KeyValuePair<string, string>>();
	/// <summary>Answers for the coming shares, in order; when empty, DefaultResult answers.</summary>
	public static readonly Queue<UniShare.ReturnType> NextResults = new Queue<UniShare.ReturnType>();
	public static UniShare.ReturnType DefaultResult = UniShare.ReturnType.FAILTURE;
	public static int AuthorizeCount;
	public static bool Authorized;

	public string appKey;
	public string appSecret;
	public string callbackUrl;

	public event Action<UniShare.ResponseResult> OnCallBack;
	public event Action OnOauthCallBack;

	public static SinaWeibo instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("SinaWeibo");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_instance = go.AddComponent(typeof(SinaWeibo)) as SinaWeibo;
			}
			return _instance;
		}
	}

	/// <summary>Test hook: forgets what was shared and the queued answers.</summary>
	public static void TestReset()
	{
		SharedTexts.Clear();
		SharedImages.Clear();
		NextResults.Clear();
		DefaultResult = UniShare.ReturnType.FAILTURE;
		AuthorizeCount = 0;
		Authorized = false;
	}

	public void SetApp(string appKey, string appSecret, string callbackUrl)
	{
		this.appKey = appKey;
		this.appSecret = appSecret;
		this.callbackUrl = callbackUrl;
	}

	public void Authorize()
	{
		AuthorizeCount++;
		Authorized = true;
		NativeCallbacks.Enqueue(delegate
		{
			Action h = OnOauthCallBack;
			if (h != null) h();
		});
	}

	public void Share(string text)
	{
		SharedTexts.Add(text);
		Answer();
	}

	public void ShareWithImage(string text, string imagePath)
	{
		SharedImages.Add(new KeyValuePair<string, string>(text, imagePath));
		Answer();
	}

	private void Answer()
	{
		UniShare.ReturnType result = NextResults.Count > 0 ? NextResults.Dequeue() : DefaultResult;
		NativeCallbacks.Enqueue(delegate
		{
			Action<UniShare.ResponseResult> h = OnCallBack;
			if (h != null) h(new UniShare.ResponseResult(result, result.ToString()));
		});
	}
}
