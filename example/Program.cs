/*
 * Runs the example. It builds a GameScene, then drives the cars table, a drag over its scroll
 * area, cell clicks, the bonus buttons, the ship, animated ship and cloud, and the island
 * decorations, logging state after each step. Game time moves only when Scene.Step runs, so the
 * order of calls and the frame counts decide what each log shows.
 */
using UnityEngine;

/// <summary>
/// Builds the scene, runs its frames and calls each job as the rest of the game would, printing what
/// each produced.
/// </summary>
public static class Program {

	static void frames(int n, float dt){
		// n steps of dt seconds each, so frames(10, 0.5f) is 5 s of game time.
		for(int i=0; i<n; i++){
			Scene.Step(dt);
		}
	}

	static void Main(){
		GameScene s=new GameScene();
		CarsTable table=s.carsTableScreen.carsTable;
		s.background.show();
		s.carsTableScreen.show();
		s.carsTableScreen.init();
		ClickableElem[] cells=table.GetComponentsInChildren<ClickableElem>();
		foreach(ClickableElem c in cells){
			Debug.Log("car "+c.getCarId()+" at "+c.transform.position+(c.isActive()?" unlocked":" locked")+", tasks done "+c.tasksDoneText.Text);
		}
		Debug.Log("unlocked "+table.unlockedNum.Text);
		s.carsTableScreen.setUnlocked(4);
		Debug.Log("after setUnlocked(4): "+table.unlockedNum.Text+", car 4 locked "+cells[3].lockedObject.activeSelf);
		table.updateTasksDone(2, 5);
		Debug.Log("car 2 tasks done "+cells[1].tasksDoneText.Text);

		// Each input call is followed by a Step, since a press or release lasts only until the end
		// of the next Step. The move from x 1 to 0.7 is the -0.3 named in the log.
		Input.Press(new Vector3(1f, 0f, 0f));
		Scene.Step(0.1f);
		Input.Move(new Vector3(0.7f, 0f, 0f));
		Scene.Step(0.1f);
		Input.Release();
		Scene.Step(0.1f);
		Debug.Log("dragged by -0.3: table local x "+table.transform.localPosition.x);

		cells[0].onClick();
		TaskViewScreen tv=s.taskViewScreen;
		Debug.Log("task view visible "+tv.isVisible()+": money "+tv.moneyText.Text+", stamp "+tv.stampText.Text+", "+tv.taskTexts[0].Text+", "+tv.taskTexts[1].Text);
		cells[12].onClick();
		Debug.Log("locked car clicked: cars table visible "+s.carsTableScreen.isVisible()+", task view visible "+tv.isVisible()+", shop visible "+s.shopScreen.isVisible()+" on car "+s.shopScreen.focusedCarId);

		ButtonedScreen b=s.buttonedScreen;
		b.show();
		b.setFreeGiftTime("04:59");
		b.showFreeGift(false);
		b.setNeedMoreForCar(120, 3);
		b.setWaitingForNewCars();
		b.showSpecialOffer(BonusButtonType.DAILY_REWARD, "x2");
		FreeGiftButton daily=(FreeGiftButton)b.specialOfferButtons[0];
		int pulses=0;
		// 50 steps of 0.1 s make the 5 s the log names. A pulse is counted for each step in which
		// lastBringIn changed, that is, each BringIn at a new Time.time.
		for(int i=0; i<50; i++){
			float last=daily.panel.lastBringIn;
			Scene.Step(0.1f);
			if(daily.panel.lastBringIn!=last){
				pulses++;
			}
		}
		foreach(BonusButton bb in new BonusButton[]{b.freeGiftButton, b.newCarButton, daily}){
			// Index 0 is the Face renderer, added before Icon in GameScene.button.
			Debug.Log(bb.gameObject.name+": active "+bb.isActive()+", face "+bb.GetComponentsInChildren<Renderer>()[0].material.name+", need more shown "+bb.needMoreObject.activeSelf+", last pulse at "+bb.panel.lastBringIn);
		}
		Debug.Log("free gift "+b.freeGiftButton.valueText.Text+", need "+b.newCarButton.needText.Text+" for "+b.newCarButton.prizeText.Text+", waiting for new cars "+b.newCarButton.waitForNewCarObject.activeSelf+", daily reward "+daily.valueText.Text+" pulsed "+pulses+" times in 5 s");
		b.showSpecialOffer(BonusButtonType.NONE);
		b.disableFreeGift();
		b.hideBonusButtons(true);
		Debug.Log("after NONE, disableFreeGift, hideBonusButtons: daily "+daily.gameObject.activeSelf+", free gift "+b.freeGiftButton.gameObject.activeSelf+", new car "+b.newCarButton.gameObject.activeSelf);
		// Time.time here is 5.3: the three 0.1 s steps of the drag plus the 50 of the pulse loop.
		Debug.Log("background offset after 5.3 s "+s.background.movingRenderer.material.GetTextureOffset("_MainTex"));

		s.ship.init(true, s.topLeft, s.bottomRight);
		s.animatedShip.init(false, s.topLeft, s.bottomRight);
		s.cloud.init(false, s.topLeft, s.bottomRight);
		s.cloud.gameObject.SetActive(true);
		Debug.Log("animated ship looping "+s.animatedShip.skeletons[0].loop);
		s.engine.followCamera.transform.position=new Vector3(0f, 10f, 0f);
		frames(10, 0.5f);
		Debug.Log("after 5 s: ship "+s.ship.transform.position+" scale "+s.ship.transform.localScale+", animated ship "+s.animatedShip.transform.position+", cloud "+s.cloud.transform.position);
		s.ship.setSpeed(3f);
		s.ship.setModelLeft(true);
		s.ship.pause();
		// Two 0.5 s steps: one second paused here, then one second after start.
		frames(2, 0.5f);
		Debug.Log("ship paused at "+s.ship.transform.position);
		s.ship.start();
		frames(2, 0.5f);
		Debug.Log("ship going again at "+s.ship.transform.position);
		s.animatedShip.clear();
		Debug.Log("animated ship cleared, looping "+s.animatedShip.skeletons[0].loop);

		s.placement.init(s.island.transform.position, s.island);
		printDecors(s, "init");
		s.placement.placeDecors(new Vector3(0f, -3f, 0f), new Vector3(0f, 6f, 0f), 0.5f);
		printDecors(s, "placeDecors along x=0");
		// 0.4 s of frames before the played clips are listed.
		frames(4, 0.1f);
		Debug.Log("sounds played: "+string.Join(", ", s.soundEngine.audioSource.played.ConvertAll(c => c.name)));
		s.placement.placeDecors(new Vector3(2.2f, -3f, 0f), new Vector3(2.2f, 6f, 0f), 0.5f);
		printDecors(s, "placeDecors along x=2.2");
		// Six 0.1 s steps, the 0.6 s the next log names.
		frames(6, 0.1f);
		printDecors(s, "0.6 s later");
		s.placement.clear();
		printDecors(s, "clear");
		Debug.Log("in the Decors pool: "+s.decorsPool.despawned.Count);
	}

	static void printDecors(GameScene s, string after){
		Debug.Log("decorations after "+after+":");
		foreach(PlacementArea a in s.placement.areas){
			// getDecorations may give null, which is read as no decorations.
			foreach(Decoration d in a.getDecorations() ?? new System.Collections.Generic.List<Decoration>()){
				Debug.Log("  "+d.gameObject.name+" at "+d.transform.position+", shown "+d.sprite.gameObject.activeSelf+", width "+d.sprite.width);
			}
		}
	}
}
