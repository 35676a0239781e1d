/*
 * Gives a sprite object position, rotation, scale, alpha and colour as plain properties over its
 * transform and renderer. Width and height are measured as the world-space bounds of the object
 * and every child MSprite, for use in layout.
 */
using UnityEngine;

public class MSprite : MonoBehaviour
{
private string _src;
private Color _color;
	
//---GETTERS/SETTERS

	public virtual float x
	{
		get { return transform.position.x; }
		set {
			Vector3 pos = transform.position;
			pos.Set(value, pos.y, pos.z);
			transform.position = pos;
		}
	}
	
	public virtual float y
	{
		get { return transform.position.y; }
		set {
			Vector3 pos = transform.position;
			pos.Set(pos.x, value, pos.z);
			transform.position = pos;
		}
	}

	public virtual float rotation
	{
		// Only the z angle is used; setting it drops any x or y rotation.
		get { return transform.rotation.eulerAngles.z; }
		set {
			transform.rotation = Quaternion.Euler(0, 0, value);
		}
	}
	
	public virtual float scaleX
	{
		get { return transform.localScale.x; }
		set {
			Vector3 scale = transform.localScale;
			scale.Set(value, scale.y, scale.z);
			transform.localScale = scale;
		}
	}
	
	public virtual float scaleY
	{
		get { return transform.localScale.y; }
		set {
			Vector3 scale = transform.localScale;
			scale.Set(scale.x, value, scale.z);
			transform.localScale = scale;
		}
	}

	public virtual float alpha
	{
		// Reading renderer.material gives this renderer its own material copy, so an alpha change
		// does not reach others sharing the material.
		get { 
			return renderer.material.color.a;
		}
		set {
			Color color = renderer.material.color;
			renderer.material.color = new Color (color.r, color.g, color.b, value);
		}
	}

	public virtual float width
	{
		// Spans all renderers found: e.g. own bounds from -1 to 1 and a child's from 0.5 to 3 give
		// 4. With no renderer, maxX stays below minX and 0 is returned.
		get {
			float minX = float.PositiveInfinity;
			float maxX = float.NegativeInfinity;
			if (renderer != null) {
				maxX = renderer.bounds.max.x;
				minX = renderer.bounds.min.x;
			}
			MSprite[] objects = GetComponentsInChildren<MSprite>();
			if (objects.Length == 0) {
				return 0;
			} 
			
			foreach (MSprite obj in objects) {
				if (obj.renderer != null) {
					if (obj.renderer.bounds.max.x > maxX)
						maxX = obj.renderer.bounds.max.x;
					if (obj.renderer.bounds.min.x < minX)
						minX = obj.renderer.bounds.min.x;
				}
			}
			return maxX < minX ? 0 : maxX - minX;
		}
	}

	public virtual float height
	{
		get {
			float minY = float.PositiveInfinity;
			float maxY = float.NegativeInfinity;
			if (renderer != null) {
				minY = renderer.bounds.min.y;
				maxY = renderer.bounds.max.y;
			}
			MSprite[] objects = GetComponentsInChildren<MSprite>();
			if (objects.Length == 0) {
				return 0;
			} 
			foreach (MSprite obj in objects) {
				if (obj.renderer != null) {
					if (obj.renderer.bounds.max.y > maxY)
						maxY = obj.renderer.bounds.max.y;
					if (obj.renderer.bounds.min.y < minY)
						minY = obj.renderer.bounds.min.y;
				}
			}


	
			return maxY < minY ? 0 : maxY - minY;
		}
	}

	public string src
	{
		get { return _src; }
		// Loads the sprite by its Resources path; the renderer must be a SpriteRenderer.
		set {
			_src = value;
			((SpriteRenderer) renderer).sprite = Resources.Load<Sprite>(src);
		}
	}

	public Color color
	{
		// Returns the last value set here, not the renderer's colour, and is all zeros until it is
		// first set.
		get { return _color; }
		set {
			((SpriteRenderer) renderer).color = _color = value;
		}
	}
//---END GETTERS/SETTERS

}
