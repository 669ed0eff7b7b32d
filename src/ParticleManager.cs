/*
 * Keeps pools of reusable visual effects (blood, debris, smoke, explosions and shadows) and starts
 * them at requested positions. The constructor instantiates nine prefab instances, moves each to
 * an out-of-view depth and wraps them in ParticleRepository objects stored by particle-type
 * constant. Each Act method takes an entity from the matching repository and casts it to the
 * particle class it expects. It then activates the entity at an offset position, often followed by
 * a random number of extra drop particles from other repositories. Core forwards to every existing
 * repository, and Destroy tears down the repositories and then the nine instances.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable()]
public class ParticleManager
{

	/// <summary>
	/// Instance of resource set 1, which backs thirteen particle types; each of the nine view
	/// fields stays null until its set is loaded, and that null check is what makes loading a set
	/// happen once.
	/// </summary>
	private GameObject _particleView1;
	
	private GameObject _particleView2;
	
	private GameObject _particleView3;
	
	private GameObject _particleView4;
	
	private GameObject _particleView5;
	
	private GameObject _particleView6;
	
	private GameObject _particleView7;
	
	private GameObject _particleView8;
	
	private GameObject _particleView9;

	/// <summary>
	/// Indexed directly by ParticleData type constants, so slot 0 is never used and valid slots run
	/// from 1 to PARTICLE_TYPE_NUM; a slot stays null if no resource set registers that type.
	/// </summary>
	private ParticleRepository[] _repositories;

	public ParticleManager ()
	{
		// One extra element so type constants can be used as indices without subtracting 1; with
		// PARTICLE_TYPE_NUM of 20 the array has 21 slots and index 20 is the last valid one.
		this._repositories = new ParticleRepository[ParticleData.PARTICLE_TYPE_NUM + 1];
		for (int i = 1; i<=ParticleData.PARTICLE_TYPE_NUM; i++) {
			this._repositories [i] = null;
		}
		// All nine sets load eagerly and in order, so every Act method can assume its repository
		// exists as soon as construction finishes.
		this.LoadParticleResources (1);
		this.LoadParticleResources (2);
		this.LoadParticleResources (3);
		this.LoadParticleResources (4);
		this.LoadParticleResources (5);
		this.LoadParticleResources (6);
		this.LoadParticleResources (7);
		this.LoadParticleResources (8);
		this.LoadParticleResources (9);
	}

	/// <summary>
	/// Instantiates the prefab for one resource set and registers a repository for each particle
	/// type it supplies; calling again with an already loaded id does nothing, and an id outside 1
	/// to 9 throws.
	/// </summary>
	private void LoadParticleResources (int resID)
	{
		Vector3 viewPos;
		if (resID == 1) {
			if (this._particleView1 == null) {
				this._particleView1 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_01_PATH, typeof(GameObject))) as GameObject;
				// Transform.position returns a Vector3 copy, so the depth must be changed on a
				// local copy and assigned back; setting it to CAMERA_INVISIBLE_Z parks the source
				// prefab where the camera does not show it.
				viewPos = this._particleView1.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView1.transform.position = viewPos;
				// Replaces the shader on the BornEffect/Ground child's material, looked up by
				// name; if that child is missing, Find returns null and the renderer access throws
				// before any repository is registered.
				this._particleView1.transform.Find ("BornEffect/Ground").renderer.material.shader = Shader.Find ("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
				// All thirteen repositories below share the same view instance, so each one gets
				// its source objects from that single prefab.
				this._repositories [ParticleData.SINGLE_BLOOD_TYPE] = new ParticleRepository (ParticleData.SINGLE_BLOOD_TYPE, this._particleView1);
				this._repositories [ParticleData.CENTER_BLOOD_TYPE] = new ParticleRepository (ParticleData.CENTER_BLOOD_TYPE, this._particleView1);
				this._repositories [ParticleData.SHOOT_BLOOD_TYPE] = new ParticleRepository (ParticleData.SHOOT_BLOOD_TYPE, this._particleView1); 
				this._repositories [ParticleData.SINGLE_MEAT_BLOOD_TYPE] = new ParticleRepository (ParticleData.SINGLE_MEAT_BLOOD_TYPE, this._particleView1);
		
				this._repositories [ParticleData.SINGLE_SOLID_BLOOD_TYPE] = new ParticleRepository (ParticleData.SINGLE_SOLID_BLOOD_TYPE, this._particleView1);
				this._repositories [ParticleData.SINGLE_SOLID_GROUND_TYPE] = new ParticleRepository (ParticleData.SINGLE_SOLID_GROUND_TYPE, this._particleView1);

				this._repositories [ParticleData.BORN_EFFECT_TYPE] = new ParticleRepository (ParticleData.BORN_EFFECT_TYPE, this._particleView1);
		
				this._repositories [ParticleData.EXPLODE_EFFECT_TYPE] = new ParticleRepository (ParticleData.EXPLODE_EFFECT_TYPE, this._particleView1);
		
				this._repositories [ParticleData.SHADOW_TYPE] = new ParticleRepository (ParticleData.SHADOW_TYPE, this._particleView1);
		
				this._repositories [ParticleData.BULLET_SHELL_TYPE] = new ParticleRepository (ParticleData.BULLET_SHELL_TYPE, this._particleView1);
		
				this._repositories [ParticleData.FREEZE_SOLID_TYPE] = new ParticleRepository (ParticleData.FREEZE_SOLID_TYPE, this._particleView1);				
				
				this._repositories [ParticleData.POSION_SOLID_TYPE] = new ParticleRepository (ParticleData.POSION_SOLID_TYPE, this._particleView1);	
				
				this._repositories [ParticleData.POSION_SINGLE_BLOOD_TYPE] = new ParticleRepository (ParticleData.POSION_SINGLE_BLOOD_TYPE, this._particleView1);
			}
		} else if (resID == 2) {
			if (this._particleView2 == null) {
				this._particleView2 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_02_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView2.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView2.transform.position = viewPos;
			
				this._repositories [ParticleData.EXPLODE_NPC_EFFECT_TYPE] = new ParticleRepository (ParticleData.EXPLODE_NPC_EFFECT_TYPE, this._particleView2);
			}
		} else if (resID == 3) {
			if (this._particleView3 == null) {
				this._particleView3 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_03_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView3.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView3.transform.position = viewPos;
		
				this._repositories [ParticleData.RPGSMOKE_TYPE] = new ParticleRepository (ParticleData.RPGSMOKE_TYPE, this._particleView3);
			}
		} else if (resID == 4) {
			if (this._particleView4 == null) {
				this._particleView4 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_04_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView4.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView4.transform.position = viewPos;
		
				this._repositories [ParticleData.FREEZE_SMOKE_TYPE] = new ParticleRepository (ParticleData.FREEZE_SMOKE_TYPE, this._particleView4);
			}
		} else if (resID == 5) {
			if (this._particleView5 == null) {
				this._particleView5 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_05_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView5.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView5.transform.position = viewPos;
		
				this._repositories [ParticleData.FREEZE_EXPLODE_TYPE] = new ParticleRepository (ParticleData.FREEZE_EXPLODE_TYPE, this._particleView5);
			}
		} else if (resID == 6) {
			if (this._particleView6 == null) {
				this._particleView6 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_06_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView6.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView6.transform.position = viewPos;
		
				this._repositories [ParticleData.SPRAY_SMOKE_TYPE] = new ParticleRepository (ParticleData.SPRAY_SMOKE_TYPE, this._particleView6);
			}
		} else if (resID == 7) {
			if (this._particleView7 == null) {
				this._particleView7 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_07_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView7.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView7.transform.position = viewPos;
		
				this._repositories [ParticleData.TESLA_EXPLODE_TYPE] = new ParticleRepository (ParticleData.TESLA_EXPLODE_TYPE, this._particleView7);
			}
		} else if (resID == 8) {
			if (this._particleView8 == null) {
				this._particleView8 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_08_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView8.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView8.transform.position = viewPos;
		
				this._repositories [ParticleData.DUMMY_EXPLODE_TYPE] = new ParticleRepository (ParticleData.DUMMY_EXPLODE_TYPE, this._particleView8);
			}
		} else if (resID == 9) {
			if (this._particleView9 == null) {
				this._particleView9 = GameObject.Instantiate (Resources.Load (ParticleData.PARTICLE_VIEW_09_PATH, typeof(GameObject))) as GameObject;
				viewPos = this._particleView9.transform.position;
				viewPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
				this._particleView9.transform.position = viewPos;
		
				this._repositories [ParticleData.NPC_BMOB_EXPLODE_TYPE] = new ParticleRepository (ParticleData.NPC_BMOB_EXPLODE_TYPE, this._particleView9);
			}
		} else {
			// Reached for any id other than 1 to 9, for example 0 or 10.
			throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	/// <summary>
	/// Forwards to RepositoryCore; it must not be called after Destroy, because the repository
	/// array is then null and indexing it throws.
	/// </summary>
	public virtual void Core ()
	{
		this.RepositoryCore ();
	}

	public virtual void Destroy ()
	{
		// Repositories are released before the view instances they were built from, and each slot
		// is cleared so nothing keeps a reference to a released pool.
		for (int i = 1; i <= ParticleData.PARTICLE_TYPE_NUM; i ++) {
			// Slots that no resource set filled, and slot 0, are skipped by this null check.
			if (RuntimeServices.EqualityOperator (this._repositories [i], null)) {
				continue;
			}
			this._repositories [i].Destroy ();
			this._repositories [i] = null;
		}
		// After this line the manager is unusable: Core and every Act method index this array and
		// would throw.
		this._repositories = null;

		if (this._particleView1 != null)
			GameObject.Destroy (this._particleView1);
		if (this._particleView2 != null)
			GameObject.Destroy (this._particleView2);
		if (this._particleView3 != null)
			GameObject.Destroy (this._particleView3);
		if (this._particleView4 != null)
			GameObject.Destroy (this._particleView4);
		if (this._particleView5 != null)
			GameObject.Destroy (this._particleView5);
		if (this._particleView6 != null)
			GameObject.Destroy (this._particleView6);
		if (this._particleView7 != null)
			GameObject.Destroy (this._particleView7);
		if (this._particleView8 != null)
			GameObject.Destroy (this._particleView8);
		if (this._particleView9 != null)
			GameObject.Destroy (this._particleView9);
	}

	private void RepositoryCore ()
	{
		// Visits types in ascending index order and skips empty slots, so each loaded repository
		// gets exactly one Core call per invocation.
		for (int i = 1; i <= ParticleData.PARTICLE_TYPE_NUM; i ++) {
			if (RuntimeServices.EqualityOperator (this._repositories [i], null)) {
				continue;
			}
			this._repositories [i].Core ();
		}
	}

	public virtual ShadowParticle ActShadow (Transform owner)
	{
		// A ratio of 1 is passed, so the shadow keeps its original size.
		return this.ActShadow (owner, 1);
	}

	public virtual ShadowParticle ActShadow (Transform owner, float originalRatio)
	{
		// The repository returns null when it has no entity to hand out; then nothing is shown and
		// the caller receives null.
		BaseParticle particle = this._repositories [ParticleData.SHADOW_TYPE].GetParticleEntity ();
		if (particle != null) {
			ShadowParticle shadow = particle as ShadowParticle;
			shadow.SetActive (owner, originalRatio);
			return shadow;
		}
		return null;
	}

	/// <summary>
	/// Shows one shoot-blood splash, followed by between zero and
	/// SHOOT_BLOOD_WITH_DROP_BLOOD_MAX_NUM loose drops thrown the same way as the attack.
	/// </summary>
	public virtual void ActShootBlood (Vector3 activePos, bool attackFaceLeft)
	{
		BaseParticle particle = this._repositories [ParticleData.SHOOT_BLOOD_TYPE].GetParticleEntity ();
		if (particle != null) {
			BasePreAnimatedParticle bloodPrefab = particle as BasePreAnimatedParticle;
			bloodPrefab.SetActive (activePos, attackFaceLeft);
			// The 0f bound selects the float Range overload, and the cast truncates; with a max of
			// 5 a draw of 3.7 gives 3 drops, and 5 drops only come when the draw hits exactly 5.0.
			int rand = (int)UnityEngine.Random.Range (0f, NPCData.SHOOT_BLOOD_WITH_DROP_BLOOD_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				// Each drop takes its own pooled entity; if the pool runs dry, the remaining
				// iterations simply show fewer drops.
				particle = this._repositories [ParticleData.SINGLE_BLOOD_TYPE].GetParticleEntity ();
				if (particle != null) {
					BaseLiquidParticle dropBlood = particle as BaseLiquidParticle;
					dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.MEDIUM_X_RANGE, ParticleData.SMALL_Y_RANGE);
				}
			}
		}
	}

	/// <summary>
	/// Bites have no attack direction, so the splash and every drop each get an independent coin
	/// flip for facing.
	/// </summary>
	public virtual void ActPlayerBiteBlood (Vector3 activePos)
	{
		BaseParticle particle = this._repositories [ParticleData.CENTER_BLOOD_TYPE].GetParticleEntity ();
		if (particle != null) {
			bool attackFaceLeft = false;
			// Random.value lies in 0 to 1, so this sets left-facing on roughly half the calls.
			if (UnityEngine.Random.value > 0.5f)
				attackFaceLeft = true;

			BasePreAnimatedParticle bloodPrefab = particle as BasePreAnimatedParticle;
			bloodPrefab.SetActive (activePos, attackFaceLeft);
			int rand = (int)UnityEngine.Random.Range (0f, PlayerData.BITE_BLOOD_WITH_DROP_BLOOD_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				particle = this._repositories [ParticleData.SINGLE_BLOOD_TYPE].GetParticleEntity ();
				if (particle != null) {
					attackFaceLeft = false;
					if (UnityEngine.Random.value > 0.5f)
						attackFaceLeft = true;
					BaseLiquidParticle dropBlood = particle as BaseLiquidParticle;
					dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.MEDIUM_X_RANGE, ParticleData.MEDIUM_Y_RANGE);
				}
			}
		}
	}
	
	public virtual void ActNPCDieBlood (Vector3 activePos, bool attackFaceLeft)
	{
		// The central splash gates everything else: if the pool has no splash entity, no drops,
		// meat or solid bits are shown either.
		BaseParticle particle = this._repositories [ParticleData.CENTER_BLOOD_TYPE].GetParticleEntity ();
		if (particle != null) {
			BasePreAnimatedParticle bloodPrefab = particle as BasePreAnimatedParticle;
			bloodPrefab.SetActive (activePos, attackFaceLeft);
			// Three separate counts are drawn between each pair of min and max constants, so the
			// amounts of blood drops, meat pieces and solid bits vary independently.
			int rand = (int)UnityEngine.Random.Range (NPCData.DIE_BLOOD_WITH_DROP_BLOOD_MIN_NUM, NPCData.DIE_BLOOD_WITH_DROP_BLOOD_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				particle = this._repositories [ParticleData.SINGLE_BLOOD_TYPE].GetParticleEntity ();
				if (particle != null) {
					BaseLiquidParticle dropBlood = particle as BaseLiquidParticle;
					// Liquid drops and meat use the large spread ranges, while the solid bits
					// below use the medium ranges.
					dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.LARGE_X_RANGE, ParticleData.LARGE_Y_RANGE);
				}
			}
	
			rand = (int)UnityEngine.Random.Range (NPCData.DIE_BLOOD_WITH_DROP_MEAT_MIN_NUM, NPCData.DIE_BLOOD_WITH_DROP_MEAT_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				particle = this._repositories [ParticleData.SINGLE_MEAT_BLOOD_TYPE].GetParticleEntity ();
				if (particle != null) {
					BaseLiquidParticle dropBlood = particle as BaseLiquidParticle;
					dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.LARGE_X_RANGE, ParticleData.LARGE_Y_RANGE);
				}
			}
			
			rand = (int)UnityEngine.Random.Range (NPCData.DIE_BLOOD_WITH_DROP_SOLID_MIN_NUM, NPCData.DIE_BLOOD_WITH_DROP_SOLID_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				particle = this._repositories [ParticleData.SINGLE_SOLID_BLOOD_TYPE].GetParticleEntity ();
				if (particle != null) {
					BaseSolidParticle dropBlood = particle as BaseSolidParticle;
					dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.MEDIUM_X_RANGE, ParticleData.MEDIUM_Y_RANGE);
				}
			}
		}
	}

	/// <summary>
	/// Shows the spawn ground effect one unit lower on z than the requested point; eliteEffect is
	/// passed through to the particle unchanged.
	/// </summary>
	public virtual void ActNPCBornGround (Vector3 activePos, bool eliteEffect)
	{
		BaseParticle particle = this._repositories [ParticleData.BORN_EFFECT_TYPE].GetParticleEntity ();
		if (particle != null) {
			BornEffectParticle bornGround = particle as BornEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 1);
			bornGround.SetActive (realActivePos, true, eliteEffect);
		}
	}
	
	/// <summary>
	/// The ice-burst effect's y is derived from depth rather than taken from activePos, while the
	/// shards use the original position.
	/// </summary>
	public virtual void ActFreezeSolidDieExplode (Vector3 activePos, bool attackFaceLeft)
	{
		BaseParticle particle = this._repositories [ParticleData.FREEZE_EXPLODE_TYPE].GetParticleEntity ();
		if (particle != null) {
			FreezeExplodeEffectParticle dieEfffect = particle as FreezeExplodeEffectParticle;
			// For activePos (30, 5, 50) the burst lands at z 40 and y 40 * Z_Y_RATIO, and the
			// original y of 5 is ignored.
			Vector3 realActivePos = new Vector3 (activePos.x, (activePos.z - 10) * LevelConstants.Z_Y_RATIO, activePos.z-10);
			dieEfffect.SetScale (0.7f);
			// The burst faces opposite to attackFaceLeft, while the shards below keep the attack
			// direction.
			dieEfffect.SetActive (realActivePos, !attackFaceLeft);
		}
		
		// This sits outside the previous if, so shards are still thrown when no burst entity was
		// available.
		int rand = (int)UnityEngine.Random.Range (NPCData.DIE_BLOOD_WITH_DROP_SOLID_MIN_NUM, NPCData.DIE_BLOOD_WITH_DROP_SOLID_MAX_NUM);
		for (int i = 0; i < rand; i++) {
			particle = this._repositories [ParticleData.FREEZE_SOLID_TYPE].GetParticleEntity ();
			if (particle != null) {
				BaseSolidParticle dropBlood = particle as BaseSolidParticle;
				dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.LARGE_X_RANGE, ParticleData.LARGE_Y_RANGE);
			}
		}
	}
	
	public virtual void ActFreezeSolidExplode (Vector3 activePos)
	{
		// activePos is a struct parameter, so raising y here only affects this call; every shard
		// starts BORN_OFFSET_ON_Y above the given point.
		activePos.y = activePos.y + NPCData.BORN_OFFSET_ON_Y;
		
		int rand = (int)UnityEngine.Random.Range (NPCData.DIE_BLOOD_WITH_DROP_SOLID_MIN_NUM, NPCData.DIE_BLOOD_WITH_DROP_SOLID_MAX_NUM);
		for (int i = 0; i < rand; i++) {
			BaseParticle particle = this._repositories [ParticleData.FREEZE_SOLID_TYPE].GetParticleEntity ();
			if (particle != null) {
				bool attackFaceLeft = false;
				if (UnityEngine.Random.value > 0.5f)
					attackFaceLeft = true;
				
				BaseSolidParticle dropBlood = particle as BaseSolidParticle;
				dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.SMALL_X_RANGE, ParticleData.SMALL_Y_RANGE);
			}
		}
	}
	
	/// <summary>
	/// Plays the explosion effect 10 units lower on z, then throws ground debris from a raised
	/// point, each piece with a random facing.
	/// </summary>
	public virtual void ActContainerExplode (Vector3 activePos)
	{
		BaseParticle particle = this._repositories [ParticleData.EXPLODE_EFFECT_TYPE].GetParticleEntity ();
		if (particle != null) {
			ContainerExplodeEffectParticle bornGround = particle as ContainerExplodeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 10);
			((BasePreAnimatedParticle)bornGround).SetActive (realActivePos, true);
			
			// The effect itself was placed before this raise, so only the debris starts higher.
			activePos.y = activePos.y + NPCData.BORN_OFFSET_ON_Y;
			int rand = (int)UnityEngine.Random.Range (NPCData.BORN_WITH_DROP_GROUND_SOLID_MIN_NUM, NPCData.BORN_WITH_DROP_GROUND_SOLID_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				BaseSolidParticle dropGround = this._repositories [ParticleData.SINGLE_SOLID_GROUND_TYPE].GetParticleEntity () as BaseSolidParticle;
				if (dropGround != null) {
					bool attackFaceLeft = false;
					if (UnityEngine.Random.value > 0.5f)
						attackFaceLeft = true;
					dropGround.SetActive (activePos, attackFaceLeft, ParticleData.MEDIUM_X_RANGE, ParticleData.LARGE_Y_RANGE);
				}
			}
		}
	}
	
	/// <summary>
	/// Combines a bomb explosion (material 2, full scale) at z minus 8 with a tesla effect at z
	/// minus 10; the tesla effect is only attempted when a bomb entity was available.
	/// </summary>
	public virtual void ActTeslaExplode (Vector3 activePos)
	{
		BaseParticle particle = this._repositories [ParticleData.EXPLODE_NPC_EFFECT_TYPE].GetParticleEntity ();
		if (particle != null) {
			BombExplodeEffectParticle bornGround = particle as BombExplodeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 8);
			bornGround.SetMaterial (2);
			bornGround.SetScale (1);
			bornGround.SetActive (realActivePos, true);
			
			// The tesla pool can run dry on its own; then only the bomb explosion is shown.
			particle = this._repositories [ParticleData.TESLA_EXPLODE_TYPE].GetParticleEntity ();
			TeslaExplodeEffectParticle bloodPrefab = particle as TeslaExplodeEffectParticle;
			realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 10);
			if (bloodPrefab != null)
				((BasePreAnimatedParticle)bloodPrefab).SetActive (realActivePos, true);
		}
	}
	
	/// <summary>
	/// Same pairing as ActTeslaExplode but with material 1, scale 0.3 and the dummy explosion as
	/// the second effect.
	/// </summary>
	public virtual void ActThrow_1_Explode (Vector3 activePos)
	{
		BaseParticle particle = this._repositories [ParticleData.EXPLODE_NPC_EFFECT_TYPE].GetParticleEntity ();
		if (particle != null) {
			BombExplodeEffectParticle bornGround = particle as BombExplodeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 8);
			bornGround.SetMaterial (1);
			bornGround.SetScale (0.3f);
			bornGround.SetActive (realActivePos, true);
			
			particle = this._repositories [ParticleData.DUMMY_EXPLODE_TYPE].GetParticleEntity ();
			DummyExplodeEffectParticle bloodPrefab = particle as DummyExplodeEffectParticle;
			realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 10);
			if (bloodPrefab != null)
				((BasePreAnimatedParticle)bloodPrefab).SetActive (realActivePos, true);
		}
	}
	
	/// <summary>
	/// Plays a small bomb explosion (material 1, scale 0.4) and adds a freshly instantiated
	/// particle prefab that is not taken from any pool.
	/// </summary>
	public virtual void ActNPCThrow_Explode (Vector3 activePos)
	{
		BaseParticle particle = this._repositories [ParticleData.EXPLODE_NPC_EFFECT_TYPE].GetParticleEntity ();
		if (particle != null) {
			BombExplodeEffectParticle bornGround = particle as BombExplodeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 8);
			bornGround.SetMaterial (1);
			bornGround.SetScale (0.4f);
			bornGround.SetActive (realActivePos, true);
			
			// A new instance is created from Resources on every call, and this class keeps no
			// reference to it, so its removal has to happen elsewhere.
			GameObject obj = GameObject.Instantiate (Resources.Load ("Effect/PureParticle/NPCThrowExplodeParticle") as GameObject) as GameObject;
			// Offsetting by -5 on z puts it at activePos.z minus 13, five units beyond the
			// explosion sprite.
			obj.transform.position = realActivePos + new Vector3 (0, 0, -5);
			// Only the first material's render queue is changed, which sets its draw order against
			// the other effects.
			obj.renderer.materials [0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		}
	}
	
	/// <summary>
	/// Plays the NPC bomb effect, then throws two independently counted batches: POSION_SOLID_TYPE
	/// chunks and POSION_SINGLE_BLOOD_TYPE drops, both using the ground-debris count constants.
	/// </summary>
	public virtual void ActNPCBombExplode (Vector3 activePos)
	{
		BaseParticle particle = this._repositories [ParticleData.NPC_BMOB_EXPLODE_TYPE].GetParticleEntity ();
		if (particle != null) {
			NPCBombExplodeEffectParticle dummyExplode = particle as NPCBombExplodeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 10);
			((BasePreAnimatedParticle)dummyExplode).SetActive (realActivePos, true);
			
			// Raised after the effect was placed, so only the thrown pieces start BORN_OFFSET_ON_Y
			// higher.
			activePos.y = activePos.y + NPCData.BORN_OFFSET_ON_Y;
			int rand = (int)UnityEngine.Random.Range (NPCData.BORN_WITH_DROP_GROUND_SOLID_MIN_NUM, NPCData.BORN_WITH_DROP_GROUND_SOLID_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				BaseSolidParticle dropGround = this._repositories [ParticleData.POSION_SOLID_TYPE].GetParticleEntity () as BaseSolidParticle;
				if (dropGround != null) {
					bool attackFaceLeft = false;
					if (UnityEngine.Random.value > 0.5f)
						attackFaceLeft = true;
					dropGround.SetActive (activePos, attackFaceLeft, ParticleData.MEDIUM_X_RANGE, ParticleData.LARGE_Y_RANGE);
				}
			}
			
			rand = (int)UnityEngine.Random.Range (NPCData.BORN_WITH_DROP_GROUND_SOLID_MIN_NUM, NPCData.BORN_WITH_DROP_GROUND_SOLID_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				particle = this._repositories [ParticleData.POSION_SINGLE_BLOOD_TYPE].GetParticleEntity ();
				if (particle != null) {
					BaseLiquidParticle dropBlood = particle as BaseLiquidParticle;
					bool attackFaceLeft = false;
					if (UnityEngine.Random.value > 0.5f)
						attackFaceLeft = true;
					dropBlood.SetActive (activePos, attackFaceLeft, ParticleData.MEDIUM_X_RANGE, ParticleData.LARGE_Y_RANGE);
				}
			}
		}
	}

	public virtual void ActBombExplode (Vector3 activePos)
	{
		// Keeps the ground part of the explosion visible.
		this.ActBombExplode (activePos, false);
	}

	/// <summary>
	/// Full-scale bomb explosion at z minus 10, an extra unpooled particle prefab lifted above the
	/// blast, and a burst of ground debris; hideGround only suppresses the explosion's ground part.
	/// </summary>
	public virtual void ActBombExplode (Vector3 activePos, bool hideGround)
	{
		BaseParticle particle = this._repositories [ParticleData.EXPLODE_NPC_EFFECT_TYPE].GetParticleEntity ();
		if (particle != null) {
			BombExplodeEffectParticle bornGround = particle as BombExplodeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 10);
			bornGround.SetMaterial (1);
			bornGround.SetScale (1);
			bornGround.SetActive (realActivePos, true);
			
			if (hideGround)
				bornGround.HideGround ();
				
			// The extra particle starts at activePos, moves 30 lower on z and 80 higher on y; for
			// activePos (100, 20, 50) it ends at (100, 100, 20).
			GameObject obj = GameObject.Instantiate (Resources.Load ("Effect/PureParticle/ContainerExplodeParticle") as GameObject) as GameObject;
			obj.transform.position = activePos;
			Vector3 objPos = obj.transform.position;
			objPos.z = objPos.z - 30;
			obj.transform.position = objPos;
			objPos = obj.transform.position;
			objPos.y = objPos.y + 80;
			obj.transform.position = objPos;
			obj.renderer.materials [0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		
			// The debris uses the raised y, while the explosion was already placed at the original
			// height.
			activePos.y = activePos.y + NPCData.BORN_OFFSET_ON_Y;
			int rand = (int)UnityEngine.Random.Range (NPCData.BORN_WITH_DROP_GROUND_SOLID_MIN_NUM, NPCData.BORN_WITH_DROP_GROUND_SOLID_MAX_NUM);
			for (int i = 0; i < rand; i++) {
				BaseSolidParticle dropGround = this._repositories [ParticleData.SINGLE_SOLID_GROUND_TYPE].GetParticleEntity () as BaseSolidParticle;
				if (dropGround != null) {
					bool attackFaceLeft = false;
					if (UnityEngine.Random.value > 0.5f)
						attackFaceLeft = true;
					dropGround.SetActive (activePos, attackFaceLeft, ParticleData.MEDIUM_X_RANGE, ParticleData.LARGE_Y_RANGE);
				}
			}
		}
	}

	/// <summary>
	/// The smoke is placed one unit higher on z than the requested point, the opposite direction to
	/// most effects here, and faces as the caller asks.
	/// </summary>
	public virtual void ActRPGSmoke (Vector3 activePos, bool isFaceLeft)
	{
		BaseParticle particle = this._repositories [ParticleData.RPGSMOKE_TYPE].GetParticleEntity ();
		if (particle != null) {
			RPGSmokeEffectParticle bornGround = particle as RPGSmokeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z + 1);
			((BasePreAnimatedParticle)bornGround).SetActive (realActivePos, isFaceLeft);
		}
	}
	
	/// <summary>
	/// Freeze smoke sits one unit lower on z and keeps the caller's facing unchanged.
	/// </summary>
	public virtual void ActFreezeSmoke (Vector3 activePos, bool isFaceLeft)
	{
		BaseParticle particle = this._repositories [ParticleData.FREEZE_SMOKE_TYPE].GetParticleEntity ();
		if (particle != null) {
			FreezeSmokeEffectParticle bornGround = particle as FreezeSmokeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 1);
			((BasePreAnimatedParticle)bornGround).SetActive (realActivePos, isFaceLeft);
		}
	}
	
	/// <summary>
	/// Speed, scale, spin and bounce settings are passed straight to the shell, but the facing flag
	/// is inverted first.
	/// </summary>
	public virtual void ActBulletShell (Vector3 activePos, bool attackFaceLeft, Vector2 xSpeedRange, Vector2 ySpeedRange, Vector2 zSpeedRange, Vector2 scaleRange, int angleSpeed, int hitGroundTotalCount)
	{
		// The as-cast gives null both when the pool is empty and when the entity is not a
		// BaseSolidParticle, and either case skips the shell.
		BaseSolidParticle bulletShell = this._repositories [ParticleData.BULLET_SHELL_TYPE].GetParticleEntity () as BaseSolidParticle;
		if (!RuntimeServices.EqualityOperator (bulletShell, null))
			bulletShell.SetActive (activePos, !attackFaceLeft, xSpeedRange, ySpeedRange, zSpeedRange, scaleRange, angleSpeed, hitGroundTotalCount);
	}

	/// <summary>
	/// Full-scale version of the freeze burst; unlike ActFreezeSolidDieExplode it keeps the given y
	/// and facing, and throws no shards.
	/// </summary>
	public virtual void ActFreezeExplode (Vector3 activePos, bool isFaceLeft)
	{
		BaseParticle particle = this._repositories [ParticleData.FREEZE_EXPLODE_TYPE].GetParticleEntity ();
		if (particle != null) {
			FreezeExplodeEffectParticle freezeExplode = particle as FreezeExplodeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 10);
			freezeExplode.SetScale (1);
			freezeExplode.SetActive (realActivePos, isFaceLeft);
		}
	}

	/// <summary>
	/// Spray smoke sits five units lower on z than the requested point.
	/// </summary>
	public virtual void ActSpraySmoke (Vector3 activePos, bool isFaceLeft)
	{
		BaseParticle particle = this._repositories [ParticleData.SPRAY_SMOKE_TYPE].GetParticleEntity ();
		if (particle != null) {
			SpraySmokeEffectParticle spraySmoke = particle as SpraySmokeEffectParticle;
			Vector3 realActivePos = new Vector3 (activePos.x, activePos.y, activePos.z - 5);
			((BasePreAnimatedParticle)spraySmoke).SetActive (realActivePos, isFaceLeft);
		}
	}
}
