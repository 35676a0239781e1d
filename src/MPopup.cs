/// <summary>
/// An overlay scene shown above the current one.
/// </summary>
public class MPopup : MScene {
}
