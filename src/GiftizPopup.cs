/*
 * Hides its own game object whenever it receives a mouse press.
 */
using UnityEngine;

public class GiftizPopup : MonoBehaviour {
    void OnMouseDown()
    {
        this.gameObject.SetActive(false);
    }
}
