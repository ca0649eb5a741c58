/*
 * A ship that also shifts vertically against the follow camera's movement, tracking it at a random
 * rate between minTrack and maxTrack.
 */
using UnityEngine;

public class Cloud : Ship {

	protected Transform fcam;
	protected float trackVal;
	protected float initCamY;
	protected float initY;


	protected float minTrack=0.05f;
	protected float maxTrack=0.1f;

	public override void init(bool le, Transform tl, Transform br){
		base.init(le, tl, br);
		fcam=GameEngine.getInstance().followCamera.transform;
		trackVal=IslandsArray.getRandom(minTrack, maxTrack);
		initCamY=fcam.position.y;
		initY=transform.position.y;
	}

	protected void handleTrack(){
		// The cloud moves opposite to the camera's vertical travel since init, scaled by trackVal.
		// If the camera rises 10 units with trackVal 0.05, the cloud drops 0.5.
		transform.position=new Vector3(transform.position.x, initY-(fcam.position.y-initCamY)*trackVal, transform.position.z);
	}

	protected override void Update ()
	{
		base.Update ();
		handleTrack();
	}
}
