/*
 * Exercises the game's menu screens in xUnit by building each scene's components by hand inside a
 * Load callback, stepping frames with Host, and then checking scene names, PlayerPrefs values and
 * UI state. LoadingScreen and LevelScreen are public and static, so other tests can reuse the same
 * setup, and TutorialShowsItsPanelsInOrder uses LoadingScreen through RegisterScene. Some state is
 * static and outlives a single scene load, such as Menu.isComingfromMenu, BusSelection.bus and
 * LanguageHandler.currentLanguageIndex. Tests set these fields before loading, or clear them, so
 * that results do not depend on test order.
 */
using System.Linq;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Builds a loading screen with a fill image, a percent label and a morph image that cycles
	/// through the given number of blank sprites. Callers pass 201 sprites so that index 200
	/// exists, because the scene switch is expected on that sprite.
	/// </summary>
	public static Loading LoadingScreen(int sprites)
	{
		Loading loading = Add<Loading>("Loading");
		loading.loading = Add<Image>("Fill");
		loading.per = Add<Text>("Percent");
		loading.morph = Add<Image>("Morph");
		loading.morphimg = Enumerable.Range(0, sprites).Select(i => new Sprite()).ToArray();
		return loading;
	}

	[Theory]
	[InlineData(true, 1, "BusSelection")]
	[InlineData(false, 0, "Tutorial")]
	[InlineData(false, 1, "Level1")]
	public void LoadingActivatesTheNextSceneAtSprite200(bool fromMenu, int tutorialDone, string next)
	{
		Menu.isComingfromMenu = fromMenu;
		PlayerPrefs.SetInt("TutorialDone", tutorialDone);
		Loading loading = null;
		Load("Loading", () => loading = LoadingScreen(201));
		// Steps frames until sprite 199 shows, which is one step before the end; the expected
		// values are 199/200, giving "99%" and a fill of 0.995.
		while (loading.morph.sprite != loading.morphimg[199])
		{
			Host.Frame();
		}
		Assert.Equal("99%", loading.per.text);
		Assert.Equal(0.995f, loading.loading.fillAmount, 3);
		Host.Frame();
		// One more frame at sprite 199 must not leave the scene yet, so the switch is tied to
		// sprite 200 and not to elapsed frames.
		Assert.Equal("Loading", Application.loadedLevelName);
		while (loading.morph.sprite != loading.morphimg[200])
		{
			Host.Frame();
		}
		Assert.Equal("100%", loading.per.text);
		Host.Frame();
		// The target scene comes from the flags set above: coming from the menu leads to
		// BusSelection, an unfinished tutorial to Tutorial, and otherwise Level1. The menu flag
		// must be cleared afterwards.
		Assert.Equal(next, Application.loadedLevelName);
		Assert.False(Menu.isComingfromMenu);
	}

	BusSelection BusScreen()
	{
		// The bus field is static, so a value left over from an earlier test would change which
		// bus shows first; it is reset to 1 before the scene loads.
		BusSelection.bus = 1;
		BusSelection screen = null;
		Load("BusSelection", () =>
		{
			Sound();
			screen = Add<BusSelection>("BusSelection");
			screen.buyimg = Add<Image>("Buy");
			screen.pricetext = Add<Text>("Price");
			screen.totcoinstext = Add<Text>("Coins");
			screen.lockimg = Add<GUITexture>("Lock");
			screen.buses = new[] { Obj("Bus1"), Obj("Bus2"), Obj("Bus3") };
			// These prices line up with buses by index: bus 1 costs 0 and so counts as
			// "Available", while buses 2 and 3 cost 500 and 1000.
			screen.busprices = new[] { 0, 500, 1000 };
			screen.NextBtn = Obj("Next");
			screen.PrevBtn = Obj("Prev");
		});
		return screen;
	}

	void Press(BusSelection screen, string button)
	{
		// Each button press is followed by a frame, so that UI changes made during the update are
		// visible to the next assertion.
		screen.BusFunctions(button);
		Host.Frame();
	}

	[Fact]
	public void BrowseBusesWithinBounds()
	{
		BusSelection screen = BusScreen();
		Assert.Equal(new[] { true, false, false }, screen.buses.Select(b => b.activeSelf));
		Assert.Equal("Available", screen.pricetext.text);
		Assert.False(screen.lockimg.gameObject.activeSelf);
		// Loading the screen marks the free first bus as owned in PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("Bus1"));
		Press(screen, "Right");
		Assert.Equal(new[] { false, true, false }, screen.buses.Select(b => b.activeSelf));
		Assert.Equal("500", screen.pricetext.text);
		Assert.True(screen.lockimg.gameObject.activeSelf);
		Assert.True(screen.buyimg.gameObject.activeSelf);
		Assert.True(screen.PrevBtn.activeSelf);
		Press(screen, "Right");
		Press(screen, "Right");
		// Two more presses reach bus 3, the last one, and the Next button is hidden there; the
		// mirror case at bus 1 hides Prev.
		Assert.Equal(3, BusSelection.bus);
		Assert.False(screen.NextBtn.activeSelf);
		Press(screen, "Left");
		Assert.True(screen.NextBtn.activeSelf);
		Press(screen, "Left");
		Press(screen, "Left");
		Assert.Equal(1, BusSelection.bus);
		Assert.False(screen.PrevBtn.activeSelf);
		Assert.True(screen.NextBtn.activeSelf);
	}

	[Fact]
	public void BuyABus()
	{
		PlayerPrefs.SetInt("TotalCoins", 600);
		BusSelection screen = BusScreen();
		Press(screen, "Right");
		screen.Buy();
		Host.Frame();
		// Buying bus 2 for 500 out of 600 coins leaves 100. The bus is recorded as owned and
		// unlocked, and the screen stays on BusSelection.
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bus2"));
		Assert.False(screen.lockimg.gameObject.activeSelf);
		Assert.Equal("100", screen.totcoinstext.text);
		Assert.Equal("Available", screen.pricetext.text);
		Assert.Equal("BusSelection", Application.loadedLevelName);
	}

	[Fact]
	public void BuyWithTooFewCoinsOpensTheStore()
	{
		PlayerPrefs.SetInt("TotalCoins", 999);
		BusSelection screen = BusScreen();
		Press(screen, "Right");
		Press(screen, "Right");
		screen.Buy();
		// 999 coins are one short of the 1000 needed for bus 3. The purchase is refused without
		// any charge, and the Store opens after a short delay, so a single frame is not enough.
		Host.Run(0.1f);
		Assert.Equal("Store", Application.loadedLevelName);
		Assert.Equal(999, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Bus3"));
	}

	[Fact]
	public void DriveOnlyAnOwnedBus()
	{
		PlayerPrefs.SetInt("Bus2", 1);
		BusSelection screen = BusScreen();
		Press(screen, "Right");
		Press(screen, "Right");
		Press(screen, "Play");
		Host.Frame();
		Assert.Equal("BusSelection", Application.loadedLevelName);
		// Bus 3 is not owned, so Play changes nothing. SelectedBusNo keeps its unset value of 0
		// until the owned bus 2 is chosen.
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedBusNo"));
		Press(screen, "Left");
		Press(screen, "Play");
		Host.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedBusNo"));
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void BusScreenOtherButtons()
	{
		BusSelection screen = BusScreen();
		screen.BusFunctions("UnlockAllBuses");
		screen.WatchVideo();
		// Unlocking all buses is sent to the purchaser as product 5, and the rewarded video is
		// requested without granting coins right away.
		Assert.Equal(new[] { 5 }, Purchaser.Instance.asked);
		Assert.Equal("ShowRewardedVideo Coins", AdsManager.Instance.heard.Last());
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
		Press(screen, "Store");
		Host.Frame();
		Assert.Equal("Store", Application.loadedLevelName);
		// A fresh bus screen is loaded, because the previous press moved the game to the Store
		// scene.
		BusScreen().Back();
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	public static LevelSelection LevelScreen()
	{
		LevelSelection screen = Add<LevelSelection>("LevelSelection");
		screen.lockimg = new Sprite();
		screen.levels = Enumerable.Range(1, 5).Select(i => Add<Image>("Level" + i)).ToArray();
		// The language header object starts inactive and the text starts at the English default,
		// so the test shows whether loading the scene changes either of them.
		screen.StoreHeaderForLang = Obj("Header", null, false);
		screen.StoreText = Add<Text>("HeaderText");
		screen.StoreText.text = "Select Level";
		return screen;
	}

	[Theory]
	[InlineData(0, true, "Select Level")]
	[InlineData(1, false, "Select Level")]
	[InlineData(4, true, "Choisir le niveau")]
	[InlineData(10, true, "kiezen  Niveau")]
	public void LevelHeaderFollowsTheLanguage(int language, bool shown, string header)
	{
		PlayerPrefs.SetInt("SelectedLanguage", language);
		LevelSelection screen = null;
		Load("LevelSelection", () => screen = LevelScreen());
		Assert.Equal(shown, screen.StoreHeaderForLang.activeSelf);
		Assert.Equal(header, screen.StoreText.text);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 3)]
	public void LevelsPastTheUnlockedOnesAreLocked(int unlocked, int open)
	{
		PlayerPrefs.SetInt("UnlockedLevels", unlocked);
		LevelSelection screen = null;
		Load("LevelSelection", () => screen = LevelScreen());
		// An unlocked count of 0 is raised to 1, so at least one level is always playable;
		// SelectedLevel is set to the same count.
		Assert.Equal(open, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal(open, PlayerPrefs.GetInt("SelectedLevel"));
		// With 3 unlocked, levels 4 and 5 get the lock sprite, and the last open level keeps a
		// null sprite.
		Assert.Equal(5 - open, screen.levels.Count(l => l.sprite == screen.lockimg));
		Assert.Null(screen.levels[open - 1].sprite);
	}

	[Fact]
	public void OpenAnUnlockedLevel()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 2);
		LevelSelection screen = null;
		Load("LevelSelection", () => screen = LevelScreen());
		// levels[2] is level 3, which is locked when 2 levels are unlocked, so the scene stays and
		// SelectedLevel keeps the value 2 set at load.
		screen.OpenLevel(screen.levels[2].gameObject);
		Host.Run(0.1f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
		screen.OpenLevel(screen.levels[0].gameObject);
		Host.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal("BusSelection", Application.loadedLevelName);
		Load("LevelSelection", () => screen = LevelScreen());
		screen.LevelFunctions("Home");
		Host.Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreBuysAreRefused()
	{
		PlayerPrefs.SetInt("TotalCoins", 10);
		Store store = null;
		Load("Store", () =>
		{
			Sound();
			store = Add<Store>("Store");
		});
		foreach (string product in new[] { "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "Buy6", "Buy9" })
		{
			store.StoreMethods(product);
		}
		// Products Buy1 to Buy5 map to purchaser requests 1 to 5 in order. Buy6 and Buy9 send no
		// request, and no product changes the coin count.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Purchaser.Instance.asked);
		Assert.Equal(10, PlayerPrefs.GetInt("TotalCoins"));
		store.Back();
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialShowsItsPanelsInOrder()
	{
		Tutorial tutorial = null;
		GameObject[] panels = null;
		Load("Tutorial", () =>
		{
			tutorial = Add<Tutorial>("Tutorial");
			panels = Enumerable.Range(0, 12).Select(i => Obj("Panel" + i, null, false)).ToArray();
			tutorial.Welcomemessage = panels[0];
			tutorial.Accelerator = panels[1];
			tutorial.Break = panels[2];
			tutorial.Drive = panels[3];
			tutorial.Reverse = panels[4];
			tutorial.Camera = panels[5];
			tutorial.Horn = panels[6];
			tutorial.Fuel = panels[7];
			tutorial.Speed = panels[8];
			tutorial.LeftRight = panels[9];
			tutorial.PickupDropMessage = panels[10];
			tutorial.PickDropIndicators = panels[11];
			tutorial.HudImage = Obj("Hud", null, false);
		});
		Assert.True(panels[0].activeSelf);
		Assert.Equal("SetStatus InGame", AdsManager.Instance.heard.Last());
		for (int step = 1; step <= 11; step++)
		{
			// The handlers are found by name through reflection, which needs OkBtn1 to OkBtn11 to
			// be public. After each one, only the panel with that number may be active.
			typeof(Tutorial).GetMethod("OkBtn" + step).Invoke(tutorial, null);
			Assert.Equal(new[] { step }, Enumerable.Range(0, 12).Where(i => panels[i].activeSelf));
			// The HUD stays visible for steps 1 to 9 and is hidden from step 10 onward.
			Assert.Equal(step <= 9, tutorial.HudImage.activeSelf);
		}
		Assert.Equal("SetStatusWithDelay LevelComplete 0.1", AdsManager.Instance.heard.Last());
		// The Loading scene is registered with 201 sprites because OkBtn12 leads there. After
		// TutorialDone is saved, eight seconds are enough for the loader to continue to Level1.
		Host.RegisterScene("Loading", () => LoadingScreen(201));
		tutorial.OkBtn12();
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialDone"));
		Host.Run(8);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	static Dropdown LanguageScreen()
	{
		Add<LanguageHandler>("LanguageHandler");
		Dropdown dropdown = Add<Dropdown>("Dropdown");
		dropdown.captionText = Add<Text>("Caption");
		// Ten options in dropdown order; choosing index 3 (French) is expected to save language 4,
		// so the saved value is the index plus one.
		dropdown.options = new[] { "English", "Arabic", "Japanese", "French", "Finnish", "German", "Italian", "Norwegian", "Swedish", "Dutch" }.Select(n => new Dropdown.OptionData(n)).ToList();
		dropdown.gameObject.AddComponent<SelectLanguageHandler>().dropDownListMultiLanguage = dropdown;
		return dropdown;
	}

	static T Observe<T>(string key) where T : Observer, new()
	{
		T observer = Add<T>(key);
		// Each observer's key is the same as its object name, so the localized entry it looks up
		// is visible in the test.
		observer.key = key;
		return observer;
	}

	[Fact]
	public void LanguageSwitchesEveryObserver()
	{
		Sprite[] flags = Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();
		Dropdown dropdown = null;
		UITextObserver music = null, missing = null, disabled = null;
		TextObserver sound = null;
		ImageObserver image = null;
		SpriteeObserver sprite = null;
		Load("Selectlanguage", () =>
		{
			dropdown = LanguageScreen();
			music = Observe<UITextObserver>("Music");
			music.textHolder = music.gameObject.AddComponent<Text>();
			missing = Observe<UITextObserver>("NoSuchKey");
			missing.textHolder = missing.gameObject.AddComponent<Text>();
			disabled = Observe<UITextObserver>("Settings");
			disabled.textHolder = disabled.gameObject.AddComponent<Text>();
			disabled.enabled = false;
			sound = Observe<TextObserver>("Sound");
			sound.textHolder = sound.gameObject.AddComponent<TextMesh>();
			image = Observe<ImageObserver>("Flag");
			image.targetImg = image.gameObject.AddComponent<Image>();
			image.sourceSprites = flags;
			sprite = Observe<SpriteeObserver>("FlagSprite");
			sprite.targetImg = sprite.gameObject.AddComponent<SpriteRenderer>();
			sprite.sourceSprites = flags;
		});
		Assert.Equal("English", dropdown.captionText.text);
		Assert.Equal("Music", music.textHolder.text);

		dropdown.value = 3;
		dropdown.GetComponent<SelectLanguageHandler>().SelectLanguage();
		Assert.Equal("Musique", music.textHolder.text);
		Assert.Equal("Son", sound.textHolder.text);
		// A key with no entry and a disabled observer both keep their empty text.
		Assert.Equal("", missing.textHolder.text);
		Assert.Equal("", disabled.textHolder.text);
		// Image and sprite observers take the sprite at the dropdown index, here flags[3].
		Assert.Same(flags[3], image.targetImg.sprite);
		Assert.Same(flags[3], sprite.targetImg.sprite);
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedLanguage"));
		// An unknown language name leaves both the shown text and the saved index unchanged.
		LanguageHandler.Instance.SetLanguageIndex("Klingon");
		Assert.Equal("Musique", music.textHolder.text);
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedLanguage"));

		LevelSelection screen = null;
		Load("LevelSelection", () => screen = LevelScreen());
		Assert.Equal("Choisir le niveau", screen.StoreText.text);
		Host.Reset();
		// Clearing the static index after the reset shows that the French caption is restored from
		// the saved preference.
		LanguageHandler.currentLanguageIndex = 0;
		Load("Selectlanguage", () => dropdown = LanguageScreen());
		Assert.Equal("French", dropdown.captionText.text);
	}
}
