/*
 * Base for a region that holds pooled decorations. Subclasses decide where a decoration fits and
 * whether it is far enough from another. This class spawns decorations from the Decors pool as its
 * children, hides them and despawns them after a delay, or clears them all at once. decs is
 * created on the first spawn, so getDecorations returns null before that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public abstract class PlacementArea : MonoBehaviour {

	protected static string decorationsPool="Decors";
	protected List<Decoration> decs;
	public bool isInsideY(Vector3 fromv, Vector3 to){
		// True when the area's height is above fromv's and at or below to's.
		return transform.position.y<=to.y && fromv.y<transform.position.y;
	}

	public List<Decoration> getDecorations(){
		return decs;
	}

	public bool hasDecoration(){
		return decs!=null && decs.Count>0;
	}

	public Decoration getFirstDecoration(){
		return decs[0];
	}

	public abstract bool canPlaceDecoration(Vector3 fromv, Vector3 to, float streetMargin, Decoration decorPref, out Vector3 pos);

	public abstract bool isFarFrom(Decoration decorPref, Decoration otherD);

	public void spawnDecoration(Decoration dec, Vector3 pos, bool show=true){
		if(decs==null){
			decs=new List<Decoration>();
		}
		Transform t=PoolManager.Pools[decorationsPool].Spawn(dec.transform);
		t.position=pos;
 		t.rotation=dec.transform.rotation;
		Decoration spawned=t.GetComponent<Decoration>();
		if(show){
			spawned.show();
		}
		decs.Add(spawned);
		spawned.transform.parent=transform;
		// About half of the spawned decorations are flipped at random.
		if(Random.value<0.5f){
			spawned.flip();
		}
	}

	public void hideDecorations(){
		if(decs!=null){
			for(int i=0; i<decs.Count; i++){
				decs[i].hide();
				// Despawn waits 0.5 s after hide. The coroutine skips any decoration no longer in
				// decs, such as one already removed by clear.
				StartCoroutine(scheduledHideDec(decs[i], 0.5f));
			}
		}
	}

	IEnumerator scheduledHideDec(Decoration dec, float tt){
		yield return new WaitForSeconds(tt);
		if(decs.Contains(dec)){
			dec.transform.parent=PoolManager.Pools[decorationsPool].transform;
			PoolManager.Pools[decorationsPool].Despawn(dec.transform);
			decs.Remove(dec);
		}
	}

	public void clear(){
		if(decs!=null){
			for(int i=0; i<decs.Count; i++){
				decs[i].transform.parent=PoolManager.Pools[decorationsPool].transform;
				PoolManager.Pools[decorationsPool].Despawn(decs[i].transform);
			}
			decs.Clear();
		}
	}

	public abstract void spawnDefaultDecoration(Decoration dec);

	/// <summary>
	/// The point where the line through fromv and to crosses point's height; false when the line is
	/// level.
	/// </summary>
	protected bool getPointOnLine(Vector3 fromv, Vector3 to, Vector3 point, out Vector3 ipoint){
		ipoint=Vector3.zero;
		if(to.y==fromv.y){
			return false;
		}
		// For example, going from (0,0) to (2,4) at point height 1 gives (0.5,1).
		ipoint=fromv+(to-fromv)*((point.y-fromv.y)/(to.y-fromv.y));
		return true;
	}
}
