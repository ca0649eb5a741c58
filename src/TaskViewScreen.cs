/*
 * Fills a screen's texts with a car's money, stamp and tasks.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskViewScreen : GameScreen {

	public SpriteText moneyText;
	public SpriteText stampText;
	public SpriteText[] taskTexts;

	public void init(int moneyForTasks, int carId, int stampId, List<TaskData> tasks){
		moneyText.Text=moneyForTasks.ToString();
		stampText.Text=stampId.ToString();
		// Stops at the shorter list, so slots beyond the tasks keep their old text.
		for(int i=0; i<taskTexts.Length && i<tasks.Count; i++){
			taskTexts[i].Text=(tasks[i].done?"[x] ":"[ ] ")+tasks[i].text;
		}
	}
}
