/*
 * Builds every scene in code. Register maps scene names to builder methods, Managers creates the
 * managers kept across scenes, and each builder creates its handler objects, moves their pieces
 * under the pages that own them and hides whatever starts closed. Objects are made through Add or
 * With: these attach a component, run an optional setup, then call Fill, which gives each
 * still-null serialized field a placeholder. Because Fill only touches nulls, values set in setup
 * survive, and objects Fill creates can then be regrouped by Under or hidden by Hide. The gameplay
 * builder's output depends on StaticVariables.m_iCurrentLevel and on the active scene's name at
 * the moment it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes, built in code as the engine would load them: every field the scripts read is set,
/// hidden panels start inactive and missing art is a blank placeholder.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The loading page gets only its own component plus whatever Fill creates for its fields.
		SceneManager.Register("LoadingPage", () => Add<LoadingPage>("LoadingPage"));
		SceneManager.Register("MenuScene", Menu);
		SceneManager.Register("LevelSelectionScene", LevelSelection);
		SceneManager.Register("GunSelection", GunSelection);
		// All seven gameplay names share one builder. Inside it, only the "Scene 3" name and the
		// current level change what gets built.
		foreach (string name in new[] { "Theme_1", "Theme_2", "Theme_3", "Theme_4", "Theme_5", "Tutorial_1", "Scene 3" })
			SceneManager.Register(name, Gameplay);
	}

	/// <summary>
	/// The managers kept across scenes, with their scene data.
	/// </summary>
	public static void Managers()
	{
		// Ten ids, listed in product-index order 0 to 9 to match the purchase members at the start
		// of eBUTTON_CALL_STATE. getStringForBuyButtons reads prices by these same indexes.
		string[] products = { "unlock_all_levels", "unlock_all_guns", "unlock_levels_and_guns", "coins_1", "coins_2", "coins_3", "coins_4", "coins_5", "premium_themes", "discount" };
		Add<ExternalInterfaceHandler>("ExternalInterfaceHandler", null, e =>
		{
			e.str_MoreGamesLink = "https://example.com/more-games";
			e.str_FBLikeLink = "https://example.com/like";
			e.str_PromoCodeLink = "https://example.com/promo";
			e.str_ShareLink = "https://example.com/share";
			// Replaces the handler's default of 100 as the coins granted per coin video.
			e.i_VideoCoins = 250;
		});
		Add<AdsManager>("AdsManager", null, a =>
		{
			a.productIds = products.Select(id => new InAppProduct { id = id }).ToArray();
			a.str_RateLink = "https://example.com/rate";
			a.rateLevels = new List<int> { 2, 5, 8 };
			a.shareLevels = new List<int> { 3, 6, 9 };
			a.rateMessage = "Enjoying the game? Rate it!";
			a.shareMessage = "Share the game with your friends!";
		});
		Add<MyAdsManager>("MyAdsManager", null, m =>
		{
			m.TextMsg_Discount = "Every level and gun at a special price!";
			m.str_LeaderboardId = "leaderboard_stars";
		});
		Add<Purchaser>("Purchaser");
		// Six tracks: index 0 plus 1 to 5, matching BGSoundManager's menu and theme numbering.
		// With fewer, PlayBGSound would index past the end.
		Add<BGSoundManager>("BGSoundManager", null, b => b.arr_Tracks = Enumerable.Range(0, 6).Select(i => new AudioClip { name = "Track" + i }).ToArray());
		Add<EffectsSoundManager>("EffectsSoundManager");
		Add<ZombieAchievementHandler>("ZombieAchievementHandler", null, z =>
		{
			z.arr_AchievementIds = new[] { "ach_head_shots", "ach_grenades", "ach_freezes", "ach_health_packs", "ach_ammo" };
			// One target per achievement id, in the same order, so both arrays keep five entries.
			z.arr_Targets = new[] { 25, 10, 10, 10, 20 };
		});
	}

	static void Menu()
	{
		// The store is built inside setup so Fill finds obj_Store already set and does not make a
		// bare child for it.
		MenuPageHandler menu = Add<MenuPageHandler>("MenuPageHandler", null, m => m.obj_Store = StorePage(m.transform));
		Hide(menu.WelcomeBonus, menu.RateFirst, menu.RateSecond, menu.Offerpage);
		// SettingsPageScript is added to the settings object Fill made, and its own Fill-made
		// obj_Settings child becomes the parent of every sound, music, auto-buy and controls
		// toggle.
		Under(With<SettingsPageScript>(menu.obj_Settings).obj_Settings, menu.obj_SoundOn, menu.obj_SoundOff, menu.obj_MusicOn, menu.obj_MusicOff,
			menu.obj_AutoBuyOn, menu.obj_AutoBuyOff, menu.obj_ControlsOn, menu.obj_ControlsOff);
		Under(menu.obj_Settings, menu.txt_SettingsCoinStore);
		Under(menu.obj_Store, menu.TitleStore, menu.txt_StoreCoinValuesStore, menu._StoreParent);
		Under(menu.Offerpage, menu.OldCost, menu.NewCost, menu.TxtOfferContent);
		// Hidden last, so everything already moved under it starts hidden along with it.
		Hide(menu.obj_Settings);
		Add<MenuTitleAnimation>("MenuTitleAnimation", menu.transform);
		// PopupType is set during setup, before Fill runs.
		Add<SpecialPopups>("DiscountPopup", menu.transform, p => SetPopupType(p, "DiscountPopup"));
	}

	static void LevelSelection()
	{
		LevelSelectionHandler levels = Add<LevelSelectionHandler>("LevelSelectionHandler", null, l => l.obj_Store = StorePage(l.transform));
		// Ten level buttons go under the level page and five theme buttons under the theme page,
		// named Level1 to Level10 and Theme1 to Theme5.
		levels.arr_LevelsObjects = Enumerable.Range(1, 10).Select(i => ButtonWithLabel("Level" + i, levels.LeveleSlectionPage)).ToArray();
		levels.arr_ThemeObjects = Enumerable.Range(1, 5).Select(i => ButtonWithLabel("Theme" + i, levels.ThemeSelectionPage)).ToArray();
		// Integer arithmetic gives targets from 6 to 15 and times of 2, 3 or 4 minutes. For
		// example, i = 13 gives 13 % 10 = 3, so the target is 9 and 3 / 4 = 0 gives "2:00"; i = 9
		// gives a target of 15 and 9 / 4 = 2, so "4:00".
		levels.MyLevelDetails = Enumerable.Range(0, 50).Select(i => new LevelDetailsClass
			{ _Myleveldata = new LevelDetails { TotalTraget = 6 + i % 10, TotalTime = (2 + i % 10 / 4) + ":00" } }).ToList();
		levels._LevelImagesArray = Blanks<Sprite>("LevelImage", 15);
		levels.ButtonImg = Blanks<Sprite>("ButtonImg", 2);
		levels.ThemeImage = Blanks<Sprite>("ThemeImage", 5);
		levels.StrThemeDiscription = Enumerable.Range(1, 5).Select(i => "Theme " + i + ": the city falls").ToArray();
		With<SpecialPopups>(levels.UnlockAllLevels, p => SetPopupType(p, "UnlockAllLevels"));
		Under(levels.ThemeSelectionPage, levels._PlayButton, levels._BuyButton, levels._DicriptionPage, levels.mtDiscription, levels.ThemeDisplayImg,
			levels.LockImage, levels.mtStarcount);
		Under(levels._BuyButton, levels._mtPremiumText);
		Under(levels.LeveleSlectionPage, levels.btn_UnlockAllLevelsButton, levels.LevelDisplayImage, levels.SliderContent, levels._content,
			levels.Star1, levels.Star2, levels.Star3, levels.Xp1, levels.Xp2, levels.Xp3, levels.MyGameTime, levels.MyTarget, levels.UnlockAllLevels);
		Under(levels.obj_Store, levels.txt_CoinStore);
		// Both pages and the popup start hidden; the regrouping above has to happen before this.
		Hide(levels.LeveleSlectionPage, levels.ThemeSelectionPage, levels.UnlockAllLevels);
	}

	static void GunSelection()
	{
		GunSelectionHandler guns = Add<GunSelectionHandler>("GunSelectionHandler");
		With<SpecialPopups>(guns.UnlockAllGuns, p => SetPopupType(p, "UnlockAllGuns"));
		Hide(guns.UnlockAllGuns);
	}

	/// <summary>
	/// A level of two points; the second is a KillCivilians point with its civilian. Level 10 is a boss
	/// level: a zombie and the boss at the first point, the boss at the second.
	/// </summary>
	static void Gameplay()
	{
		// One inactive scene object serves as the zombie prefab for every spawn point.
		GameObject zombie = new GameObject("Zombie");
		With<ZombieController>(zombie);
		zombie.SetActive(false);
		FPSPlayer player = Add<FPSPlayer>("Player");
		// Replaces the components Fill made on children, so the weapons sit on the player object
		// itself.
		player.PlayerWeaponsComponent = With<PlayerWeapons>(player.gameObject);
		player.WeaponBehaviorComponent = With<WeaponBehavior>(player.gameObject);
		With<PlayerNavmeshScript>(player.gameObject);
		Add<SmoothMouseLook>("Camera", player.transform);
		// Created before the level data so Point can move it under the second point.
		HumanAnimationController civilian = Add<HumanAnimationController>("Civilian");
		bool boss = StaticVariables.m_iCurrentLevel == 10;
		LevelData level = Add<LevelData>("LevelData", null, l =>
		{
			l.i_TotalZombieTarget = 6;
			// On the boss level no civilian is passed, so no spawn point is set to KillCivilians:
			// point 1 has a normal spawn and a boss spawn, and point 2 has a boss spawn. Otherwise
			// point 2 carries the civilian.
			l._levelDataAtPosition = boss
				? new[] { Point(l, 1, zombie, null, ZombieFunctioningType.None, ZombieFunctioningType.Boss), Point(l, 2, zombie, null, ZombieFunctioningType.Boss) }
				: new[] { Point(l, 1, zombie, null, ZombieFunctioningType.None), Point(l, 2, zombie, civilian, ZombieFunctioningType.None) };
		});
		// A boss level has no civilian.
		civilian.gameObject.SetActive(!boss);
		Hide(level.obj_Rain);
		Add<FreezePowerUpScript>("FreezePowerUp");
		if (SceneManager.GetActiveScene().name == "Scene 3")
			Add<ZombieTriggerFail>("ZombieTriggerFail");
		UIManager ui = Add<UIManager>("UIManager", null, u =>
		{
			u.script_humanHealth = civilian;
			u._HandTexture = Blanks<Texture>("HandTexture", 4);
			// The completed panel's RewardVideo button becomes its XRewardButton. The failed panel
			// has no such button, so its XRewardButton stays null.
			u.obj_LevelCompleted = ResultsPanel("obj_LevelCompleted", u.transform, "Next", "RewardVideo", "Retry", "Home");
			u.obj_LevelFailed = ResultsPanel("obj_LevelFailed", u.transform, "Retry", "Home");
		});
		With<PopUpAnimations>(ui.obj_Pause);
		With<PopUpAnimations>(ui.obj_Rate);
		With<PopUpAnimations>(ui.obj_Share);
		// Only the hit-money popup gets an Image, but all three popups get a Text label child.
		ui.obj_HitMoneyParent.AddComponent<Image>();
		foreach (GameObject popup in new[] { ui.obj_HitMoneyParent, ui.obj_AmmoBuyMoneyParent, ui.obj_BuyBulletsParent })
			Child("Label", popup.transform).AddComponent<Text>();
		foreach (GameObject pack in new[] { ui.btn_HealthPack, ui.btn_SlMoPack, ui.btn_DistractionPack, ui.btn_grenadePack })
		{
			pack.AddComponent<Image>();
			pack.AddComponent<Button>();
		}
		ui.btn_DistractionPack.AddComponent<DistractionScript>();
		Under(ui.obj_GamePlay, ui.obj_Map, ui.img_TargetZombieBar, ui.obj_FillBarStart, ui.Obj_FillbarEnd, ui.obj_ZombieTargetIndicator, ui.Obj_Target,
			ui.Obj_Timer, ui.txt_HealthPackCount, ui.txt_SlMoPackCount, ui.txt_DistractionPackCount, ui.txt_grenadePackCount, ui.spr_HealthProgressBar,
			ui.spr_HealthArmorProgressBar, ui.obj_Armor, ui.btn_HealthPack, ui.btn_SlMoPack, ui.btn_DistractionPack, ui.btn_grenadePack,
			ui.btn_DirectionSwipe, ui.btn_Shoot, ui.btn_Grenade, ui.btn_Aim, ui.btn_Reload, ui.btn_Health, ui.btn_Freeze);
		Under(ui.obj_Pause, ui.txt_CoinsPause, ui.obj_SoundOn, ui.obj_SoundOff, ui.obj_MusicOn, ui.obj_MusicOff, ui.obj_AutoBuyOn, ui.obj_AutoBuyOff,
			ui.obj_ControlsOn, ui.obj_ControlsOff);
		Under(ui.obj_WatchAds, ui.WatchVideoTimerImage, ui._UnlimitedBuyCost, ui._UnlimtedFreeResume);
		Under(ui.obj_LevelCompleted, ui.UnlockAllLevelsBtnInLevelComplete, ui.txt_Coins_LevelWin);
		Under(ui.obj_LevelFailed, ui.UnlockAllLevelsBtnInLevelFail, ui.txt_CoinsLevelFailed);
		Under(ui.obj_Rate, ui._RateText);
		Under(ui.obj_Share, ui._ShareText);
		// The map handler is added to the Fill-made map, and its marker template is hidden;
		// EnemyMapHandler activates each copy it makes.
		Hide(With<EnemyMapHandler>(ui.obj_Map).obj_Marker);
		// The control templates: the right-hand set at the bottom right, the left-hand set at the bottom left.
		GameObject[] right = { ui.Rft_DirectionSwipe, ui.Rft_Shoot, ui.Rft_Grenade, ui.Rft_Aim, ui.Rft_Reload, ui.Rft_Health, ui.Rft_Freeze };
		GameObject[] left = { ui.Lft_DirectionSwipe, ui.Lft_Shoot, ui.Lft_Grenade, ui.Lft_Aim, ui.Lft_Reload, ui.Lft_Health, ui.Lft_Freeze };
		for (int i = 0; i < right.Length; i++)
		{
			// Buttons are spaced 80 apart inward from the corner. For example, i = 2 puts the
			// right button at x -260 and the left one at x 260, both 100 above the bottom edge.
			Place(right[i], 1, -100 - 80 * i);
			Place(left[i], 0, 100 + 80 * i);
		}
		// Both control template sets, plus every popup and panel that starts closed, begin
		// inactive.
		Hide(right.Concat(left).Concat(new[] { ui.obj_Instruction, ui.obj_Share, ui.obj_Rate, ui.obj_WatchAds, ui.obj_LevelFailed, ui.obj_LevelCompleted,
			ui.obj_Pause, ui.obj_BuyBulletsParent, ui.obj_HitMoneyParent, ui.obj_AmmoBuyMoneyParent }).ToArray());
	}

	static void Place(GameObject template, float anchorX, float x)
	{
		RectTransform rect = (RectTransform)template.transform;
		// An x anchor of 1 pins the control to the bottom-right corner and 0 pins it to the
		// bottom-left.
		rect.anchorMin = rect.anchorMax = new Vector2(anchorX, 0);
		rect.anchoredPosition3D = new Vector3(x, 100, 0);
	}

	static LevelDataAtPosition Point(LevelData level, int number, GameObject zombie, HumanAnimationController civilian, params ZombieFunctioningType[] zombies)
	{
		GameObject parent = Child("Point" + number, level.transform);
		// Only the first point starts active.
		parent.SetActive(number == 1);
		LevelDataAtPosition point = new LevelDataAtPosition { i_ZombiesCount = 3 };
		point._CharacterPoint = Child("CharacterPoint", parent.transform).transform;
		point._CharacterPoint.localPosition = new Vector3(0, 0, 30 * number);
		// Each point sits 30 further along z and turns 90 more in yaw; for example, point 2 has
		// its character point at z 60 with yaw 180 and pitch 10.
		point._CharacterPoint.rotation = Quaternion.Euler(10, 90 * number, 0);
		point._MoveWayPointForPlayer = new[] { Child("MoveWayPointForPlayer", parent.transform) };
		point._MoveWayPointForPlayer[0].transform.localPosition = new Vector3(5, 0, 30 * number);
		point._MoveWayPointForBoss = new GameObject[0];
		// Moving the civilian under the point makes it active only while that point is.
		if (civilian)
			civilian.transform.SetParent(parent.transform);
		// Creates one spawn point per listed type, named BossPoint for Boss and ZombiePoint
		// otherwise, all under this point's parent.
		point._ZombiePoint = zombies.Select(type => Add<ZombieGenerationPointController>(type == ZombieFunctioningType.Boss ? "BossPoint" : "ZombiePoint", parent.transform, s =>
		{
			s.obj_ZombiePrefab = zombie;
			s.mZombieCharacteristics = new ZombieCharacteristics { mPathFollowArray = new GameObject[0], mZombieFunctioningType = type };
			if (civilian)
			{
				s.mZombieCharacteristics.mZombieGamePlayMode = ZombieGamePlayMode.KillCivilians;
				s.mZombieCharacteristics.obj_Civilians = civilian.transform;
			}
		}).gameObject).ToArray();
		// Spawn points start inactive.
		Hide(point._ZombiePoint);
		return point;
	}

	static GameObject ResultsPanel(string name, Transform parent, params string[] buttons)
	{
		GameObject panel = Child(name, parent);
		With<LevelFailedAnimation>(panel, results =>
		{
			results.arr_ScalingObjects = buttons.Select(b => ButtonWithLabel(b, panel)).ToArray();
			foreach (GameObject button in results.arr_ScalingObjects)
				button.AddComponent<ButtonHighLightScript>().enabled = false;
			results._Stars = Enumerable.Range(1, 3).Select(i => Child("Star" + i, panel.transform)).ToArray();
			// Goes through reflection, which also reaches a non-public field. If
			// LevelFailedAnimation has no field by that name, GetField returns null and SetValue
			// throws.
			SetField(results, "XRewardButton", results.arr_ScalingObjects.FirstOrDefault(b => b.name == "RewardVideo")?.GetComponent<Button>());
		});
		return panel;
	}

	static GameObject StorePage(Transform parent)
	{
		GameObject store = Child("obj_Store", parent);
		ShopHandler shop = With<ShopHandler>(store);
		// ShopHandler must be added first, because its Fill-made objects become the store page's
		// scaling objects.
		With<StorePageHandler>(store, page => page.arr_ScalingObjects = new[] { shop.obj_Consumables, shop.obj_NonConsumables });
		Hide(shop.obj_Prev, store);
		return store;
	}

	static GameObject ButtonWithLabel(string name, GameObject parent)
	{
		GameObject button = Child(name, parent.transform);
		button.AddComponent<Image>();
		button.AddComponent<Button>();
		Child("Label", button.transform).AddComponent<Text>().text = name;
		return button;
	}

	static void SetPopupType(SpecialPopups popup, string type)
	{
		// A non-public instance field. Enum.Parse throws when the given name is not a member of
		// its type.
		FieldInfo field = typeof(SpecialPopups).GetField("PopupType", BindingFlags.Instance | BindingFlags.NonPublic);
		field.SetValue(popup, Enum.Parse(field.FieldType, type));
	}

	static void SetField(object target, string name, object value) =>
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>
	/// Names are numbered from 1, for example LevelImage1 to LevelImage15.
	/// </summary>
	static T[] Blanks<T>(string name, int count) where T : Object, new() =>
		Enumerable.Range(1, count).Select(i => new T { name = name + i }).ToArray();

	/// <summary>
	/// Puts a page's pieces under the page, so they show only while it does.
	/// </summary>
	static void Under(GameObject page, params Object[] pieces)
	{
		foreach (Object piece in pieces)
			(piece as GameObject ?? ((Component)piece).gameObject).transform.SetParent(page.transform);
	}

	static void Hide(params GameObject[] objects)
	{
		foreach (GameObject obj in objects)
			obj.SetActive(false);
	}

	/// <summary>
	/// A null parent leaves the new object at the scene root.
	/// </summary>
	static GameObject Child(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		return obj;
	}

	static T Add<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component => With(Child(name, parent), setup);

	static T With<T>(GameObject obj, Action<T> setup = null) where T : Component
	{
		// Setup runs before Fill, so fields it assigns are not replaced by placeholders.
		T component = obj.AddComponent<T>();
		setup?.Invoke(component);
		Fill(component);
		return component;
	}

	/// <summary>
	/// Gives each unset serialized field a plain object named after the field, as a scene would:
	/// a child object, a child with the component asked for, a blank asset, an empty array or list.
	/// </summary>
	static void Fill(Component component)
	{
		// Walks from the concrete type up to MonoBehaviour, stopping before it. DeclaredOnly means
		// each inherited field is visited exactly once, on the type that declares it.
		for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Skips fields that are neither public nor marked SerializeField, and any field
				// that already holds a value.
				if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.GetValue(component) != null)
					continue;
				Type fieldType = field.FieldType;
				object value = null;
				// The order of checks matters: GameObject first, then Transform (including
				// RectTransform), then other components, then other assets, arrays and lists. For
				// example, a Text field txt_Coins gets a child named "txt_Coins" with a Text
				// added.
				if (fieldType == typeof(GameObject))
					value = Child(field.Name, component.transform);
				else if (typeof(Transform).IsAssignableFrom(fieldType))
					value = Child(field.Name, component.transform).transform;
				else if (typeof(Component).IsAssignableFrom(fieldType))
				{
					// A component made this way that is a MonoBehaviour gets its own fields filled
					// recursively.
					Component made = Child(field.Name, component.transform).AddComponent(fieldType);
					if (made is MonoBehaviour)
						Fill(made);
					value = made;
				}
				else if (typeof(Object).IsAssignableFrom(fieldType))
					value = Activator.CreateInstance(fieldType);
				else if (fieldType.IsArray)
					value = Array.CreateInstance(fieldType.GetElementType(), 0);
				else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
					value = Activator.CreateInstance(fieldType);
				// Names an asset after its field only when it has no name yet.
				if (value is Object asset && asset.name == null)
					asset.name = field.Name;
				// Strings, numbers, enums and plain classes produce no value and stay as they are,
				// so string fields remain null.
				if (value != null)
					field.SetValue(component, value);
			}
		}
	}
}
