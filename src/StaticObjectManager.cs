/*
 * Owns the level's static objects, keeping areas, barriers, containers and goods in separate
 * lists, building each from a child transform of one instantiated view prefab and tagging it with
 * a runtime ID that encodes its category. Core runs each frame: it destroys flagged objects and,
 * except areas, those outside the level's x span plus a margin, then updates the rest and advances
 * an optional shrinking container-generator window. In PvP levels the server sends area, container
 * and good creations by RPC, and peers rebuild them through the matching Remote method under the
 * same runtime ID, marked not local.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class StaticObjectManager {
	/// <summary>
	/// Number of bits the category ID is shifted left within a runtime ID;
	/// GetCategoryIDFromRuntimeID shifts back by the same amount, so both must agree.
	/// </summary>
	[NonSerialized]
	static int CATEGORY_ID_SHIFT=16;
	/// <summary>
	/// One counter shared by every category; it is incremented before use, so the first ID built
	/// carries sequence 1, and nothing here resets it.
	/// </summary>
	int _sequenceID;
	
	/// <summary>
	/// One list per category; the category bits in a runtime ID tell GetStaticObjectByRuntimeID
	/// which list to search.
	/// </summary>
	List<BaseArea> _areaList;
	List<BaseBarrier> _barrierList;
	List<BaseContainer> _containerList;
	List<BaseGood> _goodList;
	
	/// <summary>
	/// Instantiated prefab whose child transforms, found by the paths in
	/// STATIC_OBJECT_TRANSFORM_PATH, are handed to each new object's constructor.
	/// </summary>
	GameObject _staticObjectView;
	
	/// <summary>
	/// Bounds and closing speed of the container generator window; they are only advanced while
	/// _containerGeneratorActive is true.
	/// </summary>
	float _containerGenerateLeftX;
	float _containerGenerateRightX;
	float _containerGenerateShrinkVelocity;
	bool _containerGeneratorActive;
	
	public StaticObjectManager() {
		_areaList=new List<BaseArea>();
		_barrierList=new List<BaseBarrier>();
		_containerList=new List<BaseContainer>();
		_goodList=new List<BaseGood>();
		// The view must exist before any Create method runs, since each one looks up a child
		// transform on it.
		_staticObjectView=UnityEngine.Object.Instantiate(Resources.Load(StaticObjectData.STATIC_OBJECT_RESOURCES_PATH,typeof(GameObject)))
			as GameObject;
		Init();
	}
	
	void Init() {
		_containerGenerateLeftX=0;
		_containerGenerateRightX=0;
		_containerGenerateShrinkVelocity=0;
		_containerGeneratorActive=false;
	}
	
	/// <summary>
	/// Destroys every object in the order containers, goods, barriers, areas. Removing at i and
	/// stepping i back keeps the index on the element that slid into slot i, so each loop empties
	/// its list one element at a time.
	/// </summary>
	public virtual void Destroy() {
		for(int i=0;i<_containerList.Count;++i) {
			_containerList[i].Destory();
			_containerList[i]=null;
			_containerList.RemoveAt(i);
			--i;
		}
		for(int i=0;i<_goodList.Count;++i) {
			_goodList[i].Destory();
			_goodList[i]=null;
			_goodList.RemoveAt(i);
			--i;
		}
		for(int i=0;i<_barrierList.Count;++i) {
			_barrierList[i].Destory();
			_barrierList[i]=null;
			_barrierList.RemoveAt(i);
			--i;
		}
		for(int i=0;i<_areaList.Count;++i) {
			_areaList[i].Destory();
			_areaList[i]=null;
			_areaList.RemoveAt(i);
			--i;
		}
		_staticObjectView=null;
	}
	
	public virtual void Core() {
		// The kept span is the level span widened by OBJECT_REMOVE_RANGE on each side; for example
		// a level from 100 to 300 with a range of 50 keeps containers, goods and barriers whose x
		// lies in 50..350 inclusive.
		float leftBorder=MonoBasicLevel.levelManager.GetLevelLeftX()-LevelConstants.OBJECT_REMOVE_RANGE;
		float rightBorder=MonoBasicLevel.levelManager.GetLevelRightX()+LevelConstants.OBJECT_REMOVE_RANGE;
		
		bool isAnyObjectRemove=false;
		// Containers, goods and barriers are removed when flagged or when outside that span, using
		// the same remove-then-step-back pattern as Destroy.
		for(int i=0;i<_containerList.Count;++i) {
			if(!_containerList[i].IsToBeDestory()
					&&_containerList[i].GetPosition().x>=leftBorder
				&&_containerList[i].GetPosition().x<=rightBorder)
				continue;
			
			_containerList[i].Destory();
			_containerList[i]=null;
			_containerList.RemoveAt(i);
			--i;
			
			isAnyObjectRemove=true;
		}
		for(int i=0;i<_goodList.Count;++i) {
			if(!_goodList[i].IsToBeDestory()
					&&_goodList[i].GetPosition().x>=leftBorder
				&&_goodList[i].GetPosition().x<=rightBorder)
				continue;
				
			_goodList[i].Destory();
			_goodList[i]=null;
			_goodList.RemoveAt(i);
			--i;
			
			isAnyObjectRemove=true;
		}
		for(int i=0;i<_barrierList.Count;++i) {
			if(!_barrierList[i].IsToBeDestory()
					&&_barrierList[i].GetPosition().x>=leftBorder
				&&_barrierList[i].GetPosition().x<=rightBorder)
				continue;
				
			_barrierList[i].Destory();
			_barrierList[i]=null;
			_barrierList.RemoveAt(i);
			--i;
				
			isAnyObjectRemove=true;
		}
		// Areas are removed only when flagged; their position is never checked.
		for(int i=0;i<_areaList.Count;++i) {
			if(!_areaList[i].IsToBeDestory())
				continue;
				
			_areaList[i].Destory();
			_areaList[i]=null;
			_areaList.RemoveAt(i);
			--i;
			
			isAnyObjectRemove=true;
		}
		
		// A full collection runs only on frames where something was removed.
		if(isAnyObjectRemove)
			GC.Collect();
		
		// Updating after the removal pass means objects destroyed this frame get no Core call.
		for(int i=0;i<_containerList.Count;++i)
			_containerList[i].Core();
		for(int i=0;i<_goodList.Count;++i)
			_goodList[i].Core();
		for(int i=0;i<_barrierList.Count;++i)
			_barrierList[i].Core();
		for(int i=0;i<_areaList.Count;++i)
			_areaList[i].Core();

		ContainerGeneratorUpdate();
	}
	
	/// <summary>
	/// Draws the generator's left and right bounds as blue vertical lines from y 0 to screen height
	/// at z 0.
	/// </summary>
	public virtual void GizmoCore() {
		Gizmos.color=Color.blue;
		Gizmos.DrawLine(new Vector3(_containerGenerateRightX,0,0),
			new Vector3(_containerGenerateRightX,GlobalVars.GetScreenHeight(),0));
		Gizmos.DrawLine(new Vector3(_containerGenerateLeftX,0,0),
			new Vector3(_containerGenerateLeftX,GlobalVars.GetScreenHeight(),0));
	}
	
	/// <summary>
	/// Opens a window between leftX and rightX that closes from both sides at shrinkVelocity units
	/// per second; a reversed range or a negative speed throws. A second call replaces any active
	/// window.
	/// </summary>
	public virtual void CreateContainerGenerator(float leftX,float rightX,float shrinkVelocity) {
		if(!(leftX<=rightX&&shrinkVelocity>=0))
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			
		_containerGenerateLeftX=leftX;
		_containerGenerateRightX=rightX;
		_containerGenerateShrinkVelocity=shrinkVelocity;
		_containerGeneratorActive=true;
	}
	
	/// <summary>
	/// Each frame both bounds move inward by shrinkVelocity*deltaTime, e.g. 0..100 at speed 10 with
	/// deltaTime 0.5 becomes 5..95. If the bounds have met or crossed while the generator is
	/// active, an exception is thrown.
	/// </summary>
	void ContainerGeneratorUpdate() {
		if(!_containerGeneratorActive)
			return;
		if(_containerGenerateLeftX<_containerGenerateRightX) {
			_containerGenerateLeftX+=_containerGenerateShrinkVelocity*Time.deltaTime;
			_containerGenerateRightX-=_containerGenerateShrinkVelocity*Time.deltaTime;
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			
		// Leaving through the right bound reports true to the level design and through the left
		// bound false; either way the generator switches off, so it reports at most once per
		// CreateContainerGenerator call.
		Vector3 playerPos=MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		if(playerPos.x>_containerGenerateRightX) {
			_containerGeneratorActive=false;
			MonoBasicLevel.levelManager.GetLevelDesign().ContainerGeneratorOnTrigger(true);
		}
		else if(playerPos.x<_containerGenerateLeftX) {
			_containerGeneratorActive=false;
			MonoBasicLevel.levelManager.GetLevelDesign().ContainerGeneratorOnTrigger(false);
		}
	}
	
	/// <summary>
	/// Distance is measured in the x-z plane only, and a hit is inclusive: a container 3 units away
	/// with collision radius 3 counts. Returns on the first hit.
	/// </summary>
	public virtual bool TestAllContainerCollision(float testX,float testZ) {
		for(int i=0;i<_containerList.Count;++i) {
			Vector3 pos=_containerList[i].GetPosition();
		
			float detaX=pos.x-testX;
			float detaZ=pos.z-testZ;
			float dist=Mathf.Sqrt(detaX*detaX+detaZ*detaZ);
			if(dist<=StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[_containerList[i].GetTypeID()])
				return true;
		}
		return false;
	}
	/// <summary>
	/// Same test as TestAllContainerCollision, run over barriers.
	/// </summary>
	public virtual bool TestAllBarrierCollision(float testX,float testZ) {
		for(int i=0;i<_barrierList.Count;++i) {
			Vector3 pos=_barrierList[i].GetPosition();
		
			float detaX=pos.x-testX;
			float detaZ=pos.z-testZ;
			float dist=Mathf.Sqrt(detaX*detaX+detaZ*detaZ);
			if(dist<=StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[_barrierList[i].GetTypeID()])
				return true;
		}
		return false;
	}
	/// <summary>
	/// Containers are checked first and barriers only if no container was hit; goods and areas
	/// never block.
	/// </summary>
	public virtual bool TestAllCollisionObjectCollision(float testX,float testZ) {
		bool isCol=TestAllContainerCollision(testX,testZ);
		if(!isCol) {
			isCol=TestAllBarrierCollision(testX,testZ);
		}
		
		return isCol;
	}
	
	/// <summary>
	/// The runtime ID is generated before the type check, and only DESTINATION_01_TYPE is accepted.
	/// Unlike barriers and containers, no collision check is made.
	/// </summary>
	public virtual int CreateArea(int typeID,int bornX,int bornZ) {
		BaseArea area=null;
		int runtimeID=GenerateNextRuntimeIDByType(typeID);

		if(typeID==StaticObjectData.DESTINATION_01_TYPE) {
			area=new Destination_01(_staticObjectView.transform.Find(
				StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.DESTINATION_01_TYPE]),
				bornX,bornZ,runtimeID);
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		if(area!=null) {
			_areaList.Add(area);
			
			// Only the server broadcasts, sending its runtime ID so CreateAreaRemote on the peers
			// builds the area under the same ID.
			if(MonoBasicLevel.levelManager.IsPvPLevel()) {
				if(Network.isServer) {
					MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("CreateAreaRemote",RPCMode.Others,
						typeID,bornX,bornZ,runtimeID);
				}
			}
			
			return area.GetRuntimeID();
		}

		return 0;
	}

	/// <summary>
	/// Returns 0 without creating anything when the point overlaps an NPC, container or barrier.
	/// Barriers are not sent over the network.
	/// </summary>
	public virtual int CreateBarrier(int typeID,int bornX,int bornZ) {
		if(!MonoBasicLevel.levelManager.GetNPCManager().TestAllNPCCollision(bornX,bornZ)&&
			!TestAllCollisionObjectCollision(bornX,bornZ)) {
			BaseBarrier barrier=null;
			
			if(typeID==StaticObjectData.BARRIER_01_TYPE) {
				barrier=new Barrier_01(_staticObjectView.transform.Find(
						StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.BARRIER_01_TYPE]),
						bornX,bornZ,GenerateNextRuntimeIDByType(typeID));
			}
			else
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

			if(barrier!=null) {
				_barrierList.Add(barrier);
				return barrier.GetRuntimeID();
			}
		}

		return 0;
	}
	
	public virtual int CreateContainerWithSpecificGood(int typeID,int bornX,int bornZ,List<int> dropList
		,bool drop) {
		// Same placement check as CreateBarrier, returning 0 when blocked; dropList and drop go to
		// the container's constructor unchanged.
		if(!MonoBasicLevel.levelManager.GetNPCManager().TestAllNPCCollision(bornX,bornZ)&&
			!TestAllCollisionObjectCollision(bornX,bornZ)) {
			BaseContainer container=null;
			int runtimeID=GenerateNextRuntimeIDByType(typeID);
			
			if(typeID==StaticObjectData.CONTAINER_01_TYPE) {
				container=new Container_01(_staticObjectView.transform.Find(
						StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.CONTAINER_01_TYPE]),
						bornX,bornZ,dropList,runtimeID,drop);
			}
			else if(typeID==StaticObjectData.CONTAINER_02_TYPE) {
				container=new Container_02(_staticObjectView.transform.Find(
						StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.CONTAINER_02_TYPE]),
						bornX,bornZ,dropList,runtimeID,drop);
			}
			else if(typeID==StaticObjectData.CONTAINER_03_TYPE) {
				container=new Container_03(_staticObjectView.transform.Find(
						StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.CONTAINER_03_TYPE]),
						bornX,bornZ,dropList,runtimeID,drop);
			}
			else
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			
			if(container!=null) {
				_containerList.Add(container);
				
				if(MonoBasicLevel.levelManager.IsPvPLevel()) {
					if(Network.isServer) {
						// The drop list is flattened to a string for the RPC, and
						// CreateContainerRemote parses it back with
						// ListUtils.ConvertStringToIntList.
						MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("CreateContainerRemote",RPCMode.Others,
							typeID,bornX,bornZ,runtimeID,ListUtils.ConvertIntListToString(dropList),drop);
					}
				}
			
				return container.GetRuntimeID();
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Picks a weighted random container type, where a NULL_TYPE draw means no container and
	/// returns 0. The float position is truncated toward zero, e.g. x 12.7 becomes 12 and -3.4
	/// becomes -3.
	/// </summary>
	public virtual int CreateRandomContainerWithSpecificGood(Vector3 dropPos,
		List<int> dropList,bool drop) {
		
		int containerDropType=GenerateRandContainerDropType();
		if(containerDropType==StaticObjectData.NULL_TYPE)
			return 0;
	
		return CreateContainerWithSpecificGood(containerDropType,(int)dropPos.x,(int)dropPos.z
			,dropList,drop);
	}
	
	/// <summary>
	/// Pulls z back inside the level before creating the good; NULL_TYPE yields 0 and creates
	/// nothing.
	/// </summary>
	public virtual int CreateSpecificContainerGood(Vector3 dropPos,int dropType) {
		if(dropType!=StaticObjectData.NULL_TYPE) {
			dropPos=AdjustBorderDetect(dropPos);
			return CreateGood(dropType,(int)dropPos.x,(int)dropPos.z);
		}
		else
			return 0;
	}

	/// <summary>
	/// Only z changes, and only when outside the bounds: with a lower bound of 0, z -3 becomes 5,
	/// while a z inside the bounds is returned as is. x is never touched.
	/// </summary>
	public virtual Vector3 AdjustBorderDetect(Vector3 dropPos) {
		if(dropPos.z<MonoBasicLevel.levelManager.GetLevelLowerZ()) {
			dropPos.z=MonoBasicLevel.levelManager.GetLevelLowerZ()+5;
		}
		else if(dropPos.z>MonoBasicLevel.levelManager.GetLevelUpperZ()) {
			dropPos.z=MonoBasicLevel.levelManager.GetLevelUpperZ()-5;
		}
		return dropPos;
	}
	
	/// <summary>
	/// Accepts only INFINITE_01_TYPE and throws otherwise; unlike CreateGood it has no client check
	/// and sends no RPC.
	/// </summary>
	public virtual int CreateInfinite(int typeID,int bornX,int bornZ,List<InfiniteBuffMeta> buffList) {
	    BaseGood good=null;
	    
		if(typeID==StaticObjectData.INFINITE_01_TYPE) {
			good=new Infinite_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.INFINITE_01_TYPE]),
					bornX,bornZ,buffList,GenerateNextRuntimeIDByType(typeID));
			_goodList.Add(good);
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		if(good!=null) {
			return good.GetRuntimeID();
		}
		
		return 0;
	}
	
	/// <summary>
	/// Clients return -1 without creating anything, so goods reach a client only through
	/// CreateGoodRemote. This -1 differs from the 0 the other Create methods return for a blocked
	/// placement. No collision check is made.
	/// </summary>
	public virtual int CreateGood(int typeID,int bornX,int bornZ) {
	    BaseGood good=null;
	    
	    if(Network.isClient)
	    	return -1;
	    
		if(typeID==StaticObjectData.AMMO_01_TYPE) {
			good=new Ammo_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.AMMO_01_TYPE]),
					bornX,bornZ,GenerateNextRuntimeIDByType(typeID));
			_goodList.Add(good);
		}
		else if(typeID==StaticObjectData.MONEY_01_TYPE) {
			good=new Money_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.MONEY_01_TYPE]),
					bornX,bornZ,GenerateNextRuntimeIDByType(typeID));
			_goodList.Add(good);
		}
		else if(typeID==StaticObjectData.MONEY_02_TYPE) {
			good=new Money_02(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.MONEY_02_TYPE]),
					bornX,bornZ,GenerateNextRuntimeIDByType(typeID));
			_goodList.Add(good);
		}
		else if(typeID==StaticObjectData.MEDIC_01_TYPE) {
			good=new Medic_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.MEDIC_01_TYPE]),
					bornX,bornZ,GenerateNextRuntimeIDByType(typeID));
			_goodList.Add(good);
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		if(MonoBasicLevel.levelManager.IsPvPLevel()) {
			if(Network.isServer) {
				MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("CreateGoodRemote",RPCMode.Others,
					typeID,bornX,bornZ,good.GetRuntimeID());
			}
		}
		
		return good.GetRuntimeID();
	}
	
	/// <summary>
	/// Weighted pick over the first length entries of possList: draws a value in 0..total and
	/// subtracts weights in order until it drops to zero or below. With weights {1,3,0} the total
	/// is 4; a draw of 2.5 becomes 1.5 after index 0 and -1.5 after index 1, so 1 is returned. A
	/// draw of exactly 0 returns 0, and if rounding leaves the value above zero after every entry
	/// the result is length.
	/// </summary>
	public virtual int GenerateRandType(float[] possList,int length) {
		float totalPoss=0;
		for(int i=0;i<length;++i) {
			totalPoss+=possList[i];
		}
		
		float rand=UnityEngine.Random.Range(0,totalPoss);

		int type=0;
		for(type=0;type<length;++type) {
			rand-=possList[type];

			if(rand<=0)
				break;
		}
		
		return type;
	}
	
	/// <summary>
	/// Combines the category shifted left by CATEGORY_ID_SHIFT, the next sequence number and
	/// STATIC_OBJ_RUNTIME_ID_PREFIX with bitwise OR; category 2 and sequence 5 give (2&lt;&lt;16)|5
	/// = 131077 before the prefix. The sequence advances even when the type is unknown and an
	/// exception follows.
	/// </summary>
	int GenerateNextRuntimeIDByType(int typeID) {
		++_sequenceID;
		
		int categoryID=0;
		if(typeID==StaticObjectData.CONTAINER_01_TYPE
			||typeID==StaticObjectData.CONTAINER_02_TYPE
			||typeID==StaticObjectData.CONTAINER_03_TYPE)
			categoryID=StaticObjectData.CONTAINER_CATEGORY_ID;
		else if(typeID==StaticObjectData.AMMO_01_TYPE
			||typeID==StaticObjectData.MONEY_01_TYPE
			||typeID==StaticObjectData.MONEY_02_TYPE
			||typeID==StaticObjectData.MEDIC_01_TYPE
			||typeID==StaticObjectData.INFINITE_01_TYPE)
			categoryID=StaticObjectData.GOOD_CATEGORY_ID;
		else if(typeID==StaticObjectData.BARRIER_01_TYPE)
			categoryID=StaticObjectData.BARRIER_CATEGORY_ID;
		else if(typeID==StaticObjectData.DESTINATION_01_TYPE)
			categoryID=StaticObjectData.AREA_CATEGORY_ID;
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		return (categoryID<<CATEGORY_ID_SHIFT)|_sequenceID|LevelConstants.STATIC_OBJ_RUNTIME_ID_PREFIX;
	}
	
	/// <summary>
	/// Keeps the bits selected by RUNTIME_ID_PREFIX_MASK and shifts them down by CATEGORY_ID_SHIFT,
	/// reversing the shift applied in GenerateNextRuntimeIDByType.
	/// </summary>
	public static int GetCategoryIDFromRuntimeID(int runtimeID) {
		return (runtimeID&LevelConstants.RUNTIME_ID_PREFIX_MASK)>>CATEGORY_ID_SHIFT;
	}
	
	/// <summary>
	/// Searches only the list for the ID's category and returns null if no object there has that
	/// ID; a category matching none of the four throws.
	/// </summary>
	public virtual BaseStaticObject GetStaticObjectByRuntimeID(int runtimeID) {
		int categoryID=GetCategoryIDFromRuntimeID(runtimeID);

		BaseStaticObject obj=null;
		int i=0;
		if(categoryID==StaticObjectData.CONTAINER_CATEGORY_ID) {
			for(i=0;i<_containerList.Count;++i) {
				if(_containerList[i].GetRuntimeID()==runtimeID) {
					obj=_containerList[i];
					break;
				}
			}
		}
		else if(categoryID==StaticObjectData.GOOD_CATEGORY_ID) {
			for(i=0;i<_goodList.Count;++i) {
				if(_goodList[i].GetRuntimeID()==runtimeID) {
					obj=_goodList[i];
					break;
				}
			}
		}
		else if(categoryID==StaticObjectData.BARRIER_CATEGORY_ID) {
			for(i=0;i<_barrierList.Count;++i) {
				if(_barrierList[i].GetRuntimeID()==runtimeID) {
					obj=_barrierList[i];
					break;
				}
			}
		}
		else if(categoryID==StaticObjectData.AREA_CATEGORY_ID) {
			for(i=0;i<_areaList.Count;++i) {
				if(_areaList[i].GetRuntimeID()==runtimeID) {
					obj=_areaList[i];
					break;
				}
			}
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		return obj;
	}
	
	/// <summary>
	/// The weight table is read with STATIC_OBJECT_TYPE_NUM+1 entries, and the chosen index is used
	/// directly as the container type ID.
	/// </summary>
	public virtual int GenerateRandContainerDropType() {
		return GenerateRandType(StaticObjectData.CONTAINER_DROP_POSSIBILITY,
			StaticObjectData.STATIC_OBJECT_TYPE_NUM+1);
	}
	
	/// <summary>
	/// Returns a new list ordered barriers, containers, goods, areas, so changing the list itself
	/// does not affect the manager.
	/// </summary>
	public virtual List<BaseStaticObject> GetAllStaticObjects() {
		List<BaseStaticObject> objs=new List<BaseStaticObject>();
		
		int i=0;
		for(i=0;i<_barrierList.Count;++i)
			objs.Add(_barrierList[i]);
		for(i=0;i<_containerList.Count;++i)
			objs.Add(_containerList[i]);
		for(i=0;i<_goodList.Count;++i)
			objs.Add(_goodList[i]);
		for(i=0;i<_areaList.Count;++i)
			objs.Add(_areaList[i]);
		
		return objs;
	}
	/// <summary>
	/// These getters return the internal lists themselves; callers that add or remove entries
	/// change what Core updates and removes.
	/// </summary>
	public virtual List<BaseContainer> GetAllContainers() {
		return _containerList;
	}
	public virtual List<BaseGood> GetAllGoods() {
		return _goodList;
	}
	public virtual List<BaseBarrier> GetAllBarriers() {
		return _barrierList as List<BaseBarrier>;
	}
	
	/// <summary>
	/// A new list of barriers then containers, the same objects the collision tests check.
	/// </summary>
	public virtual List<BaseStaticObject> GetAllCollisionObjects() {
		List<BaseStaticObject> objs=new List<BaseStaticObject>();
		
		int i=0;
		for(i=0;i<_barrierList.Count;++i)
			objs.Add(_barrierList[i]);
		for(i=0;i<_containerList.Count;++i)
			objs.Add(_containerList[i]);
		
		return objs;
	}
	
	public virtual List<BaseArea> GetAllAreas() {
		return _areaList;
	}
	
	/// <summary>
	/// Finds the container nearest the role along a straight line through the role's position with
	/// slope retreatRadianTan in the x-z plane, looking only in the facing direction.
	/// </summary>
	public virtual BaseContainer NearestContainerOnRetreatLine(Transform roleTransform,
				float retreatRadianTan,bool isFaceLeft) {
		/*
		   b
		---o ---key                 key:tanx=-a/b
		   c   
		*/	
		float a=retreatRadianTan;
		float b=-1;
		// The line z = a*x + c is kept as a*x - z + c = 0 with b = -1, and c makes it pass through
		// the role; a role at x 10, z 0 with a = 0.5 gives c = -5.
		float c=roleTransform.position.z-a*roleTransform.position.x;
		
		List<BaseContainer> containerList=GetAllContainers();
		BaseContainer nearestContainer=null;
		for(int i=0;i<containerList.Count;++i) {
			Vector3 barrierPos=containerList[i].GetPosition();
			int typeID=containerList[i].GetTypeID();
			int rad=StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[typeID];
			
			// Containers lying more than their radius behind the role on x are skipped; the radius
			// margin keeps one that overlaps the role's x.
			if(isFaceLeft) {
				if(barrierPos.x>roleTransform.position.x+rad)
					continue;
			}
			else {
				if(barrierPos.x<roleTransform.position.x-rad)
					continue;
			}
			
			// Perpendicular distance from the container to the line; with the line above, a
			// container at x 4, z 2 is |2 - 2 - 5| / sqrt(1.25), about 4.47.
			float dist=Mathf.Abs(a*barrierPos.x+b*barrierPos.z+c)/Mathf.Sqrt(a*a+b*b);

			// Among containers within their radius of the line, facing left keeps the largest x
			// and facing right the smallest x, i.e. the one closest to the role; the strict
			// comparisons keep the earlier container on a tie.
			if(dist<rad) {
				if(nearestContainer==null)
					nearestContainer=containerList[i];    
				else {
      				if(isFaceLeft) {
    					if(nearestContainer.GetPosition().x<barrierPos.x)
    						nearestContainer=containerList[i];
    				}
    				else {
    					if(nearestContainer.GetPosition().x>barrierPos.x)
    						nearestContainer=containerList[i];
    				}
    			}
			}
		}
		return 	nearestContainer;
	}
	
	/// <summary>
	/// Returns false both when no container has the ID and when the matching one is flagged for
	/// destruction; only the first match is checked.
	/// </summary>
	public virtual bool IsContainerAlive(int runtimeID) {
		for(int i=0;i<_containerList.Count;++i) {
			if(_containerList[i].GetRuntimeID()==runtimeID) {
				if(_containerList[i].IsToBeDestory())
					return false;
				else
					return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first area of type DESTINATION_01_TYPE, or null when there is none.
	/// </summary>
	public virtual BaseDestination GetDestinationArea() {
		for(int i=0;i<_areaList.Count;++i) {
			if(_areaList[i].GetTypeID()==StaticObjectData.DESTINATION_01_TYPE)
				return _areaList[i] as BaseDestination;
		}
		return null;
	}
	
	/// <summary>
	/// Peer-side counterpart of CreateContainerWithSpecificGood: it reuses the sender's runtime ID,
	/// so _sequenceID does not advance, skips the collision check and marks the container not
	/// local.
	/// </summary>
	public virtual void CreateContainerRemote(int typeID,int bornX,int bornZ
		,int runtimeID,string dropStr,bool drop) {
		BaseContainer container=null;
		List<int> dropList=ListUtils.ConvertStringToIntList(dropStr);

		if(typeID==StaticObjectData.CONTAINER_01_TYPE) {
			container=new Container_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.CONTAINER_01_TYPE]),
					bornX,bornZ,dropList,runtimeID,drop);
		}
		else if(typeID==StaticObjectData.CONTAINER_02_TYPE) {
			container=new Container_02(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.CONTAINER_02_TYPE]),
					bornX,bornZ,dropList,runtimeID,drop);
		}
		else if(typeID==StaticObjectData.CONTAINER_03_TYPE) {
			container=new Container_03(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.CONTAINER_03_TYPE]),
					bornX,bornZ,dropList,runtimeID,drop);
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		container.SetIsLocal(false);
		_containerList.Add(container);
	}
	
	/// <summary>
	/// Peer-side counterpart of CreateGood for the same four types, reusing the sender's runtime ID
	/// and marking the good not local.
	/// </summary>
	public virtual int CreateGoodRemote(int typeID,int bornX,int bornZ
		,int runtimeID) {
		BaseGood good=null;
		
		if(typeID==StaticObjectData.AMMO_01_TYPE) {
			good=new Ammo_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.AMMO_01_TYPE]),
					bornX,bornZ,runtimeID);
			_goodList.Add(good);
		}
		else if(typeID==StaticObjectData.MONEY_01_TYPE) {
			good=new Money_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.MONEY_01_TYPE]),
					bornX,bornZ,runtimeID);
			_goodList.Add(good);
		}
		else if(typeID==StaticObjectData.MONEY_02_TYPE) {
			good=new Money_02(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.MONEY_02_TYPE]),
					bornX,bornZ,runtimeID);
			_goodList.Add(good);
		}
		else if(typeID==StaticObjectData.MEDIC_01_TYPE) {
			good=new Medic_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.MEDIC_01_TYPE]),
					bornX,bornZ,runtimeID);
			_goodList.Add(good);
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		good.SetIsLocal(false);
		return good.GetRuntimeID();
	}

	/// <summary>
	/// Finds the good through the level manager's static object manager and marks it with
	/// SetDestroy; this method does not remove it from _goodList.
	/// </summary>
	public virtual void DestroyGoodRemote(bool isLocal, int goodID) {
		BaseGood good=MonoBasicLevel.levelManager.GetStaticObjectManager().
			GetStaticObjectByRuntimeID(goodID) as BaseGood;
		good.SetDestroy();
	}

	/// <summary>
	/// Peer-side counterpart of CreateArea under the sender's runtime ID; where CreateArea would
	/// return 0 for an area that was not built, this throws.
	/// </summary>
	public virtual int CreateAreaRemote(int typeID,int bornX,int bornZ,int runtimeID) {
		BaseArea area=null;
		
		if(typeID==StaticObjectData.DESTINATION_01_TYPE) {
			area=new Destination_01(_staticObjectView.transform.Find(
					StaticObjectData.STATIC_OBJECT_TRANSFORM_PATH[StaticObjectData.DESTINATION_01_TYPE]),
					bornX,bornZ,runtimeID);
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		if(area!=null) {
			area.SetIsLocal(false);
			_areaList.Add(area);

			return area.GetRuntimeID();
		}

		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Marks every object in all four lists as local.
	/// </summary>
	public virtual void SetAllLocal() {
		foreach(BaseArea area in _areaList) {
			area.SetIsLocal(true);
		}
		foreach(BaseBarrier barrier in _barrierList) {
			barrier.SetIsLocal(true);
		}
		foreach(BaseContainer container in _containerList) {
			container.SetIsLocal(true);
		}
		foreach(BaseGood good in _goodList) {
			good.SetIsLocal(true);
		}
	}
}
