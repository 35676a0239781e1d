/*
 * Runs one timed level. Awake fits the background and water to the view width and works out where
 * items may spawn. A coroutine then spawns an item, and perhaps a chest, every two seconds, while
 * Update counts the time down for Game. DestroyItem and GetPoints let callers remove picked items
 * and add their points; this updates the score label, shows a short-lived points label and reports
 * score and stars to Game.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UiController : MonoBehaviour {
	public Game Game;
	public PlayerController Player;

	private List<Item> Items = new List<Item>();
	public SpriteRenderer Back;
	public SpriteRenderer Water;

	public Sprite[] ItemSprites;
	
	public UnityEngine.Object ItemPrefab;
	public UnityEngine.Object PointsLblPrefab;
	
	public Vector3 ChestPosition;
	
	public tk2dTextMesh ScoreLbl;
	public tk2dTextMesh TimeLbl;
	public int PoolSize;
	
	[HideInInspector]
	public Vector2 SpawnBordersY;
	[HideInInspector]
	public Vector2 SpawnBordersX;

	private const float DeltaY = 0.5f;
	private const float DeltaX = 1f;
	private const float SpawnTime = 2f;
	private const int ItemsMaxCount = 10;
	
	private int _itemsCounter;
	/// <summary>
	/// Points by sprite index: 0 is the penalty item, 1 to 5 are regular items and 6 is the chest.
	/// </summary>
	private int[] _points = new int[7] {-200, 30, 30, 60, 60, 100, 120};
	private int _score;
	private float _timer;
	private int _stars = 3;

	void Awake()
	{
		Game = Camera.main.GetComponent<Game>();
		// The time limit is read from the type field of the level's first item.
		_timer = MApplication.instance.currentLevelInfo.items[0].type;
		
		//scale Back to view width
		var scale = MApplication.instance.worldViewArea.width / Back.bounds.size.x;
		// Water gets the same factor; e.g. view width 10 and back width 5 give 2 for both.
		Back.transform.localScale *= scale;
		Water.transform.localScale *= scale;
		Water.transform.position = new Vector3(0, MApplication.instance.worldViewArea.yMin, 1);
		// Water sits on the view's bottom edge, and the back starts at the water's top edge.
		Back.transform.position = new Vector3(0, Water.bounds.max.y, 1);
		
		// Items spawn between half a unit above the view bottom and half a unit below the water
		// top, and one unit outside either side.
		SpawnBordersY.x = MApplication.instance.worldViewArea.yMin + DeltaY;
		SpawnBordersY.y = Water.bounds.max.y - DeltaY;

		SpawnBordersX.x = MApplication.instance.worldViewArea.xMin - DeltaX;
		SpawnBordersX.y = MApplication.instance.worldViewArea.xMax + DeltaX;
	}

	void Start () {

		StartCoroutine(SpawnTimer());
		ScoreLbl.text = "Score: " + _score + "/" + Game.MaxScore();
	}

	void Update()
	{
		_timer -= Time.deltaTime;
		// The shown time is rounded to one decimal and never goes below 0, while Game gets the raw
		// timer, which can go negative.
		double t = Math.Round(_timer, 1);
		if (t <= 0)
		{
			t = 0;
		}
		TimeLbl.text = "Time left: " + t.ToString() + "s";
		Game.CheckTimer(_timer);
	}

	IEnumerator SpawnTimer()
	{
		while (true)
		{
			SpawnItem();
			SpawnChest();
			yield return new WaitForSeconds(SpawnTime);
		}
	}

	private void SpawnItem()
	{
		// The cap counts chests too, while a chest is added without checking it.
		if (_itemsCounter >= ItemsMaxCount)
		{
			return;
		}

		_itemsCounter++;
		
		// Range with ints excludes the upper bound, so kind is 1 to PoolSize. A roll of 3 out of 0
		// to 6 makes one item in seven the penalty, and kind indexes both _points and ItemSprites.
		var kind = UnityEngine.Random.Range(1, PoolSize + 1);
		var penaltyRoll = UnityEngine.Random.Range(0, 7);
		if (penaltyRoll == 3) kind = 0;
		var go = Instantiate(ItemPrefab) as GameObject;
		var item = go.GetComponent<Item>();
		Items.Add(item);
		item.Points = _points[kind];
		item.GetComponent<SpriteRenderer>().sprite = ItemSprites[kind];
		item.transform.localScale = Back.transform.localScale;	
		item.gameObject.AddComponent<BoxCollider2D>();
		item.collider2D.isTrigger = true;

		var y = UnityEngine.Random.Range(SpawnBordersY.x, SpawnBordersY.y);
		var side = UnityEngine.Random.Range(0, 2);
		var x = side == 0 ? SpawnBordersX.x : SpawnBordersX.y;		
		item.transform.position = new Vector3(x, y);
		item.SpawnedLeft = side == 0;
	}

	private void SpawnChest()
	{
		// At most one chest exists at a time; otherwise one tick in six adds it.
		if (Items.Any(i => i.IsChest))
		{
			return;
		}
		
		var roll = UnityEngine.Random.Range(0, 6);

		if (roll != 3) return;
		
		_itemsCounter++;
		var go = Instantiate(ItemPrefab) as GameObject;
		var item = go.GetComponent<Item>();
		Items.Add(item);
		
		item.Points = _points[6];
		item.IsChest = true;
		item.GetComponent<SpriteRenderer>().sprite = ItemSprites[6];
		item.GetComponent<SpriteRenderer>().sortingOrder = 0;
		item.transform.localScale = Back.transform.localScale;
		item.gameObject.AddComponent<BoxCollider2D>();
		item.collider2D.isTrigger = true;
		
		item.transform.position = ChestPosition;
	}

	public void DestroyItem(Item cItem)
	{
		_itemsCounter--;
		Items.Remove(cItem);
		Destroy(cItem.gameObject);
	}

	public void GetPoints(int points)
	{
		_score += points;
		if (_score >= Game.MaxScore())
		{
			_score = Game.MaxScore();
		}
		ScoreLbl.text = "Score: " + _score + "/" + Game.MaxScore();

		var text = points > 0 ? "+" + points : points.ToString();
		var go = Instantiate(PointsLblPrefab) as GameObject;
		var lbl = go.GetComponent<tk2dTextMesh>();
		// Any negative pickup also costs one of the three stars.
		if (points < 0)
			{
				lbl.textureGradient = 7;
				_stars -- ;
			}
		lbl.text = text;
		lbl.transform.position = Player.Rope.transform.position;
		Destroy(lbl.gameObject, 2.0f);
		Game.CheckScore(_score, _stars);
	}
	
	
}
