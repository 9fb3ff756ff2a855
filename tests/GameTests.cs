/*
 * Drives the game through Host as typed commands would, and checks the status line that Host
 * returns after each command's frames. Each test starts from an empty temporary save folder and a
 * reloaded Utilz, so progress saved by one test is not read by the next. Run, Menu and Level build
 * on each other to reach either the menu's main screen or a started level. Waits are counted in
 * Host frames of 1/64 s, so every wait rounds up to whole frames. Counters kept in static fields,
 * such as shown ads, are compared with their value before the test.
 */
using System.IO;
using System.Linq;
using admob;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Utilz.ins, EasyJoystick.animalNum, the ad services, Input and the scene are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, then the rules it rests on, through the example's scenes.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// Nulling the instance makes the next read of Utilz.ins look in the new folder, find no
		// file and build a new player's state.
		Utilz.ins = null;
		// QuitGame in an earlier test would leave the flag set, and every status line would still
		// end in quit.
		Engine.quit = false;
		// With no game id, Advertisement.IsReady is false, so Unity Ads count only where a test
		// initializes them.
		Advertisement.Initialize(null);
	}

	static string Run(params string[] commands)
	{
		// Stays null when no commands are given.
		string state = null;
		foreach (string command in commands)
			state = Host.Command(command);
		return state;
	}

	/// <summary>
	/// Starts the program and plays the commands once the main screen is up.
	/// </summary>
	static string Menu(params string[] commands)
	{
		Host.Start();
		// Start plays one frame, and 0.01 s rounds up to one more 1/64 s frame, the second frame,
		// after which the main screen is expected.
		return Run(new[] { "wait 0.01" }.Concat(commands).ToArray());
	}

	/// <summary>
	/// Unlocks every region and level, then starts level number of region J (jungle), S (snow) or d (desert).
	/// </summary>
	static string Level(int number, string region = "J")
	{
		Utilz u = Utilz.ins;
		// Five unlocked per region lets any level up to 6 through, since level n needs n - 1
		// unlocked.
		u.TotalJungle_Lvl_Unlocked = u.Total_Snow_Lvl_Unlocked = u.Total_Desert_Lvl_Unlocked = 5;
		u.isSnowLocked = u.isDesertLocked = false;
		// S presses the button named Level_Desert, which selects snow (Map_No 2), and d presses
		// Level_Rdes, the desert (Map_No 3).
		string map = region == "J" ? "Level_Jungle" : region == "S" ? "Level_Desert" : "Level_Rdes";
		// Two seconds, 128 frames, covers the load asked about one second after the press and the
		// level's first frames.
		return Menu(map, "Level_Selection_" + region + number, "wait 2");
	}

	/// <summary>
	/// Zero until a level button is accepted, since new or reset progress holds 0 in all three.
	/// </summary>
	static int CurrentLevels => Utilz.ins.Jun_CurrLvl + Utilz.ins.Snow_CurrLvl + Utilz.ins.Desert_CurrLvl;

	[Fact]
	public void StartUp_ShowsTheLoadingScreenThenTheMainScreen()
	{
		// A leftover current level that start-up is expected to reset to 0.
		Utilz.ins.Snow_CurrLvl = 4;
		Assert.Contains("shown: LoadingScreen BlackTrain jungle |", Host.Start());
		Assert.Equal(0, CurrentLevels);
		Assert.Contains("shown: MainScreen BlackTrain jungle |", Host.Command("wait 0.01"));
	}

	[Fact]
	public void StartUp_FromACompletedLevel_OpensItsRegionsLevelScreenAndSavesTheFlagCleared()
	{
		Utilz.ins.isFromComp = true;
		Utilz.ins.Map_No = 2;
		Host.Start();
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
		string state = Host.Command("wait 0.01");
		Assert.Contains("shown: BlackTrain LEvelsScreen_Snow jungle |", state);
		Assert.Contains("banners: defaultBanner Banner TOP_CENTER |", state);
		// Dropping the instance reads Utilz back from the file, so these checks see only what was
		// saved.
		Utilz.ins = null;
		Assert.Equal(2, Utilz.ins.Map_No);
		Assert.False(Utilz.ins.isFromComp);
	}

	[Fact]
	public void PickATrain_MovesTheCarouselWithin1To3AndStoresTheTrain()
	{
		// From the black train, three steps forward stop at yellow and two back from green stop at
		// black: the carousel clamps at both ends rather than wrapping.
		Assert.Contains("shown: BusMenu YellowT jungle |", Menu("OnPlayGame", "NextBus", "NextBus", "NextBus"));
		Assert.Contains("shown: BusMenu GreenTrain jungle |", Host.Command("PrevBus"));
		Assert.Contains("shown: BusMenu BlackTrain jungle |", Run("PrevBus", "PrevBus"));
		Assert.Contains("shown: BusMenu GreenTrain jungle |", Host.Command("NextBus"));
		foreach (var (button, train) in new[] { ("Select_GreenTrain", 1), ("SEl_YellowTrain", 2), ("SEl_BlackTrain", 3) })
		{
			// Menu restarts the program each time, so each button is pressed from the train
			// screen.
			Assert.Contains("shown: Select_Map BlackTrain jungle |", Menu("OnPlayGame", button));
			Assert.Equal(train, Utilz.ins.Train_No);
		}
	}

	[Fact]
	public void PickARegion_MovesTheCarouselAndRefusesLockedRegions()
	{
		// Jungle, desert, R_des: the third NextMAp stays on R_des.
		Assert.Contains("R_des |", Menu("NextMAp", "NextMAp", "NextMAp"));
		Assert.Contains("desert |", Host.Command("PrevMap"));
		Assert.Contains("shown: MainScreen BlackTrain jungle |", Run("PrevMap", "PrevMap"));
		Assert.Contains("desert |", Host.Command("NextMAp"));
		Assert.Contains("shown: MainScreen BlackTrain LEvelsScreen_Jungle desert |", Host.Command("Level_Jungle"));
		Assert.Equal(1, Utilz.ins.Map_No);
		// Both regions are still locked, so Map_No stays at the jungle's 1.
		Run("Level_Desert", "Level_Rdes");
		Assert.Equal(1, Utilz.ins.Map_No);
		Utilz.ins.isSnowLocked = false;
		Assert.Contains("LEvelsScreen_Snow", Host.Command("Level_Desert"));
		Assert.Equal(2, Utilz.ins.Map_No);
		Utilz.ins.isDesertLocked = false;
		Assert.Contains("LEvelsScreen_Des", Host.Command("Level_Rdes"));
		Assert.Equal(3, Utilz.ins.Map_No);
	}

	[Fact]
	public void StartALevel_ShowsAnAdThenLoadsTheRegionsScene()
	{
		// The ad count is static and grows across tests, so only the difference is checked.
		int shown = Admob.Instance().interstitialsShown;
		string state = Menu("Level_Selection_J1");
		Assert.Contains("LoadingScreen BlackTrain jungle | Train_No 0, Map_No 0, levels 1/0/0 | banners: defaultBanner MediumRectangle BOTTOM_LEFT", state);
		Assert.Equal(shown + 1, Admob.Instance().interstitialsShown);
		// Counting the press's own frame, 62 frames (about 0.97 s) bring no scene request and 66
		// (about 1.03 s) do.
		Assert.DoesNotContain("asked", Host.Command("wait 0.95"));
		Assert.Contains("scene 2 asked", Host.Command("wait 0.05"));
		Assert.Contains("levels 0/1/0", Menu("Level_Selection_S1"));
		Assert.Contains("scene 3 asked", Host.Command("wait 1"));
		Assert.Contains("levels 0/0/1", Menu("Level_Selection_d1"));
		Assert.Contains("scene 4 asked", Host.Command("wait 1"));
		// Starting the snow and desert levels adds no interstitial beyond the first.
		Assert.Equal(shown + 1, Admob.Instance().interstitialsShown);
	}

	[Theory]
	[InlineData("J")]
	[InlineData("S")]
	[InlineData("d")]
	public void StartALevel_LevelNNeedsMoreThanNMinus2Unlocked(string region)
	{
		Menu();
		// Each level from 2 to 6 is tried with one unlocked level too few and then with exactly n
		// - 1.
		for (int n = 2; n <= 6; n++)
		{
			foreach (int unlocked in new[] { n - 2, n - 1 })
			{
				Utilz.ins.TotalJungle_Lvl_Unlocked = Utilz.ins.Total_Snow_Lvl_Unlocked = Utilz.ins.Total_Desert_Lvl_Unlocked = unlocked;
				// Reset so that CurrentLevels shows only whether this press was accepted: 0 when
				// refused, n when accepted, e.g. level 4 takes with 3 unlocked but not with 2.
				Utilz.ins.Jun_CurrLvl = Utilz.ins.Snow_CurrLvl = Utilz.ins.Desert_CurrLvl = 0;
				// No restart is needed, because Host sends a button word to any script that has
				// the method, whatever view is shown.
				Host.Command("Level_Selection_" + region + n);
				Assert.Equal(unlocked == n - 1 ? n : 0, CurrentLevels);
			}
		}
	}

	[Fact]
	public void GoBack_ReturnsToTheScreenBefore()
	{
		Assert.Contains("shown: MainScreen BlackTrain", Menu("OnPlayGame", "back_Frm_SelTrain"));
		Assert.Contains("shown: BusMenu BlackTrain", Menu("OnPlayGame", "Select_GreenTrain", "back_Frm_SelMap"));
		Utilz.ins.isSnowLocked = Utilz.ins.isDesertLocked = false;
		foreach (var (region, back) in new[] { ("Level_Jungle", "back_Frm_jun"), ("Level_Desert", "back_Frm_Snow"), ("Level_Rdes", "back_Frm_Des") })
		{
			Assert.Contains("shown: Select_Map BlackTrain jungle |", Menu("OnPlayGame", "Select_GreenTrain", region, back));
		}
	}

	[Fact]
	public void Quit_EscapeShowsTheQuitScreenAndOneAdWhileHeld()
	{
		int shown = Admob.Instance().interstitialsShown;
		// Escape held over two frames is expected to show one interstitial and to load the next
		// one after it.
		Assert.Contains("shown: QuitGameScr BlackTrain jungle |", Menu("escape", "escape"));
		Assert.Equal(shown + 1, Admob.Instance().interstitialsShown);
		Assert.True(Admob.Instance().isInterstitialReady());
		Assert.Contains("shown: MainScreen", Host.Command("QuitGameNo"));
		// A fresh press after letting go shows a second ad.
		Host.Command("escape");
		Assert.Equal(shown + 2, Admob.Instance().interstitialsShown);
		Assert.EndsWith("| quit", Host.Command("QuitGame"));
	}

	[Fact]
	public void Quit_UnityAdsComeBeforeTheAdMobInterstitial()
	{
		Host.Start();
		// A game id makes Advertisement.IsReady true, so Unity Ads are expected to take the AdMob
		// interstitial's place.
		Advertisement.Initialize("game");
		int shown = Admob.Instance().interstitialsShown, unityShown = Advertisement.shown;
		Run("wait 0.01", "escape");
		Assert.Equal(unityShown + 1, Advertisement.shown);
		Assert.Equal(shown, Admob.Instance().interstitialsShown);
	}

	[Fact]
	public void Links_OpenTheirAddresses()
	{
		string[] links = { "goto_Prado", "goto_train", "goto_army", "goto_counter", "goto_Fire", "goto_Bus", "MoreGames", "PP", "Rate_US" };
		Menu();
		// State clears the opened addresses after reporting them, so each status line carries only
		// its own link; nine distinct addresses mean no two buttons share one.
		Assert.Equal(9, links.Select(link => Host.Command(link).Split("| opened ")[1]).Distinct().Count());
	}

	[Fact]
	public void Progress_IsReadBackFromTheSavedFile()
	{
		Assert.True(Utilz.ins.isSnowLocked && Utilz.ins.isDesertLocked);
		Assert.Equal(0, Utilz.ins.TotalJungle_Lvl_Unlocked);
		Menu("OnPlayGame", "SEl_YellowTrain");
		Utilz.ins.isSnowLocked = false;
		// QuitGame is expected to save, and nulling the instance reads that save back.
		Host.Command("QuitGame");
		Utilz.ins = null;
		Assert.Equal(2, Utilz.ins.Train_No);
		Assert.False(Utilz.ins.isSnowLocked);
	}

	[Fact]
	public void AdsSetUp_StartsEveryServiceWithOneTopBanner()
	{
		// Testing mode and a bottom rectangle are set beforehand, and start-up is expected to undo
		// both and show one top banner.
		Admob.Instance().setTesting(true);
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
		int fetched = HZInterstitialAd.fetched;
		Assert.Contains("banners: defaultBanner Banner TOP_CENTER |", Host.Start());
		Assert.False(Admob.Instance().testing);
		Assert.True(Admob.Instance().isInterstitialReady() && HeyzapAds.started);
		Assert.Equal(fetched + 1, HZInterstitialAd.fetched);
	}

	[Fact]
	public void LevelAd_ShowsAReadyInterstitialAndTheRectangleEitherWay()
	{
		int shown = Admob.Instance().interstitialsShown;
		Assert.Contains("banners: defaultBanner MediumRectangle BOTTOM_LEFT", Menu("Level", "Level"));
		Assert.Equal(shown + 1, Admob.Instance().interstitialsShown);
	}

	[Fact]
	public void WalkTheAnimal_TheSticksDeflectionDrivesTheTrot()
	{
		Level(1);
		// Trot follows the deflection's length: (0.6, 0.8) has length 1 and (0.3, -0.4) has length
		// 0.5.
		Assert.StartsWith("animal 0: trot 1,", Host.Command("stick 0.6 0.8"));
		Assert.StartsWith("animal 0: trot 0.5,", Host.Command("stick 0.3 -0.4"));
	}

	[Theory]
	[InlineData(1, 0, "0 3 6")]
	[InlineData(4, 7, "7 10 13")]
	public void LoadAnimals_EachRidesInTheWagonThenHandsOnTheStick_TheLastClearsTheLevel(int level, int first, string doorClosers)
	{
		Level(level);
		// The stick stays deflected across commands, since Play clears keys and touches but not
		// JoystickAxis.
		Host.Command("stick 1 0");
		Animator door = Host.wagon.GetComponent<Animator>();
		string closers = "";
		string Enter(int n)
		{
			// Cleared before each entry, so a true reading comes from this entry alone.
			door.SetBool("closeDoor", false);
			string state = Host.Command("enter boogy1");
			closers += door.GetBool("closeDoor") ? " " + n : "";
			return state;
		}
		for (int n = first; n < first + 6; n++)
		{
			Assert.StartsWith($"animal {n}: trot 1, in wagon", Enter(n));
			// 0.29 s rounds up to 19 frames, about 0.297 s, after which the next animal is
			// expected to hold the stick outside the wagon.
			Assert.StartsWith($"animal {n + 1}: trot 1, in the open", Host.Command("wait 0.29"));
		}
		// After six loads, only one controller is enabled.
		Assert.Single(Host.level.animals, animal => animal.enabled);
		Assert.EndsWith("scene 5 asked, level cleared: True", Enter(first + 6));
		// The door closes on the first, fourth and seventh entries, counted from the starting
		// animal.
		Assert.Equal(doorClosers, closers.Trim());
	}

	[Fact]
	public void LoadAnimals_OnlyTheCurrentRegionsLevelCounts()
	{
		Utilz.ins.TotalJungle_Lvl_Unlocked = 5;
		Menu("Level_Jungle", "Level_Selection_J2");
		// Map_No is 0, so CurrLvl reads the jungle's 2 and GameManager starts at animal 0; reading
		// Desert_CurrLvl's 4 would start at 7.
		Utilz.ins.Snow_CurrLvl = 1;
		Utilz.ins.Desert_CurrLvl = 4;
		Assert.StartsWith("animal 0: trot 0, in the open", Host.Command("wait 2"));
		for (int n = 0; n < 7; n++)
			Run("enter boogy1", "wait 0.29");
		// The status line still names an animal, so level 2 is not cleared after seven entries.
		Assert.StartsWith("animal 7:", Host.Command("wait 0.01"));
	}

	[Fact]
	public void LoadAnimals_ASecondEntryWithin029sIsIgnored()
	{
		Level(1);
		// The second entry comes in the same frame's wake as the first, and only one hand-on is
		// expected.
		Run("enter boogy1", "enter boogy1", "wait 1");
		Assert.Equal(1, EasyJoystick.animalNum);
	}

	[Theory]
	[InlineData(3, "J", 0)]
	[InlineData(6, "S", 7)]
	[InlineData(6, "d", 7)]
	public void UnloadAnimals_TheyLeaveTheTrainAndHandOnTheStick_TheLastClearsTheLevel(int level, string region, int first)
	{
		Assert.StartsWith($"animal {first}: trot 0, in the open", Level(level, region));
		// On levels 3 and 6 the host parents every animal to the wagon, and the next animal is
		// still there at the start.
		Assert.Equal(Host.wagon.transform, Host.level.animals[first + 1].transform.parent);
		Assert.StartsWith($"animal {first}", Host.Command("enter boogy2"));
		// Unloading hands on after 0.19 s, 13 frames or about 0.203 s, sooner than the 0.29 s of
		// loading.
		Assert.StartsWith($"animal {first + 1}", Host.Command("wait 0.19"));
		for (int n = first + 1; n < first + 6; n++)
			Run("enter boogy2", "wait 0.19");
		// The seventh unloading, from animal first + 6, asks for scene 5.
		Assert.EndsWith("scene 5 asked, level cleared: True", Host.Command("enter boogy2"));
	}

	[Fact]
	public void FollowCamera_FollowsTheCurrentAnimalWithItsPreset()
	{
		Assert.Contains("follow camera at (0.00, 0.60, -0.80)", Level(1));
		// Animals stand 2 apart on x, so a camera at x 2 is following animal 1.
		Assert.Contains("follow camera at (2.00, 0.51, -0.01)", Run("enter boogy1", "wait 0.29"));
		// Level 2 goes on from animal 6 (preset kept from 4 and 5) to 7, which has its own.
		Level(2);
		for (int n = 0; n < 7; n++)
			Run("enter boogy1", "wait 0.29");
		// Animal 7 stands at x 14.
		Assert.Contains("animal 7: trot 0, in the open | follow camera at (14.00, 0.34, -0.60)", Host.Command("wait 1"));
	}

	[Fact]
	public void OrbitCamera_ADragTurnsItWithThePitchKeptWithin15To80AndUIIgnored()
	{
		Level(1);
		// A 10 by 5 drag is expected to give yaw 30 with the pitch held at the floor of 15; 100
		// upward then stops at the ceiling of 80.
		Assert.Contains("orbit camera pitch 15, yaw 30", Host.Command("drag 10 5"));
		Assert.Contains("orbit camera pitch 80, yaw 30", Host.Command("drag 0 -100"));
		// With finger 0 over UI, the drag changes nothing.
		Assert.Contains("orbit camera pitch 80, yaw 30", Host.Command("dragui 10 100"));
		// The extra finger only rests, so the moving one still turns the yaw by 30, to 60.
		Assert.Contains("orbit camera pitch 80, yaw 60", Host.Command("drag 10 0 2"));
		Assert.Contains("orbit camera pitch 80, yaw 60", Host.Command("dragui 10 0 2"));
	}

	[Fact]
	public void ChatLog_KeepsTheLast25Lines()
	{
		ChatHolder chat = new ChatHolder();
		// Twenty-six lines, one over the limit, drop the first.
		for (int n = 1; n <= 26; n++)
			chat.AddMsg("line " + n);
		Assert.Equal(25, chat.msgs.Count);
		Assert.Equal("line 2", chat.msgs[0]);
	}

	[Fact]
	public void PlayerBoard_OrdersByNameOrByScoreHighestFirst()
	{
		// Host's player list is static and the constructor does not reset it; by score it is
		// sorted and then reversed, highest first.
		Run("player bob 5", "player al 9");
		Assert.Equal("by name: al, bob, cy | by score: al 9, bob 5, cy 1", Host.Command("player cy 1"));
	}
}
