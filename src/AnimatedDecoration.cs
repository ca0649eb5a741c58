/*
 * Shows the decoration by bringing in every listed panel and playing the animator state stateName;
 * hiding dismisses the panels and stops the animator.
 */
using UnityEngine;

public class AnimatedDecoration : Decoration {

	public Animator clip;

	public UIPanel[] panels;

	public string stateName;


	public override void show(){
		for(int i=0; i<panels.Length; i++){
			panels[i].BringIn();
		}

		clip.Play(stateName);
	}

	public override void hide(){
		for(int i=0; i<panels.Length; i++){
			panels[i].Dismiss();
		}

		clip.Stop();
	}
}
