using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Debug overlay of a level, drawn only when GlobalVars.SHOW_DAMAGE_TEXT is on: damage numbers that
/// pop up where a hit landed and float away, and the HP of stuck players and NPCs over their heads.
/// One instance a scene; GetInstance makes it on the first ask.
/// </summary>
[System.Serializable]
public class MonoGizmoManager : MonoBehaviour
{
	[System.NonSerialized]
	public static float POPUP_TEXT_TIME = 1f;
	[System.NonSerialized]
	public static float POPUP_TEXT_RISE = 60f;
	[System.NonSerialized]
	public static Vector3 HEALTH_TEXT_WORLD_OFFSET = new Vector3(0, 120, 0);
	[System.NonSerialized]
	public static int TEXT_WIDTH = 120;
	[System.NonSerialized]
	public static int TEXT_HEIGHT = 24;

	[System.NonSerialized]
	private static MonoGizmoManager _instance;

	private List<Vector3> _popupPositions = new List<Vector3>();
	private List<string> _popupTexts = new List<string>();
	private List<float> _popupTimeLeft = new List<float>();

	private List<BasicPlayer> _stickPlayers = new List<BasicPlayer>();
	private List<BaseNPC> _stickNPCs = new List<BaseNPC>();

	public static MonoGizmoManager GetInstance()
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("GizmoManager");
			_instance = (MonoGizmoManager)go.AddComponent(typeof(MonoGizmoManager));
		}
		return _instance;
	}

	public virtual void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Shows text at a world position for POPUP_TEXT_TIME seconds, rising as it fades.
	/// </summary>
	public virtual void PopupTextAtWorld(Vector3 worldPos, string text)
	{
		_popupPositions.Add(worldPos);
		_popupTexts.Add(text);
		_popupTimeLeft.Add(POPUP_TEXT_TIME);
	}

	/// <summary>
	/// Keeps the player's HP shown over it; asking again for the same player changes nothing.
	/// </summary>
	public virtual void StickPlayerHealth(BasicPlayer player)
	{
		if (player != null && !_stickPlayers.Contains(player))
			_stickPlayers.Add(player);
	}

	/// <summary>
	/// Keeps the NPC's HP shown over it until its view is destroyed.
	/// </summary>
	public virtual void StickNPCHealth(BaseNPC npc)
	{
		if (npc != null && !_stickNPCs.Contains(npc))
			_stickNPCs.Add(npc);
	}

	public virtual void Update()
	{
		for (int i = _popupTimeLeft.Count - 1; i >= 0; i--)
		{
			_popupTimeLeft[i] -= Time.deltaTime;
			if (_popupTimeLeft[i] <= 0)
			{
				_popupPositions.RemoveAt(i);
				_popupTexts.RemoveAt(i);
				_popupTimeLeft.RemoveAt(i);
			}
		}
		for (int i = _stickNPCs.Count - 1; i >= 0; i--)
		{
			if (_stickNPCs[i].GetTransform() == null)
				_stickNPCs.RemoveAt(i);
		}
		for (int i = _stickPlayers.Count - 1; i >= 0; i--)
		{
			if (_stickPlayers[i].GetTransform() == null)
				_stickPlayers.RemoveAt(i);
		}
	}

	public virtual void OnGUI()
	{
		if (!GlobalVars.SHOW_DAMAGE_TEXT)
			return;
		if (MonoBasicLevel.levelManager == null || MonoBasicLevel.levelManager.GetMainCamera() == null)
			return;

		for (int i = 0; i < _popupTexts.Count; i++)
		{
			float rise = (1 - _popupTimeLeft[i] / POPUP_TEXT_TIME) * POPUP_TEXT_RISE;
			DrawTextAtWorld(_popupPositions[i], _popupTexts[i], rise);
		}
		for (int i = 0; i < _stickPlayers.Count; i++)
		{
			BasicPlayer player = _stickPlayers[i];
			DrawTextAtWorld(player.GetTransform().position + HEALTH_TEXT_WORLD_OFFSET, "HP " + player.GetHP().ToString("F2"), 0);
		}
		for (int i = 0; i < _stickNPCs.Count; i++)
		{
			BaseNPC npc = _stickNPCs[i];
			DrawTextAtWorld(npc.GetTransform().position + HEALTH_TEXT_WORLD_OFFSET, "HP " + npc.GetHP().GetValue().ToString("F2"), 0);
		}
	}

	// GUI space has y downwards from the top of the screen; the camera's screen space has it upwards.
	private void DrawTextAtWorld(Vector3 worldPos, string text, float rise)
	{
		Vector3 screenPos = MonoBasicLevel.levelManager.GetMainCamera().GetScreenPositionByWorldPosition(worldPos);
		GUI.Label(new Rect(screenPos.x - TEXT_WIDTH / 2, Screen.height - screenPos.y - rise - TEXT_HEIGHT / 2, TEXT_WIDTH, TEXT_HEIGHT), text);
	}
}
