/*
 * A ship whose Spine skeletons loop after init; clear turns looping off before it stops movement.
 */
using UnityEngine;

public class ShipAnimated : Ship {

	public Spine.Unity.SkeletonAnimation[] skeletons;

	public override void init(bool le, Transform tl, Transform br){
		base.init(le, tl, br);
		for(int i=0; i<skeletons.Length; i++){
			skeletons[i].loop=true;
		}
	}

	public override void clear(){
		for(int i=0; i<skeletons.Length; i++){
			skeletons[i].loop=false;
		}
		base.clear();
	}
}
