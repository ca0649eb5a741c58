/*
 * Screen base: show and hide keep the visible flag and the object's active state together.
 */
using UnityEngine;

public class GameScreen : MonoBehaviour {

	protected bool visible;

	public bool isVisible(){
		return visible;
	}

	public virtual void show(){
		visible=true;
		gameObject.SetActive(true);
	}

	public virtual void hide(){
		visible=false;
		gameObject.SetActive(false);
	}
}
