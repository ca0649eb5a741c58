/*
 * Wraps a cars table: forwards init and unlocks, passes it touch input while visible, and also
 * hides its task view on hide.
 */
using UnityEngine;

public class CarsTableScreen : GameScreen {

	public CarsTable carsTable;

	public void init(){
		carsTable.init();
	}

	public void setUnlocked(int id){
		carsTable.setUnlocked(id);
	}

	public override void hide ()
	{
		base.hide ();
		carsTable.taskViewScreen.hide();
	}

	private void Update(){
		if(isVisible()){
			carsTable.handleTouch();
		}
	}

}
