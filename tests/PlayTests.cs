/*
 * These tests play levels of the game end to end through the menu. Play opens levels up to the
 * chosen one and starts it from the level grid. Catch waits for a free item, sets its points, puts
 * it on the hook and waits for the reel. The tests then check the score and time labels, the
 * finish panel and its stars, and what the profile keeps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	public PlayTests() {
		Fresh.Start();
	}

	static string Text(string name) {
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	static MFinish Finish {
		get { return Object.FindObjectsOfType<MFinish>().Single(); }
	}

	/// <summary>
	/// Opens the levels up to the given one and starts it from the level grid.
	/// </summary>
	static void Play(int level) {
		Engine.LoadScene("Menu");
		Program.Run("wait 0");
		// Max keeps any levels that are already open. Tiles are labelled from 1, hence the click
		// on level + 1.
		MApplication.instance.profile.levels = Mathf.Max(MApplication.instance.profile.levels, level + 1);
		Program.Run("click PlayBtn");
		Program.Run("click " + (level + 1));
		Assert.Equal("Game", Engine.scene);
	}

	/// <summary>
	/// Lets the next swimming item, worth the given points, meet the hook, and waits for the reel.
	/// </summary>
	static void Catch(int points) {
		Item item;
		// A free item is one that is not a chest and has no parent yet. The loop polls every 0.5 s
		// until one appears.
		while ((item = Object.FindObjectsOfType<Item>().FirstOrDefault(i => !i.IsChest && i.transform.parent == null)) == null) {
			Program.Run("wait 0.5");
		}
		item.Points = points;
		item.transform.position = GameObject.Find("Hook").transform.position;
		Program.Run("wait 2");
	}

	static bool[] LitStars() {
		return Finish.stars.Select(s => s.fullstar.renderer.enabled).ToArray();
	}

	[Fact]
	public void HeldTouchLowersAndSteersAndACatchScores() {
		Play(0);
		Transform hook = GameObject.Find("Hook").transform;
		// Holding at screen (1000, 100) for 0.5 s lowers the hook and steers it right.
		Program.Run("touch 1000 100 0.5");
		Assert.InRange(hook.position.y, -1f, 0.2f);
		Assert.InRange(hook.position.x, 0.5f, 1.2f);
		Catch(30);
		Assert.Equal("Score: 30/150", Text("ScoreLbl"));
		Assert.Contains(Object.FindObjectsOfType<tk2dTextMesh>(), t => t.text == "+30");
		// After the catch the hook is back up, near y 0.73.
		Assert.Equal(0.73f, hook.position.y, 1);
	}

	[Fact]
	public void PenaltyCostsAStar() {
		Play(0);
		// The score may go negative. Reaching 150 after the penalty earns two stars instead of
		// three.
		Catch(-200);
		Assert.Equal("Score: -200/150", Text("ScoreLbl"));
		Catch(350);
		Assert.Equal(new[] { true, true, false }, LitStars());
		Assert.Equal(2, MApplication.instance.profile.getStars(0));
	}

	[Fact]
	public void ReachingTheTargetWinsSavesStarsAndOpensTheNextLevel() {
		Play(0);
		Catch(200);
		// Catching 200 shows 150/150: the label stops at the target. The win saves three stars,
		// pauses the game within 4 s and opens level 1 only.
		Assert.Equal("Score: 150/150", Text("ScoreLbl"));
		Assert.Equal("You win!", Finish.label.text);
		Assert.Equal(new[] { true, true, true }, LitStars());
		Assert.Equal(3, MApplication.instance.profile.getStars(0));
		Program.Run("wait 4");
		Assert.True(MApplication.instance.pause);
		Program.Run("click MenuBtn");
		Program.Run("click PlayBtn");
		Assert.True(Object.FindObjectsOfType<MLevelButton>()[1].enable);
		Assert.False(Object.FindObjectsOfType<MLevelButton>()[2].enable);
	}

	[Fact]
	public void ReplayingAnEarlierLevelLocksNone() {
		MApplication.instance.profile.levels = 3;
		Play(0);
		// Winning level 0 with three levels already open leaves the count at 3.
		Catch(150);
		Assert.Equal(3, MApplication.instance.profile.levels);
	}

	[Fact]
	public void OnlyTheFirstWinOfLevelThreeCompletesTheGiftizMission() {
		int lines = Engine.log.Count;
		Play(2);
		// Losing level 2 after 61 s logs nothing. Only the first win logs the mission.
		Program.Run("wait 61");
		Assert.Equal(lines, Engine.log.Count);
		Play(2);
		Catch(210);
		Assert.Equal("Giftiz: mission complete", Engine.log.Last());
		Play(2);
		lines = Engine.log.Count;
		Catch(210);
		Assert.Equal(lines, Engine.log.Count);
	}

	[Fact]
	public void TimeRunningOutLoses() {
		Play(0);
		Program.Run("wait 30");
		// After 30 s the label reads 30 s left, so level 0 lasts 60 s. At 60.1 s the time is up,
		// no star is lit and no new level opens.
		Assert.Equal("Time left: 30s", Text("TimeLbl"));
		Program.Run("wait 30.1");
		Assert.Equal("Time is up!", Finish.label.text);
		Assert.Equal(new[] { false, false, false }, LitStars());
		Assert.Equal(1, MApplication.instance.profile.levels);
		Program.Run("key Escape");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void PauseButtonAndBackKeyPauseAndResume() {
		Play(0);
		Program.Run("click PauseBtn");
		Assert.NotNull(GameObject.Find("Pause"));
		string time = Text("TimeLbl");
		Program.Run("wait 1");
		// While paused, the time label does not change.
		Assert.Equal(time, Text("TimeLbl"));
		Program.Run("click ResumeBtn");
		Assert.Null(GameObject.Find("Pause"));
		// Escape toggles the pause. The third press pauses again, so that PauseMenuBtn can be
		// clicked.
		Program.Run("key Escape");
		Assert.True(MApplication.instance.pause);
		Program.Run("key Escape");
		Assert.False(MApplication.instance.pause);
		Program.Run("key Escape");
		Program.Run("click PauseMenuBtn");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void FinishButtonsRetryAndPlayTheNextLevel() {
		Play(0);
		Catch(150);
		Program.Run("click RetryBtn");
		Assert.Equal("Score: 0/150", Text("ScoreLbl"));
		Catch(150);
		Program.Run("click NextBtn");
		Assert.Equal(1, MApplication.instance.currentLevel);
		Assert.Equal("Score: 0/180", Text("ScoreLbl"));
		// Level 15 is the sixteenth and last tile. Next after winning it goes back to the level
		// grid.
		Play(15);
		Catch(900);
		Program.Run("click NextBtn");
		Assert.Equal("Levels", Engine.scene);
	}

	[Fact]
	public void SpaceAsksForAScreenshot() {
		Play(0);
		Program.Run("key Space");
		Assert.Matches(@"^Screenshot: .*/screen[0-9.]+\.png$", Engine.log.Last());
	}
}
