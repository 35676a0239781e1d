/*
 * Base for UI sprites that pin themselves to an edge, a corner or the centre of the application's
 * view area. OnResize takes a screen point on that area and adds the padding times scaleFactor. It
 * converts that point to world space through the main camera, then shifts by half the component's
 * width or height so its edge, not its centre, touches the anchor. Start places the component
 * before OnInit runs, and MScene calls OnResize on every component when the screen size changes.
 */
using UnityEngine;

public class MUIComponent : MSprite 
{
	public enum AligmentType { 
			LEFT, RIGHT, BOTTOM,
			TOP, LEFT_CENTER, RIGHT_CENTER,
			BOTTOM_CENTER, TOP_CENTER, BOTTOM_LEFT,
			BOTTOM_RIGHT, TOP_LEFT, TOP_RIGHT,
			CENTER, NONE};

	/// <summary>
	/// NONE leaves the position as placed in the scene, and OnResize then changes nothing.
	/// </summary>
	public AligmentType aligment = AligmentType.NONE;
	/// <summary>
	/// Given in screen pixels before scaling. It is added on every side, so moving in from the
	/// right or top edge needs a negative value.
	/// </summary>
	public Vector2 aligmentPadding;

	/// <summary>
	/// Position is set first so that OnInit in subclasses sees the aligned place.
	/// </summary>
	private void Start() {
		OnResize();
		OnInit();
	}
/** 
* виртуальная функция, служит для дополнительной иниициализации, вызывается при первой итерации, после установки выравнивания
*/
	protected virtual void OnInit() {
		
	}
	/** 
	 * устанавливает выравнивание для компонента
	 */
	public void setAligment(AligmentType type, Vector2 padding) {
		aligment = type;
		aligmentPadding = padding;
		// Applies the new alignment at once instead of waiting for a resize.
		OnResize();
	}
/**
 * устанавливает выравнивание без дополнительного смзещения
 */
	public void setAligment(AligmentType type){
		aligment = type;
		aligmentPadding = new Vector2(0, 0);
		OnResize();
	}

 /**
 * вызывается при изменении размера окна, выполняет перерасчет, положения UI-компонента 
 */
	public virtual void OnResize() {
		// Edge-only types set one axis and keep the other; combined types set both.
		switch(aligment) {
			case AligmentType.LEFT:
				// e.g. viewArea.x 40, padding 10 and scaleFactor 2 give screen x 60. That point's
				// world x plus half the width becomes the centre, so the left edge lies on the
				// anchor.
				Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + aligmentPadding.x*MApplication.instance.scaleFactor, 0));
				x = pos.x + width*0.5f;
				break;
			case AligmentType.RIGHT:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.xMax + aligmentPadding.x*MApplication.instance.scaleFactor, 0));
				x = pos.x - width*0.5f;
				break;
			case AligmentType.BOTTOM:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(0, MApplication.instance.viewArea.y + aligmentPadding.y*MApplication.instance.scaleFactor));
				y = pos.y + height*0.5f;
				break;
			case AligmentType.TOP:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(0, MApplication.instance.viewArea.yMax + aligmentPadding.y*MApplication.instance.scaleFactor));
				y = pos.y - height*0.5f;
				break;
			// Centre uses the middle of the view area and applies no half-size offset.
			case AligmentType.CENTER:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + MApplication.instance.viewArea.width*0.5f + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.y + (MApplication.instance.viewArea.height)*0.5f + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x;
				y = pos.y;
				break;
			case AligmentType.LEFT_CENTER:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.y + (MApplication.instance.viewArea.height)*0.5f + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x + width*0.5f;
				y = pos.y;
				break;
			case AligmentType.RIGHT_CENTER:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.xMax + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.y + (MApplication.instance.viewArea.height)*0.5f + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x - width*0.5f;
				y = pos.y;
				break;
			case AligmentType.TOP_CENTER:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + MApplication.instance.viewArea.width*0.5f + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.yMax + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x;
				y = pos.y  - height*0.5f;
				break;
			case AligmentType.BOTTOM_CENTER:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + MApplication.instance.viewArea.width*0.5f + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.y + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x;
				y = pos.y + height*0.5f;
				break;
			// Corners offset on both axes, so with zero padding the whole sprite sits inside the
			// corner.
			case AligmentType.BOTTOM_LEFT:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.y + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x + width*0.5f;
				y = pos.y + height*0.5f;
				break;
			case AligmentType.BOTTOM_RIGHT:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.xMax + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.y + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x - width*0.5f;
				y = pos.y + height*0.5f;
				break;
			// Width and height are measured again on each call, so children added later change the
			// offset.
			case AligmentType.TOP_RIGHT:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.xMax + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.yMax + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x - width*0.5f;
				y = pos.y - height*0.5f;
				break;
			case AligmentType.TOP_LEFT:
				pos = Camera.main.ScreenToWorldPoint(new Vector3(MApplication.instance.viewArea.x + aligmentPadding.x*MApplication.instance.scaleFactor,
																MApplication.instance.viewArea.yMax + aligmentPadding.y*MApplication.instance.scaleFactor));
				x = pos.x + width*0.5f;
				y = pos.y - height*0.5f;
				break;
		}
	}
}
