/*
 * Holds the car templates and unlocked ids and answers per-car queries by searching them.
 * focusInShop hides the cars table and shows the shop on one car. Awake stores the instance that
 * getInstance returns, which is null until a GameEngine wakes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEngine : MonoBehaviour {

	protected static GameEngine instance;

	public Material transparentMaterial;
	public Camera followCamera;
	public Train[] carPrefabs;
	public List<int> unlockedCars;

	public CarsTableScreen carsTableScreen;
	public ShopScreen shopScreen;

	void Awake(){
		instance=this;
	}

	public static GameEngine getInstance(){
		return instance;
	}

	public bool isCarUnlocked(int carId){
		return unlockedCars.Contains(carId);
	}

	/// <summary>
	/// An unknown id gives null, so getTasks and getDoneTasksNumberForCar then throw.
	/// </summary>
	public Train getCarPrefab(int carId){
		for(int i=0; i<carPrefabs.Length; i++){
			if(carPrefabs[i].carId==carId){
				return carPrefabs[i];
			}
		}
		return null;
	}

	public List<TaskData> getTasks(int carId){
		return getCarPrefab(carId).tasks;
	}

	public int getDoneTasksNumberForCar(int carId){
		int done=0;
		List<TaskData> tasks=getTasks(carId);
		for(int i=0; i<tasks.Count; i++){
			if(tasks[i].done){
				done++;
			}
		}
		return done;
	}

	public void focusInShop(int carId){
		carsTableScreen.hide();
		shopScreen.focusedCarId=carId;
		shopScreen.show();
	}
}
