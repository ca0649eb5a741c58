/// <summary>
/// Screen noting the car to focus, -1 until focusInShop sets it.
/// </summary>
public class ShopScreen : GameScreen {

	public int focusedCarId=-1;
}
