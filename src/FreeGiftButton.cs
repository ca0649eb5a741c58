/// <summary>
/// Bonus button with a value text that setValue writes.
/// </summary>
public class FreeGiftButton : BonusButton {

	public SpriteText valueText;

	public void setValue(string t){
		valueText.Text=t;
	}
}
