// Stand-in for the Unity engine (namespace UnityEngine): not Unity, only the members this project
// calls, written from its callers. Engine is the host's part: it holds the scene and the prefabs and
// lets time pass frame by frame (Start, Update, coroutines, Invoke, then the Destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool bDestroyed;
		private string strName;
		public virtual string name { get { return strName; } set { strName = value; } }

		public static void Destroy(Object obj, float fSeconds = 0f){
			if(obj) Engine.lstDestroy.Add(new KeyValuePair<Object, double>(obj, Engine.dClock + fSeconds));
		}

		// A copy placed in the scene: children, components and their serialized fields, with
		// references inside the copied tree pointed at the copies; then Awake runs.
		public static GameObject Instantiate(GameObject goOrg){
			Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>();
			GameObject goNew = Engine.Clone(goOrg, null, dicMap);
			foreach(KeyValuePair<Object, Object> kv in dicMap){
				if(!(kv.Key is Component) || kv.Key is Transform) continue;
				for(Type t = kv.Key.GetType(); t != typeof(Component); t = t.BaseType){
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
						if(f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
						object val = f.GetValue(kv.Key);
						Object objVal = val as Object;
						// Unlike Unity, which gives a copy its own values for serialized fields,
						// any other reference here (a List or a class instance) is copied as the
						// reference, so the copy and the prefab share that object; only arrays get
						// a shallow clone.
						if(objVal != null && dicMap.ContainsKey(objVal)) val = dicMap[objVal];
						else if(val is Array) val = ((Array)val).Clone();
						f.SetValue(kv.Value, val);
					}
				}
			}
			Engine.Wake(goNew);
			return goNew;
		}

		public static Object FindObjectOfType(Type type){
			return Engine.lstObj.Where(go => go.activeInHierarchy).SelectMany(go => go.lstComp).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static implicit operator bool(Object obj){
			return !ReferenceEquals(obj, null) && !obj.bDestroyed;
		}
		public static bool operator ==(Object a, Object b){
			return (a ? (object)a : null) == (b ? (object)b : null);
		}
		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}
		public override bool Equals(object obj){
			return obj is Object && this == (Object)obj;
		}
		public override int GetHashCode(){
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> lstComp = new List<Component>();
		internal bool bActive = true;
		internal bool bAsset;

		public GameObject(string name){
			this.name = name;
			transform = Attach(new Transform());
			Engine.lstObj.Add(this);
		}

		public bool activeSelf { get { return bActive; } }
		internal bool activeInHierarchy {
			get { return bActive && !bDestroyed && (transform.parent == null ? !bAsset : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool bValue){
			// Only Awake is run here; unlike Unity, no OnEnable or OnDisable is called when the
			// object is switched on or off.
			bActive = bValue;
			Engine.Wake(this);
		}

		internal T Attach<T>(T c) where T : Component {
			c.gameObject = this;
			lstComp.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = Attach(new T());
			Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>(){
			return lstComp.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(){
			IEnumerable<T> own = activeInHierarchy ? lstComp.OfType<T>() : new T[0];
			return own.Concat(transform.lstChild.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		// Calls the method of that name on every script here; with no receiver an error is logged.
		public void SendMessage(string methodName, object value){
			bool bFound = false;
			foreach(MonoBehaviour mb in lstComp.OfType<MonoBehaviour>().ToArray()){
				bFound |= Engine.Call(mb, methodName, new object[]{value});
			}
			if(!bFound) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void SendMessage(string methodName){
			SendMessage(methodName, null);
		}

		public static GameObject Find(string name){
			return Engine.lstObj.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}
		public static GameObject FindWithTag(string tag){
			// A tag nobody used gives null in this stub, unlike Unity, which throws for a tag that
			// is not defined.
			return Engine.lstObj.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}
		public static GameObject FindGameObjectWithTag(string tag){
			return FindWithTag(tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool bAwake;
		[NonSerialized] internal bool bStarted;

		public void StartCoroutine(IEnumerator routine){
			Engine.Step(new Engine.Routine { mbOwner = this, ieBody = routine });
		}
		public void StartCoroutine(string methodName, object value = null){
			if(!Engine.Call(this, methodName, new object[]{value})) Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
		}
		public void Invoke(string methodName, float time){
			Engine.lstInvoke.Add(new Engine.Routine { mbOwner = this, strName = methodName, dWake = Engine.dClock + time });
		}
	}

	public class Transform : Component {
		private Transform tParent;
		internal List<Transform> lstChild = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return tParent; }
			set {
				// This stub keeps localPosition and localScale as they were, whereas Unity's
				// parent setter keeps the world position and changes the local values.
				if(tParent != null) tParent.lstChild.Remove(this);
				tParent = value;
				if(value != null) value.lstChild.Add(this);
				Engine.Wake(gameObject);
			}
		}

		public Transform FindChild(string name){
			// Only direct children by exact name; unlike Unity's Find, a path with "/" matches
			// nothing.
			return lstChild.FirstOrDefault(t => t.name == name);
		}
	}

	// The host's side: the scene, the prefabs and the frame loop.
	public static class Engine {
		public class Routine {
			public MonoBehaviour mbOwner;
			public IEnumerator ieBody;
			public string strName;
			public double dWake;
		}

		public static float fFrameStep = 0.05f;
		internal static double dClock;
		internal static List<GameObject> lstObj = new List<GameObject>();
		internal static List<Routine> lstRoutine = new List<Routine>();
		internal static List<Routine> lstInvoke = new List<Routine>();
		internal static List<KeyValuePair<Object, double>> lstDestroy = new List<KeyValuePair<Object, double>>();
		static Dictionary<string, MethodInfo[]> dicMethod = new Dictionary<string, MethodInfo[]>();

		public static IEnumerable<GameObject> objects { get { return lstObj.Where(go => go.activeInHierarchy); } }

		// An empty scene; the saved PlayerPrefs stay, as on a device.
		public static void Clear(){
			lstObj.Clear(); lstRoutine.Clear(); lstInvoke.Clear(); lstDestroy.Clear(); Resources.dicPrefab.Clear();
		}

		// A prefab asset at that Resources path: outside the scene, so nothing under it wakes.
		public static GameObject Prefab(string path){
			GameObject go = new GameObject(Path.GetFileName(path));
			go.bAsset = true;
			Resources.dicPrefab[path] = go;
			return go;
		}

		// Lets that much time pass in frames of fFrameStep; 0 runs one frame with no time.
		public static void Run(float fSeconds){
			do {
				float dt = Math.Min(fFrameStep, fSeconds);
				fSeconds -= dt;
				Frame(dt);
			} while(fSeconds > 1e-4f);
		}

		static void Frame(float dt){
			Time.deltaTime = dt;
			dClock += dt;
			MonoBehaviour[] mbArr = objects.SelectMany(go => go.lstComp).OfType<MonoBehaviour>().Where(mb => mb.enabled && mb.bAwake).ToArray();
			foreach(MonoBehaviour mb in mbArr.Where(mb => !mb.bStarted)){
				mb.bStarted = true;
				Call(mb, "Start", new object[0]);
			}
			foreach(MonoBehaviour mb in mbArr) if(mb && mb.gameObject.activeInHierarchy) Call(mb, "Update", new object[0]);
			foreach(Routine r in lstRoutine.ToArray()) if(r.dWake <= dClock + 1e-6) Step(r);
			foreach(Routine r in lstInvoke.ToArray()){
				if(r.dWake > dClock + 1e-6) continue;
				lstInvoke.Remove(r);
				if(r.mbOwner) Call(r.mbOwner, r.strName, new object[0]);
			}
			foreach(KeyValuePair<Object, double> kv in lstDestroy.ToArray()){
				if(kv.Value > dClock + 1e-6) continue;
				lstDestroy.Remove(kv);
				if(kv.Key is GameObject) Remove((GameObject)kv.Key);
				else if(kv.Key is Component){ ((Component)kv.Key).gameObject.lstComp.Remove((Component)kv.Key); kv.Key.bDestroyed = true; }
			}
		}

		static void Remove(GameObject go){
			if(go.bDestroyed) return;
			foreach(Transform t in go.transform.lstChild.ToArray()) Remove(t.gameObject);
			foreach(MonoBehaviour mb in go.lstComp.OfType<MonoBehaviour>()) if(mb.bAwake) Call(mb, "OnDestroy", new object[0]);
			go.bDestroyed = true;
			foreach(Component c in go.lstComp) c.bDestroyed = true;
			go.transform.parent = null;
			lstObj.Remove(go);
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits, anything else waits a frame. It
		// stops with its script's object.
		internal static void Step(Routine r){
			lstRoutine.Remove(r);
			if(!r.mbOwner || !r.mbOwner.gameObject.activeInHierarchy || !r.ieBody.MoveNext()) return;
			// A yielded IEnumerator only waits one frame here and is not run, whereas Unity runs
			// it as a nested coroutine to its end first.
			WaitForSeconds wait = r.ieBody.Current as WaitForSeconds;
			r.dWake = dClock + (wait != null ? wait.fSeconds : 0);
			lstRoutine.Add(r);
		}

		// Awake for each script under go that is now active and has not woken yet.
		internal static void Wake(GameObject go){
			if(go == null || !go.activeInHierarchy) return;
			foreach(MonoBehaviour mb in go.lstComp.OfType<MonoBehaviour>().ToArray()){
				if(mb.bAwake) continue;
				mb.bAwake = true;
				Call(mb, "Awake", new object[0]);
			}
			foreach(Transform t in go.transform.lstChild.ToArray()) Wake(t.gameObject);
		}

		// Calls the method of that name, public or private, in the class or its bases; a method
		// with no parameter takes no value. A coroutine method is started.
		internal static bool Call(MonoBehaviour mb, string strMethod, object[] objArrArg){
			string strKey = mb.GetType().FullName + "." + strMethod;
			if(!dicMethod.ContainsKey(strKey)){
				List<MethodInfo> lst = new List<MethodInfo>();
				for(Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType){
					lst.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == strMethod && m.GetParameters().Length <= 1));
				}
				dicMethod[strKey] = lst.ToArray();
			}
			MethodInfo[] mArr = dicMethod[strKey];
			if(mArr.Length == 0) return false;
			bool bWithArg = objArrArg.Length == 1 && objArrArg[0] != null;
			MethodInfo mi = mArr.FirstOrDefault(m => m.GetParameters().Length == (bWithArg ? 1 : 0)) ?? mArr[0];
			object ret = mi.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 0 ? null : objArrArg, null);
			if(ret is IEnumerator) mb.StartCoroutine((IEnumerator)ret);
			return true;
		}

		internal static GameObject Clone(GameObject goOrg, Transform tParent, Dictionary<Object, Object> dicMap){
			GameObject goNew = new GameObject(goOrg.name);
			goNew.tag = goOrg.tag;
			goNew.bActive = goOrg.bActive;
			goNew.transform.localPosition = goOrg.transform.localPosition;
			goNew.transform.localScale = goOrg.transform.localScale;
			goNew.transform.parent = tParent;
			dicMap[goOrg] = goNew;
			dicMap[goOrg.transform] = goNew.transform;
			foreach(Component c in goOrg.lstComp){
				if(!(c is Transform)) dicMap[c] = goNew.Attach((Component)Activator.CreateInstance(c.GetType()));
			}
			foreach(Transform t in goOrg.transform.lstChild) Clone(t.gameObject, goNew.transform, dicMap);
			return goNew;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public class WaitForSeconds {
		internal float fSeconds;
		public WaitForSeconds(float seconds){
			fSeconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){
			this.x = x; this.y = y; this.z = z;
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public override string ToString(){
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public static class Mathf {
		public static int Max(int a, int b){
			return Math.Max(a, b);
		}
	}

	public static class Random {
		static System.Random rnd = new System.Random();
		public static int Range(int min, int max){
			return rnd.Next(min, max);
		}
		public static float Range(float min, float max){
			return min + (float)rnd.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	// Kept in memory for as long as the process runs.
	public static class PlayerPrefs {
		static Dictionary<string, object> dicPref = new Dictionary<string, object>();
		public static void SetString(string key, string value){ dicPref[key] = value; }
		public static void SetInt(string key, int value){ dicPref[key] = value; }
		public static void SetFloat(string key, float value){ dicPref[key] = value; }
		public static string GetString(string key){ return dicPref.ContainsKey(key) ? (string)dicPref[key] : ""; }
		public static int GetInt(string key){ return dicPref.ContainsKey(key) ? (int)dicPref[key] : 0; }
		public static float GetFloat(string key){ return dicPref.ContainsKey(key) ? (float)dicPref[key] : 0f; }
		public static bool HasKey(string key){ return dicPref.ContainsKey(key); }
		public static void DeleteAll(){ dicPref.Clear(); }
		public static void Save(){ }
	}

	// The host's prefabs (Engine.Prefab), and the files under Resources/ beside the program: .csv and
	// .txt as TextAsset, the blank .wav placeholders as AudioClip.
	public static class Resources {
		internal static Dictionary<string, GameObject> dicPrefab = new Dictionary<string, GameObject>();
		public static Object Load(string path){
			if(dicPrefab.ContainsKey(path)) return dicPrefab[path];
			string strFile = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach(string strExt in new string[]{".csv", ".txt"}){
				if(File.Exists(strFile + strExt)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(strFile + strExt) };
			}
			return File.Exists(strFile + ".wav") ? new AudioClip { name = Path.GetFileName(path) } : null;
		}
		// Nothing is held apart from the scene, so there is nothing to release.
		public static void UnloadUnusedAssets(){ }
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object { }

	// No sound device here: what would be heard is written out.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public void Play(){
			Debug.Log("music: " + (clip ? clip.name : "none"));
		}
		public void PlayOneShot(AudioClip clip){
			Debug.Log("sound: " + (clip ? clip.name : "none"));
		}
	}

	public class BoxCollider : Behaviour { }

	public class ParticleSystem : Component {
		public Renderer renderer = new Renderer();
	}
	public class Renderer {
		public Material sharedMaterial = new Material();
	}
	public class Material {
		public int renderQueue = 3000;
	}

	// The phone's share apps are not here: the address is written out and kept.
	public static class Application {
		public static string strLastURL;
		public static void OpenURL(string url){
			strLastURL = url;
			Debug.Log("open: " + url);
		}
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
}
