using UnityEngine;

public class MSlider : MUIComponent
{
	public Func onUpdate;

	public delegate void Func(MSlider target);

	public float DefaultValue = -1;
	
//---PUBLIC METHODS
	public SpriteRenderer fill;
	
	private float fillWidth;
	private float fillHeight;
	private float _value;
	// The last fill cut made here; each new cut destroys it, while the scene's own sprite is kept.
	private Sprite cutFill;
	

	/// <summary>
	/// Fill renders one sorting order above the slider frame so it is never hidden behind it.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();
		if (renderer != null)
			{
				fill.renderer.sortingLayerName = renderer.sortingLayerName;
				fill.renderer.sortingOrder = renderer.sortingOrder + 1;
			}
		fillWidth = fill.sprite.rect.width;
		fillHeight = fill.sprite.rect.height;
		// Only a positive default is applied; zero or the -1 default leaves the fill untouched.
		if (DefaultValue > 0)
			{
				
			value = DefaultValue ;
		}
	}
	
	public float value
	{
		get { return _value; }
		set {
			_value = value;
			
			// Width is kept at least 1 pixel, since Sprite.Create needs a non-empty rect.
			Rect newRect = new Rect(0f, 0f, Mathf.Max(1f, _value * fillWidth), fillHeight);
			// Pivot x of half the full width over the cut width keeps the fill's left edge fixed;
			// e.g. value 0.25 gives pivot 2, half the full width from the cut edge.
			Sprite old = cutFill;
			cutFill = fill.sprite =  Sprite.Create(fill.sprite.texture, newRect, new Vector2(fillWidth * 0.5f / newRect.width, 0.5f));
			if (old != null) Destroy(old);

		}
	}

		
	void OnMouseDrag () {
			if (fill != null) {
				Vector3 cursorOffset = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
				float hw = fillWidth/2f;
				// Cursor offset from centre, converted to sprite pixels and clamped to half the
				// fill width.
				float dx = Mathf.Min(hw, Mathf.Max(-hw, cursorOffset.x/transform.localScale.x/MApplication.instance.scaleFactor));
				float width = Mathf.Max(1f, hw + dx);
				// E.g. fillWidth 200 and cursor 50 px right of centre: width 150, value 0.75.
				_value = Mathf.Max(0, Mathf.Min(1, width/fillWidth));
				Rect newRect = new Rect(0f, 0f, width, fillHeight);
 
				Sprite old = cutFill;
				cutFill = fill.sprite =  Sprite.Create(fill.sprite.texture, newRect, new Vector2(hw/width, 0.5f));
				if (old != null) Destroy(old);
				if (onUpdate != null) onUpdate(this);
			}
		}
	
//---END PUBLIC METHODS
}
