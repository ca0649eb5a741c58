/*
 * A decoration sprite that appears through its panel's BringIn and disappears through Dismiss. It
 * can start from a preset scale and play a delayed random effect sound. Its width is the absolute
 * product of sprite width and x scale, so a flipped sprite measures the same.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Decoration : MonoBehaviour {

	public DecorationType requiredType=DecorationType.NONE;
	public PackedSprite sprite;

	public Transform[] identityItems;

	public bool setInitialScale=false;
	protected Vector3 initialScale=new Vector3(0f, 0f, 1f);
	public bool hasSound;
	public int clipIndexMin=5;
	public int clipIndexDiff=3;
	public float playTimeout;

	public bool flipScale;

	public Transform modelTr;

	public bool canBeFlipped=true;

	public float getWidth(){
		return Mathf.Abs(sprite.transform.localScale.x*sprite.width);
	}

	public float getHalfWidth(){
		return getWidth()/2f;
	}

	public virtual void show(){
		UIPanel panel=sprite.GetComponent<UIPanel>();
		if(setInitialScale){
			sprite.transform.localScale=initialScale;
		}
		panel.BringIn();
		if(hasSound){
			StartCoroutine(scheduledPlaySound(playTimeout));
		}
	}

	IEnumerator scheduledPlaySound(float t){
		yield return new WaitForSeconds(t);
		// Random.Range excludes its upper bound, so with the defaults the index is 5, 6 or 7.
		int index=clipIndexMin+Random.Range(0, clipIndexDiff);
		SoundEngine.getInstance().playClip(ClipType.ADDITIONAL_EFECTS, index);
	}

	public virtual void hide(){
		UIPanel panel=sprite.GetComponent<UIPanel>();
		panel.Dismiss();
	}

	public void flip(){
		if(canBeFlipped){
			// Flips by negating the sprite width when allowed; otherwise it mirrors modelTr's x
			// scale if flipScale is set, and else does nothing.
			sprite.SetSize(-sprite.width, sprite.height);
		}
		else if(flipScale){
			modelTr.localScale=new Vector3(-modelTr.localScale.x, modelTr.localScale.y, modelTr.localScale.z);
		}
	}
}
