/*
 * Periodically brings in a UI panel and switches it between an enabled and a disabled look.
 * handleBring plays the panel's BringIn at most once per bringTimeout while active. setActive
 * either hides the whole object or switches child renderers to a grayscale material.
 */
using UnityEngine;
using System.Collections.Generic;

public class BringedPanel : GameScreen {

	protected float lastBringTime;

	public UIPanel panel;

	public bool shouldHide;

	public float bringTimeout=2f;

	protected bool active=true;

	public List<Renderer> dontMakeBlack;

	protected List<MaterialSwitcher> switchers;

	protected bool inited;

	void Start () {
		lastBringTime=Random.value*bringTimeout;
		if(!inited){
			inited=true;
			initMaterials();
		}
	}

	void OnEnable(){
		lastBringTime=Random.value*bringTimeout;
	}

	public void handleBring(){
		if(active && Time.time-lastBringTime>=bringTimeout){
			lastBringTime=Time.time;
			panel.BringIn();
		}
	}

	protected void initMaterials(){
		Renderer[] rends=GetComponentsInChildren<Renderer>();
		switchers=new List<MaterialSwitcher>();
		Material mat=GameEngine.getInstance().transparentMaterial;
		for(int i=0; i<rends.Length; i++){
			// Renderers listed in dontMakeBlack keep their material; every other child renderer
			// gets a MaterialSwitcher that uses the engine's transparentMaterial.
			if(!dontMakeBlack.Contains(rends[i])){
				MaterialSwitcher sw=rends[i].gameObject.AddComponent<MaterialSwitcher>();
				sw.grayScaleMaterial=mat;
				sw.init(rends[i]);
				switchers.Add(sw);
			}
		}
	}

	public virtual void setActive(bool b){
		active=b;
		// setActive can run before Start, so both places check inited and initMaterials runs only
		// once.
		if(!inited){
			inited=true;
			initMaterials();
		}
		if(shouldHide){
			gameObject.SetActive(b);
		}
		else{
			for(int i=0; i<switchers.Count; i++){
				switchers[i].setGrayScale(!active);
			}
		}
	}

	public virtual bool isActive(){
		return active;
	}

}
