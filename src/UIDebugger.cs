/*
 * In debug builds, opens the on-screen keyboard when four or more fingers touch the screen and
 * treats the finished text as a cheat command. The first space-separated word picks the action:
 * Sc, Hc and Exp add the integer that follows to soft coins, hard coins or experience, / ends the
 * level and T logs loaded textures. When leak debugging is on, OnGUI also shows counts of loaded
 * objects and managed memory, refreshed about once a second.
 */
using UnityEngine;

//debuger for ui
[System.Serializable]
public class UIDebugger : MonoBehaviour
{
    private iPhoneKeyboard _keyboard = null;
    private string _cheatCode = string.Empty;

    //===tool infos
    private int _all = 0;
    private int _tex = 0;
    private int _aud = 0;
    private int _meh = 0;
    private int _mat = 0;
    private int _gbj = 0;
    private int _com = 0;
    private int _mem = 0;
    private float _timeLeft = 0;

    public UIDebugger()
        : base()
    {
    }

    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (!GlobalVars.DEBUG_BUILD)
            return;

        if (Input.touchCount >= 4)
        {
            // The keyboard is reopened every frame while four fingers stay down, and it is
            // prefilled with the last command.
            _keyboard = iPhoneKeyboard.Open(_cheatCode, iPhoneKeyboardType.Default, false);
        }

        if (_keyboard != null && _keyboard.active)
        {
            // Text is copied while the keyboard is active, so _cheatCode holds what was typed by
            // the time done becomes true.
            _cheatCode = _keyboard.text;
        }

        if (_keyboard != null && _keyboard.done)
        {
            // Clearing the reference before handling stops the same command from running again
            // next frame.
            _keyboard = null;

            // An input like "Sc 500" splits into "Sc" and "500"; a missing number throws
            // IndexOutOfRangeException and a non-numeric one throws FormatException.
            string[] codeArray = _cheatCode.Split(new char[] { ' ' });
            int parameter = 0;
            switch (codeArray[0])
            {
                case "Sc":
                    {
                        parameter = int.Parse(codeArray[1]);
                        PlayerGeneralLogic.IncreaseSoftCoinNum(parameter);
                        break;
                    }
                case "Hc":
                    {
                        parameter = int.Parse(codeArray[1]);
                        PlayerGeneralLogic.IncreaseHardCoinNum(parameter);
                        break;
                    }
                case "Exp":
                    {
                        parameter = int.Parse(codeArray[1]);
                        PlayerGeneralLogic.IncreaseEXP(parameter);
                        break;
                    }
                case "/":
                    {
                        MonoBasicLevel.levelManager.LevelToEnd(true, true);
                        break;
                    }
                case "T":
                    {
                        PrintAllTextureLoaded();
                        break;
                    }
                default:
                    break;
            }
        }
    }

    public virtual void OnGUI()
    {
        //do nth
        if (!GlobalVars.DEBUG_LEAKS)
            return;

        // _timeLeft starts at 0, so the counts are filled on the first call and then refreshed
        // whenever a second of frame time has passed.
        _timeLeft -= Time.deltaTime;
        if (_timeLeft < 0)
        {
            _timeLeft = 1.0f;

            _all = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length;
            _tex = Resources.FindObjectsOfTypeAll(typeof(Texture)).Length;
            _aud = Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length;
            _meh = Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length;
            _mat = Resources.FindObjectsOfTypeAll(typeof(Material)).Length;
            _gbj = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
            _com = Resources.FindObjectsOfTypeAll(typeof(Component)).Length;
            // Passing true forces a collection before measuring, and the result is in kilobytes.
            _mem = (int)(System.GC.GetTotalMemory(true) / 1024);
        }
        GUILayout.Label("All " + _all);
        GUILayout.Label("Textures " + _tex);
        GUILayout.Label("AudioClips " + _aud);
        GUILayout.Label("Meshes " + _meh);
        GUILayout.Label("Materials " + _mat);
        GUILayout.Label("GameObjects " + _gbj);
        GUILayout.Label("Components " + _com);
        GUILayout.Label("Total Mem " + _mem);
    }

    public virtual void PrintAllTextureLoaded()
    {
        Object[] resources = Resources.FindObjectsOfTypeAll(typeof(Texture));
        for (int i = 0; i < resources.Length; ++i)
        {
            Texture tempTexture = resources[i] as Texture;
            // Only textures at least 128 pixels in both dimensions are logged, with their name,
            // width and height.
            if (tempTexture.width >= 128 && tempTexture.height >= 128)
                Debug.Log((resources[i] as Texture).name + ":" + tempTexture.width + "," + tempTexture.height);
        }
        Debug.Log("*********************************");
    }

    public virtual void PrintAllMaterialLoaded()
    {
        Object[] resources = Resources.FindObjectsOfTypeAll(typeof(Material));
        for (int i = 0; i < resources.Length; ++i)
        {
            Debug.Log((resources[i] as Material).name);
        }
        Debug.Log("*********************************");
    }

    public virtual void PrintAllGameObjectLoaded()
    {
        Object[] resources = Resources.FindObjectsOfTypeAll(typeof(GameObject));
        for (int i = 0; i < resources.Length; ++i)
        {
            Debug.Log((resources[i] as GameObject).name);
        }
        Debug.Log("*********************************");
    }
}
