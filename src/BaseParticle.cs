/// <summary>
/// A poolable visual effect that owns a clone of a prefab transform and is shown or hidden by
/// moving it along z, not by enabling it. It starts hidden at GlobalVars.CAMERA_INVISIBLE_Z.
/// SetActive places it and SetInActive parks it back, and each throws if called in the wrong state.
/// The richer SetActive overloads all funnel into SetActive(Vector3), so a subclass overrides only
/// the ones it needs.
/// </summary>
[System.SerializableAttribute]
public class BaseParticle {
	private int _typeID;
	private int _runtimeID;
	protected bool _isActive;
	protected UnityEngine.Transform _particleTransform;	
	public BaseParticle(UnityEngine.Transform particleTransform, int typeID, int runtimeID) {
		// Works on a fresh clone, so moving or destroying it never touches the prefab transform
		// that was passed in.
		_particleTransform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(particleTransform);
		_typeID = typeID;
		_runtimeID = runtimeID;
		_isActive = false;
		_particleTransform.position = new UnityEngine.Vector3(_particleTransform.position.x, _particleTransform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);
	}
	
	public virtual void Destroy() {
		UnityEngine.Object.Destroy(_particleTransform.gameObject);
		_particleTransform = null;
	}
	
	public virtual bool IsActive() {
		return _isActive;
	}
	
	public virtual void SetActive(UnityEngine.Vector3 activePos) {
		if (_isActive){
			// Activating twice without SetInActive in between throws, so each pooled instance
			// serves one user at a time.
			throw new System.Exception(MoleExceptions.MORE_THAN_ONE_REFERENCE_EXCEPTION);
		}
		_isActive = true;
		_particleTransform.position = activePos;
		// Pulls the particle one unit lower on z than the requested position: a requested z of 10
		// ends at 9.
		_particleTransform.position = new UnityEngine.Vector3(_particleTransform.position.x, _particleTransform.position.y, _particleTransform.position.z - 1);
	}
	
	// Richer activations; a particle that does not use the extra arguments activates at the position.
	public virtual void SetActive(UnityEngine.Transform owner, float originalRatio) {
		SetActive(owner.position);
	}
	
	public virtual void SetActive(UnityEngine.Vector3 activePos, bool attackFaceLeft) {
		SetActive(activePos);
	}
	
	public virtual void SetActive(UnityEngine.Vector3 activePos, bool attackFaceLeft, bool eliteEffect) {
		SetActive(activePos, attackFaceLeft);
	}
	
	public virtual void SetActive(UnityEngine.Vector3 activePos, bool attackFaceLeft, int xType, int yType) {
		SetActive(activePos, attackFaceLeft);
	}
	
	public virtual void SetActive(UnityEngine.Vector3 activePos, bool attackFaceLeft, UnityEngine.Vector2 xSpeedRange, UnityEngine.Vector2 ySpeedRange, UnityEngine.Vector2 zSpeedRange, UnityEngine.Vector2 scaleRange, int angleSpeed, int hitGroundTotalCount) {
		SetActive(activePos, attackFaceLeft);
	}
	
	public virtual void SetInActive() {
		if (_isActive == false){
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_isActive = false;
		_particleTransform.position = new UnityEngine.Vector3(_particleTransform.position.x, _particleTransform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);
	}
	
	public virtual int GetTypeID() {
		return _typeID;
	}
	
	public virtual int GetRuntimeID() {
		return _runtimeID;
	}
	
	public virtual void Core() {	
	}
	
	public virtual bool ToBeDestory() {
		return false;
	}
}
