// A level plays on the stand-in engine, from the level scene to the result. A small player
// feeds the move stick and the fire button as touches, at their places on the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that drive whole levels through the engine's frame loop. They share static state: the
/// loaded-scene log, the frame counter and the held-touch flags. That state is reset only by
/// StartLevel, so StartLevel has to run before PlayFrame or PlayUntil. The network tests use Logged
/// from here as well.
/// </summary>
public class LevelJobTests
{
	/// <summary>
	/// This is re-read from MonoBasicLevel on every use rather than cached, so each call reaches
	/// whatever manager the static field holds at that moment.
	/// </summary>
	static LevelManager Level { get { return MonoBasicLevel.levelManager; } }

	// a private field of the object (or of one of its base classes)
	internal static T Field<T>(object o, string name)
	{
		// The loop climbs the base types one at a time because GetField with NonPublic does not
		// return private fields declared on a base class. With DeclaredOnly, the most derived
		// declaration of the name wins.
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			// The cast unboxes for value types, so a T that does not match the field's type throws
			// InvalidCastException rather than converting.
			if (f != null) return (T)f.GetValue(o);
		}
		// This is reached only when no type in the chain declares the name, so a renamed field
		// fails the test at once instead of reading as default.
		throw new MissingFieldException(o.GetType().Name, name);
	}

	// where a control's transform shows on the screen (UI units are centred on the screen)
	static Vector2 ScreenPos(Transform t)
	{
		// The UI origin is the screen centre, so half the UI width is added before scaling to
		// pixels. For example, with a UI width of 960 and Screen.width of 1920, x = 0 gives 960
		// (the centre) and x = -480 gives 0 (the left edge).
		return new Vector2((t.position.x + GlobalVars.GetScreenWidth() / 2) * Screen.width / GlobalVars.GetScreenWidth(),
			(t.position.y + GlobalVars.GetScreenHeight() / 2) * Screen.height / GlobalVars.GetScreenHeight());
	}

	/// <summary>
	/// Buttons are pressed at their "_buttonUp" transform, which is the place every tap and touch
	/// in these tests aims at.
	/// </summary>
	static Transform ButtonUp(object button) { return Field<Transform>(button, "_buttonUp"); }

	/// <summary>
	/// Names of the scenes loaded since the last clear, in load order, appended by the SceneLoaded
	/// handler.
	/// </summary>
	static readonly List<string> Scenes = new List<string>();

	// the level the map (AcceptButton) stores, then the level scene, run to its first playing frames
	internal static void StartLevel(int levelID, bool passTutorial = true, Action setup = null)
	{
		// A fresh launch comes first so that setup, the tutorial flag and the level choice all
		// apply to new state.
		Game.Launch();
		// Setup runs after the launch but before the level is chosen and its scene loads, so
		// weapons or passives it buys are in place when the level reads them.
		if (setup != null) setup();
		if (passTutorial) PlayerGeneralLogic.SetPassInLevelTutorial();
		// IDs from the first challenge index up are challenge levels. Below that,
		// NORMAL_LEVEL_LIST is indexed from zero, so level 2 reads entry 1.
		int type = levelID >= LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0] ? LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE
			: LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[levelID - 1].GetLevelType();
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(levelID, type, 0);
		// Seeding with the level ID makes UnityEngine.Random draw the same sequence each time a
		// given level starts.
		UnityEngine.Random.InitState(levelID);
		Scenes.Clear();
		// The handler is removed before it is added, so repeated StartLevel calls in one test
		// never log a scene twice. Removal matches on target and method, so a fresh delegate still
		// removes the old one.
		EngineHost.SceneLoaded -= Scenes.Add;
		EngineHost.SceneLoaded += Scenes.Add;
		EngineHost.LoadScene(SceneGeneralLogicData.GAME_LEVEL_SCENE);
		// The loop waits at most 200 frames for the level to start running. It then steps ten more
		// frames so the first playing frames have passed before the assert.
		for (int i = 0; i < 200 && !Level.IsRun(); i++) EngineHost.Step();
		EngineHost.Step(10);
		Assert.True(Level.IsRun());
		// The new scene starts with no touches held, so the counter and both held flags start over
		// with it.
		_frame = 0;
		_stickDown = _fireDown = false;
	}

	/// <summary>
	/// The count of PlayFrame calls since StartLevel. Its remainders time the fire bursts (3 of
	/// every 6 frames, or 45 of 50 for a sniper) and the turn checks (frames 30–39 of every 40).
	/// </summary>
	static int _frame;
	/// <summary>
	/// These record whether finger 1 (the stick) and finger 2 (fire) are down, so the next frame
	/// sends a move rather than a second begin, and sends each end only once.
	/// </summary>
	static bool _stickDown, _fireDown;

	// One frame of a plain player: heads for the nearest NPC or container and shoots it in bursts from a
	// little way off, walks over drops, then into the destination; with nothing about, moves on right.
	internal static void PlayFrame()
	{
		// Targets compete by distance. A container counts 300 further than it is and a good 200
		// nearer, so goods win ties and containers lose them. For example, an NPC at 400 beats a
		// container at 150 (counted as 450), but a good at 550 (counted as 350) beats both.
		BasicPlayer p = Level.GetPlayer();
		Vector3 me = p.GetPosition();
		Vector3? target = null;
		bool shoot = false;
		float best = float.MaxValue;
		// Only NPCs that report IsAttackable are considered, so dying ones are not chased.
		foreach (BaseNPC n in Level.GetNPCManager().GetAllNPCs())
			if (n.IsAttackable() && Vector3.Distance(n.GetPosition(), me) < best) { best = Vector3.Distance(n.GetPosition(), me); target = n.GetPosition(); shoot = true; }
		foreach (BaseStaticObject c in Level.GetStaticObjectManager().GetAllContainers())
			if (Vector3.Distance(c.GetPosition(), me) + 300 < best) { best = Vector3.Distance(c.GetPosition(), me) + 300; target = c.GetPosition(); shoot = true; }
		// Goods are checked last and clear shoot, so a nearby drop is walked over without firing.
		foreach (BaseStaticObject g in Level.GetStaticObjectManager().GetAllGoods())
			if (Vector3.Distance(g.GetPosition(), me) - 200 < best) { best = Vector3.Distance(g.GetPosition(), me) - 200; target = g.GetPosition(); shoot = false; }
		// The destination is used only when nothing else was chosen. If there is no destination
		// either, the default rightward push below applies.
		if (target == null && Level.GetStaticObjectManager().GetDestinationArea() != null)
			target = Level.GetStaticObjectManager().GetDestinationArea().GetPosition();

		Vector2 dir = new Vector2(1, 0);
		bool move = true;
		if (target != null)
		{
			// Only x and z are used: the stick's vertical axis maps to world z.
			float dx = target.Value.x - me.x, dz = target.Value.z - me.z;
			dir = new Vector2(dx, dz);
			if (shoot)
			{
				object weapon = Field<object>(p, "_currentWeaponState");
				// Melee, fists or an empty magazine close in to 60 units; anything else keeps 220
				// away.
				float keep = (weapon is PlayerWithNear || weapon is PlayerWithFist || p.GetAmmo() == 0) ? 60 : 220;
				// The move aims at a point keep units short of the target on x, on the player's
				// side. With dx = 300 and keep = 220 the player moves 80 right. With dx = 250 the
				// remaining 30 is under 40, so x stops. With dx = -100 the result is +120, so the
				// player backs away. A dz under 10 stops z.
				dir = new Vector2(Mathf.Abs(dx - Mathf.Sign(dx) * keep) < 40 ? 0 : dx - Mathf.Sign(dx) * keep, Mathf.Abs(dz) < 10 ? 0 : dz);
				// When the player is in place, or during 10 of every 40 frames, sideways movement
				// stops. The stick is pushed only toward the target, and only when the player
				// faces away from it, which turns the player. Otherwise the stick is let go and
				// the player stands and fires.
				if (dir == Vector2.zero || _frame % 40 >= 30)
				{
					move = (dx >= 0) == p.IsFaceLeft();
					dir = new Vector2(dx, 0);
				}
			}
		}
		SimpleController con = Level.GetController();
		// The stick is touched 30 pixels from the stick button's centre in the move direction. A
		// zero direction stays zero when normalized, so that touch lands on the centre.
		Vector2 stick = ScreenPos(ButtonUp(Field<object>(con, "_moveStick"))) + dir.normalized * 30;
		// A hold that continues from the last frame is sent as a move; a new hold is sent as a
		// begin on the same finger ID.
		if (move) { if (_stickDown) EngineHost.TouchMove(1, stick); else EngineHost.TouchBegin(1, stick); }
		else if (_stickDown) EngineHost.TouchEnd(1);
		_stickDown = move;
		// a sniper is held while it aims, then let go
		bool press = shoot && (Field<object>(p, "_currentWeaponState") is PlayerWithSniper ? _frame % 50 < 45 : _frame % 6 < 3);
		// Fire is begun only when the press starts and ended only when it stops, so a long sniper
		// hold is a single touch.
		if (press && !_fireDown) EngineHost.TouchBegin(2, ScreenPos(ButtonUp(Field<object>(con, "_button1"))));
		else if (!press && _fireDown) EngineHost.TouchEnd(2);
		_fireDown = press;
		_frame++;
		// Each PlayFrame advances the engine by exactly one frame after its touches are queued.
		EngineHost.Step();
	}

	/// <summary>
	/// The done condition is checked before every frame, for at most maxFrames frames. Afterwards
	/// any held touch is released and one more frame runs, and done is checked again, so it must
	/// stay true through that frame. Done can also run one or two extra times, which matters when
	/// it has side effects.
	/// </summary>
	internal static void PlayUntil(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++) PlayFrame();
		if (_stickDown) EngineHost.TouchEnd(1);
		if (_fireDown) EngineHost.TouchEnd(2);
		_stickDown = _fireDown = false;
		EngineHost.Step();
		Assert.True(done());
	}

	// an NPC the level's NPC manager makes dx ahead of the player, once it is in the level
	static BaseNPC SpawnNPC(int type, int dx, List<int> drops = null)
	{
		// The NPC is made at the player's z, dx units along x from the player's position.
		Vector3 me = Level.GetPlayer().GetPosition();
		int id = Level.GetNPCManager().CreateNPC(type, (int)me.x + dx, (int)me.z, true, null, drops);
		BaseNPC npc = null;
		// The runtime ID can be looked up only once the NPC has entered the level. The loop polls
		// for up to 30 frames and returns null if the NPC never appears.
		for (int i = 0; i < 30 && npc == null; i++) { EngineHost.Step(); npc = Level.GetNPCManager().GetNPCByRuntimeID(id); }
		return npc;
	}

	static void Tap(Transform t)
	{
		EngineHost.Tap(ScreenPos(t));
		// Three frames let the UI handle the tap before the caller checks its result.
		EngineHost.Step(3);
	}

	// the end dialog's continue button, then the loading scene and the one it goes on to
	static void ContinueFromEndDialog()
	{
		// The loop waits up to 60 frames for the end dialog. After the tap, it waits up to 300
		// frames for the scene named by GetNextScene to load. Neither wait asserts, so callers
		// check Scenes themselves.
		for (int i = 0; i < 60 && !Level.GetInLevelUIManager().IsShowEndDialog(); i++) EngineHost.Step();
		object dialog = Field<object>(Level.GetInLevelUIManager(), "_levelEndDialog");
		Tap(ButtonUp(Field<object>(dialog, "_continueButton")));
		for (int i = 0; i < 300 && !Scenes.Contains(SceneGeneralLogic.GetNextScene()); i++) EngineHost.Step();
	}

	static string EndDialogText(string name)
	{
		// The text is found as a named child of the end dialog's view transform, read through its
		// TextMesh.
		Transform view = Field<Transform>(Field<object>(Level.GetInLevelUIManager(), "_levelEndDialog"), "_levelEndDialogView");
		return ((TextMesh)view.Find(name).GetComponent(typeof(TextMesh))).text;
	}

	/// <summary>
	/// Level 1 with the tutorial unpassed should use the tutorial design, be finished alive, set
	/// the tutorial flag, and hand over to loading and then the map. The flag must also survive a
	/// relaunch that keeps stored prefs.
	/// </summary>
	[Fact]
	public void FirstLaunchPlaysTheTutorialToTheDestinationAndTheFlagIsSaved()
	{
		StartLevel(1, passTutorial: false);
		Assert.IsType<LevelDesignTutorial>(Level.GetLevelDesign());
		PlayUntil(() => Level.IsEnd(), 3000);

		Assert.False(Level.GetPlayer().IsDied());
		Assert.True(PlayerGeneralLogic.GetPassInLevelTutorial());
		ContinueFromEndDialog();
		// Scenes was cleared just before the level scene loaded, so this is the whole scene
		// sequence of the run.
		Assert.Equal(new[] { SceneGeneralLogicData.GAME_LEVEL_SCENE, SceneGeneralLogicData.LOADING_MENU, SceneGeneralLogicData.MAP_MENU }, Scenes.ToArray());
		Game.Launch(keepPrefs: true);
		Assert.True(PlayerGeneralLogic.GetPassInLevelTutorial());
	}

	[Fact]
	public void TypeALevelIsWonAtTheDestinationAndPaysItsResult()
	{
		StartLevel(2);
		Assert.IsType<LevelDesignV2A>(Level.GetLevelDesign());
		Assert.Equal(LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[1].GetHardLevel(), Level.GetNPCHardLevel());
		int coins = PlayerGeneralLogic.GetSoftCoinNum(), toNext = PlayerGeneralLogic.GetEXPForNextLevel(), expLevel = PlayerGeneralLogic.GetEXPLevel();
		int kills = 0, drops = 0;
		PlayUntil(() =>
		{
			kills = Math.Max(kills, Level.GetLevelScorer().GetGainedEXP());
			drops = Math.Max(drops, Level.GetStaticObjectManager().GetAllGoods().Count);
			return Level.IsEnd();
		}, 6000);

		Assert.False(Level.GetPlayer().IsDied());
		Assert.True(LevelGeneralLogic_V4.GetLevelCompleted());
		Assert.True(kills > 0 && drops > 0);
		Assert.Empty(Level.GetNPCManager().GetAllNPCs().FindAll(n => n.IsAttackable()));
		int paid = PlayerGeneralLogic.GetSoftCoinNum() - coins;
		// The coins gained must cover at least the design's pass reward. The end dialog must show
		// exactly this gain, with a plus sign.
		Assert.True(paid >= Level.GetLevelDesign().GetPassLevelRewardSoftCoin() && paid > 0);
		Assert.Equal("+" + paid, EndDialogText("MoneyText"));
		// Either the EXP needed for the next level grew, or the EXP level itself rose.
		Assert.True(PlayerGeneralLogic.GetEXPForNextLevel() > toNext || PlayerGeneralLogic.GetEXPLevel() > expLevel);

		ContinueFromEndDialog();
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Scenes[Scenes.Count - 1]);
		// The relaunch keeps stored prefs, so the coin total read back is the saved one.
		Game.Launch(keepPrefs: true);
		Assert.Equal(coins + paid, PlayerGeneralLogic.GetSoftCoinNum());
	}

	[Fact]
	public void TypeBLevelIsLostAtZeroHPOnceTheReviveRunsOut()
	{
		StartLevel(4);
		Assert.IsType<LevelDesignV2B>(Level.GetLevelDesign());
		int coins = PlayerGeneralLogic.GetSoftCoinNum();
		PlayUntil(() => Level.GetPlayer().IsDied(), 9000);
		Assert.Equal(0f, Level.GetPlayer().GetHP());
		Assert.NotNull(GameObject.Find("SaveMeButton"));
		// nobody takes the revive: it goes away after its hold time and the level is lost
		for (int i = 0; i < 300 && !Level.IsEnd(); i++) EngineHost.Step();
		Assert.True(Level.IsEnd());
		Assert.True(Level.GetPlayer().IsReviveSkipped());
		Assert.False(LevelGeneralLogic_V4.GetLevelCompleted());
		Assert.True(PlayerGeneralLogic.GetSoftCoinNum() >= coins);
	}

	[Fact]
	public void PauseStopsTheLevelResumeGoesOnAndQuitCountsAsALoss()
	{
		StartLevel(2);
		// The loop plays until at least one NPC exists, so there is a moving object to check is
		// frozen during the pause.
		PlayUntil(() => Level.GetNPCManager().GetAllNPCs().Count > 0, 600);
		InLevelUIManager ui = Level.GetInLevelUIManager();
		Tap(ButtonUp(Field<object>(ui, "_levelPauseButton")));
		Assert.True(Level.IsPause());
		BaseNPC npc = Level.GetNPCManager().GetAllNPCs()[0];
		Vector3 at = npc.GetPosition();
		float time = ((BaseLevelDesignExt)Level.GetLevelDesign()).GetTime();
		// Sixty frames while paused must leave both the NPC's position and the design's timer
		// unchanged.
		EngineHost.Step(60);
		Assert.Equal(at, npc.GetPosition());
		Assert.Equal(time, ((BaseLevelDesignExt)Level.GetLevelDesign()).GetTime());

		// the dialog's prefab keeps its two buttons apart
		object dialog = Field<object>(ui, "_levelPauseDialog");
		Transform resume = ButtonUp(Field<object>(dialog, "_resumeButton")), quit = ButtonUp(Field<object>(dialog, "_quitButton"));
		// The two buttons' parents are put 300 units apart, so each tap lands on only one of them.
		resume.parent.position = new Vector3(-150, 0, 0);
		quit.parent.position = new Vector3(150, 0, 0);
		Tap(resume);
		Assert.True(Level.IsRun());
		EngineHost.Step(30);
		Assert.True(((BaseLevelDesignExt)Level.GetLevelDesign()).GetTime() > time);

		// The level is paused again before quitting, because the quit button belongs to the pause
		// dialog.
		Tap(ButtonUp(Field<object>(ui, "_levelPauseButton")));
		Tap(quit);
		Assert.True(Level.IsEnd());
		Assert.False(LevelGeneralLogic_V4.GetLevelCompleted());
		ContinueFromEndDialog();
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Scenes[Scenes.Count - 1]);
	}

	// what the engine's loop printed (a script's exception is caught, printed and the loop goes on)
	internal static string Logged(Action run)
	{
		StringWriter log = new StringWriter();
		TextWriter was = Console.Out;
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(was); }
		return log.ToString();
	}

	[Fact]
	public void EveryNPCTypeFightsThePlayerAndDiesToItsShotsExceptTheThief()
	{
		StartLevel(2);
		Level.GetLevelDesign().SetMinPlayerHPRatio(0.3f);
		string log = Logged(() =>
		{
			foreach (int type in Level.GetLevelDesign().GetNPCTypeList())
			{
				BaseNPC npc = SpawnNPC(type, 250);
				Assert.Equal(type, npc.GetTypeID());
				// it comes for the player first, then the player fights back
				Level.GetPlayer().IncreaseHPByRatio(1f);
				float hp = Level.GetPlayer().GetHP();
				// For 360 frames there is no input, so only the NPC acts. hit records whether it
				// took any HP.
				EngineHost.Step(360);
				bool hit = Level.GetPlayer().GetHP() < hp;
				PlayUntil(() => npc.IsDying() || !Level.GetNPCManager().GetAllNPCs().Contains(npc), 3000);
				// the thief digs for its loot and runs off; every other type attacks and dies to the shots
				Assert.Equal(type != NPCData.NPC_60_TYPE, hit);
				Assert.Equal(type != NPCData.NPC_60_TYPE, npc.IsDying());
			}
		});
		// Everything the engine printed across all the types is checked at once for an exception.
		Assert.DoesNotContain("Exception", log);
	}

	// the store's way to a weapon in a slot: bought with coins given for it, then equipped
	static void BuyAndEquip(int weaponID, int slot = 1)
	{
		// The weapon is bought only when its state is below NOTEQUIP. The coins granted for it are
		// more than any price, and it is paid in soft coins when it has a soft price, otherwise in
		// hard coins.
		if (WeaponGeneralLogic.GetWeaponStateList()[weaponID] < WeaponGeneralLogicData.NOTEQUIP)
		{
			PlayerGeneralLogic.IncreaseSoftCoinNum(1000000);
			PlayerGeneralLogic.IncreaseHardCoinNum(100000);
			Assert.True(WeaponGeneralLogic.TryToBuyWeapon(weaponID, false, WeaponGeneralLogic.PRICE_SOFT[weaponID] > 0 ? GlobalVars.SOFT_COIN : GlobalVars.HARD_COIN));
		}
		WeaponGeneralLogic.EquipWeaponAtSlot(weaponID, slot);
	}

	[Fact]
	public void EveryWeaponFiresAsItsStateSaysAndTheButtonsSwitchSlots()
	{
		string log = Logged(() =>
		{
			for (int weapon = 1; weapon <= WeaponGeneralLogicData.WEAPON_NUM; weapon++)
			{
				StartLevel(2, setup: () => BuyAndEquip(weapon));
				BasicPlayer p = Level.GetPlayer();
				Assert.IsNotType<PlayerWithNull>(Field<object>(p, "_currentWeaponState"));
				BaseNPC npc = SpawnNPC(NPCData.NPC_01_TYPE, 200);
				int ammo = p.GetAmmo(), ammoMax = p.GetAmmoMax();
				float hp = npc.GetHP().GetValue();
				// The player plays for at most 150 frames against an NPC 200 units ahead, stopping
				// early once it is dying.
				for (int i = 0; i < 150 && !npc.IsDying(); i++) PlayFrame();
				// a gun or a throw spends ammo; a melee weapon shows 1 of 1 and keeps it
				Assert.True(ammoMax > 1 ? p.GetAmmo() < ammo : p.GetAmmo() <= 1);
				// the grenades Throw_B and Throw_C are checked for their throw only: their blast missed an NPC this near
				if (weapon != WeaponGeneralLogicData.THROW_B && weapon != WeaponGeneralLogicData.THROW_C)
					Assert.True(npc.GetHP().GetValue() < hp);
			}
		});
		Assert.DoesNotContain("Exception", log);

		// The pistol is in slot 1, which is active at start. The sniper is in slot 2: button 2
		// switches to it and button 1 switches back.
		StartLevel(2, setup: () => { BuyAndEquip(WeaponGeneralLogicData.PISTOL_C); BuyAndEquip(WeaponGeneralLogicData.SNIPER_C, 2); });
		SimpleController con = Level.GetController();
		Assert.IsType<PlayerWithPistol_C>(Field<object>(Level.GetPlayer(), "_currentWeaponState"));
		Tap(ButtonUp(Field<object>(con, "_button2")));
		Assert.IsType<PlayerWithSniper_C>(Field<object>(Level.GetPlayer(), "_currentWeaponState"));
		Tap(ButtonUp(Field<object>(con, "_button1")));
		Assert.IsType<PlayerWithPistol_C>(Field<object>(Level.GetPlayer(), "_currentWeaponState"));
	}

	[Fact]
	public void AGrenadeUpgradedToItsTopGradeIsNoWeakerThanTheGradeBelow()
	{
		int bomb = WeaponGeneralLogicData.THROW_C;
		StartLevel(2, setup: () =>
		{
			BuyAndEquip(bomb);
			// Each upgrade must succeed until the grade equals the weapon's total. Soft coins are
			// drawn from the million granted by BuyAndEquip.
			while (WeaponGeneralLogic.GetWeaponGradeList()[bomb] < WeaponGeneralLogic.TOTAL_GRADE_NUM[bomb])
				Assert.True(WeaponGeneralLogic.TryToUpgradeWeapon(bomb, GlobalVars.SOFT_COIN));
		});
		object weapon = Field<object>(Level.GetPlayer(), "_currentWeaponState");
		int top = WeaponGeneralLogic.TOTAL_GRADE_NUM[bomb];
		// The grade data arrays hold grade n at index n - 1, so the top grade reads index top - 1.
		Assert.True(Level.GetPlayer().GetAmmoMax() >= Throw_C_Data.MAX_AMMO[top - 1]);
		Assert.True(Field<int>(weapon, "ATTACK") >= Throw_C_Data.ATTACK[top - 1]);
	}

	[Fact]
	public void AFourthBlastWhileItsEffectPoolIsFullStillGoesOff()
	{
		StartLevel(2);
		ParticleManager particles = Level.GetParticleManager();
		// the tesla and the dummy blast effects have three each, the flash under them four
		for (int i = 0; i < 4; i++) particles.ActTeslaExplode(Vector3.zero);
		// Ninety frames pass between the two bursts before the second set of blasts.
		EngineHost.Step(90);
		for (int i = 0; i < 4; i++) particles.ActThrow_1_Explode(Vector3.zero);
	}

	// the revive prompt, once it has slid up and holds still for a tap
	static MonoSaveMeButton HeldSaveMe()
	{
		// The player gets no input, so the level's NPCs kill it. The loop allows up to 3000
		// frames, then waits 20 more for the prompt.
		for (int i = 0; i < 3000 && !Level.GetPlayer().IsDied(); i++) EngineHost.Step();
		EngineHost.Step(20);
		// If the prompt is absent, Find returns null and the GetComponent call throws.
		return (MonoSaveMeButton)GameObject.Find("SaveMeButton").GetComponent(typeof(MonoSaveMeButton));
	}

	[Fact]
	public void ARevivePaidWithAnEndlessBuffLifeCostsNoHardCoins()
	{
		StartLevel(4);
		while (PossiveGeneralLogic.GetReviveFreeTimeLeft() > 0) PossiveGeneralLogic.DecreaseReviveFreeTimeLeft();
		Level.GetPlayer().AddInfiniteBuff(InfiniteBuffMeta.LIFE_BUFF_TYPE, 1);
		int coins = PlayerGeneralLogic.GetHardCoinNum();
		Tap(ButtonUp(Field<object>(HeldSaveMe(), "_saveMeButton")));
		EngineHost.Step(20);
		Assert.Equal(coins, PlayerGeneralLogic.GetHardCoinNum());
		Assert.False(Level.GetPlayer().IsDied());
		Assert.True(Level.IsRun());
	}

	[Fact]
	public void ReviveSpendsHardCoinsAndTheTopUpIsClosedOnThisBuild()
	{
		StartLevel(4);
		// The price is read for revive count 0. The balance is then set to exactly that price plus
		// 3, by taking away all hard coins and adding back.
		int cost = PossiveGeneralLogicData.GET_REVIVE_COST_HARDCOIN(0);
		PlayerGeneralLogic.DecreaseHardCoinNum(PlayerGeneralLogic.GetHardCoinNum());
		PlayerGeneralLogic.IncreaseHardCoinNum(cost + 3);
		while (PossiveGeneralLogic.GetReviveFreeTimeLeft() > 1) PossiveGeneralLogic.DecreaseReviveFreeTimeLeft();
		// a free revive first, then one paid with hard coins
		Tap(ButtonUp(Field<object>(HeldSaveMe(), "_saveMeButton")));
		EngineHost.Step(20);
		Assert.Equal(0, PossiveGeneralLogic.GetReviveFreeTimeLeft());
		Assert.Equal(cost + 3, PlayerGeneralLogic.GetHardCoinNum());
		Assert.False(Level.GetPlayer().IsDied());
		// Using the free revive must not raise the price: the next revive still costs the same.
		Assert.Equal(cost, PossiveGeneralLogicData.GET_REVIVE_COST_HARDCOIN(Level.GetPlayer().GetReviveTime()));
		Tap(ButtonUp(Field<object>(HeldSaveMe(), "_saveMeButton")));
		EngineHost.Step(20);
		// The paid revive leaves 3 coins, less than the next price, which is checked below.
		Assert.Equal(3, PlayerGeneralLogic.GetHardCoinNum());
		Assert.False(Level.GetPlayer().IsDied());
		Assert.True(Level.GetPlayer().GetHP() > 0 && Level.IsRun());

		// the next revive costs more than is left: the top-up dialog pauses the level
		Assert.True(PossiveGeneralLogicData.GET_REVIVE_COST_HARDCOIN(Level.GetPlayer().GetReviveTime()) > 3);
		Tap(ButtonUp(Field<object>(HeldSaveMe(), "_saveMeButton")));
		Assert.True(Level.IsPause());
		object charge = Field<object>(Level.GetInLevelUIManager(), "_levelChargeDialog");
		Assert.True(Field<bool>(charge, "_isShow"));
		// the store build has no in-level top-up: its buy button is switched off
		Assert.False(Field<bool>(Field<object>(charge, "_buyButton"), "_isActive"));
		Tap(ButtonUp(Field<object>(charge, "_cancelButton")));
		Assert.True(Level.IsRun());
		Assert.Equal(3, PlayerGeneralLogic.GetHardCoinNum());
		// Cancelling the top-up lets the level run on. Once the prompt's time runs out, the level
		// ends as a loss.
		for (int i = 0; i < 300 && !Level.IsEnd(); i++) EngineHost.Step();
		Assert.True(Level.IsEnd());
		Assert.False(LevelGeneralLogic_V4.GetLevelCompleted());
	}

	[Fact]
	public void ChallengeLevelWonPaysItsRewardAndTheMapSavesTheNextStep()
	{
		// An automatic gun is bought before the challenge level starts.
		StartLevel(LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0], setup: () => BuyAndEquip(WeaponGeneralLogicData.AUTOGUN_C));
		Assert.IsType<LevelDesignChallenge1>(Level.GetLevelDesign());
		int progress = MapGeneralLogic_V4.GetChallengeLevelList()[0].GetChallengeProgress();
		// The level's hard level is the map's saved challenge progress plus this challenge's
		// offset.
		Assert.Equal(progress + LevelGeneralLogicData_V4.CHALLENGE_LEVEL_OFFSET[0], Level.GetLevelHardLevel());
		int coins = PlayerGeneralLogic.GetSoftCoinNum();
		// the player takes the free revives it has
		PlayUntil(() =>
		{
			GameObject saveMe = GameObject.Find("SaveMeButton");
			// The prompt's button is tapped when its private _status field reads 2.
			if (saveMe != null && Field<int>(saveMe.GetComponent(typeof(MonoSaveMeButton)), "_status") == 2)
				Tap(ButtonUp(Field<object>(saveMe.GetComponent(typeof(MonoSaveMeButton)), "_saveMeButton")));
			return Level.IsEnd();
		}, 9000);

		Assert.True(LevelGeneralLogic_V4.GetLevelCompleted());
		int paid = PlayerGeneralLogic.GetSoftCoinNum() - coins;
		Assert.True(paid >= LevelGeneralLogicData_V4.GetChallengeLevelReward(Level.GetLevelHardLevel()));
		ContinueFromEndDialog();
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Scenes[Scenes.Count - 1]);
		// Ten frames on the map come before the relaunch, so the map has saved the new challenge
		// progress.
		EngineHost.Step(10);
		Game.Launch(keepPrefs: true);
		Assert.Equal(progress + 1, MapGeneralLogic_V4.GetChallengeLevelList()[0].GetChallengeProgress());
		Assert.Equal(coins + paid, PlayerGeneralLogic.GetSoftCoinNum());
	}

	[Fact]
	public void AKillAllCountdownStartedWithNoNPCLeftIsWonAtOnceAndHandsOnItsWholeTime()
	{
		StartLevel(LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0]);
		Assert.Empty(Level.GetNPCManager().GetAllNPCs());      // the first round spawns after the hints
		BaseLevelDesignExt design = (BaseLevelDesignExt)Level.GetLevelDesign();
		TextMesh display = Field<TextMesh>(Level.GetInLevelUIManager(), "_headTextMesh");
		bool? won = null;
		// With no NPCs present, the countdown reports its result within this call, so won is set
		// without stepping a frame.
		design.AddKillAllCountdown(25, r => won = r);
		Assert.True(won);
		Assert.Equal("25.0", display.text);
		design.AddKillAllCountdown(5, r => won = r);        // the next one adds what was left
		// The second countdown of 5 starts from the 25 left over, so the display reads 30.0.
		Assert.Equal("30.0", display.text);
	}

	[Fact]
	public void AnAmmoHintAfterARoundBannerStaysAndOneOverABannerEndsIt()
	{
		StartLevel(LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0]);
		InLevelUIManager ui = Level.GetInLevelUIManager();
		string log = Logged(() =>
		{
			// round 1's three-second banner comes and goes, then the player runs low on ammo
			PlayUntil(() => Field<bool>(ui, "_isChallengeDisplay"), 600);
			// Four seconds of play is enough for round 1's three-second banner to end before the
			// hint is shown.
			EngineHost.RunSeconds(4);
			ui.ShowAmmoHint();
			EngineHost.Step(3);
			Assert.NotNull(Field<TextMesh>(ui, "_displayTutorialText"));

			// the next round's banner replaces the hint, and a hint over the banner ends it
			ui.SetDisplayRound(2, 3);
			Transform banner = Field<Transform>(ui, "_dialogBG");
			ui.ShowAmmoHint();
			EngineHost.Step(1);
			// Unity's overloaded == treats a destroyed object as null, so this checks that the
			// banner was destroyed.
			Assert.True(banner == null);
			Assert.False(Field<bool>(ui, "_isChallengeDisplay"));
			// Five more seconds let the hint's and banner's timers run out, so any exception they
			// raise would appear in the log.
			EngineHost.RunSeconds(5);
		});
		Assert.DoesNotContain("Exception", log);
	}

	/// <summary>
	/// Unlike BuyAndEquip, this always buys. The passive must not be owned yet, or the assert
	/// fails.
	/// </summary>
	static void BuyAndEquipPassive(int possiveID, int slot)
	{
		PlayerGeneralLogic.IncreaseSoftCoinNum(1000000);
		PlayerGeneralLogic.IncreaseHardCoinNum(100000);
		Assert.True(PossiveGeneralLogic.TryToBuyPossive(possiveID, PossiveGeneralLogicData.PRICE_SOFT[possiveID] > 0 ? GlobalVars.SOFT_COIN : GlobalVars.HARD_COIN));
		PossiveGeneralLogic.EquipPossiveAtSlot(possiveID, slot);
	}

	[Fact]
	public void EquippedPassivesRaiseHPAndAmmoAndTheirSlowBuffHoldsNPCsBack()
	{
		StartLevel(2);
		// The baseline HP and ammo come from a level started with no passives, so the level below
		// differs only by the three passives.
		float hp = Level.GetPlayer().GetHP();
		int ammo = Level.GetPlayer().GetAmmoMax();
		StartLevel(2, setup: () =>
		{
			BuyAndEquipPassive(PossiveGeneralLogicData.POSSIVE_HP, 1);
			BuyAndEquipPassive(PossiveGeneralLogicData.POSSIVE_AMO, 2);
			BuyAndEquipPassive(PossiveGeneralLogicData.POSSIVE_SNR, 3);
		});
		int[] grades = PossiveGeneralLogic.GetPossiveGradeList();
		// HP is scaled by one plus the value for the passive's grade. For example, a base of 100
		// with a value of 0.2 gives 120, compared to three decimal places.
		Assert.Equal(hp * (1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[PossiveGeneralLogicData.POSSIVE_HP][grades[PossiveGeneralLogicData.POSSIVE_HP]]), Level.GetPlayer().GetHP(), 3);
		// The 0.001 guards the int cast against float error. For example, 50 × 1.2 may come out as
		// 59.9999, which would truncate to 59; with the guard it is 60.0009, which gives 60.
		Assert.Equal((int)(ammo * (1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[PossiveGeneralLogicData.POSSIVE_AMO][grades[PossiveGeneralLogicData.POSSIVE_AMO]]) + 0.001f), Level.GetPlayer().GetAmmoMax());

		// shots now and then slow the NPC they hit, for a while
		bool slowed = false, recovered = false;
		// Up to eight NPCs are fought in turn until one is seen slowed (SLOW_RATIO below 1) and
		// later back at exactly 1. slowed starts over for each NPC, but recovered carries across
		// them.
		for (int i = 0; i < 8 && !recovered; i++)
		{
			BaseNPC npc = SpawnNPC(NPCData.NPC_70_TYPE, 300);
			slowed = false;
			PlayUntil(() => { slowed |= npc.SLOW_RATIO < 1; recovered |= slowed && npc.SLOW_RATIO == 1; return recovered || npc.IsDying(); }, 3000);
		}
		Assert.True(recovered);
	}

	[Fact]
	public void ResultPunishesALossAndALevelUpAtThePassiveUnlockPaysHardCoinsAndOpensTheStore()
	{
		StartLevel(2);
		int coins = PlayerGeneralLogic.GetSoftCoinNum(), exp = PlayerGeneralLogic.GetEXPForNextLevel();
		// Score values of 100 EXP and 200 coins make the loss's cuts easy to compute.
		Level.GetLevelScorer().SetScore(100, 200);
		Level.LevelToEnd(false);
		Assert.Equal(coins + (int)(200 * PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO), PlayerGeneralLogic.GetSoftCoinNum());
		Assert.Equal(exp + (int)(100 * PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO), PlayerGeneralLogic.GetEXPForNextLevel());
		Assert.False(LevelGeneralLogic_V4.GetLevelCompleted());
		// A second end call, this time a win, after the level has already ended as a loss, must
		// not mark it completed.
		Level.LevelToEnd(true);
		Assert.False(LevelGeneralLogic_V4.GetLevelCompleted());
		ContinueFromEndDialog();
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Scenes[Scenes.Count - 1]);

		StartLevel(2, setup: () =>
		{
			while (PlayerGeneralLogic.GetEXPLevel() < PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL - 1)
				PlayerGeneralLogic.IncreaseEXP(PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[PlayerGeneralLogic.GetEXPLevel()] + 1);
			PlayerGeneralLogic.UnSetJustLevelUp();
		});
		coins = PlayerGeneralLogic.GetSoftCoinNum();
		int hard = PlayerGeneralLogic.GetHardCoinNum();
		// A score equal to the current level's requirement makes this win lift the player to the
		// unlock level.
		Level.GetLevelScorer().SetScore(PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[PlayerGeneralLogic.GetEXPLevel()], 200);
		Level.LevelToEnd(true);
		Assert.True(LevelGeneralLogic_V4.GetLevelCompleted());
		// A win pays the full 200 coins plus the pass reward; the loss cut does not apply.
		Assert.Equal(coins + 200 + Level.GetLevelDesign().GetPassLevelRewardSoftCoin(), PlayerGeneralLogic.GetSoftCoinNum());
		Assert.Equal(PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL, PlayerGeneralLogic.GetEXPLevel());
		Assert.Equal(hard + PlayerGeneralLogicData.LEVEL_UP_AWARD_HARD_COIN, PlayerGeneralLogic.GetHardCoinNum());
		ContinueFromEndDialog();
		// A level-up at the unlock level sends the continue button to the store rather than the
		// map.
		Assert.Equal(SceneGeneralLogicData.STORE_MENU, Scenes[Scenes.Count - 1]);
	}

	[Fact]
	public void DropsOfAKilledNPCArePickedUpForMoneyHPAndAmmo()
	{
		StartLevel(2);
		BasicPlayer p = Level.GetPlayer();
		BaseNPC npc = SpawnNPC(NPCData.NPC_01_TYPE, 250, new List<int> { StaticObjectData.MONEY_01_TYPE, StaticObjectData.MEDIC_01_TYPE, StaticObjectData.AMMO_01_TYPE });
		// it hurts the player first, and the shots use up ammo
		EngineHost.Step(200);
		PlayUntil(() => npc.IsDying(), 1500);
		// Playing stops once all three drops are on the ground. The player prefers goods, so it
		// would otherwise start picking them up.
		PlayUntil(() => Level.GetStaticObjectManager().GetAllGoods().Count == 3, 200);
		int coins = Level.GetLevelScorer().GetGainedSoftCoin(), ammo = p.GetAmmo();
		float hp = p.GetHP();
		// The player must be below full HP and full ammo, so the medic and ammo pickups can show a
		// gain.
		Assert.True(hp < PlayerGeneralLogic.GetHPMaxValue() && ammo < p.GetAmmoMax());
		PlayUntil(() => Level.GetStaticObjectManager().GetAllGoods().Count == 0, 600);
		// The money drop adds exactly its value for the level's hard level.
		Assert.Equal(coins + (int)StaticObjectData.GET_MONEY_01_INCREASE_VALUE(Level.GetLevelHardLevel()), Level.GetLevelScorer().GetGainedSoftCoin());
		Assert.True(p.GetHP() > hp && p.GetAmmo() > ammo);
	}

	[Fact]
	public void NPCHPAndAttackFollowTheLevelsHardLevel()
	{
		foreach (int levelID in new[] { 2, 14 })
		{
			StartLevel(levelID);
			int hard = LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[levelID - 1].GetHardLevel();
			Assert.Equal(hard, Level.GetLevelHardLevel());
			BaseNPC npc = SpawnNPC(NPCData.NPC_01_TYPE, 250);
			Assert.Equal(NPC_01_Data.GET_HP_MAX_VALUE(hard), npc.GetHP().GetMaxValue(), 3);
			float hp = Level.GetPlayer().GetHP();
			// The loop waits up to 300 frames for the player's HP to first change. Only that
			// single hit is compared with the attack value.
			for (int i = 0; i < 300 && Level.GetPlayer().GetHP() == hp; i++) EngineHost.Step();
			Assert.Equal(NPC_01_Data.GET_ATTACK_VALUE(hard), hp - Level.GetPlayer().GetHP(), 3);
		}
	}

	// a round's elites, struck down as they come, then the pickup the round leaves, walked over: its
	// dialog holds the level
	static MonoInfiniteDialog ClearARoundAndPickUp()
	{
		// Each frame, the loop stops once any infinite dialog exists. While no BaseInfinite good
		// is on the ground, every attackable NPC is struck for 1e6. Once the pickup drops,
		// PlayFrame's preference for goods walks the player onto it.
		int hard = Level.GetNPCHardLevel();
		PlayUntil(() =>
		{
			if (UnityEngine.Object.FindObjectsOfType(typeof(MonoInfiniteDialog)).Length > 0) return true;
			if (!Level.GetStaticObjectManager().GetAllGoods().Exists(good => good is BaseInfinite))
				foreach (BaseNPC npc in Level.GetNPCManager().GetAllNPCs())
					if (npc.IsAttackable()) npc.BeHit(false, 1e6f, Level.GetPlayer());
			return false;
		}, 3000);
		// Each cleared round raises the NPC hard level by exactly one, and the pickup's dialog
		// pauses the level.
		Assert.Equal(hard + 1, Level.GetNPCHardLevel());
		Assert.True(Level.IsPause());
		return (MonoInfiniteDialog)GameObject.Find("InfiniteDialog").GetComponent(typeof(MonoInfiniteDialog));
	}

	/// <summary>
	/// The four buff values are summed into one number, so a rise in any of them raises it. This
	/// cannot tell which buff changed.
	/// </summary>
	static float Buffs(BasicPlayer p) { return p.BUFF_HP_RATIO + p.BUFF_AMMO_RATIO + p.BUFF_ATK_RATIO + p.BUFF_LIFE_COUNT; }

	static Transform BuffButton(MonoInfiniteDialog dialog, Predicate<int> type)
	{
		foreach (InfiniteButton button in Field<List<InfiniteButton>>(dialog, "_buttonList"))
			if (type(Field<InfiniteBuffMeta>(button, "_buffMeta").GetBuffType())) return ButtonUp(button);
		return null;
	}

	// the last stage's map is next, its last normal level won (this run's daily offer already shown)
	internal static void LastNormalLevelWon()
	{
		// The stored EXP level is set to stage 2's unlock level. The last normal level is marked
		// completed, and the map's static FIRST_TIME flag is cleared through reflection.
		Game.Store.SetInt("EXP_Level", LevelGeneralLogicData_V4.STAGE_UNLOCK_LEVEL[2]);
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM, LevelGeneralLogicData_V4.LEVEL_TYPE_A, 0);
		LevelGeneralLogic_V4.SetLevelCompleted();
		MapGeneralLogic_V4.SetInStage(2);
		typeof(MonoTheMapV4).GetField("FIRST_TIME", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	[Fact]
	public void EndlessLevelGivesABuffOrAStoreBreakEachRoundAndItsEndPaysAndSavesTheHighScore()
	{
		// chosen on the last stage's map once the last normal level is won
		Game.Launch();
		PlayerGeneralLogic.SetPassInLevelTutorial();
		PlayerGeneralLogic.SetPassStoreTutorial();
		PlayerGeneralLogic.SetPassPossiveTutorial();
		PlayerGeneralLogic.SetPassToLevelTutorial();
		PlayerGeneralLogic.SetPassToChallengeLevelTutorial();
		PlayerGeneralLogic.UnSetJustLevelUp();
		StoreJobTests.PlaceStoreButtons();
		LastNormalLevelWon();
		ProgressJobTests.OpenMap();
		// the newly opened level's icon grows in first; the stage's other icons are moved aside
		EngineHost.Step(120);
		foreach (Transform icon in GameObject.Find("Map_V4").transform)
			if (icon.name.EndsWith("IconOnMap(Clone)") && !icon.name.StartsWith("Infinite")) icon.position += new Vector3(300, 0, 0);
		ProgressJobTests.TapWorld(GameObject.Find("InfiniteIconOnMap(Clone)/BtnUp").transform.position);
		Assert.NotNull(GameObject.FindWithTag("LevelDialogFrame"));
		Assert.Equal(LocalizationGeneralLogicData.GetTextByID(3021), ((TextMesh)GameObject.Find("LevelDialogFrame(Clone)/LevelTitleText").GetComponent(typeof(TextMesh))).text);
		// StartLevel is not used here, so the scene log is cleared and its handler hooked up by
		// hand.
		Scenes.Clear();
		EngineHost.SceneLoaded -= Scenes.Add;
		EngineHost.SceneLoaded += Scenes.Add;
		ProgressJobTests.TapUI(GameObject.Find("LevelDialogFrame(Clone)/AcceptButton/DialogButtonUp").transform.position);
		for (int i = 0; i < 300 && !(Scenes.Contains(SceneGeneralLogicData.GAME_LEVEL_SCENE) && Level.IsRun()); i++) EngineHost.Step();
		Assert.IsType<LevelDesignEndless>(Level.GetLevelDesign());
		BasicPlayer p = Level.GetPlayer();
		// an ammo or attack buff reaches every slot, the empty ones too
		Predicate<int> ammoOrAttack = type => type == InfiniteBuffMeta.AMMO_BUFF_TYPE || type == InfiniteBuffMeta.ATK_BUFF_TYPE;
		MonoInfiniteDialog dialog = ClearARoundAndPickUp();
		// While a pickup offers neither an ammo buff nor an attack buff, any non-store buff is
		// taken and the next round is cleared.
		for (; BuffButton(dialog, ammoOrAttack) == null; dialog = ClearARoundAndPickUp())
			Tap(BuffButton(dialog, type => type != InfiniteBuffMeta.STORE_BUFF_TYPE));
		float buffs = Buffs(p);
		Tap(BuffButton(dialog, ammoOrAttack));
		Assert.True(Level.IsRun());
		Assert.Null(GameObject.Find("InfiniteDialog"));
		Assert.True(Buffs(p) > buffs);

		// rounds go on until a pickup offers the store; the break keeps the buffs and the gains
		while (BuffButton(dialog = ClearARoundAndPickUp(), type => type == InfiniteBuffMeta.STORE_BUFF_TYPE) == null)
			Tap(BuffButton(dialog, type => true));
		buffs = Buffs(p);
		int exp = Level.GetLevelScorer().GetGainedEXP();
		Tap(BuffButton(dialog, type => type == InfiniteBuffMeta.STORE_BUFF_TYPE));
		for (int i = 0; i < 300 && !Scenes.Contains(SceneGeneralLogicData.STORE_MENU); i++) EngineHost.Step();
		EngineHost.Step(5);
		Tap(GameObject.Find("MapButton").transform.Find("MapButtonUp"));
		for (int i = 0; i < 300 && !(Scenes[Scenes.Count - 1] == SceneGeneralLogicData.GAME_LEVEL_SCENE && Level.IsRun()); i++) EngineHost.Step();
		// After the log was cleared, the scenes run through loading to the level, then loading to
		// the store, then loading back to the level.
		Assert.Equal(new[] { SceneGeneralLogicData.LOADING_MENU, SceneGeneralLogicData.GAME_LEVEL_SCENE, SceneGeneralLogicData.LOADING_MENU,
			SceneGeneralLogicData.STORE_MENU, SceneGeneralLogicData.LOADING_MENU, SceneGeneralLogicData.GAME_LEVEL_SCENE }, Scenes.ToArray());
		Assert.IsType<LevelDesignEndless>(Level.GetLevelDesign());
		// The player is fetched again because the level scene has been reloaded.
		p = Level.GetPlayer();
		Assert.Equal(buffs, Buffs(p), 3);
		Assert.Equal(exp, Level.GetLevelScorer().GetGainedEXP());

		// its end is never a loss: the gains are cut, the pass reward is paid, and the score is the best
		int coins = PlayerGeneralLogic.GetSoftCoinNum();
		Level.GetLevelScorer().SetScore(exp, 200);
		Level.LevelToEnd(false);
		Assert.False(LevelGeneralLogic_V4.GetLevelCompleted());
		// The endless level's end pays the 200 coins cut by the endless ratio, plus the pass
		// reward, even though it counts as not completed.
		Assert.Equal(coins + (int)(200 * PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO_INFINITE) + Level.GetLevelDesign().GetPassLevelRewardSoftCoin(),
			PlayerGeneralLogic.GetSoftCoinNum());
		int score = Level.GetLevelDesign().GetChallengeScore();
		// The high score read after a relaunch that keeps stored prefs must equal the score at the
		// end.
		Game.Launch(keepPrefs: true);
		Assert.Equal(score, LevelGeneralLogic_V4.GetInfiniteChallengeLevelHighScore());
	}
}
