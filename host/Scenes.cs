using UnityEngine;

/// <summary>
/// The scenes as the editor would have saved them: each builds the objects it holds, with the
/// names and fields that the scripts look up, and blank sprites of sensible sizes.
/// </summary>
public static class Scenes {
	/// <summary>
	/// These names are what Engine.LoadScene and the tests ask for. A rename has to be made on both
	/// sides.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("Menu", BuildMenu);
		Engine.RegisterScene("Levels", BuildLevels);
		Engine.RegisterScene("Game", BuildGame);
		Engine.RegisterScene("Settings", BuildSettings);
	}

	/// <summary>
	/// A pivotY of 0 anchors the sprite at its bottom edge and 1 at its top. Horizontally it always
	/// stays centred.
	/// </summary>
	static Sprite Blank(int width, int height, float pivotY = 0.5f) {
		return Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, pivotY));
	}

	/// <summary>
	/// The parent is set before the position, and the parent setter keeps the world position. So x,
	/// y and z are world coordinates, not offsets from the parent.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, Sprite sprite = null, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = sprite;
		return go;
	}

	static T Button<T>(string name, Transform parent, float x, float y, int width, int height) where T : MButton, new() {
		// A child button takes its parent's z, so it sits at the same depth as the panel that
		// holds it. Without a parent it gets 0.
		GameObject go = Make(name, parent, x, y, Blank(width, height), parent == null ? 0 : parent.position.z);
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<T>();
	}

	static MButton Aligned(string name, MUIComponent.AligmentType type, float padX, float padY) {
		// It is built at the origin. The alignment then moves it to its edge of the view.
		MButton button = Button<MButton>(name, null, 0, 0, 100, 100);
		button.aligment = type;
		button.aligmentPadding = new Vector2(padX, padY);
		return button;
	}

	static T Sound<T>(string name) where T : Component, new() {
		GameObject go = new GameObject(name);
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// x and y are world positions. Every parent passed here sits at the origin, so they also read
	/// as offsets. The full star is centred on the empty one.
	/// </summary>
	static MStar Star(Transform parent, float x, float y) {
		GameObject go = Make("Star", parent, x, y, Blank(30, 30), parent.position.z);
		MStar star = go.AddComponent<MStar>();
		star.fullstar = Make("FullStar", go.transform, x, y, Blank(30, 30), parent.position.z);
		return star;
	}

	/// <summary>
	/// The main camera carries the scene script; UICamera sees the same view for the buttons.
	/// </summary>
	static T Cameras<T>() where T : MScene, new() {
		// At z -10 both cameras stand in front of everything built here, whose z runs from -2 to
		// 1.
		GameObject main = Make("Main Camera", null, 0, 0, null, -10);
		// Camera.main looks for this tag, and the tests reach the scene script through it.
		main.tag = "MainCamera";
		// A size of 3.6 makes the view 7.2 units tall. At 100 pixels a unit that matches the
		// 720-pixel-high backgrounds.
		main.AddComponent<Camera>().orthographicSize = 3.6f;
		Make("UICamera", null, 0, 0, null, -10).AddComponent<Camera>().orthographicSize = 3.6f;
		return main.AddComponent<T>();
	}

	static void BuildMenu() {
		Menu menu = Cameras<Menu>();
		Aligned("PlayBtn", MUIComponent.AligmentType.CENTER, 0, 80);
		Aligned("SettingsBtn", MUIComponent.AligmentType.CENTER, 0, -80);
		// There are three sprites; the tests expect the notification state to show the third one.
		menu.GiftizSprites = new Sprite[] { Blank(100, 100), Blank(100, 100), Blank(100, 100) };
		menu.GiftizBtn = Aligned("GiftizBtn", MUIComponent.AligmentType.BOTTOM_RIGHT, -20, 20);
		menu.GiftizPopup = Make("GiftizPopup", null, 0, 0, Blank(600, 400), -1);
		menu.GiftizPopup.AddComponent<BoxCollider2D>();
		menu.GiftizPopup.AddComponent<GiftizPopup>();
		// The popup and the exit container start inactive, so GameObject.Find misses them until
		// they are shown.
		menu.GiftizPopup.SetActive(false);
		menu.exitContainer = Make("ExitContainer", null, 0, 0, Blank(600, 300), -1);
		menu.exitContainer.SetActive(false);
		menu.GiftizListener = Engine.Prefab(new GameObject("GiftizListener"));
		Sound<MMusic>("Music");
	}

	static void BuildLevels() {
		Levels levels = Cameras<Levels>();
		Make("Back", null, 0, 0, Blank(1280, 720), 1).AddComponent<MSprite>();
		Aligned("BackBtn", MUIComponent.AligmentType.TOP_LEFT, 20, -20);
		Sound<MSound>("UpSnd");
		Sound<MSound>("DownSnd");
		MLevelButton tile = Button<MLevelButton>("Tile", null, 0, 0, 120, 120);
		tile.Collider = tile.GetComponent<BoxCollider2D>();
		Make("Label", tile.transform, 0, 0.1f).AddComponent<tk2dTextMesh>();
		for (int i = 0; i < 3; i++) {
			// This writes into the array the tile already holds; unlike finish.stars, it is not
			// made here. The stars land at x -0.35, 0 and 0.35, below the label.
			tile.stars[i] = Star(tile.transform, (i - 1) * 0.35f, -0.4f);
		}
		levels.tile = tile.gameObject;
	}

	static void BuildGame() {
		Game game = Cameras<Game>();
		Aligned("PauseBtn", MUIComponent.AligmentType.TOP_RIGHT, -20, -20);
		UiController ui = Make("Ui", null, 0, 0).AddComponent<UiController>();
		game.Ui = ui;
		// With pivot 0, the water and the back rise upward from y 0.
		ui.Water = Make("Water", null, 0, 0, Blank(1280, 500, 0), 1).GetComponent<SpriteRenderer>();
		ui.Back = Make("Back", null, 0, 0, Blank(1280, 220, 0), 1).GetComponent<SpriteRenderer>();
		ui.ScoreLbl = Make("ScoreLbl", null, -5, 3.2f).AddComponent<tk2dTextMesh>();
		ui.TimeLbl = Make("TimeLbl", null, -5, 2.8f).AddComponent<tk2dTextMesh>();
		ui.ItemSprites = new Sprite[] { Blank(60, 60), Blank(70, 40), Blank(80, 45), Blank(90, 50), Blank(100, 55), Blank(110, 60), Blank(100, 80) };
		GameObject item = Engine.Prefab(Make("Item", null, 0, 0, Blank(80, 50)));
		item.AddComponent<Item>();
		ui.ItemPrefab = item;
		GameObject points = Engine.Prefab(new GameObject("PointsLbl"));
		points.AddComponent<tk2dTextMesh>();
		ui.PointsLblPrefab = points;
		ui.ChestPosition = new Vector3(4.5f, -3, 0.5f);

		GameObject boat = Make("Player", null, 0, 1.7f, Blank(200, 60));
		PlayerController player = boat.AddComponent<PlayerController>();
		ui.Player = player;
		player.Ui = ui;
		// Pivot 1 hangs the 100-pixel rope down from the boat at y 1.7, reaching the hook at 0.7,
		// one unit below.
		player.Rope = Make("Rope", boat.transform, 0, 1.7f, Blank(6, 100, 1)).GetComponent<SpriteRenderer>();
		player.Hook = Make("Hook", boat.transform, 0, 0.7f, Blank(30, 30)).GetComponent<SpriteRenderer>();
		player.Hook.gameObject.AddComponent<BoxCollider2D>();
		player.SplashPrefab = Engine.Prefab(Make("Splash", null, 0, 0, Blank(120, 60)));
		player.SplashSnd = Sound<MSound>("SplashSnd");

		// At z -2 the pause and finish panels, and the buttons made on them, sit in front of the
		// popups at -1.
		game.Pause = Make("Pause", null, 0, 0, Blank(600, 400), -2);
		game.Pause.AddComponent<MPopup>();
		Button<MButton>("ResumeBtn", game.Pause.transform, 0, 0.6f, 300, 100).onClick = delegate { game.HidePause(); };
		Button<MButton>("PauseMenuBtn", game.Pause.transform, 0, -0.6f, 300, 100).onClick = delegate { game.MenuClick(); };

		game.Finish = Make("Finish", null, 0, 0, Blank(700, 500), -2);
		MFinish finish = game.Finish.AddComponent<MFinish>();
		GameObject label = Make("FinishLbl", game.Finish.transform, 0, 1.6f, null, -2);
		label.AddComponent<MeshRenderer>();
		label.AddComponent<TextMesh>();
		finish.label = label.AddComponent<MLabel>();
		finish.stars = new MStar[3];
		for (int i = 0; i < 3; i++) {
			// The finish stars sit 0.8 apart at x -0.8, 0 and 0.8.
			finish.stars[i] = Star(game.Finish.transform, (i - 1) * 0.8f, 0.6f);
		}
		Button<MButton>("RetryBtn", game.Finish.transform, -2, -1.4f, 150, 80).onClick = delegate { game.RetryClick(); };
		Button<MButton>("MenuBtn", game.Finish.transform, 0, -1.4f, 150, 80).onClick = delegate { game.MenuClick(); };
		Button<MButton>("NextBtn", game.Finish.transform, 2, -1.4f, 150, 80).onClick = delegate { game.NextClick(); };
		// The finish panel starts hidden; the tests find it only once a level has ended.
		game.Finish.SetActive(false);
	}

	/// <summary>
	/// Settings holds nothing that the code names but its scene script and a slider.
	/// </summary>
	static void BuildSettings() {
		Cameras<MScene>();
		GameObject slider = Make("VolumeSlider", null, 0, 0, Blank(400, 40));
		slider.AddComponent<BoxCollider2D>();
		slider.AddComponent<MSlider>().fill = Make("Fill", slider.transform, 0, 0, Blank(400, 40)).GetComponent<SpriteRenderer>();
	}
}
