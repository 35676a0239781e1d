using UnityEngine;

/// <summary>
/// A fish, the penalty item or the chest. It swims across from the side it came in and is removed
/// past the far border; the chest stays where it is put. Meeting the hook while no fish is held,
/// it becomes the hook's first child and is reeled in.
/// </summary>
public class Item : MonoBehaviour {
	public int Points;
	public bool IsChest;
	public bool SpawnedLeft;
	private const float Speed = 1f;

	private UiController _ui;

	void Start() {
		_ui = Camera.main.GetComponent<Game>().Ui;
	}

	void Update() {
		// A hooked item follows the hook instead of swimming.
		if (IsChest || transform.parent != null) {
			return;
		}
		float x = transform.position.x + (SpawnedLeft ? Speed : -Speed) * Time.deltaTime;
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
		if (SpawnedLeft ? x > _ui.SpawnBordersX.y : x < _ui.SpawnBordersX.x) {
			_ui.DestroyItem(this);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (_ui.Player.IsFish || other.gameObject != _ui.Player.Hook.gameObject) {
			return;
		}
		transform.parent = _ui.Player.Hook.transform;
		_ui.Player.IsFish = true;
	}
}
