/*
 * Scrolls movingRenderer's main texture offset while the screen is visible: vertically at
 * shiftSpeed and horizontally at horizontalFactor per second.
 */
using UnityEngine;

public class AnimatedBackground : GameScreen {

	protected float animateTime;
	protected float horizontalAnimateTime;
	public float horizontalFactor;
	public Renderer movingRenderer;

	public float shiftSpeed=0.05f;

	protected void animate(){
		animateTime+=Time.deltaTime*shiftSpeed;
		if(animateTime>1f){
			// Subtracting one keeps the overshoot, so an offset of 1.02 wraps to 0.02.
			animateTime--;
		}
		horizontalAnimateTime+=Time.deltaTime*horizontalFactor;
		if(horizontalAnimateTime>1f){
			horizontalAnimateTime--;
		}
		movingRenderer.material.SetTextureOffset("_MainTex", new Vector2(horizontalAnimateTime, animateTime));
	}
	private void Start(){
	}
	
	private void Update(){
		if(isVisible()){
			animate();
		}
	}
}
