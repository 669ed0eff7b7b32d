/*
 * Keeps one active face per character and switches between the faces it was given. A request is
 * refused only while a higher-priority face is still playing. When a non-default face finishes,
 * Core falls back to the default face.
 */
using UnityEngine;

[System.Serializable]
public class CharacterFaceManager
{
    private BaseCharacterFace _currentFace;

    private BaseCharacterFace[] _faceList;

    private int _defaultFaceID;

    private Mesh _mesh;

    public CharacterFaceManager(BaseCharacterFace[] faceList, int defaultFaceID, Mesh mesh)
    {
        _faceList = faceList;
        _defaultFaceID = defaultFaceID;
        _mesh = mesh;

        //Assign default
        for (int i = 0; i < _faceList.Length; ++i)
        {
            // There is no break, so the last face with a matching ID wins; if none matches, the
            // constructor throws.
            if (_faceList[i].GetFaceID() == defaultFaceID)
                _currentFace = _faceList[i];
        }
        if(_currentFace == null)
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        _currentFace.Play(_mesh);
    }

    public virtual void PlayFace(int faceID)
    {
        BaseCharacterFace newFace = null;
        //Find target Face
        for (int i = 0; i < _faceList.Length; ++i)
        {
            if (_faceList[i].GetFaceID() == faceID)
                newFace = _faceList[i];
        }
        if (newFace == null)
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        //priority test
        if (_currentFace.IsPlaying() && _currentFace.GetFacePriority() > newFace.GetFacePriority())
        {
            return;
        }

        _currentFace.Stop();
        _currentFace = newFace;
        _currentFace.Play(_mesh);
    }

    public virtual void Core()
    {
        // A finished default face is not restarted; it stays stopped until PlayFace or Reset runs.
        if (_currentFace.IsPlaying())
            _currentFace.Core();
        else if (_currentFace.GetFaceID() != _defaultFaceID)
        {
            // Core is called again at once so the default face shows its first frame in this same
            // frame.
            PlayFace(_defaultFaceID);
            _currentFace.Core();
        }
    }

    public virtual void Reset()
    {
        for (int i = 0; i < _faceList.Length; ++i)
        {
            if (_faceList[i].GetFaceID() == _defaultFaceID)
                _currentFace = _faceList[i];
        }
        _currentFace.Play(_mesh);
    }
}
