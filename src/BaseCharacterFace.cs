/*
 * Plays a timed facial animation by swapping the UVs of one quad in a shared mesh. Play stores the
 * mesh and restarts the clock. Each Core call advances at most one frame, once the elapsed time
 * reaches that frame's start time, until the total time runs out and Stop resets the state.
 */
using UnityEngine;

[System.Serializable]
public class BaseCharacterFace
{
    [System.NonSerialized]
    protected static float NOT_PLAYED_TIME = -1.0f;

    [System.NonSerialized]
    protected static int NULL_ID = -1;

    protected int _faceID;

    protected int _facePriority;

    protected float _totalTime;

    protected float _playedTime;

    protected Vector2[] _uvList;

    protected int _uvID;

    protected float[] _sequenceTime;

    protected int[] _sequenceID;

    protected int _currentSequenceID;

    protected Mesh _mesh;

    public BaseCharacterFace(int faceID, int priority, float totalTime, Vector2[] uvList, int uvID,
        float[] sequenceTime, int[] sequenceID)
    {
        _faceID = faceID;
        _facePriority = priority;
        _totalTime = totalTime;
        _playedTime = NOT_PLAYED_TIME;
        _uvList = uvList;
        _uvID = uvID;
        _sequenceTime = sequenceTime;
        _sequenceID = sequenceID;
        _currentSequenceID = NULL_ID;
    }

    public virtual bool IsPlaying()
    {
        return _playedTime >= 0;
    }

    public virtual void Play(Mesh mesh)
    {
        _mesh = mesh;
        _playedTime = 0;
        _currentSequenceID = NULL_ID;
    }

    public virtual void Core()
    {
        if (_playedTime >= 0 && _playedTime < _totalTime)
        {
            // The frame index starts at -1, so the first call with sequenceTime[0] of 0 shows
            // frame 0; a frame step that passes two thresholds still advances only one frame per
            // call.
            if (_currentSequenceID < _sequenceID.Length - 1 && _playedTime >= _sequenceTime[_currentSequenceID + 1])
            {
                // start from null
                ++_currentSequenceID;
                Vector2[] uvs = _mesh.uv;
                for (int i = 0; i < 4; ++i)
                {
                    // Each quad takes four consecutive UV slots, so quad 2 maps to slots 8 to 11
                    // and frame k reads _uvList entries 4k to 4k+3.
                    uvs[_uvID * 4 + i] = _uvList[_currentSequenceID * 4 + i];
                }
                // Mesh.uv returns a copy, so the edited array must be assigned back.
                _mesh.uv = uvs;
            }
            _playedTime += Time.deltaTime;
        }
        else
        {
            Stop();
        }
    }

    public virtual void Stop()
    {
        _playedTime = NOT_PLAYED_TIME;
        _currentSequenceID = NULL_ID;
    }

    public virtual int GetFaceID()
    {
        return _faceID;
    }

    public virtual int GetFacePriority()
    {
        return _facePriority;
    }
}
