/*
 * Base class for game objects that own a cloned view GameObject. Core runs the subclass's
 * UpdateState and then UpdateAnimation, and when forceZY is set it pins the height to depth times
 * Z_Y_RATIO so the object sits on the ground plane. Subclasses must override the throwing
 * virtuals. Owners poll IsToBeDestory and then call Destory, and networked copies are paired
 * through SetMatched and MatchWith.
 */
using UnityEngine;

//instances that shown as gameobjects that have test area and logic with other objs
[System.Serializable]
public class BaseDynamicObject
{
    protected int _runtimeID;

    //visual
    protected GameObject _dynamicObjView;
    protected Animation _dynamicObjAnimation;
    protected Transform _dynamicObjTransform;

    //data and functions
    protected int _typeID;
    protected int _currentState;
    protected float _currentStateTimeLeft;

    protected int _ownerID;

    protected bool _forceZY = false;

    protected bool _isMatched = false;

    protected int _matchedID;

    public BaseDynamicObject(GameObject dynamicObjView, int typeID, int bornX, int bornZ, int runtimeID)
        : this(dynamicObjView, typeID, bornX, bornZ, runtimeID, true)
    {
    }

    public BaseDynamicObject(GameObject dynamicObjView, int typeID, int bornX, int bornZ, int runtimeID, bool forceZY)
    {
        _runtimeID = runtimeID;
        // The passed view is a template; each object instantiates its own clone, which Destory
        // removes.
        _dynamicObjView = (GameObject)MonoBehaviour.Instantiate(dynamicObjView);
        _dynamicObjAnimation = _dynamicObjView.animation;
        _dynamicObjTransform = _dynamicObjView.transform;
        _forceZY = forceZY;
        // With forceZY, a spawn at bornX 10 and bornZ 4 lands at (10, 4 * Z_Y_RATIO, 4); otherwise
        // the subclass places the object itself.
        if (_forceZY)
            _dynamicObjTransform.position = new Vector3(bornX, bornZ * LevelConstants.Z_Y_RATIO, bornZ);

        //set type
        if (typeID > DynamicObjectData.DYNAMIC_OBJECT_TYPE_NUM || typeID <= 0)
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        _typeID = typeID;

        // -1 marks an object with no owner, and Destory sets it back to that.
        _ownerID = -1;

        _isMatched = false;
    }

    public virtual void Core()
    {
        UpdateState();
        UpdateAnimation();

        // The pin runs after UpdateState, so any change the subclass made to y is overwritten
        // every frame.
        if (_forceZY)
        {
            //force _dynamicObjTransform.position.y to be _dynamicObjTransform.position.z
            Vector3 position = _dynamicObjTransform.position;
            position.y = _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO;
            _dynamicObjTransform.position = position;
        }
    }

    protected virtual void UpdateAnimation()
    {
        throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    protected virtual void UpdateState()
    {
        throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    //Getter
    public virtual int GetTypeID()
    {
        return _typeID;
    }

    public virtual Vector3 GetPosition()
    {
        return _dynamicObjTransform.position;
    }

    //api
    public virtual bool IsToBeDestory()
    {
        throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void Destory()
    {
        GameObject.Destroy(_dynamicObjView);

        _ownerID = -1;
    }

    public virtual int GetRuntimeID()
    {
        return _runtimeID;
    }

    public virtual void SetDestroyRemote()
    {
        throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual int GetOwnerID()
    {
        return _ownerID;
    }

    public virtual void SetOwnerID(int ownerID)
    {
        _ownerID = ownerID;
    }

    public virtual bool IsMatched()
    {
        return _isMatched;
    }

    public virtual void SetMatched(int matchID)
    {
        _isMatched = true;
        _matchedID = matchID;
    }

    /// <summary>
    /// Compares against the server runtime ID stored by SetMatched.
    /// </summary>
    public virtual bool MatchWith(int serverRuntimeID)
    {
        return _matchedID == serverRuntimeID;
    }
}
