/*
 * Moves an object horizontally between topLeft and bottomRight and wraps it to the opposite side
 * once it passes one unit beyond an edge. init picks speed and scale, mirrors the model by
 * direction and builds the per-second move vector. Update applies that vector while moving, and
 * pause, start and clear toggle the moving flag.
 */
using UnityEngine;

public class Ship : MonoBehaviour{
	
	protected Transform topLeft;
	protected Transform bottomRight;
	
	protected float speed;
	protected bool left;
	protected bool moving;
	public float vertSpeed=0;
	protected float curVertSpeed;

	protected Vector3 currentMoveVector;


	public Transform[] identityItems;
	public float minSpeed=1f, maxSpeed=2f;
	public bool randomSpeed=true;

	public float minScale=1f, maxScale=1f;

	protected Vector3 standardScale=new Vector3(1f, 1f, 1f);

	public virtual void init(bool le, Transform tl, Transform br){
		topLeft=tl;
		left=le;
		bottomRight=br;
		
		moving=true;
		curVertSpeed=vertSpeed;
		if(randomSpeed){
			speed=IslandsArray.getRandom(minSpeed, maxSpeed);
		}
		else{
			speed=minSpeed;
		}
		float scale=IslandsArray.getRandom(minScale, maxScale);
		if(!left){
			// When left is false the ship moves toward negative x; when true it moves right and
			// its x scale is negated.
			speed=-speed;
			transform.localScale=new Vector3(scale, 1f, scale);
		}
		else{
			transform.localScale=new Vector3(-scale, 1f, scale);
		}
		// Vertical drift scales with absolute speed, so speed 2 and vertSpeed 0.1 give (2, 0.2, 0)
		// per second, or (-2, 0.2, 0) when moving toward negative x.
		currentMoveVector=Vector3.right*speed+Vector3.up*vertSpeed*Mathf.Abs(speed);
	}

	public void setSpeed(float sp){
		speed=sp;
		if(!left){
			speed=-speed;
		}
		currentMoveVector=Vector3.right*speed+Vector3.up*curVertSpeed*Mathf.Abs(speed);
	}

	public void setModelLeft(bool left){
		float scale=IslandsArray.getRandom(minScale, maxScale);
		if(!left){
			transform.localScale=new Vector3(scale, 1f, scale);
		}
		else{
			transform.localScale=new Vector3(-scale, 1f, scale);
		}
		// Bigger models speed up by the square root of scale, clamped to 1–1.4; scale 1.44 gives a
		// factor of 1.2.
		float vs=Mathf.Clamp(Mathf.Sqrt(scale), 1f, 1.4f);
		speed*=vs;
		curVertSpeed=vertSpeed*vs;
		currentMoveVector=Vector3.right*speed+Vector3.up*curVertSpeed*Mathf.Abs(speed);
	}
	
	protected virtual void move(){
		transform.position+=(currentMoveVector)*Time.deltaTime;
		
		if(left){
			if(transform.position.x>bottomRight.position.x+1f){
				transform.position=new Vector3(topLeft.position.x-1f, transform.position.y, transform.position.z);
			}
		}
		else{
			if(transform.position.x<topLeft.position.x-1f){
				transform.position=new Vector3(bottomRight.position.x+1f, transform.position.y, transform.position.z);
			}
		}
		for(int i=0; i<identityItems.Length; i++){
			identityItems[i].localScale=standardScale;
		}
		
	}
	
	protected virtual void Update(){
		if(moving){
			move();
		}
	}
	
	public void pause(){
		moving=false;
	}
	
	public void start(){
		moving=true;
	}

	public virtual void clear(){
		moving=false;
	}
}
