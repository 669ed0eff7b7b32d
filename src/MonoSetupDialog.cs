/*
 * Builds and runs the settings dialog. Awake places the dialog at the origin, works out its screen
 * rectangle and creates the OK, sound, music, blood and voice buttons from named child transforms.
 * Update runs each button's Core every frame. It then closes the dialog when the latest touch
 * begins inside the dialog area but on none of the five buttons. Bounds are stored as fractions of
 * the screen from 0 to 1, the same scale the touch position is converted to.
 */
using UnityEngine;
using System; 

[Serializable]
public class MonoSetupDialog : MonoBehaviour
{
    [NonSerialized] static int _WIDTH = 564;
    [NonSerialized] static int _HEIGHT = 408;
    
    protected float _top;
    protected float _bottom;
    protected float _left;
    protected float _right;

    SetupOKButton _okButton;
    SoundSetupButton _soundSetupButton;
    MusicSetupButton _musicSetupButton;
    GFXSetupButton _gfxSetupButton;
    CVSetupButton _cvSetupButton;

    // Use this for initialization
    public virtual void Awake ()
    {
        {
            // Each axis is written back separately because transform.position returns a struct
            // copy. The dialog ends up at (0, 0, -0.5).
            int xTmp = 0;
            Vector3 tmp2 = transform.position;
            tmp2.x = xTmp;
            transform.position = tmp2;
        }

        {
            int yTmp = 0;
            Vector3 tmp2 = transform.position;
            tmp2.y = yTmp;
            transform.position = tmp2;
        }

        {
            float zTmp = -0.5f;
            Vector3 tmp2 = transform.position;
            tmp2.z = zTmp;
            transform.position = tmp2;
        }
        
        // Example with y = 0 and a screen height of 768: _HEIGHT/2 is 204, so _top = (384 + 204) /
        // 768 ≈ 0.766 and _bottom = (384 - 204) / 768 ≈ 0.234.
        _top = (GlobalVars.GetScreenHeight()/2 + (transform.position.y + _HEIGHT/2)) / GlobalVars.GetScreenHeight();
        _bottom = (GlobalVars.GetScreenHeight()/2 + (transform.position.y - _HEIGHT/2)) / GlobalVars.GetScreenHeight();
        _left = (GlobalVars.GetScreenWidth()/2 + (transform.position.x - _WIDTH/2)) / GlobalVars.GetScreenWidth();
        _right = (GlobalVars.GetScreenWidth()/2 + (transform.position.x + _WIDTH/2)) / GlobalVars.GetScreenWidth();

		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("TitleText"), CommonMenuUIData.SETUP_TITLE_TEXT_ID);

        _soundSetupButton = new SoundSetupButton(transform.Find("SoundSetupButton"));
        _okButton = new SetupOKButton(transform.Find("OKButton"));
        _musicSetupButton = new MusicSetupButton(transform.Find("MusicSetupButton"));
        _gfxSetupButton = new GFXSetupButton(transform.Find("GFXSetupButton"));
        _cvSetupButton = new CVSetupButton(transform.Find("CVSetupButton"));
    }

    public virtual void Start ()
    {
    }
	
	// Update is called once per frame
	public virtual void Update ()
    {
        _cvSetupButton.Core();
        _soundSetupButton.Core();
        _musicSetupButton.Core();
        _gfxSetupButton.Core();
        _okButton.Core();
        
        if (Input.touchCount != 0)
        {
            // Only the most recent touch is tested.
            Touch touch = Input.GetTouch(Input.touchCount - 1);

            float sX, sY;
            sX = touch.position.x /Screen.width;
            sY = touch.position.y /Screen.height;
                
            // Requiring TouchPhase.Began means a finger that slides into the area does not close
            // the dialog.
            if (sX <= _right && sX >= _left && sY <= _top && sY >= _bottom)
                if (!_soundSetupButton.TestInRange() && !_okButton.TestInRange() && !_musicSetupButton.TestInRange() &&
                    !_gfxSetupButton.TestInRange() && !_cvSetupButton.TestInRange())
                    if (touch.phase == TouchPhase.Began)
                        Destroy();
        }
	}

    public virtual void Destroy()
    {
        Destroy(this.gameObject);
    }
}
