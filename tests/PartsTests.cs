/*
 * Scene parts are built here by hand as sprite objects and driven with mouse, touch and waits.
 * Sprite gives an object a blank sprite of the given pixel size at z -1, and Part also adds a box
 * collider and the component under test. Screen turns a part's world position into the screen
 * point that Engine.Mouse and Engine.Touches expect. Each step is then advanced either frame by
 * frame with Engine.Frame or by time with Program.Run("wait ...").
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The parts that scenes are built from, each added to the Menu scene and driven as a scene would.
/// </summary>
public class PartsTests {
	public PartsTests() {
		Fresh.Start();
	}

	static GameObject Sprite(string name, float x, float y, int width, int height, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// z -1 puts the part ahead of objects at z 0, because the ray cast prefers the lowest z.
		go.transform.position = new Vector3(x, y, -1);
		go.AddComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		return go;
	}

	static T Part<T>(string name, float x, float y, int width, int height) where T : Component, new() {
		GameObject go = Sprite(name, x, y, width, height);
		// The collider is added after the sprite is set, so it takes the sprite's size at 100
		// pixels a unit: 100 by 100 pixels gives a 1 by 1 box.
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<T>();
	}

	static Vector3 Screen(Component c) {
		return Camera.main.WorldToScreenPoint(c.transform.position);
	}

	/// <summary>
	/// Sets a single touch, then runs one frame so the button sees that phase.
	/// </summary>
	static void Touch(int finger, Vector3 at, TouchPhase phase) {
		Engine.Touches(new Touch { fingerId = finger, position = at, phase = phase });
		Engine.Frame();
	}

	[Fact]
	public void ButtonPressShrinksAndClicksReleaseCallsOnDown() {
		int clicks = 0, downs = 0;
		MButton button = Part<MButton>("TestBtn", 3, 2, 100, 100);
		button.onClick = delegate { clicks++; };
		button.onDown = delegate { downs++; };
		Program.Run("wait 0");
		Engine.Mouse(true, Screen(button).x, Screen(button).y);
		Engine.Frame();
		// A press shrinks the button to 0.8 and calls onClick at once, while onDown waits for the
		// release.
		Assert.Equal(0.8f, button.scaleX, 3);
		Assert.Equal(new[] { 1, 0 }, new[] { clicks, downs });
		Engine.Mouse(false, 0, 0);
		Engine.Frame();
		Assert.Equal(1f, button.scaleX);
		Assert.Equal(new[] { 1, 1 }, new[] { clicks, downs });
	}

	[Fact]
	public void ButtonDraggedOffCancelsAndEasesBack() {
		int downs = 0;
		MButton button = Part<MButton>("TestBtn", 3, 2, 100, 100);
		button.onDown = delegate { downs++; };
		Program.Run("wait 0");
		Engine.Mouse(true, Screen(button).x, Screen(button).y);
		Engine.Frame();
		// Dragging to screen (5, 5), off the button at (3, 2), starts easing the scale back, so
		// after one frame it lies between 0.8 and 0.85. The release there then calls no onDown.
		Engine.Mouse(true, 5, 5);
		Engine.Frame();
		Assert.InRange(button.scaleX, 0.8f, 0.85f);
		Engine.Mouse(false, 5, 5);
		Program.Run("wait 0.2");
		Assert.Equal(0, downs);
		Assert.Equal(1f, button.scaleX);
		// The same drag is repeated with a touch. Engine.Touches() with no arguments then clears
		// all fingers.
		Touch(1, Screen(button), TouchPhase.Began);
		Touch(1, new Vector3(5, 5, 0), TouchPhase.Moved);
		Touch(1, new Vector3(5, 5, 0), TouchPhase.Ended);
		Engine.Touches();
		Program.Run("wait 0.2");
		Assert.Equal(0, downs);
		Assert.Equal(1f, button.scaleX);
	}

	[Fact]
	public void CancelledTouchCancelsItsPressOnlyAmongSeveralFingers() {
		int clicks = 0, downsA = 0, downsB = 0;
		MButton a = Part<MButton>("A", 3, 2, 100, 100), b = Part<MButton>("B", -3, 2, 100, 100);
		a.onClick = b.onClick = delegate { clicks++; };
		a.onDown = delegate { downsA++; };
		b.onDown = delegate { downsB++; };
		Program.Run("wait 0");
		// Neither touch sets a phase, so both take the default TouchPhase.Began, the first member.
		// Both buttons are pressed in one frame, which gives two clicks.
		Engine.Touches(new Touch { fingerId = 1, position = Screen(a) }, new Touch { fingerId = 2, position = Screen(b) });
		Engine.Frame();
		// Cancelling finger 2 undoes only B's press: B gets no onDown and returns to scale 1,
		// while finger 1 ending on A still calls A's onDown.
		Touch(2, Screen(b), TouchPhase.Canceled);
		Touch(1, Screen(a), TouchPhase.Ended);
		Engine.Touches();
		Program.Run("wait 0.2");
		Assert.Equal(new[] { 2, 1, 0 }, new[] { clicks, downsA, downsB });
		Assert.Equal(1f, b.scaleX);
	}

	[Fact]
	public void DisabledButtonIsDimmedAndTakesNoClick() {
		int clicks = 0;
		MButton button = Part<MButton>("TestBtn", 3, 2, 100, 100);
		button.onClick = delegate { clicks++; };
		button.enable = false;
		Program.Run("click TestBtn");
		// A disabled button is drawn at half alpha, and a click reaches no handler.
		Assert.Equal(0.5f, button.alpha);
		Assert.Equal(0, clicks);
	}

	/// <summary>
	/// Each row gives the alignment, the padding and the expected x and y of a 1 by 1 sprite made
	/// at (1, 1). NONE leaves it there. RIGHT changes only x. CENTER with y padding 80 lands at y
	/// 0.8, so padding counts at 100 a unit.
	/// </summary>
	[Theory]
	[InlineData(MUIComponent.AligmentType.TOP_LEFT, 20, -20, -5.7f, 2.9f)]
	[InlineData(MUIComponent.AligmentType.RIGHT, -10, 0, 5.8f, 1)]
	[InlineData(MUIComponent.AligmentType.BOTTOM_CENTER, 0, 10, 0, -3)]
	[InlineData(MUIComponent.AligmentType.CENTER, 0, 80, 0, 0.8f)]
	[InlineData(MUIComponent.AligmentType.NONE, 20, 20, 1, 1)]
	public void AlignmentPlacesTheEdgeOnTheViewArea(MUIComponent.AligmentType type, float padX, float padY, float x, float y) {
		// MUIComponent is held as an MSprite in order to read x and y.
		MSprite sprite = Sprite("Part", 1, 1, 100, 100).AddComponent<MUIComponent>();
		((MUIComponent)sprite).setAligment(type, new Vector2(padX, padY));
		Assert.Equal(x, sprite.x, 3);
		Assert.Equal(y, sprite.y, 3);
	}

	[Fact]
	public void SliderDragSetsTheValueAndCallsOnUpdate() {
		// The bar is 400 by 40 pixels, 4 units wide, centred at x 0. The fill child has the same
		// size.
		MSlider slider = Part<MSlider>("Slider", 0, -2, 400, 40);
		slider.fill = Sprite("Fill", 0, -2, 400, 40, slider.transform).GetComponent<SpriteRenderer>();
		float seen = -1;
		slider.onUpdate = delegate(MSlider s) { seen = s.value; };
		Program.Run("wait 0");
		Engine.Mouse(true, Screen(slider).x + 100, Screen(slider).y);
		Engine.Frame();
		// Pressing 100 screen pixels right of the centre gives 0.75 of the bar, and the fill
		// sprite is cut to 300 of its 400 pixels.
		Assert.Equal(0.75f, seen, 3);
		Assert.Equal(300, slider.fill.sprite.rect.width);
		Sprite cut = slider.fill.sprite;
		// Dragging to screen x 0, left of the bar, gives 1/400, one pixel, rather than 0. The
		// earlier cut sprite is destroyed, which is why cut == null holds.
		Engine.Mouse(true, 0, Screen(slider).y);
		Engine.Frame();
		Assert.Equal(1 / 400f, slider.value, 4);
		Assert.True(cut == null);
	}

	[Fact]
	public void AnimatedSpritePlaysRangesSequencesAndOnce() {
		MAnimatedSprite anim = Sprite("Anim", 0, 0, 10, 10).AddComponent<MAnimatedSprite>();
		// Five blank frames. currentFrame counts from 1, so currentFrame 3 shows frames[2].
		anim.frames = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
		Program.Run("wait 0");
		// Playing 2 to 4 loops: one step takes it to 3 by 0.1 s, and two more steps take it
		// through 4 back to 2 by 0.3 s.
		anim.play(2, 4);
		Program.Run("wait 0.1");
		Assert.Equal(3, anim.currentFrame);
		Assert.Same(anim.frames[2], anim.GetComponent<SpriteRenderer>().sprite);
		Program.Run("wait 0.2");
		Assert.Equal(2, anim.currentFrame);
		// A sequence starts on its first entry at once and steps 5, 1, 3 within 0.2 s.
		anim.play(new[] { 5, 1, 3 });
		Assert.Equal(5, anim.currentFrame);
		Program.Run("wait 0.2");
		Assert.Equal(3, anim.currentFrame);
		int completed = 0;
		// With once set, the range 1 to 3 stops on 3, is no longer playing, and calls the callback
		// a single time.
		anim.play(1, 3, true, delegate { completed++; });
		Program.Run("wait 0.1");
		Assert.Equal(2, anim.currentFrame);
		Program.Run("wait 0.5");
		Assert.Equal(1, completed);
		Assert.False(anim.playing);
		Assert.Equal(3, anim.currentFrame);
	}

	[Fact]
	public void TimerTicksAndResumesAfterAPause() {
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		int ticks = 0;
		timer.timerHendler = delegate { ticks++; };
		// The counts fit three ticks 100 ms apart: one by 0.15 s, none while paused, and the other
		// two within 0.5 s after resuming, with no fourth.
		timer.newTimer(3, 100);
		timer.start();
		Program.Run("wait 0.15");
		timer.pause();
		Program.Run("wait 0.2");
		Assert.Equal(1, ticks);
		timer.start();
		Program.Run("wait 0.5");
		Assert.Equal(3, ticks);
	}

	[Fact]
	public void CsvReaderSplitsCellsExpandsEscapesAndDropsCarriageReturns() {
		// The file goes into the Resources folder so that Load("csvtest") finds it as text. Tabs
		// split cells, the two-character escapes \t and \n become a tab and a newline, \r is
		// dropped, and the closing newline leaves a last row with one empty cell.
		File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "csvtest.txt"), "a\tb\\tc\r\nd\\ne\r\n");
		var data = new CSVReader("csvtest").data;
		Assert.Equal(new[] { "a", "b\tc" }, data[0]);
		Assert.Equal(new[] { "d\ne" }, data[1]);
		Assert.Equal(new[] { "" }, data[2]);
		Assert.Null(new CSVReader("missing").data);
	}

	[Fact]
	public void XmlNodePathsAndListPushPop() {
		XMLNode root = new XMLNode(), first = new XMLNode(), second = new XMLNode();
		XMLNodeList list = new XMLNodeList();
		root["items"] = list;
		first["name"] = "one";
		// Push returns the new count: 1, 2, then 3.
		Assert.Equal(1, list.Push(first));
		list.Push(second);
		Assert.Equal(3, list.Push(first));
		// In a path, > steps down, and a number picks a list entry from 0, so items>2 is the third
		// push, first.
		Assert.Equal("one", root.GetValue("items>2>name"));
		Assert.Same(second, root.GetNode("items>1"));
		Assert.Same(list, root.GetNodeList("items"));
		Assert.Null(root.GetValue("absent"));
		// Pop takes the last pushed entry, leaving first and second in order.
		Assert.Same(first, list.Pop());
		Assert.Equal(new object[] { first, second }, list.ToArray());
	}

	[Fact]
	public void RatingIsKeptAndTheFifthStarOpensTheAppAddress() {
		RateScript rate = Sprite("Rate", 0, 0, 600, 200).AddComponent<RateScript>();
		rate.rateLabel = new GameObject("RateLbl").AddComponent<tk2dTextMesh>();
		// Five star buttons at x -2 to 2, each with a hidden Full child that shows whether the
		// star is lit.
		rate.stars = Enumerable.Range(1, 5).Select(i => Part<MButton>("Rate" + i, i - 3, 0, 80, 80).gameObject).ToArray();
		foreach (GameObject star in rate.stars) {
			Sprite("Full", star.transform.position.x, 0, 80, 80, star.transform).GetComponent<SpriteRenderer>().enabled = false;
		}
		Program.Run("wait 0.2");
		Program.Run("click Rate3");
		Assert.Equal(3, MApplication.instance.profile.rating);
		// Clicking the third star stores rating 3, lights stars one to three, and turns off that
		// star's collider.
		Assert.Equal(new[] { true, true, true, false, false }, rate.stars.Select(s => s.transform.GetChild(0).renderer.enabled));
		Assert.False(rate.stars[2].collider2D.enabled);
		Program.Run("click Rate5");
		Assert.Equal(5, MApplication.instance.profile.rating);
		Assert.Equal("Your Rating:", rate.rateLabel.text);
		// The fifth star also sets the label and opens the app's address, which this stub only
		// logs.
		Assert.Equal("Open URL: https://example.com/app", Engine.log.Last());
	}

	[Fact]
	public void NewElementPopupFitsHalfTheView() {
		// The popup is inactive while its parts are attached. init runs twice, and the asserts
		// hold after the second call: the back is scaled to 0.9, and the text sorts one above the
		// back.
		GameObject go = Sprite("Popup", 0, 0, 10, 10);
		go.SetActive(false);
		NewElementPopup popup = go.AddComponent<NewElementPopup>();
		popup.back = Sprite("PopupBack", 0, 0, 400, 400, go.transform);
		popup.back.AddComponent<MSprite>();
		popup.textLabel = Sprite("Text", 0, 0, 10, 10, go.transform).AddComponent<MUIComponent>();
		popup.element = Sprite("Element", 0, 0, 10, 10, go.transform).AddComponent<MSprite>();
		popup.elementName = Sprite("Name", 0, 0, 10, 10, go.transform).AddComponent<MLabel>();
		go.SetActive(true);
		popup.init();
		popup.init();
		Assert.Equal(0.9f, popup.back.transform.localScale.x, 3);
		Assert.Equal(0.2f, popup.transform.position.x, 3);
		Assert.Equal(popup.back.renderer.sortingOrder + 1, popup.textLabel.renderer.sortingOrder);
	}

	[Fact]
	public void VolumesReachLiveMusicAndSounds() {
		// Setting MMusic.volume reaches the live Music object at once, and MSound.play uses
		// MSound.volume. Both statics are set back to 1 at the end.
		MMusic.volume = 0.3f;
		Assert.Equal(0.3f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
		MSound sound = new GameObject("Snd").AddComponent<AudioSource>().gameObject.AddComponent<MSound>();
		MSound.volume = 0.5f;
		sound.play();
		Assert.Equal(0.5f, sound.audio.volume);
		Assert.True(sound.audio.isPlaying);
		MMusic.volume = MSound.volume = 1;
	}

	[Fact]
	public void TestMeshBuildsOneTriangle() {
		// MeshFilter is added before MyTestMesh, and the mesh is read after a frame: one triangle
		// whose third uv is the origin.
		GameObject go = new GameObject("Mesh");
		go.AddComponent<MeshFilter>();
		go.AddComponent<MyTestMesh>();
		Program.Run("wait 0");
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { 0, 1, 2 }, mesh.triangles);
		Assert.Equal(3, mesh.vertices.Length);
		Assert.Equal(new Vector2(0, 0), mesh.uv[2]);
	}
}
