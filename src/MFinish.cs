/// <summary>
/// The finish panel: a text and the stars earned.
/// </summary>
public class MFinish : MPopup {
	public MLabel label;
	public MStar[] stars;

	public void showStar(int count) {
		for (int i = 0; i < stars.Length; i++) {
			stars[i].enabled = i < count;
		}
	}
}
