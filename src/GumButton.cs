/*
 * New-car button: setNeedMore fills both texts, and setWaitForNewCar shows the waiting object,
 * then calls setActive(false).
 */
using UnityEngine;

public class GumButton : BonusButton {

	public SpriteText needText;
	public SpriteText prizeText;
	public GameObject waitForNewCarObject;

	public void setNeedMore(int need, int prize){
		needText.Text=need.ToString();
		prizeText.Text=prize.ToString();
	}

	public void setWaitForNewCar(){
		waitForNewCarObject.SetActive(true);
		setActive(false);
	}
}
