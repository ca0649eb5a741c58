/*
 * Screen holding a new-car button, a free-gift button and a set of special-offer buttons. Its
 * methods forward state changes to whichever of these buttons are assigned and skip null ones.
 * While the screen is visible, each frame it asks every enabled, active button to run its periodic
 * bring-in.
 */
using UnityEngine;

public class ButtonedScreen : GameScreen {

	public BonusButton[] specialOfferButtons;
	public GumButton newCarButton;
	public FreeGiftButton freeGiftButton;

	public void showFreeGift(bool fl){
		if(freeGiftButton!=null){
			freeGiftButton.setActive(fl);
		}
	}

	public void disableFreeGift(){
		if(freeGiftButton!=null){
			freeGiftButton.gameObject.SetActive(false);
		}
	}

	public void newCarButtonActive(bool fl){
		if(newCarButton!=null){
			newCarButton.setActive(fl);
		}
	}

	public void setWaitingForNewCars(){
		if(newCarButton!=null){
			newCarButton.setWaitForNewCar();
		}
	}

	public void setNeedMoreForCar(int need, int prize){
		if(newCarButton!=null){
			newCarButton.setNeedMore(need, prize);
		}
	}

	public void setFreeGiftTime(string t){
		if(freeGiftButton!=null){
			freeGiftButton.setValue(t);
		}
	}

	/// <summary>
	/// A flag of true hides both the new-car and free-gift buttons by deactivating their objects;
	/// false reactivates them.
	/// </summary>
	public void hideBonusButtons(bool flag){
		if(newCarButton!=null){
			newCarButton.gameObject.SetActive(!flag);
		}
		if(freeGiftButton!=null){
			freeGiftButton.gameObject.SetActive(!flag);
		}
	}

	public void showSpecialOffer(BonusButtonType bt, string val=""){
		for(int i=0; i<specialOfferButtons.Length; i++){
			// Only buttons whose type equals bt stay enabled. Each one that ends up active in the
			// hierarchy is set active, and a DAILY_REWARD button also gets val as its
			// FreeGiftButton value.
			specialOfferButtons[i].gameObject.SetActive(specialOfferButtons[i].type==bt);
				if(specialOfferButtons[i].gameObject.activeInHierarchy){
					specialOfferButtons[i].setActive(true);
					if(specialOfferButtons[i].type==BonusButtonType.DAILY_REWARD){
						specialOfferButtons[i].GetComponent<FreeGiftButton>().setValue(val);
					}
				}
		}
	}

	private void Update(){
		if(isVisible()){
			animateButtons();
		}
	}

	protected void animateButtons(){
		for(int i=0; i<specialOfferButtons.Length; i++){
			// Buttons that are enabled but inactive, or whose parent is inactive, are skipped, so
			// they never bring in.
			if(specialOfferButtons[i].gameObject.activeInHierarchy && specialOfferButtons[i].isActive()){
				specialOfferButtons[i].handleBring();
			}
		}
		if(newCarButton!=null && newCarButton.gameObject.activeInHierarchy && newCarButton.isActive()){
			newCarButton.handleBring();
		}
		if(freeGiftButton!=null && freeGiftButton.gameObject.activeInHierarchy && freeGiftButton.isActive()){
			freeGiftButton.handleBring();
		}
	}
}
