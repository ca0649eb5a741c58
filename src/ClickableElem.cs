/*
 * Keeps one car cell's id, unlocked flag and table. init sets the lock and the tasks text, and
 * onClick sends unlocked cars to task details and locked ones to the shop.
 */
using UnityEngine;

/// <summary>
/// One cell of the cars table; onClick is the method its button invokes.
/// </summary>
public class ClickableElem : MonoBehaviour {

	public GameObject lockedObject;
	public SpriteText tasksDoneText;

	protected int carId;
	protected bool unlocked;
	protected CarsTable table;

	public void init(GameObject carPrefab, bool unl, int tasksDone, CarsTable tbl){
		// carPrefab must carry a Train, or GetComponent gives null and this throws.
		carId=carPrefab.GetComponent<Train>().carId;
		unlocked=unl;
		table=tbl;
		lockedObject.SetActive(!unlocked);
		updateForTasksDone(tasksDone);
	}

	public int getCarId(){
		return carId;
	}

	public bool isActive(){
		return unlocked;
	}

	public void setUnlocked(){
		unlocked=true;
		lockedObject.SetActive(false);
	}

	public void updateForTasksDone(int num){
		tasksDoneText.Text=num.ToString();
	}

	public void onClick(){
		if(unlocked){
			table.showTasksDetails(carId);
		}
		else{
			table.openShop(carId);
		}
	}
}
