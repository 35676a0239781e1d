// Stand-in for the Giftiz SDK (GiftizBinding): the button state is None until a caller sets it,
// and the two calls write a log line instead of reaching the service.
using UnityEngine;

public static class GiftizBinding {
	public enum GiftizButtonState { None, Gift, Loading, Notification }

	public static GiftizButtonState giftizButtonState = GiftizButtonState.None;

	public static void missionComplete() {
		Debug.Log("Giftiz: mission complete");
	}

	public static void buttonClicked() {
		Debug.Log("Giftiz: button clicked");
	}
}
