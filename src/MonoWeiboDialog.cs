/*
 * Photo-share dialog placed at the screen centre. Awake converts its 564 by 408 box into
 * screen-fraction bounds. Start loads the saved snapshot, writes a rescaled PNG back to the same
 * path, and builds two quads for the photo and its white border. Update drives the share button
 * and closes the dialog when a touch begins outside both the box and the button. The loading wheel
 * is shown during Start, and Update does nothing while it is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class MonoWeiboDialog : MonoBehaviour
{
    # region CONST_DATA
    protected float _top;
    protected float _bottom;
    protected float _left;
    protected float _right;
    private SharePhotoButton _shareButton;

    [System.NonSerialized]
    private static int _WIDTH = 564;
    [System.NonSerialized]
    private static int _HEIGHT = 408;

    [System.NonSerialized]
    private static int HEIGHT = 390;
    [System.NonSerialized]
    private static int BORD = 10;
    # endregion

    # region INIT
    public virtual void Awake()
    {
        // These lines zero x, then zero y, then set z to -1.9.
        transform.position          = new Vector3(0, transform.position.y, transform.position.z);
        transform.position          = new Vector3(transform.position.x, 0, transform.position.z);
        transform.position          = new Vector3(transform.position.x, transform.position.y, -1.9f);

        // Bounds are fractions from the bottom-left, to compare with touch positions divided by
        // screen size. For a centred dialog with screen height 768: _top = (384+204)/768 ≈ 0.766
        // and _bottom = (384-204)/768 ≈ 0.234.
        _top    = (GlobalVars.GetScreenHeight()/2 + (transform.position.y + _HEIGHT/2))/GlobalVars.GetScreenHeight();
        _bottom = (GlobalVars.GetScreenHeight()/2 + (transform.position.y - _HEIGHT/2))/GlobalVars.GetScreenHeight();
        _left   = (GlobalVars.GetScreenWidth()/2 + (transform.position.x -  _WIDTH/2))/GlobalVars.GetScreenWidth();
        _right  = (GlobalVars.GetScreenWidth()/2 + (transform.position.x +  _WIDTH/2))/GlobalVars.GetScreenWidth();
    }

    /// <summary>
    /// Declared as IEnumerator, so Unity runs Start as a coroutine and can wait on the file read.
    /// </summary>
    public virtual IEnumerator Start()
    {
        _shareButton   = new SharePhotoButton(transform.Find("WeiboButton")); 
        CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("DescriptionText"), CommonMenuUIData.TAKE_PHOTO_TEXT_ID);
        transform.Find("DescriptionText").renderer.material.SetColor("_Color", CommonMenuUIData.WHITE_COLOR_1);

        LoadingWheel.Show();
        WWW www = null;
        // The snapshot is read through a file URL; the yield waits until the read has finished.
        www = new WWW("file://" + FriendGeneralLogic.PIC_PATH_IOS);
        yield return www;

        Texture2D photo = www.texture;
        // Width over height; a 1024 by 768 photo gives 1.333.
        float ratio = photo.width*1.0f/photo.height;

        // The photo is resized to PHOTO_HEIGHT tall with the same ratio, and the PNG overwrites
        // the source file. The quad below still shows the original full-size texture.
        Texture2D resizeTexture   =  ScaleTexture(photo, (int)(ratio*FriendGeneralLogic.PHOTO_HEIGHT),FriendGeneralLogic.PHOTO_HEIGHT);
        byte[] byt = resizeTexture.EncodeToPNG();
        System.IO.File.WriteAllBytes(FriendGeneralLogic.PIC_PATH_IOS, byt);

        // A MeshFilter is added at runtime and its mesh is filled below; the object's renderer
        // must already exist, as its material is set on the next line.
        GameObject.Find("SnapShootPhoto").AddComponent("MeshFilter");
        GameObject.Find("SnapShootPhoto").renderer.material.mainTexture = photo;
        Mesh mesh = ((MeshFilter)(GameObject.Find("SnapShootPhoto").GetComponent(typeof(MeshFilter)))).mesh;

        // Half-height is fixed at 195 and half-width follows the ratio: 1.333 gives 260. On iPad
        // both grow by 10 percent, to 214.5 and 286.
        float halfHeight = HEIGHT/2.0f;
        
        float halfWidth = halfHeight * ratio;

        if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
        {
            halfHeight *= 1.1f;
            halfWidth  *= 1.1f;
        }
        
        // Two triangles with six unshared vertices, with UVs covering the whole texture.
        mesh.vertices   = new Vector3[] {
            new Vector3 (-halfWidth, -halfHeight, 0), new Vector3 (-halfWidth, halfHeight, 0), new Vector3 (halfWidth, halfHeight, 0),
            new Vector3 (-halfWidth, -halfHeight, 0), new Vector3 (halfWidth, halfHeight, 0), new Vector3 (halfWidth, -halfHeight, 0)};
        mesh.uv         = new Vector2[] {
            new Vector2 (0, 0), new Vector2 (0, 1), new Vector2(1, 1),
            new Vector2 (0, 0), new Vector2 (1, 1), new Vector2 (1, 0)};
        mesh.triangles  = new int[] {0,1,2,3,4,5};
        
        GameObject.Find("SnapShootPhotoBk").AddComponent("MeshFilter");
        GameObject.Find("SnapShootPhotoBk").renderer.material.color = Color.white; 

        mesh = ((MeshFilter)(GameObject.Find("SnapShootPhotoBk").GetComponent(typeof(MeshFilter)))).mesh;
        // The background quad is BORD (10) units larger on every side, which leaves a 10-unit
        // white frame around the photo.
        mesh.vertices   = new Vector3[] {
            new Vector3 (-halfWidth - BORD, -halfHeight - BORD, 0), new Vector3 (-halfWidth - BORD, halfHeight + BORD, 0), new Vector3 (halfWidth + BORD, halfHeight + BORD, 0),
            new Vector3 (-halfWidth - BORD, -halfHeight - BORD, 0), new Vector3 (halfWidth + BORD, halfHeight + BORD, 0), new Vector3 (halfWidth + BORD, -halfHeight - BORD, 0)};
        mesh.uv         = new Vector2[] {
            new Vector2 (0, 0), new Vector2 (0, 1), new Vector2(1, 1),
            new Vector2 (0, 0), new Vector2 (1, 1), new Vector2 (1, 0)};
        mesh.triangles  = new int[] {0,1,2,3,4,5};
        // The wheel is hidden only after both meshes are built, and that is when Update starts
        // running.
        LoadingWheel.Hide();
        
    }
    # endregion

    # region UPDATE
    public virtual void Update()
    {
        if (LoadingWheel.IsShow())  { return; }

        if (_shareButton != null)
            _shareButton.Core();
        
        if (Input.touchCount != 0)
        {
            // Only the last touch in Unity's touch list is tested.
            Touch touch = Input.GetTouch(Input.touchCount - 1);
            
            // Normalised to 0..1 to match the fractions computed in Awake.
            float touchX = touch.position.x / Screen.width;
            float touchY = touch.position.y / Screen.height;

            if (touchX > _right || touchX < _left ||
                touchY > _top  || touchY < _bottom)
            {
                // A touch on the share button does not close the dialog. Only the Began phase
                // closes it, so a drag that starts inside the box and moves out does not.
                if (!_shareButton.TestInRange())
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        OnCancelHandler();
                    }
                }
                
            }
        }
    }
    # endregion

    # region EVENT_HANDLER

    public virtual void Destroy()
    {
        GameObject.Destroy(gameObject);
        // The reference is cleared so this object no longer holds the button once the dialog is
        // gone.
        _shareButton = null;
    }
    # endregion

    # region EFFECT_PUBLIC
    public virtual void OnCancelHandler()
    {
        Destroy();
    }
    # endregion

    # region EFFECT_PRIVATE
    # endregion

    # region UTILITY
    /// <summary>
    /// Each target pixel is sampled bilinearly at its normalised position. Index px maps to column
    /// px % targetWidth and row px / targetWidth; with targetWidth 400, px 805 gives column 5, row
    /// 2. The result has mipmaps, and Apply uploads the pixels.
    /// </summary>
    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight) {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
        Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / (float)targetWidth);
        float incY = (1.0f / (float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++) {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth),
                                                  incY * ((float)Mathf.Floor(px / targetWidth)));
        }
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }
    # endregion

    # region CALLBACK
    # endregion

    # region MEMBER
    # endregion
}
