/*
 * These tests drive the Menu and Levels scenes through scripted Program.Run commands ("click" with
 * an object or tile name, "key", "wait", "screen"). They check which scene is loaded, which
 * objects can be found by name, and the state of the level tiles and the profile. Each class's
 * constructor calls Fresh.Start, so every test starts from a freshly started game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// xUnit makes a new instance for each fact, so Fresh.Start runs before every test here.
	/// </summary>
	public MenuTests() {
		Fresh.Start();
	}

	[Fact]
	public void PlayAndSettingsButtonsOpenTheirScenes() {
		Program.Run("click PlayBtn");
		Assert.Equal("Levels", Engine.scene);
		// Escape takes Levels back to Menu, as BackButtonAndBackKeyGoToMenu checks, and the
		// settings button is clicked there.
		Program.Run("key Escape");
		Program.Run("click SettingsBtn");
		Assert.Equal("Settings", Engine.scene);
	}

	[Fact]
	public void BackKeyShowsTheExitContainer() {
		Assert.Null(GameObject.Find("ExitContainer"));
		Program.Run("key Escape");
		Assert.NotNull(GameObject.Find("ExitContainer"));
	}

	[Fact]
	public void MusicAndListenerAreMadeOnceAndKept() {
		GameObject music = GameObject.Find("Music");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Program.Run("click PlayBtn");
		Program.Run("click BackBtn");
		// Assert.Same shows that the Music object survives the trip through Levels and back rather
		// than being rebuilt, and Assert.Single shows that a second GiftizListener was not added
		// when Menu loaded again.
		Assert.Same(music, GameObject.Find("Music"));
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "GiftizListener");
	}

	[Fact]
	public void GiftizButtonFollowsTheStateAndItsClickTheSprite() {
		Menu menu = Camera.main.GetComponent<Menu>();
		GiftizBinding.giftizButtonState = GiftizBinding.GiftizButtonState.Notification;
		Program.Run("wait 0.1");
		// With Notification set, the button shows the third entry of GiftizSprites. A click in
		// that state only logs and opens no popup.
		Assert.Same(menu.GiftizSprites[2], menu.GiftizBtn.GetComponent<SpriteRenderer>().sprite);
		Program.Run("click GiftizBtn");
		Assert.Equal("Giftiz: button clicked", Engine.log.Last());
		Assert.Null(GameObject.Find("GiftizPopup"));
		GiftizBinding.giftizButtonState = GiftizBinding.GiftizButtonState.Gift;
		Program.Run("wait 0.1");
		Program.Run("click GiftizBtn");
		Assert.NotNull(GameObject.Find("GiftizPopup"));
		Program.Run("click GiftizPopup");
		Assert.Null(GameObject.Find("GiftizPopup"));
		// This static state is set directly by the test, so it is put back to None afterwards.
		GiftizBinding.giftizButtonState = GiftizBinding.GiftizButtonState.None;
	}
}

public class LevelsTests {
	public LevelsTests() {
		Fresh.Start();
	}

	[Fact]
	public void OpenTilesShowStarsAndOpenTheGameLockedOnesAreDeaf() {
		// With two levels open, tiles 0 and 1 are enabled and tile 2 is locked. Two stars on level
		// 0 light the first two of its three stars.
		MApplication.instance.profile.levels = 2;
		MApplication.instance.profile.setStars(0, 2);
		Program.Run("click PlayBtn");
		MLevelButton[] tiles = Object.FindObjectsOfType<MLevelButton>();
		Assert.Equal(Enumerable.Range(1, 16).Select(i => i.ToString()), tiles.Select(t => t.GetComponentInChildren<tk2dTextMesh>().text));
		Assert.Equal(new[] { true, true, false }, tiles[0].stars.Select(s => s.fullstar.renderer.enabled));
		Assert.True(tiles[1].enable);
		Assert.False(tiles[2].enable);
		Assert.Equal(0.5f, tiles[2].alpha);
		// Tile labels count from 1 and levels from 0, so the locked tile "3" leaves the scene on
		// Levels, and tile "2" opens Game with currentLevel 1.
		Program.Run("click 3");
		Assert.Equal("Levels", Engine.scene);
		Program.Run("click 2");
		Assert.Equal("Game", Engine.scene);
		Assert.Equal(1, MApplication.instance.currentLevel);
	}

	[Fact]
	public void BackButtonAndBackKeyGoToMenu() {
		Program.Run("click PlayBtn");
		Program.Run("click BackBtn");
		Assert.Equal("Menu", Engine.scene);
		Program.Run("click PlayBtn");
		Program.Run("key Escape");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void NewScreenSizeLaysTheTilesOutAgain() {
		Program.Run("click PlayBtn");
		Program.Run("screen 1000 1000");
		MLevelButton[] tiles = Object.FindObjectsOfType<MLevelButton>();
		// After the new 1000 by 1000 screen, the first and fourth tiles sit symmetrically at x
		// -2.7 and 2.7.
		Assert.Equal(-2.7f, tiles[0].x, 3);
		Assert.Equal(2.7f, tiles[3].x, 3);
	}
}
