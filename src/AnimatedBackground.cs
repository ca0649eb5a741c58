using UnityEngine;

public class AnimatedBackground : GameScreen {

	protected float animateTime;
	protected float animateTime2;
	public float horizontalFactor;
	public Renderer movingRenderer;

	public float shiftSpeed=0.05f;

	protected void animate(){
		animateTime+=Time.deltaTime*shiftSpeed;
		// Keeps offsets in the 0 to 1 range so the float values do not grow without bound; tiled
		// textures look the same.
		if(animateTime>1f){
			animateTime--;
		}
		animateTime2+=Time.deltaTime*horizontalFactor;
		if(animateTime2>1f){
			animateTime2--;
		}
		movingRenderer.material.SetTextureOffset("_MainTex", new Vector2(animateTime2, animateTime));
	}
	private void Start(){
	}
	
	private void Update(){
		if(isVisible()){
			animate();
		}
	}
}
