using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	SoundController sound;

	Menu MenuScene()
	{
		Menu menu = null;
		Load("Menu", () =>
		{
			sound = Sound();
			menu = Add<Menu>("Menu");
			menu.menupanel = Obj("menupanel");
			menu.settingspanel = Obj("settingspanel");
			menu.soundon = Obj("soundon");
			menu.soundoff = Obj("soundoff");
			menu.musicon = Obj("musicon");
			menu.musicoff = Obj("musicoff");
			menu.MenuPanel = Obj("MenuPanel");
			menu.NextPanel = Obj("NextPanel", null, false);
		});
		return menu;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MenuOpens(bool saved)
	{
		// Saved values must survive loading. With nothing saved, the menu is expected to write bus
		// 1 and to turn sound and music on (1).
		if (saved)
		{
			PlayerPrefs.SetInt("SelectedBusNo", 3);
			PlayerPrefs.SetInt("SoundBool", 0);
			PlayerPrefs.SetInt("MusicBool", 0);
		}
		// DriveMode is set to 0 in both cases and is expected to read 1 after loading.
		PlayerPrefs.SetInt("DriveMode", 0);
		Menu menu = MenuScene();
		Assert.Equal(saved ? 3 : 1, PlayerPrefs.GetInt("SelectedBusNo"));
		Assert.Equal(saved ? 0 : 1, PlayerPrefs.GetInt("SoundBool"));
		Assert.Equal(saved ? 0 : 1, PlayerPrefs.GetInt("MusicBool"));
		Assert.Equal(1, PlayerPrefs.GetInt("DriveMode"));
		// Each switch shows the button for the opposite state: with sound and music saved as off,
		// soundoff is hidden and musicon is shown, and music plays only when nothing was saved.
		Assert.Equal(saved, !menu.soundoff.activeSelf);
		Assert.Equal(saved, menu.musicon.activeSelf);
		Assert.False(menu.settingspanel.activeSelf);
		Assert.Equal(!saved, sound.MusicSource.isPlaying);
		Assert.Equal("SetStatus Menu", AdsManager.Instance.heard.Last());
	}

	[Theory]
	[InlineData(0, "Loading")]
	[InlineData(1, "BusSelection")]
	[InlineData(2, "Menu")]
	public void PlayGoesByTutorialDone(int tutorialDone, string expected)
	{
		// TutorialDone 0 leads to Loading, 1 to BusSelection, and 2 stays on Menu; the extra 0.1 s
		// allows for a delayed load.
		PlayerPrefs.SetInt("TutorialDone", tutorialDone);
		MenuScene().MenuMethod("Play");
		Host.Run(0.1f);
		Assert.Equal(expected, Application.loadedLevelName);
	}

	[Fact]
	public void PlayButtonGoesThroughLoadingToBusSelection()
	{
		PlayerPrefs.SetInt("TutorialDone", 1);
		// Loading gets a scene of its own, so the Play button passes through it and must reach
		// BusSelection within 7 s.
		Host.RegisterScene("Loading", () => ScreenTests.LoadingScreen(201));
		MenuScene().OnPlayButtonClicked();
		Host.Frame();
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Run(7);
		Assert.Equal("BusSelection", Application.loadedLevelName);
	}

	[Fact]
	public void MusicSwitch()
	{
		Menu menu = MenuScene();
		menu.CheckMusic("MusicOff");
		Assert.False(sound.MusicSource.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicBool"));
		Assert.True(menu.musicon.activeSelf);
		// Two MusicOff presses in a row must leave exactly one click recorded.
		menu.CheckMusic("MusicOff");
		Assert.Single(sound.ClickSource.oneShots);
		menu.CheckMusic("MusicOn");
		Assert.True(sound.MusicSource.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicBool"));
		Assert.False(menu.musicon.activeSelf);
	}

	[Fact]
	public void SoundSwitchSilencesClicks()
	{
		Menu menu = MenuScene();
		// Sound starts on, so SoundOn plays no click. After SoundOff, Next and RateUS add no
		// clicks; after SoundOn again, Prev adds exactly one.
		menu.CheckSound("SoundOn");
		Assert.Empty(sound.ClickSource.oneShots);
		menu.CheckSound("SoundOff");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundBool"));
		int clicks = sound.ClickSource.oneShots.Count;
		menu.NextBtnClicked();
		menu.RateUS();
		Assert.Equal(clicks, sound.ClickSource.oneShots.Count);
		menu.CheckSound("SoundOn");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundBool"));
		menu.PrevBtnClicked();
		Assert.Equal(clicks + 1, sound.ClickSource.oneShots.Count);
	}

	[Fact]
	public void Settings()
	{
		Menu menu = MenuScene();
		menu.MenuMethod("SettingsButton");
		Host.Frame();
		Assert.True(menu.settingspanel.activeSelf);
		Assert.False(menu.menupanel.activeSelf);
		// Right and Left set ControltypeSelected to 2 and to 1.
		menu.SettingsMethod("Right");
		Assert.Equal(2, PlayerPrefs.GetInt("ControltypeSelected"));
		menu.SettingsMethod("Left");
		Assert.Equal(1, PlayerPrefs.GetInt("ControltypeSelected"));
		menu.SettingsMethod("close");
		Host.Frame();
		Assert.False(menu.settingspanel.activeSelf);
		Assert.True(menu.menupanel.activeSelf);
		menu.NextBtnClicked();
		Assert.False(menu.MenuPanel.activeSelf);
		Assert.True(menu.NextPanel.activeSelf);
		menu.PrevBtnClicked();
		Assert.True(menu.MenuPanel.activeSelf);
		Assert.False(menu.NextPanel.activeSelf);
		menu.SettingsMethod("SelectLanguage");
		Host.Frame();
		Assert.Equal("Selectlanguage", Application.loadedLevelName);
		// SelectLanguage moved away from Menu, so a new MenuScene is loaded before SettingsStore
		// is tried.
		MenuScene().SettingsStore();
		Host.Frame();
		Assert.Equal("Store", Application.loadedLevelName);
	}

	[Fact]
	public void OffersReachTheStandInsAndGrantNothing()
	{
		Menu menu = MenuScene();
		menu.MenuMethod("Store");
		menu.MenuMethod("remnoveads");
		menu.UnlockAllBuses();
		menu.MenuMethod("LeaderBoard");
		menu.MenuMethod("Achievements");
		menu.MoreGames1();
		menu.UnlockEverything();
		Assert.Equal(new[] { 5, 0, 5 }, Purchaser.Instance.asked);
		Assert.Equal(0, PlayerPrefs.GetInt("Bus5"));
		menu.RateUS();
		menu.MoreGames2Page2();
		Assert.Equal(new[] { "SetStatus Menu", "RateGame", "ShowMoreGames" }, AdsManager.Instance.heard);
	}
}
