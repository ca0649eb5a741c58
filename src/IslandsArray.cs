/*
 * getRandom draws uniformly from min to max, with both ends possible.
 */
using UnityEngine;

public class IslandsArray : MonoBehaviour {

	public static float getRandom(float min, float max){
		return min+Random.value*(max-min);
	}
}
