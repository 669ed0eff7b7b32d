/*
 * Loading screen shown between scenes. Awake reads the target scene, resets the progress bar and
 * picks a random tip. The Start coroutine frees memory, optionally registers the user and sends
 * collected events with bounded waits, and shows WeiboDialog when FriendGeneralLogic.has_photo is
 * set. It then runs LoadLevelWithProgress, which waits for that dialog to close. The target is
 * loaded additively, with the loading objects torn down by name afterwards, or, for the game
 * level, by a full scene load. Both paths update the percentage text and the bar through
 * UpdateGraphics.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MonoTheLoading : MonoBehaviour
{
    [NonSerialized]
    private static float LOADING_BAR_LENGTH = 934.51f;
    private string _nextScene;
    private TextMesh _text;
    private Mesh _LoadingBarInner;
    private float _LoadingBarInnerUVXMAX;
    private float _LoadingBarInnerUVXMIN;
    [NonSerialized]
    private static int LOADING_TIP_NUM = 10;
    [NonSerialized]
    private static int LOADING_TIP_START_ID = 501;
    public virtual void Awake()
    {
        _nextScene = SceneGeneralLogic.GetNextScene();
        _text = (TextMesh)GameObject.Find("LoadingText").GetComponent(typeof(TextMesh));
        _text.text = "LOADING 0%";
        _LoadingBarInner = ((MeshFilter)GameObject.Find("LoadingInner").GetComponent(typeof(MeshFilter))).mesh;
        // Read before the first UpdateGraphics call, which overwrites uv[1].x. The two values span
        // the texture range the bar fills.
        _LoadingBarInnerUVXMIN = ((Vector2)_LoadingBarInner.uv[0]).x;
        _LoadingBarInnerUVXMAX = ((Vector2)_LoadingBarInner.uv[1]).x;
        UpdateGraphics(0);
        UpdateTipText();
    }
    public virtual IEnumerator Start()
    {
        // The remote player cache is kept only when going into the game level.
        if (_nextScene != SceneGeneralLogicData.GAME_LEVEL_SCENE)
            RoleUVGeneralLogic.DestroyRemotePlayerCache();

        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Each wait loop below polls at most 10 times, 0.2 s apart. That caps each loop at about 2
        // s and the whole block at about 6 s, and a failure simply falls through to loading.
        if (GlobalVars.USE_DATA_COLLECTION && !DataCollectManager.FinishedSending)
        {
            MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();

            Debug.Log(RuntimeServices.op_Addition("UID: ", PlayerGeneralLogic.GetUserID()));
            bool newReg = false;
            int waitTimes;
            // With no user ID this is a new registration: wait for the network manager, then start
            // a RegisterSession. The next loop waits for the ID to appear.
            if (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID)
            {
                newReg = true;
                waitTimes = 10;
                while (!networkMgr.CanUse() && waitTimes > 0)
                {
                    waitTimes--;
                    yield return new WaitForSeconds(0.2f);
                }
                if (networkMgr.CanUse())
                    networkMgr.StartSession(new RegisterSession());
            }

            waitTimes = 10;
            while (PlayerGeneralLogic.GetUserID() == PlayerGeneralLogicData.NULL_USER_ID && waitTimes > 0)
            {
                waitTimes--;
                yield return new WaitForSeconds(0.2f);
            }
            // Events are queued and sent only once a user ID exists. When IsUseIAPCracker() is
            // true, only a log line is written.
            if (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID)
            {
                if (newReg)
                    DataCollectManager.AddEvent(DCEvent.GenerateRegisterEvent());
                if (!StoreKitGeneralLogic.IsUseIAPCracker())
                {
                    Debug.Log(RuntimeServices.op_Addition("Send SID: ", DataCollectManager.GetSessionID()));
                    StartCoroutine(DataCollectManager.SendEvents());
                    waitTimes = 10;
                    while (!DataCollectManager.FinishedSending && waitTimes > 0)
                    {
                        waitTimes--;
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                else Debug.Log("IAP Cracker Used");
            }
        }

        if (FriendGeneralLogic.has_photo == true)
        {

            // The has_photo flag is cleared so the dialog appears once. LoadLevelWithProgress
            // waits until no WeiboDialog object remains.
            GameObject weiboDialog = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Menus/Loading/WeiboDialog"));
            weiboDialog.name = "WeiboDialog";
            Vector3 dialogPosition = weiboDialog.transform.position;
            dialogPosition.z = -1.7f;
            weiboDialog.transform.position = dialogPosition;
            FriendGeneralLogic.has_photo = false;
        }
        yield return (StartCoroutine_Auto(LoadLevelWithProgress()));
    }
    public virtual IEnumerator LoadLevelWithProgress()
    {
        while (GameObject.Find("WeiboDialog"))
        {
            yield return new WaitForSeconds(0.2f);
        }
        // The game level replaces the loading scene. Other scenes load additively, so this screen
        // stays visible until they finish.
        if (_nextScene == SceneGeneralLogicData.GAME_LEVEL_SCENE)
        {
            yield return (StartCoroutine_Auto(LoadGameLevel()));
            yield break;
        }
        AsyncOperation async = Application.LoadLevelAdditiveAsync(_nextScene);
        while (!async.isDone)
        {
            int loadProgress = (int)(async.progress * 100);
            _text.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("LOADING ", loadProgress), "%");
            UpdateGraphics(async.progress);
            yield return null;
        }
        // After an additive load the loading objects survive. The cameras go first, 100% is shown
        // for 0.5 s, and then each object is destroyed by name.
        Destroy(GameObject.Find("LoadingBasicCamera"));
        Destroy(GameObject.Find("LoadingHUDCamera"));
        _text.text = "LOADING 100%";
        UpdateGraphics(async.progress);
        yield return new WaitForSeconds(0.5f);
        Destroy(GameObject.Find("Loading"));
        Destroy(GameObject.Find("LoadingBG"));
        Destroy(GameObject.Find("LoadingCG"));
        Destroy(GameObject.Find("LoadingInner"));
        Destroy(GameObject.Find("LoadingText"));
        Destroy(GameObject.Find("LoadingTipText"));
        Destroy(GameObject.Find("LoadingUIDebugger"));
        yield return Resources.UnloadUnusedAssets();
    }
    IEnumerator LoadGameLevel()
    {
        AsyncOperation async = Application.LoadLevelAsync(_nextScene);
        while (!async.isDone)
        {
            int loadProgress = (int)(async.progress * 100);
            _text.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("LOADING ", loadProgress), "%");
            UpdateGraphics(async.progress);
            yield return null;
        }
        _text.text = "LOADING 100%";
        UpdateGraphics(async.progress);
        Destroy(this);
        yield return Resources.UnloadUnusedAssets();
    }
    public virtual void UpdateGraphics(float loadProgress)
    {
        // Mesh.vertices and Mesh.uv return copies, so the arrays are edited and assigned back. The
        // moving edge sits at x = L/2 - p·L with L = 934.51, so p = 0 gives 467.255, p = 0.5 gives
        // 0 and p = 1 gives -467.255. The edge's second vertex is 3 under UV_MOD_1 and 2
        // otherwise.
        Vector3[] vertices = _LoadingBarInner.vertices;
        vertices[1].x = (-loadProgress) * LOADING_BAR_LENGTH + (LOADING_BAR_LENGTH / 2);
        if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
            vertices[3].x = (-loadProgress) * LOADING_BAR_LENGTH + (LOADING_BAR_LENGTH / 2);
        else vertices[2].x = (-loadProgress) * LOADING_BAR_LENGTH + (LOADING_BAR_LENGTH / 2);
        _LoadingBarInner.vertices = vertices;
        Vector2[] uv = _LoadingBarInner.uv;
        // UV x moves from the min to the max read in Awake in step with the edge, so the texture
        // is cropped rather than squeezed. For example, p = 0.5 gives the midpoint.
        uv[1].x = _LoadingBarInnerUVXMIN + ((_LoadingBarInnerUVXMAX - _LoadingBarInnerUVXMIN) * loadProgress);
        if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
            uv[3].x = _LoadingBarInnerUVXMIN + ((_LoadingBarInnerUVXMAX - _LoadingBarInnerUVXMIN) * loadProgress);
        else uv[2].x = _LoadingBarInnerUVXMIN + ((_LoadingBarInnerUVXMAX - _LoadingBarInnerUVXMIN) * loadProgress);
        _LoadingBarInner.uv = uv;
    }
    public virtual void UpdateTipText()
    {
        int tipID = LOADING_TIP_START_ID;
        // Random.value * 10, truncated, gives IDs 501–510 when restricted content is on.
        // Random.value * 9 gives 501–509 otherwise. Random.value can be exactly 1.0, which yields
        // one ID higher.
        if (SPGeneralLogic.IsRestrictContentOn())
            tipID = ((int)((UnityEngine.Random.value * LOADING_TIP_NUM) + LOADING_TIP_START_ID));
        else tipID = ((int)((UnityEngine.Random.value * (LOADING_TIP_NUM - 1)) + LOADING_TIP_START_ID));
        CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.Find("LoadingTipText").transform, tipID);
    }
}
