/*
 * Turns a sprite into a pressable button that finds its own presses by raycasting from the
 * UICamera at each touch or mouse position. Touch presses are tracked per finger in the static
 * mapForTouch and mouse presses in the static button field, so every MButton instance shares that
 * state. A press shrinks the button to 0.8 of its base scale and fires onClick. A release over the
 * same button restores the scale and fires onDown. Dragging off cancels, and the button then grows
 * back by 3% a frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MButton : MUIComponent 
{
	public Func onClick;
	public Func onDown;
	public Func onHold;

	private bool flagCancel = false;
 	public  Vector2 baseScale;
	public static GameObject button;
	public bool flagNoResizeCollider;
	public int indexBtn;
	public delegate void Func(MButton target);

	/// <summary>
	/// Maps a finger id to the button it pressed. Every instance runs Update for every touch, and
	/// the first one to see a touch end or cancel removes the entry, so only one button gets the
	/// event.
	/// </summary>
	public static Dictionary <int, GameObject> mapForTouch = new Dictionary<int, GameObject>();

	public virtual void Start()	
	{
		baseScale = transform.localScale; 
		// Unless flagNoResizeCollider is set, a BoxCollider2D is sized to the sprite bounds, or
		// failing that a CircleCollider2D gets half the width as its radius.
		if (!flagNoResizeCollider)
			{
				BoxCollider2D box = GetComponent<BoxCollider2D>();
				if (box != null) 
					{
						box.size = new Vector2(width, height);
					} else {
						CircleCollider2D circle = GetComponent<CircleCollider2D>();
						if (circle != null) 
							circle.radius = width * 0.5f;
			}
			
		}
	}
	// Update is called once per frame
	public virtual void Update () 
	{
		if (Input.touchCount>0) 
			{
				foreach(Touch touch in Input.touches) 
					{
						Ray ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay(touch.position);
						RaycastHit2D coll = Physics2D.Raycast(ray.origin, ray.direction);
						if(touch.phase == TouchPhase.Began && coll.collider  != null && coll.collider.gameObject == gameObject)
						{
							
							// A finger id left mapped by a scene that had no button to release it
							// is taken over by the new press.
							mapForTouch[touch.fingerId] = gameObject;
							OnTouchBegan();
						}
					if (touch.phase == TouchPhase.Canceled) 
						{
							GameObject pressed;
							mapForTouch.TryGetValue(touch.fingerId, out pressed);
							mapForTouch.Remove(touch.fingerId);
							// A cancelled touch cancels the press of the mapped button, as dragging
							// off does.
							if (pressed != null)
							pressed.GetComponent<MButton>().OnTouchCanceled();
						}
					if (touch.phase == TouchPhase.Ended) 
						{
							GameObject pressed;

							mapForTouch.TryGetValue(touch.fingerId, out pressed);
							mapForTouch.Remove(touch.fingerId);
							if (pressed != null)
							pressed.GetComponent<MButton>().OnTouchEnded() ;

						}
					if (touch.phase == TouchPhase.Moved) 
						{
							GameObject pressed;
							mapForTouch.TryGetValue(touch.fingerId, out pressed);
							// Dragging off the pressed button, onto another one or onto empty
							// space, drops its mapping, so the later release fires no onDown.
							if (coll.collider != null && coll.collider.gameObject == pressed) 
								{
									OnTouchMoved();
								}else {
									mapForTouch.Remove(touch.fingerId);
									if (pressed != null)
									pressed.GetComponent<MButton>().OnTouchCanceled();
									}
							}
				}
			}
		else
		{
			if (Input.GetMouseButtonDown(0)) {
				Ray ray = GameObject.Find("UICamera").GetComponent <Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit2D coll = Physics2D.Raycast(ray.origin, ray.direction);
				if (coll.collider != null && coll.collider.gameObject == gameObject) {
					OnTouchBegan();			
					MButton.button = gameObject;
				}
			}
			// While the mouse is held, any button whose ray does not hit the stored pressed button
			// clears the shared field and starts its own scale-back.
			if (Input.GetMouseButton (0)) {
				Ray ray = GameObject.Find("UICamera").GetComponent <Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit2D coll = Physics2D.Raycast(ray.origin, ray.direction);
				if (coll.collider != null && coll.collider.gameObject == button) {
					OnTouchMoved();
				}
			else {
				MButton.button = null;
				OnTouchCanceled();
				}
			}
			if (Input.GetMouseButtonUp(0)) {
				if (MButton.button != null)	
					{
						MButton.button.GetComponent<MButton>().OnTouchEnded();
						MButton.button = null;
					}
			}
			
	}
		if (flagCancel)	
			{
				// Grows by 3% a frame until back at base; e.g. from 0.8 with base 1, eight frames
				// reach about 1.013 and the next frame snaps to 1.
				if (scaleX < baseScale.x)
					{
						
						scaleY *= 1.03f;
		
						scaleX = scaleY;
				
					} else {
						scaleY = scaleX = baseScale.x;
						flagCancel = false;
					}
			}
	}
	void OnMouseDrag()
		{
				if (onHold != null)	onHold(this);
		}
public void OnTouchMoved() 
	{
	}
public void OnTouchEnded() 
	{
	 	scaleX = scaleY = baseScale.x;
		if (onDown != null)	
			onDown(this);
	}
public void OnTouchCanceled() 
	{
		flagCancel = true;
	}
public void OnTouchBegan() 
	{
		// PauseBtn fires onClick but is not shrunk.
		if (gameObject.name != "PauseBtn")
		{
			scaleX = scaleY = baseScale.x * 0.8f;
		}
		if (onClick != null)
			onClick(this);
	}

	//---GET
private bool _enable = true;
	public bool enable
	{
		get { return _enable; }
		set { 
			_enable = value;
			// Disabling dims the button to half alpha and turns off its collider, so raycasts stop
			// finding it.
			Collider2D collider = GetComponent<Collider2D>();
			if (enable)
			{
				alpha = 1;
				collider.enabled = true;
			} else {
				alpha = 0.5f;
				collider.enabled = false;
			}
		}
	}

//---END PUBLIC METHODS	
	}
