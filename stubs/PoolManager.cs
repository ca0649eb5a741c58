// Stand-in for PathologicalGames' PoolManager, a Unity asset that no registry serves: pools by name, each
// reusing the despawned copies of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {

	public static class PoolManager {
		public static Dictionary<string, SpawnPool> Pools=new Dictionary<string, SpawnPool>();
	}

	// Registers itself under its object's name.
	public class SpawnPool : MonoBehaviour {
		public List<Transform> despawned;
		Dictionary<Transform, Transform> prefabOf=new Dictionary<Transform, Transform>();

		void Awake(){
			PoolManager.Pools[gameObject.name]=this;
		}

		public Transform Spawn(Transform prefab){
			Transform t=despawned.Find(d => prefabOf[d]==prefab);
			if(t==null){
				t=(Transform)Instantiate(prefab, prefab.position, prefab.rotation);
				prefabOf[t]=prefab;
			}
			despawned.Remove(t);
			t.gameObject.SetActive(true);
			return t;
		}

		public void Despawn(Transform t){
			t.gameObject.SetActive(false);
			despawned.Add(t);
		}
	}
}
