/*
 * Tests the host after a fresh start: screen scale and view area, the banner strip, level reading
 * and text lookup. Each test starts the host anew.
 */
using UnityEngine;
using Xunit;

// The game's state is static, as in the engine: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's start, with the game's music table emptied as a new run has it.
/// </summary>
static class Fresh {
	/// <summary>
	/// Clears the music table before the start, so every start begins without one.
	/// </summary>
	public static void Start() {
		MMusic.musics = null;
		Program.Start();
	}
}

public class StartTests {
	/// <summary>
	/// xUnit makes a new instance per test, so this start runs before each test.
	/// </summary>
	public StartTests() {
		Fresh.Start();
	}

	[Fact]
	public void ScreenChangeLaysOutViewAreaAndScale() {
		// 1080 over 720 gives the 1.5 scale asserted below.
		Program.Run("screen 1920 1080");
		Assert.Equal(1.5f, MApplication.instance.scaleFactor);
		Assert.Equal(12.8f, MApplication.instance.worldViewArea.width, 3);
		Assert.Equal(7.2f, MApplication.instance.worldViewArea.height, 3);
	}

	[Fact]
	public void BannerStripIsLeftOutOfTheViewArea() {
		Engine.SetScreen(1280, 800);
		MApplication.instance.resize();
		Assert.Equal(800f / 720, MApplication.instance.scaleFactor, 4);
		MApplication.instance.hasBanner = true;
		// The asserts read this layout, made with the banner on: the strip's 125 pixels plus the
		// 675 view height fill the 800-pixel screen.
		MApplication.instance.resize();
		MApplication.instance.hasBanner = false;
		Assert.Equal(125, MApplication.instance.viewArea.y);
		Assert.Equal(675, MApplication.instance.viewArea.height);
		Assert.Equal(1, MApplication.instance.scaleFactor);
	}

	[Fact]
	public void ShippedLevelsAreRead() {
		MApplication.instance.currentLevel = 0;
		Assert.Equal(1, MApplication.instance.currentLevelInfo.moves);
		Assert.Equal(60, MApplication.instance.currentLevelInfo.items[0].type);
		Assert.Equal(150, MApplication.instance.currentLevelInfo.items[0].score);
		MApplication.instance.currentLevel = 15;
		Assert.Equal(5, MApplication.instance.currentLevelInfo.moves);
		// Level 15 still reads, while 16 gives null instead of throwing.
		MApplication.instance.currentLevel = 16;
		Assert.Null(MApplication.instance.currentLevelInfo);
	}

	[Fact]
	public void TextsComeFromTheLanguageColumn() {
		Assert.Equal("You win!", Localization.getText("win"));
		// An unknown key comes back as the key itself.
		Assert.Equal("missing", Localization.getText("missing"));
	}
}
