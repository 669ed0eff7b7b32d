/*
 * Gives an NPC a throwing attack that releases a burst of projectiles at a player after each
 * cooldown. On every peer, Core pauses the throw sound while the level is paused and resumes it
 * afterwards. Only the local NPC counts down the cooldown, arms THROW_TOTAL_NUMBER throws, and
 * releases one every THROW_INTERVAL_TIME through RandomDropThrow. RandomDropThrow picks a target
 * and keeps it for the whole burst. It aims along the direction to that target, at a distance
 * clamped to the throw radius band, adds random scatter, creates the throw locally, and sends
 * EliteThrowDrop so other peers create the same throw.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ThrowElite : BaseElite
{
	private float _activeCD;

	private int _bombLeftNum;

	private float _bombInterval;

	private BasicPlayer _targetPlayer;

	protected AudioSource _throwSound;

	public ThrowElite(BaseNPC npc) : base(npc)
	{
		ELITE_TYPE_ID = NPCData.THROW_ELITE;
		_bombLeftNum = 0;
		// Each instance creates its own sound object from the resource, played once per throw.
		_throwSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(Resources.Load(AudioData.NPC_THROW_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
		_throwSound.loop = false;
	}

	public override void Start()
	{
		// _bombLeftNum starts at 0, so nothing is thrown until this first full cooldown runs out.
		_activeCD = NPCData.THROW_CD;
	}

	public override void Core()
	{
		base.Core();
		if (MonoBasicLevel.levelManager.IsPause())
		{
			if (_throwSound.isPlaying)
			{
				_throwSound.Pause();
			}
		}
		else if (_throwSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_throwSound.isPlaying)
		{
			_throwSound.Play();
		}
		if (!_npc.GetIsLocal())
		{
			return;
		}
		_activeCD -= Time.deltaTime;
		if (_activeCD < 0)
		{
			_bombLeftNum = NPCData.THROW_TOTAL_NUMBER;
			// Interval 0 makes the first throw fire this same frame: 0 is not below 0, then
			// subtracting deltaTime makes it negative.
			_bombInterval = 0;
			// Clearing the target makes RandomDropThrow choose a new one for this burst.
			_targetPlayer = null;
			_activeCD = NPCData.THROW_CD;
			ShowIconFlashEffect();
		}
		if (_bombLeftNum > 0 && !(_bombInterval < 0))
		{
			_bombInterval -= Time.deltaTime;
			if (_bombInterval >= 0)
			{
				return;
			}
			_bombInterval = NPCData.THROW_INTERVAL_TIME;
			_bombLeftNum--;
			RandomDropThrow();
			if (!AudioGeneralLogic.IsSoundMute())
			{
				_throwSound.time = 0;
				_throwSound.Play();
			}
		}
	}

	private void RandomDropThrow()
	{
		float distance = default(float);
		float angle = default(float);
		float targetX = default(float);
		float targetZ = default(float);
		// In PvP, a player who is alone inside the radius band is preferred; if both or neither
		// are, Random.value above 0.5 picks the local player, otherwise the remote one.
		if (RuntimeServices.EqualityOperator(_targetPlayer, null))
		{
			if (MonoBasicLevel.levelManager.IsPvPLevel())
			{
				if (TestInRange(MonoBasicLevel.levelManager.GetPlayer()) && !TestInRange(MonoBasicLevel.levelManager.GetRemotePlayer()))
				{
					_targetPlayer = MonoBasicLevel.levelManager.GetPlayer();
				}
				else if (!TestInRange(MonoBasicLevel.levelManager.GetPlayer()) && TestInRange(MonoBasicLevel.levelManager.GetRemotePlayer()))
				{
					_targetPlayer = MonoBasicLevel.levelManager.GetRemotePlayer();
				}
				else if (UnityEngine.Random.value > 0.5f)
				{
					_targetPlayer = MonoBasicLevel.levelManager.GetPlayer();
				}
				else
				{
					_targetPlayer = MonoBasicLevel.levelManager.GetRemotePlayer();
				}
			}
			else
			{
				_targetPlayer = MonoBasicLevel.levelManager.GetPlayer();
			}
		}
		distance = Vector2.Distance(new Vector2(0f, 0f), new Vector2(_targetPlayer.GetPosition().x - _npc.GetPosition().x, _targetPlayer.GetPosition().z - _npc.GetPosition().z));
		// Clamps the throw distance into [THROW_RADIUS_MIN, THROW_RADIUS_MAX]; a target beyond MAX
		// gets a throw landing at MAX along the same direction.
		if (!(distance <= NPCData.THROW_RADIUS_MAX))
		{
			distance = NPCData.THROW_RADIUS_MAX;
		}
		else if (!(distance >= NPCData.THROW_RADIUS_MIN))
		{
			distance = NPCData.THROW_RADIUS_MIN;
		}
		// Atan2(dz, dx) gives the heading; cos and sin rebuild a point at the clamped distance
		// along it.
		angle = Mathf.Atan2(_targetPlayer.GetPosition().z - _npc.GetPosition().z, _targetPlayer.GetPosition().x - _npc.GetPosition().x);
		targetX = _npc.GetPosition().x + Mathf.Cos(angle) * distance;
		targetZ = _npc.GetPosition().z + Mathf.Sin(angle) * distance;
		Vector2 vector = UnityEngine.Random.insideUnitCircle * NPCData.THROW_RANDOM_RADIUS;
		targetX += vector.x;
		targetZ += vector.y;
		// Only z is clamped to the level bounds after the scatter; x is left as is.
		if (!(targetZ <= MonoBasicLevel.levelManager.GetLevelUpperZ()))
		{
			targetZ = MonoBasicLevel.levelManager.GetLevelUpperZ();
		}
		else if (!(targetZ >= MonoBasicLevel.levelManager.GetLevelLowerZ()))
		{
			targetZ = MonoBasicLevel.levelManager.GetLevelLowerZ();
		}
		// Positions are truncated to int here, and the RPC receiver truncates the same floats, so
		// every peer creates the throw at the same integer coordinates.
		MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateNPCThrow((int)_npc.GetPosition().x, (int)_npc.GetPosition().z, (int)targetX, (int)targetZ);
		if (_npc.NeedSending())
		{
			_npc.GetNetworkView().RPC("EliteThrowDrop", RPCMode.Others, _npc.GetPosition().x, _npc.GetPosition().z, targetX, targetZ);
		}
	}

	private bool TestInRange(BasicPlayer player)
	{
		float distance = Vector2.Distance(new Vector2(0f, 0f), new Vector2(player.GetPosition().x - _npc.GetPosition().x, player.GetPosition().z - _npc.GetPosition().z));
		// Strict bounds: a player exactly at THROW_RADIUS_MIN or THROW_RADIUS_MAX counts as out of
		// range.
		return !(distance <= NPCData.THROW_RADIUS_MIN || distance >= NPCData.THROW_RADIUS_MAX);
	}
}
