/*
 * Runs the intro screen between the logo and the next scene. Awake sets up logo and background
 * fades for the screen mode. The Start coroutine plays intro audio and runs network steps in
 * order: register, content sessions, data sync and event upload, each behind a bounded wait for
 * the network manager. Update advances a shared timer (_enterTime) that drives both fades. Start
 * reads the same timer and loads the next scene at INDEX_OUT_TIME, which sets _startLoad and
 * freezes Update.
 */
using System;
using System.Collections;

using UnityEngine;

using Boo.Lang.Runtime;

using Object = UnityEngine.Object;

[System.Serializable()]
public class MonoTheIndex : MonoBehaviour {
	static private float LOGO_FLASH_DOWN_TIME;
	static private UnityEngine.Color LOGO_FLASH_COLOR = new UnityEngine.Color(1f, 1f, 1f, 0f);
	static private float LOGO_FLASH_UP_TIME = 0.5F;
	static private float LOGO_FLASH_HOLD_TIME = 100F;
	static private int LOGO_FLASH_TIMES = 1;
	static private UnityEngine.Color INDEX_FLASH_COLOR = new UnityEngine.Color(1f, 1f, 1f, 1f);
	static private float INDEX_FLASH_UP_TIME = 0.5F;
	static private float INDEX_FLASH_HOLD_TIME = 100F;
	static private float INDEX_FLASH_DOWN_TIME = 0.5F;
	static private int INDEX_FLASH_TIMES = 1;
	static private float LOGO_OUT_TIME = 1;
	static private float INDEX_IN_TIME = 1.5F;
	static private float INDEX_OUT_TIME = 6;

	/// <summary>
	/// Read once in Awake; Start and LoadLevelWithProgress both load this scene.
	/// </summary>
	private string _nextScene;
	protected Flasher _logoFadeFlasher;
	protected Flasher _indexFadeFlasher;
	/// <summary>
	/// Seconds since the screen appeared, summed in Update. Start polls it, so it also gates the
	/// scene change.
	/// </summary>
	protected float _enterTime;
	bool _startLoad;
	public virtual void Awake ()
	{
		this._nextScene = SceneGeneralLogic.GetNextScene();

		// Logo by screen mode
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) {
			// Object.Destroy runs only at the end of the frame, so scaling to zero hides the
			// unused logo right away.
			GameObject.Find("IndexLogoIPhone").transform.localScale = Vector3.zero;
			Object.Destroy((Object) GameObject.Find("IndexLogoIPhone"));
			this._logoFadeFlasher = new Flasher(((Renderer) ((Renderer) GameObject.Find("IndexLogoIPad").GetComponentInChildren(typeof(Renderer)))), LOGO_FLASH_COLOR, LOGO_FLASH_UP_TIME, LOGO_FLASH_HOLD_TIME, LOGO_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
			GameObject.Find("IndexCG").transform.localScale = Vector3.one;
		}
		else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE) {
			GameObject.Find("IndexLogoIPad").transform.localScale = Vector3.zero;
			Object.Destroy((Object) GameObject.Find("IndexLogoIPad"));
			this._logoFadeFlasher = new Flasher(((Renderer) ((Renderer) GameObject.Find("IndexLogoIPhone").GetComponentInChildren(typeof(Renderer)))), LOGO_FLASH_COLOR, LOGO_FLASH_UP_TIME, LOGO_FLASH_HOLD_TIME, LOGO_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
			// Background scale depends on screen mode: 1 for iPad, 1.11 for iPhone 5 mode, and
			// 0.9375 for every other mode.
			GameObject.Find("IndexCG").transform.localScale = Vector3.one * 1.11F;
		}
		else
		{
			GameObject.Find("IndexLogoIPad").transform.localScale = Vector3.zero;
			Object.Destroy((Object) GameObject.Find("IndexLogoIPad"));
			this._logoFadeFlasher = new Flasher(((Renderer) ((Renderer) GameObject.Find("IndexLogoIPhone").GetComponentInChildren(typeof(Renderer)))), LOGO_FLASH_COLOR, LOGO_FLASH_UP_TIME, LOGO_FLASH_HOLD_TIME, LOGO_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
			GameObject.Find("IndexCG").transform.localScale = Vector3.one * 0.9375F;
		}

		// The background flasher also gets the material's current "_Color" as an extra argument.
		this._indexFadeFlasher = new Flasher(((Renderer) ((Renderer) GameObject.Find("IndexCG").GetComponentInChildren(typeof(Renderer)))), INDEX_FLASH_COLOR, INDEX_FLASH_UP_TIME, INDEX_FLASH_HOLD_TIME, INDEX_FLASH_DOWN_TIME, Flasher.MAINCOLOR, ((Renderer) ((Renderer) GameObject.Find("IndexCG").GetComponentInChildren(typeof(Renderer)))).material.GetColor("_Color"));
		this._enterTime = 0;
		this._startLoad = false;

		// Version
		((UnityEngine.GameObject) Instantiate(Resources.Load("Menus/Loading/VersionText")) as UnityEngine.GameObject).guiText.text = GlobalVars.GetGameVersionString();
	}

	public virtual IEnumerator Start ()
	{
		// Intro audio plays if either sound or music is unmuted.
		if (!AudioGeneralLogic.IsSoundMute() || !AudioGeneralLogic.IsMusicMute()) {
			((AudioSource) ((AudioSource) GameObject.Find("LOGO_INTRO").GetComponent(typeof(AudioSource)))).Play();
			string cvPrefix = null;
			if (AudioGeneralLogic.GetCVState() == AudioGeneralLogic.CV_JAPANESE) {
				cvPrefix = "JP";
			}
			else if (AudioGeneralLogic.GetCVState() == AudioGeneralLogic.CV_CHINESE) {
				cvPrefix = "CN";
			}
			else
			{
				cvPrefix = "ORGJP";
			}
			// Random.value can be exactly 1, which gives 3. Values 2 and 3 both fall to the last
			// branch and play "001", so that clip is slightly more likely.
			int randCV = (int) (UnityEngine.Random.value * 3);
			if (randCV == 0) {
				((AudioSource) ((AudioSource) GameObject.Find(RuntimeServices.op_Addition(cvPrefix, "003")).GetComponent(typeof(AudioSource)))).Play();
			}
			else if (randCV == 1) {
				((AudioSource) ((AudioSource) GameObject.Find(RuntimeServices.op_Addition(cvPrefix, "002")).GetComponent(typeof(AudioSource)))).Play();
			}
			else
			{
				((AudioSource) ((AudioSource) GameObject.Find(RuntimeServices.op_Addition(cvPrefix, "001")).GetComponent(typeof(AudioSource)))).Play();
			}
		}
		// Waits for asset unloading to finish before forcing a garbage collection.
		yield return Resources.UnloadUnusedAssets();
		GC.Collect();

		if (GlobalVars.USE_DATA_COLLECTION) {
			DataCollectManager.NewSession();
			DataCollectManager.AddEvent(DCEvent.GenerateEnterGameEvent());
		}

		MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();

		Debug.Log(RuntimeServices.op_Addition("UID: ", PlayerGeneralLogic.GetUserID()));
		bool newReg = false;
		// Reused as the retry counter for each wait loop. Each step is 0.2 s, so 25 tries is at
		// most 5 s, 15 is 3 s and 10 is 2 s.
		int waitTimes;
		// With no user ID yet, a registration session is started. newReg records this for the
		// register event sent later.
		if (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID) {
			newReg = true;
			waitTimes = 25;
			while (!networkMgr.CanUse() && waitTimes > 0)
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2F);
			}
			if (networkMgr.CanUse()) {
				networkMgr.StartSession(new RegisterSession());
			}
		}

		// Each session starts only if the network manager became usable within its wait. If not,
		// that step is skipped silently.
		waitTimes = 25;
		while (!networkMgr.CanUse() && waitTimes > 0)
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2F);
		}
		if (networkMgr.CanUse()) {
			networkMgr.StartSession(new SPSession((byte)SPGeneralLogic.RESTRICT_CONTENT));
		}
		waitTimes = 15;
		while (!networkMgr.CanUse() && waitTimes > 0)
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2F);
		}
		if (networkMgr.CanUse()) {
			networkMgr.StartSession(new SPSession((byte)SPGeneralLogic.FREE_LIMIT_CONTENT));
		}

		// Unsynced data is fetched from the server; synced data is uploaded from the local
		// serialization. Both first wait up to 2 s for registration to supply a user ID and need
		// one to proceed.
		if (!PlayerGeneralLogic.GetDataSynced()) {
			waitTimes = 10;
			while (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID && waitTimes > 0)
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2F);
				Debug.Log(waitTimes);
			}
			waitTimes = 15;
			while (!networkMgr.CanUse() && waitTimes > 0)
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2F);
			}
			if (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID && networkMgr.CanUse()) {
				networkMgr.StartSession(new GetDataSession(GlobalVars.GetUUID()));
			}
		}
		else
		{
			waitTimes = 10;
			while (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID && waitTimes > 0)
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2F);
				Debug.Log(waitTimes);
			}
			waitTimes = 15;
			while (!networkMgr.CanUse() && waitTimes > 0)
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2F);
			}
			if (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID && networkMgr.CanUse()) {
				networkMgr.StartSession(new SetDataSession(GlobalVars.GetUUID(), GeneralLogicManager.SerializationToData_V2()));
			}
		}

		// Events are sent only once a user ID exists. The register event is queued before sending
		// so it goes out in the same batch.
		if (GlobalVars.USE_DATA_COLLECTION && !DataCollectManager.FinishedSending) {
			waitTimes = 10;
			while (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID && waitTimes > 0)
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2F);
				Debug.Log(waitTimes);
			}
			if (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID) {
				if (newReg) {
					DataCollectManager.AddEvent(DCEvent.GenerateRegisterEvent());
				}

				// When IsUseIAPCracker returns true, the events are only logged about, not sent.
				if (StoreKitGeneralLogic.IsUseIAPCracker()) {
					Debug.Log("IAP Cracker Used");
				}
				else
				{
					Debug.Log(RuntimeServices.op_Addition("Send SID: ", DataCollectManager.GetSessionID()));
					StartCoroutine(DataCollectManager.SendEvents());
					waitTimes = 10;
					// SendEvents runs as its own coroutine; this waits up to 2 s for it to report
					// completion.
					while (!DataCollectManager.FinishedSending && waitTimes > 0)
					{
						waitTimes--;
						yield return new WaitForSeconds(0.2F);
					}
				}
			}
		}

		if (PlayerGeneralLogic.GetEXPLevel() >= DailyAwardGeneralLogicData.UNLOCK_LEVEL) {
			MonoNetworkManager.GetInstance().AddNextSession(new GetSysTimeSession());
		}

		// If the network steps took longer than INDEX_OUT_TIME, the scene loads at once. Otherwise
		// this polls once a second, so the load can come up to about a second after 6 s.
		while (this._enterTime < INDEX_OUT_TIME) {
			yield return new WaitForSeconds(1);
		}
		this._startLoad = true;
		Application.LoadLevel(this._nextScene);
	}

	/// <returns>The level with progress.</returns>
	public virtual IEnumerator LoadLevelWithProgress ()
	{
		// Keeps this object alive through the scene change so the loop below can finish and then
		// destroy its own game object.
		Object.DontDestroyOnLoad(this);
		AsyncOperation async = Application.LoadLevelAsync(this._nextScene);
		while (!async.isDone) {
			yield return null;
		}
		Destroy(this.gameObject);
	}

	public virtual void Update ()
	{
		// After loading begins, the timer and both fades stop advancing.
		if (this._startLoad) {
			return;
		}

		this._enterTime += Time.deltaTime;

		// From LOGO_OUT_TIME on, the logo flash restarts whenever it is idle.
		if (this._enterTime >= LOGO_OUT_TIME && !this._logoFadeFlasher.IsActing()) {
			this._logoFadeFlasher.ActFlash(LOGO_FLASH_TIMES);
		}
		// The background flash runs only from 1.5 s to before 6 s.
		if (this._enterTime >= INDEX_IN_TIME && this._enterTime < INDEX_OUT_TIME && !this._indexFadeFlasher.IsActing()) {
			this._indexFadeFlasher.ActFlash(INDEX_FLASH_TIMES);
		}
		// Execute
		this._logoFadeFlasher.Core();
		// Core is called every frame for both flashers, active or not, so their animations
		// advance.
		this._indexFadeFlasher.Core();
	}
}
