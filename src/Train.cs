/*
 * Car template: id, money, stamp and tasks, read by GameEngine and ClickableElem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Train : MonoBehaviour {

	public int carId;
	public int moneyForTasks;
	public int stampId;
	public List<TaskData> tasks;

	public int getStampId(){
		return stampId;
	}
}
