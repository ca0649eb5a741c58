/*
 * Places decorations on an island's placement areas. init sets each area's depth from its height
 * relative to the island and spawns a random number of starting decorations on shuffled areas.
 * placeDecors takes a segment between two points. Within the segment's height range it spawns
 * decorations where the cap, spacing and fit allow, and it hides existing decorations that no
 * longer fit.
 */
using UnityEngine;
using System.Collections.Generic;

public class DecorationPlacement : MonoBehaviour {

	public Decoration[] decorsPrefabs;
	public Decoration[] initialDecorsPrefabs;
	public PlacementArea[] areas;
	public int maxDecorations=1;

	public int initialDecorsBase=1;
	public int initialDecorsDiff=3;

	private int spawned;
	protected Island currentIsland;

	public DecorationType decorationsType=DecorationType.ADDITION;

	private float factor=0.01f;

	private float zdiff=-0.03f;

	public void init(Vector3 islandPos, Island cisl){

		currentIsland=cisl;
		spawned=0;
		for(int i=0; i<areas.Length; i++){
			float diff=areas[i].transform.position.y-islandPos.y;
			// z is the island's z minus 0.03 plus 0.01 per unit of height above the island; an
			// area 2 units up gets an offset of -0.01.
			float zval=islandPos.z+zdiff+factor*diff;
			areas[i].transform.position=new Vector3(areas[i].transform.position.x, areas[i].transform.position.y, zval);
		}

		if(initialDecorsPrefabs.Length>0){
			// With base 1 and diff 3 this spawns 1 to 3 decorations, limited by the number of
			// areas.
			int initialSpawn=initialDecorsBase+Random.Range(0, initialDecorsDiff);
			List<PlacementArea> rndArea=getRandomized(areas);
			for(int i=0; i<initialSpawn && i<rndArea.Count; i++){
				Decoration decPref=getRandomDecoration(initialDecorsPrefabs);
				rndArea[i].spawnDefaultDecoration(decPref);
				spawned++;
			}
		}
	}

	/// <summary>
	/// Returns false as soon as any decoration in any area fails area.isFarFrom against the one to
	/// place.
	/// </summary>
	public bool checkFar(PlacementArea area, Decoration decorationToPlace){
		for(int i=0; i<areas.Length; i++){
			List<Decoration> decs=areas[i].getDecorations();
			if(decs!=null){
				for(int k=0; k<decs.Count; k++){
					if(!area.isFarFrom(decorationToPlace, decs[k])){
						return false;
					}
				}
			}
		}
		return true;
	}

	public void placeDecors(Vector3 fromPoint, Vector3 destPoint, float streetMargin){
		List<PlacementArea> rndAreas=getRandomized(areas);

		for(int i=0; i<areas.Length; i++){
			if(areas[i].isInsideY(fromPoint, destPoint)){
				Decoration decPref=getRandomDecoration(decorsPrefabs);
				if(decPref!=null && !areas[i].hasDecoration()){
					// A new decoration needs the spawn cap not yet reached, spacing approved by
					// the island, and the area's own fit test, which also supplies the position.
					if(spawned<maxDecorations && currentIsland.checkAreaFar(areas[i], decPref, this)){
						Vector3 tpos;
						if(areas[i].canPlaceDecoration(fromPoint, destPoint, streetMargin, decPref, out tpos)){
							areas[i].spawnDecoration(decPref, tpos);
							spawned++;
						}
					}
				}
				else if(areas[i].hasDecoration()){
					decPref=areas[i].getFirstDecoration();
					Vector3 tpos;
					if(!areas[i].canPlaceDecoration(fromPoint, destPoint, streetMargin, decPref, out tpos)){
						areas[i].hideDecorations();
					}
				}
			}
			else{
				if(areas[i].hasDecoration()){
					Decoration decPref=areas[i].getFirstDecoration();
					Vector3 tpos;
					if(decPref!=null && !areas[i].canPlaceDecoration(fromPoint, destPoint, streetMargin, decPref, out tpos)){
						areas[i].hideDecorations();
					}
				}
			}
		}

	}

	protected List<PlacementArea> getRandomized(PlacementArea[] arrs){
		List<PlacementArea> randomized=new List<PlacementArea>();
		List<PlacementArea> temp=new List<PlacementArea>();
		temp.AddRange(arrs);
		while(temp.Count>0){
			int ind=Random.Range(0, temp.Count);
			// The Contains check keeps each area reference once, so duplicate array entries appear
			// only once in the shuffle.
			if (!randomized.Contains(temp[ind])){
				randomized.Add(temp[ind]);
			}
			temp.RemoveAt(ind);
		}
		return randomized;
	}

	protected Decoration getRandomDecoration(Decoration[] arr){
		if(arr.Length>0){
			int ind=Random.Range(0, arr.Length);
			return arr[ind];
		}
		return null;
	}

	public void clear(){
		for(int i=0; i<areas.Length; i++){
			areas[i].clear();
		}
	}
}
