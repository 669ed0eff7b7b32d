/*
 * Keeps one NPC in step across a Unity legacy-networking session. On the sending side, each
 * serialization tick writes the NPC's x and z position and its speed value. On the receiving side,
 * those values are stored in an NPCSyncData that callers read through GetNpcSyncData. Most RPC
 * handlers throw an invalid-state exception when run on the server, and otherwise pass the event
 * to the bound NPC's remote-variant methods. SetNPC must follow Awake, which creates the sync data
 * SetNPC fills, and must come before serialization or most RPCs, since those read _npc without a
 * null check.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Last position and speed received for an NPC; only x and z are carried, not height.
/// </summary>
[Serializable]
public class NPCSyncData
{
	public float x;

	public float z;

	/// <summary>
	/// Stays 0 after SetNPC until the first packet is read.
	/// </summary>
	public float speedValue;
}

[Serializable]
public class MonoNPCNetworkSync : MonoBehaviour
{
	private BaseNPC _npc;

	/// <summary>
	/// One instance for the component's lifetime; each incoming read overwrites its fields, so
	/// anyone holding the reference from GetNpcSyncData sees the newest values.
	/// </summary>
	private NPCSyncData _npcSyncData;

	public virtual void Awake()
	{
		_npcSyncData = new NPCSyncData();
	}

	/// <summary>
	/// Both branches must handle the same three floats in the same order (x, z, speed), or the
	/// reader would put values into the wrong fields.
	/// </summary>
	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if (stream.isWriting)
		{
			// position is a copied struct, so passing its fields by ref cannot move the NPC.
			Vector3 position = _npc.GetTransform().position;
			stream.Serialize(ref position.x);
			stream.Serialize(ref position.z);
			float speedValue = _npc.GetSpeedValue();
			stream.Serialize(ref speedValue);
		}
		else
		{
			stream.Serialize(ref _npcSyncData.x);
			stream.Serialize(ref _npcSyncData.z);
			stream.Serialize(ref _npcSyncData.speedValue);
		}
	}

	/// <summary>
	/// Seeds the sync data from the NPC's current spot with zero speed, so before any packet
	/// arrives GetNpcSyncData reports where the NPC is rather than the origin.
	/// </summary>
	public virtual void SetNPC(BaseNPC npc)
	{
		_npc = npc;
		Vector3 position = _npc.GetTransform().position;
		_npcSyncData.x = position.x;
		_npcSyncData.z = position.z;
		_npcSyncData.speedValue = 0f;
	}

	public virtual NPCSyncData GetNpcSyncData()
	{
		return _npcSyncData;
	}

	public virtual void OnDestroy()
	{
		// The component can be destroyed before SetNPC is called, so a null NPC is skipped; only
		// clients force-cancel the attack.
		if (!RuntimeServices.EqualityOperator(_npc, null))
		{
			if (Network.isClient)
			{
				_npc.ForceCancelAttack();
			}
		}
	}

	[RPC]
	public virtual void NotifySetAttackTarget(int targetID)
	{
		// No server check here, so this runs on either side; an unknown ID gives null, which the
		// cast passes through as a null target.
		_npc.SetAttackTarget((INPCAttackable)MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(targetID));
	}

	[RPC]
	public virtual void NotifyCanAttack(int runtimeID)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		BasicPlayer playerByRuntimeID = MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(runtimeID);
		// When the ID matches no player, the remote attack still starts and the NPC keeps whatever
		// target it already had.
		if (RuntimeServices.EqualityOperator(playerByRuntimeID, null))
		{
			_npc.SetAttackRemote();
		}
		else
		{
			_npc.SetAttackTarget((INPCAttackable)playerByRuntimeID);
			_npc.SetAttackRemote();
		}
	}

	[RPC]
	public virtual void NotifyCancelAttack()
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		if (GlobalVars.SHOW_DAMAGE_TEXT)
		{
			MonoGizmoManager.GetInstance().PopupTextAtWorld(_npc.GetTransform().position, "cancel");
		}
		_npc.CancelAttackRemote();
	}

	[RPC]
	public virtual void NotifyBeHit(bool attackFaceLeft, float attackValue, int attackerID)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		if (GlobalVars.SHOW_DAMAGE_TEXT)
		{
			MonoGizmoManager.GetInstance().PopupTextAtWorld(_npc.GetTransform().position, "-" + attackValue.ToString("F2"));
		}
		_npc.BeHitRemote(attackFaceLeft, attackValue, MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(attackerID));
	}

	[RPC]
	public virtual void NotifyRetreat(float retreatX, float retreatZ)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_npc.SetRetreatRemote(retreatX, retreatZ);
	}

	[RPC]
	public virtual void NPC30NotifyDash(bool starting)
	{
		// as yields null when the bound NPC is a different type, so an RPC meant for another NPC
		// kind is rejected with the same exception as a server-side call.
		NPC_30 npc30 = _npc as NPC_30;
		if (Network.isServer || RuntimeServices.EqualityOperator(npc30, null))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		npc30.SetDashRemote(starting);
	}

	[RPC]
	public virtual void NPC10NotifyShortRangeAttack()
	{
		NPC_10 npc10 = _npc as NPC_10;
		if (Network.isServer || RuntimeServices.EqualityOperator(npc10, null))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		npc10.StartShortRangeAttackRemote();
	}

	[RPC]
	public virtual void NPC10NotifyLongRangeAttack()
	{
		NPC_10 npc10 = _npc as NPC_10;
		if (Network.isServer || RuntimeServices.EqualityOperator(npc10, null))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		npc10.StartLongRangeAttackRemote();
	}

	[RPC]
	public virtual void NPC40NofityShieldOnHit(float attackValue)
	{
		NPC_40 npc40 = _npc as NPC_40;
		if (Network.isServer || RuntimeServices.EqualityOperator(npc40, null))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		npc40.ShieldOnHitRemote(attackValue);
	}

	[RPC]
	public virtual void NPC50NotifySuicide(bool attackFaceLeft)
	{
		NPC_50 npc50 = _npc as NPC_50;
		if (Network.isServer || RuntimeServices.EqualityOperator(npc50, null))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		npc50.SuicideToDie(attackFaceLeft);
	}

	[RPC]
	public virtual void EliteTeleportRemote(Vector3 targetPosition)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_npc.DoTeleportRemote(targetPosition);
	}

	[RPC]
	public virtual void EliteStartStabEffect()
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		StabElite stabElite = _npc.GetEliteManager().GetEliteByType(NPCData.STAB_ELITE) as StabElite;
		stabElite.ShowIconFlashEffectCycled(NPCData.STAB_ACTIVE_TIME);
	}

	[RPC]
	public virtual void EliteStopStabEffect()
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	[RPC]
	public virtual void EliteBombDrop(float x, float z)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// Coordinates are truncated toward zero, e.g. 3.7 becomes 3 and -3.7 becomes -3.
		MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateNPCBomb((int)x, (int)z);
	}

	[RPC]
	public virtual void EliteThrowDrop(float bornX, float bornZ, float targetX, float targetZ)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateNPCThrow((int)bornX, (int)bornZ, (int)targetX, (int)targetZ);
	}

	[RPC]
	public virtual void EliteDestroyMirror()
	{
		// The server accepts this call when its NPC is a mirror; it is rejected only on a server
		// whose NPC is not a mirror.
		if (Network.isServer && !_npc.IsMirror())
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_npc.DestroyMirror();
	}

	[RPC]
	public virtual void EliteMirrorStartShake()
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MirrorElite mirrorElite = _npc.GetEliteManager().GetEliteByType(NPCData.MIRROR_ELITE) as MirrorElite;
		mirrorElite.StartShake();
	}

	[RPC]
	public virtual void EliteMirrorStopShake()
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MirrorElite mirrorElite = _npc.GetEliteManager().GetEliteByType(NPCData.MIRROR_ELITE) as MirrorElite;
		mirrorElite.StopShake();
	}

	[RPC]
	public virtual void EliteFlashIcon(int eliteType)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_npc.FlashEliteIconRemote(eliteType);
	}

	[RPC]
	public virtual void SkillSlow(float slowValue, float slowTimeRatio)
	{
		// Applied on both server and clients, with no role check.
		_npc.DoAddSlowBuff(slowValue, slowTimeRatio);
	}

	[RPC]
	public virtual void EffectFreezeByWeapon(float freezeTime, Vector3 pos)
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_npc.DoSetFreezingbyWeapon(freezeTime);
		// The NPC is also snapped to the sender's position, so it freezes at the same spot on
		// every peer.
		_npc.SetPosition(pos);
	}

	[RPC]
	public virtual void EffectFreezeByWeaponUnfreeze()
	{
		if (Network.isServer)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_npc.FreezingByWeaponUnfreeze();
	}

	[RPC]
	public virtual IEnumerator DynamicObjectSetAttackThrower1(int runtimeID)
	{
		// The thrower may not be registered yet when this arrives, so the lookup is retried one
		// frame apart; tries-- > 0 passes for 4, 3, 2 and 1, giving four lookups.
		int tries = 4;
		while (tries-- > 0)
		{
			INPCAttackable thrower = MonoBasicLevel.levelManager.GetDynamicObjectManager().GetMatchedThrower_1(runtimeID);
			if (!RuntimeServices.EqualityOperator(thrower, null))
			{
				// A thrower marked for destruction ends the search without targeting it and
				// without the fallback below.
				if (!(thrower as Thrower_1).IsToBeDestory())
				{
					_npc.SetAttackThrower1(thrower);
				}
				yield break;
			}
			yield return null;
		}
		// After four misses, any remote attack is dropped and the NPC turns to the nearest player.
		_npc.CancelAttackRemote();
		_npc.TargetNearestPlayer();
	}
}
