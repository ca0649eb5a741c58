/*
 * A bringed panel whose setActive also swaps two optional objects: canPayObject is shown and
 * needMoreObject hidden when active, the reverse when inactive, and null objects are skipped.
 */
using UnityEngine;

public class BonusButton : BringedPanel {
	public BonusButtonType type;

	public GameObject canPayObject;
	public GameObject needMoreObject;
	
	public override void setActive(bool b){
		base.setActive(b);
		if(b){
			if(needMoreObject!=null && needMoreObject.activeInHierarchy){
				needMoreObject.SetActive(false);
			}
			if(canPayObject!=null && !canPayObject.activeInHierarchy){
				canPayObject.SetActive(true);
			}
		}
		else{
			if(needMoreObject!=null && !needMoreObject.activeInHierarchy){
				needMoreObject.SetActive(true);
			}
			if(canPayObject!=null && canPayObject.activeInHierarchy){
				canPayObject.SetActive(false);
			}
		}
	}
}
