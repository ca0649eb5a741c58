using UnityEngine;

public class Island : MonoBehaviour {

	public DecorationPlacement[] placements;

	/// <summary>
	/// True when the area is far from the decorations of every placement on this island.
	/// </summary>
	public bool checkAreaFar(PlacementArea area, Decoration decoration, DecorationPlacement placement){
		for(int i=0; i<placements.Length; i++){
			if(!placements[i].checkFar(area, decoration)){
				return false;
			}
		}
		return true;
	}
}
