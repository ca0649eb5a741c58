using UnityEngine;

public class GumButton : BonusButton {

	public SpriteText needText;
	public SpriteText prizeText;
	public GameObject waitForNewCarObject;

	public void setNeedMore(int need, int prize){
		needText.Text=string.Empty+need;
		prizeText.Text=string.Empty+prize;
	}

	public void setWaitForNewCar(){
		waitForNewCarObject.SetActive(true);
		setActive(false);
	}
}
