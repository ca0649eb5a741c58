// Stand-in for the Unity engine, which no registry serves: the members that src/ calls, and Unity's part
// of the lifecycle. Scene, and Input's Press, Move and Release, are the host's side: it builds a scene in
// code, runs its frames and uses the mouse.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x=x; this.y=y; }
		public override string ToString() => string.Format("({0:0.00}, {1:0.00})", x, y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x=x; this.y=y; this.z=z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x-b.x, a.y-b.y, a.z-b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x*f, a.y*f, a.z*f);
		public static Vector3 operator *(float f, Vector3 a) => a*f;
		public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf {
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
		public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
	}

	public static class Random {
		static System.Random rng=new System.Random();
		public static void InitState(int seed){ rng=new System.Random(seed); }
		// As in Unity, both 0 and 1 can come out.
		public static float value => rng.Next(0x1000001)/(float)0x1000000;
		// The upper bound is left out.
		public static int Range(int min, int max) => max>min ? min+rng.Next(max-min) : min;
	}

	public static class Time {
		/// <summary>
		/// Writable fields here that only Scene.Step and Scene.Clear change, whereas Unity's Time
		/// members are read-only properties.
		/// </summary>
		public static float deltaTime, time;
	}

	public static class Debug {
		public static void Log(object message){ System.Console.WriteLine(message); }
	}

	public static class Input {
		public static Vector3 mousePosition;
		static bool down, held, up;
		public static bool GetMouseButtonDown(int button) => button==0 && down;
		/// <summary>
		/// Only button 0 is simulated here; any other button always reads false, whereas Unity
		/// reports the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) => button==0 && held;
		public static bool GetMouseButtonUp(int button) => button==0 && up;
		// The host's mouse: each is seen by the next frame.
		public static void Press(Vector3 at){ mousePosition=at; down=held=true; }
		public static void Move(Vector3 to){ mousePosition=to; }
		public static void Release(){ held=false; up=true; }
		internal static void endFrame(){ down=up=false; }
	}

	public class Object {
		public string name;

		// Copies the object with its children and components; references inside the copied tree point
		// at the copies, and arrays and lists are copied, as Unity's serializer does.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source=original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies=new Dictionary<Object, Object>();
			copyTree(source, copies);
			foreach(Object copy in copies.Values){
				remap(copy, copies);
				if(copy is GameObject go){
					Scene.objects.Add(go);
				}
				if(copy is MonoBehaviour m){
					m.awoken=m.started=false;
				}
			}
			GameObject root=(GameObject)copies[source];
			root.transform.parentTr=null;
			root.transform.position=position;
			root.transform.rotation=rotation;
			Scene.wake(root);
			return copies[original];
		}

		static void copyTree(GameObject go, Dictionary<Object, Object> copies){
			copies[go]=(Object)go.MemberwiseClone();
			foreach(Component c in go.components){
				copies[c]=(Object)c.MemberwiseClone();
			}
			foreach(Transform child in go.transform.children){
				copyTree(child.gameObject, copies);
			}
		}

		static void remap(Object copy, Dictionary<Object, Object> copies){
			object map(object v) => v is Object o && copies.TryGetValue(o, out Object c) ? c : v;
			for(System.Type t=copy.GetType(); t!=null; t=t.BaseType){
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly)){
					object v=f.GetValue(copy);
					if(v is System.Array a){
						a=(System.Array)a.Clone();
						for(int i=0; i<a.Length; i++){
							a.SetValue(map(a.GetValue(i)), i);
						}
						f.SetValue(copy, a);
					}
					else if(v is IList list && v.GetType().IsGenericType){
						IList fresh=(IList)System.Activator.CreateInstance(v.GetType());
						foreach(object item in list){
							fresh.Add(map(item));
						}
						f.SetValue(copy, fresh);
					}
					else if(v is Object){
						f.SetValue(copy, map(v));
					}
				}
			}
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public int layer;
		internal List<Component> components=new List<Component>();
		bool active=true;

		public GameObject(string name){
			this.name=name;
			transform=AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent==null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity; only activation sends messages,
		/// Awake and OnEnable through Scene.wake.
		/// </summary>
		public void SetActive(bool value){
			bool was=activeInHierarchy;
			active=value;
			if(!was && activeInHierarchy){
				Scene.wake(this);
			}
		}

		public T AddComponent<T>() where T : Component, new(){
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			// Unity's serializer leaves no public array or list null.
			foreach(FieldInfo f in typeof(T).GetFields(BindingFlags.Instance|BindingFlags.Public)){
				if(f.GetValue(c)!=null){
					continue;
				}
				if(f.FieldType.IsArray){
					f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
				else if(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition()==typeof(List<>)){
					f.SetValue(c, System.Activator.CreateInstance(f.FieldType));
				}
			}
			if(c is MonoBehaviour m && activeInHierarchy){
				Scene.enable(m);
			}
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// This object's and its active descendants'.
		public T[] GetComponentsInChildren<T>(){
			List<T> found=new List<T>();
			collect(gameObject, found);
			return found.ToArray();
		}

		static void collect<T>(GameObject go, List<T> found){
			found.AddRange(go.components.OfType<T>());
			foreach(Transform child in go.transform.children){
				if(child.gameObject.activeSelf){
					collect(child.gameObject, found);
				}
			}
		}
	}

	// No rotation maths: the world position is the parent's position plus localPosition.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale=new Vector3(1f, 1f, 1f);
		public Quaternion rotation;
		internal Transform parentTr;
		internal List<Transform> children=new List<Transform>();

		public Vector3 position {
			get => parentTr==null ? localPosition : parentTr.position+localPosition;
			set => localPosition=parentTr==null ? value : value-parentTr.position;
		}

		public Vector3 lossyScale {
			get {
				Vector3 p=parentTr==null ? new Vector3(1f, 1f, 1f) : parentTr.lossyScale;
				return new Vector3(p.x*localScale.x, p.y*localScale.y, p.z*localScale.z);
			}
		}

		// Keeps the world position, as Unity does.
		public Transform parent {
			get => parentTr;
			set {
				Vector3 world=position;
				parentTr?.children.Remove(this);
				parentTr=value;
				value?.children.Add(this);
				position=world;
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine){
			Scene.run(this, routine);
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds){ this.seconds=seconds; }
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets=new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset){ offsets[name]=offset; }
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 o) ? o : new Vector2();
	}

	public class Renderer : Component {
		/// <summary>
		/// A plain field here, so reading it returns the assigned Material itself, whereas Unity's
		/// Renderer.material gives each renderer its own copy.
		/// </summary>
		public Material material;
	}

	public class Animator : Component {
		// The state playing, null when stopped.
		public string playing;
		public void Play(string stateName){ playing=stateName; }
		public void Stop(){ playing=null; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public List<AudioClip> played=new List<AudioClip>();
		/// <summary>
		/// Plays nothing here; the clip is only appended to played, a list Unity's AudioSource does
		/// not have.
		/// </summary>
		public void PlayOneShot(AudioClip clip){ played.Add(clip); }
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public class Camera : Component {
		// Orthographic: a screen point lies that many world units from the camera, looking along +z.
		public Ray ScreenPointToRay(Vector3 p) => new Ray{origin=transform.position+new Vector3(p.x, p.y, 0f), direction=new Vector3(0f, 0f, 1f)};
	}

	public class BoxCollider : Component {
		public Vector3 size=new Vector3(1f, 1f, 1f);
	}

	public static class Physics {
		// Rays run along +z: the nearest active box of a layer in the mask that the ray's x and y fall in.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask){
			hit=new RaycastHit();
			bool found=false;
			foreach(GameObject go in Scene.objects){
				BoxCollider box=go.GetComponent<BoxCollider>();
				if(box==null || !go.activeInHierarchy || (layerMask & 1<<go.layer)==0){
					continue;
				}
				Vector3 c=go.transform.position;
				float dist=c.z-box.size.z/2f-ray.origin.z;
				if(Mathf.Abs(ray.origin.x-c.x)<=box.size.x/2f && Mathf.Abs(ray.origin.y-c.y)<=box.size.y/2f && dist>=0f && dist<=maxDistance){
					maxDistance=dist;
					found=true;
					hit.point=ray.origin+ray.direction*dist;
				}
			}
			return found;
		}
	}

	// The host's side of the engine: the objects of the one scene, their frames and coroutines.
	public static class Scene {
		internal static List<GameObject> objects=new List<GameObject>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
		}
		static List<Routine> routines=new List<Routine>();

		public static void Clear(){
			objects.Clear();
			routines.Clear();
			Time.time=Time.deltaTime=0f;
			Input.Release();
			Input.endFrame();
		}

		// One frame: Start before a component's first Update, Update on every active component, then
		// the coroutines whose wait is over.
		public static void Step(float dt){
			Time.deltaTime=dt;
			Time.time+=dt;
			foreach(GameObject go in objects.ToArray()){
				foreach(MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()){
					if(!go.activeInHierarchy){
						break;
					}
					if(!m.started){
						m.started=true;
						call(m, "Start");
					}
					call(m, "Update");
				}
			}
			foreach(Routine r in routines.ToArray()){
				if(!r.owner.gameObject.activeInHierarchy || r.at<=Time.time && !advance(r)){
					routines.Remove(r);
				}
			}
			Input.endFrame();
		}

		internal static void run(MonoBehaviour owner, IEnumerator body){
			Routine r=new Routine{owner=owner, body=body};
			if(advance(r)){
				routines.Add(r);
			}
		}

		static bool advance(Routine r){
			if(!r.body.MoveNext()){
				return false;
			}
			r.at=Time.time+((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
			return true;
		}

		internal static void wake(GameObject go){
			if(go.activeInHierarchy){
				foreach(MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()){
					enable(m);
				}
				foreach(Transform child in go.transform.children.ToArray()){
					wake(child.gameObject);
				}
			}
		}

		internal static void enable(MonoBehaviour m){
			if(!m.awoken){
				m.awoken=true;
				call(m, "Awake");
			}
			call(m, "OnEnable");
		}

		// Finds the message by name, private and inherited ones too, as Unity does.
		static void call(MonoBehaviour m, string message){
			for(System.Type t=m.GetType(); t!=typeof(MonoBehaviour); t=t.BaseType){
				MethodInfo method=t.GetMethod(message, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if(method!=null){
					method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
