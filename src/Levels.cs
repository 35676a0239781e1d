/*
 * Builds the level-select grid in the view area below the back button, cloning the tile template
 * once per cell and then destroying the template. Cells are numbered row by row, so cell (i, j) is
 * level i * cols + j and shows that number plus one. Cells below the profile's levels count show
 * their stars and load the game; the rest are disabled. OnResize reuses the same layout on btns,
 * so it needs showBtns to have filled it with raws * cols entries.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Levels : MScene {
	public GameObject tile;
	public int cols = 4;
	public int raws = 4;
	private List<GameObject> btns;

	protected override void InitGui() {
		base.InitGui();

		getButton("BackBtn").onClick = delegate {
			getSound("UpSnd").play();
			Application.LoadLevel("Menu");
		};

		getButton("BackBtn").onDown = delegate {
			getSound("DownSnd").play();
		};

		showBtns();
	}

	void showBtns() {
		btns = new List<GameObject>();
		// A strip 1.1 times the back button's height is kept free at the top, and the grid fills
		// the space under it.
		float yShift = getButton("BackBtn").height * 1.1f;

		// Each cell gets an equal share of the view. For example, a width of 8 and 4 cols gives an
		// xstep of 2, and the centres at j + 0.5 fall at x + 1, x + 3, x + 5 and x + 7.
		float xstep = MApplication.instance.worldViewArea.width / cols;
		float ystep = (MApplication.instance.worldViewArea.height - yShift) / raws;

		for (int i = 0; i < raws; i++) {
			for (int j = 0; j < cols; j++) {
				float x = MApplication.instance.worldViewArea.x + xstep * (j + 0.5f);
				// Rows run downward from the top edge, under the reserved strip, with a further
				// 0.1 upward shift.
				float y = MApplication.instance.worldViewArea.yMax - yShift - ystep * (i + 0.5f) + 0.1f;

				GameObject obj = Instantiate(tile, new Vector3(x, 
															   y, 
															   0), 
													   				Quaternion.identity) as GameObject;
				MLevelButton btn = obj.GetComponent<MLevelButton>();

				// The tile's scale is multiplied by 0.8 of the "Back" sprite's scale, so tiles
				// follow the background's scaling, and scaleY is then made equal to it.
				btn.scaleX *= GameObject.Find("Back").GetComponent<MSprite>().scaleX * 0.8f;
				btn.scaleY = btn.scaleX;

				int stars = MApplication.instance.profile.getStars(i * cols + j);
				int lastOpened = MApplication.instance.profile.levels;

				// Levels are open while their index is below levels, so a levels value of 3 opens
				// indices 0, 1 and 2.
				if ((i * cols + j) < lastOpened) {
					//доступный уровень
					btn.SetStars(stars);
					btn.onClick = delegate(MButton target) {
						getSound("UpSnd").play();
						// The level index is found from the clicked object's position in btns,
						// which equals i * cols + j because objects are added in the same
						// row-by-row order.
						MApplication.instance.currentLevel = btns.IndexOf(target.gameObject);
						Application.LoadLevel("Game");
					};

					btn.onDown = delegate {
						getSound("DownSnd").play();
					};
				} else {
					btn.enable = false;
				}

				tk2dTextMesh label = obj.GetComponentInChildren<tk2dTextMesh>();
				label.text = (i * cols + j + 1).ToString();
				btns.Add(obj);
			}
		}

		// After this, no template is left, so the grid is built only once per scene load.
		Destroy(tile);
	}

	protected override void OnResize() {
		base.OnResize();
		float yShift = getButton("BackBtn").height * 1.1f;

		float xstep = MApplication.instance.worldViewArea.width / cols;
		float ystep = (MApplication.instance.worldViewArea.height - yShift) / raws;

		for (int i = 0; i < raws; i++) {
			for (int j = 0; j < cols; j++) {
				// This depends on btns being in the same row-by-row order in which showBtns added
				// them.
				GameObject btn = btns[i * cols + j];
				MButton ctrl = btn.GetComponent<MButton>();

				ctrl.x = MApplication.instance.worldViewArea.x + xstep * (j + 0.5f);
				ctrl.y = MApplication.instance.worldViewArea.yMax - yShift - ystep * (i + 0.5f) + 0.1f;
			}
		}
	}

	protected override void OnBackClick() {
		base.OnBackClick();

		Application.LoadLevel("Menu");
	}
}
