/*
 * A plain stand-in for the Unity engine, which is the host of these scripts and is not rebuilt
 * here: the objects and components the scripts call, SendMessage, coroutines and the frame loop.
 *
 * The host's part: build objects with new GameObject(name) and AddComponent, put prefabs under
 * Resources.Add(path, prefab) and clips on an Animation with AddClip; set Screen.width and height;
 * feed input through Input.mousePosition, SetButton, SetAxis, SetKey, SetTouches and inputString;
 * run one frame a call with Host.Step(deltaTime) and end with Host.Quit(); read the last frame's
 * screen from GUI.drawn, the meshes drawn from Graphics.drawn and the page calls from
 * Application.calls. Host.Reset() empties the scene and all engine state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Only this object's own components are copied here, each by a shallow MemberwiseClone with
	/// Start pending again, and its children are not cloned. A component or any other object comes
	/// back as the same instance. Unity instead clones the whole hierarchy and returns a copy of
	/// whatever it is given.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object o) { if (o != null) Host.pendingDestroy.Add(o); }

		public static void DestroyImmediate(Object o) {
			if (o == null) return;
			o.destroyed = true;
			GameObject go = o as GameObject;
			if (go != null) {
				Host.objects.Remove(go);
				foreach (Component c in go.components) c.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
			}
		}

		public static Object Instantiate(Object original) {
			GameObject go = original as GameObject;
			if (go == null) return original;
			GameObject copy = new GameObject(go.name + "(Clone)");
			copy.transform.position = go.transform.position;
			copy.transform.rotation = go.transform.rotation;
			foreach (Component c in go.components) {
				if (c is Transform) continue;
				Component cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				cc.started = false;
				copy.components.Add(cc);
			}
			return copy;
		}

		/// <summary>
		/// Only components are searched, so asking for GameObject gives an empty array here, while
		/// Unity returns the GameObjects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Component> found = new List<Component>();
			foreach (GameObject go in Host.objects.ToArray())
				if (go.activeInHierarchy) found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) { Console.WriteLine(message); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.MoveNext()) Host.coroutines.Add(c);
			return c;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;

		internal bool MoveNext() {
			try {
				if (!routine.MoveNext()) return false;
			} catch (Exception e) {
				Console.Error.WriteLine(e);
				return false;
			}
			waitingFor = routine.Current;
			WaitForSeconds w = waitingFor as WaitForSeconds;
			if (w != null) w.until = Host.clock + w.seconds;
			return true;
		}

		internal bool Ready() {
			WaitForSeconds w = waitingFor as WaitForSeconds;
			if (w != null) return Host.clock >= w.until;
			WWW www = waitingFor as WWW;
			if (www != null) return www.isDone;
			return true;
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		internal double until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Neither Awake nor OnEnable is called, here or by the frame loop; Unity calls both as
		/// soon as a component is added to an active object.
		/// </summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public bool active { get { return activeSelf; } }

		public void SetActive(bool value) { activeSelf = value; }

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component c in components.ToArray()) {
					MethodInfo m = Host.FindMethod(c.GetType(), methodName);
					if (m == null) continue;
					received = true;
					Host.Invoke(c, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Transform : Component {
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		/// <summary>
		/// This Transform has no scale, so a world position is the parent's rotation times the
		/// local position plus the parent's position; Unity also applies the parents' scale.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.rotation * localPos + parentTransform.position; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { position = position, rotation = rotation }; } }

		public void Rotate(Vector3 eulers, Space relativeTo) {
			if (relativeTo == Space.World) rotation = Quaternion.Euler(eulers) * rotation;
			else localRot = localRot * Quaternion.Euler(eulers);
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
	}

	public static class Time {
		public static float time { get { return (float)Host.clock; } }
		public static float deltaTime { get; internal set; }
	}

	/// <summary>The host's side of the stand-in: the scene, the frame loop and the quit call.</summary>
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double clock;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Every object in the scene, in the order it was made.</summary>
		public static IList<GameObject> sceneObjects { get { return objects.AsReadOnly(); } }

		public static void Reset() {
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			clock = 0;
			Time.deltaTime = 0;
			Input.Reset();
			Screen.width = 1024;
			Screen.height = 768;
			GUI.Reset();
			Physics.Reset();
			AudioListener.volume = 1;
			QualitySettings.currentLevel = QualityLevel.Good;
			Resources.prefabs.Clear();
			Application.calls.Clear();
			Graphics.drawn.Clear();
		}

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			clock += deltaTime;
			Input.BeginFrame();
			foreach (Component c in Live()) {
				Animation a = c as Animation;
				if (a != null) a.Advance(deltaTime);
				AudioSource s = c as AudioSource;
				if (s != null) s.Advance(deltaTime);
			}
			Physics.SendMouseEvents();
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>().Where(b => !b.started).ToList()) {
				b.started = true;
				Call(b, "Start");
			}
			Each("Update");
			// A coroutine is dropped here only when its owner is destroyed, so it keeps running
			// while its object is inactive, where Unity stops it. One that yields null, or
			// anything but WaitForSeconds or WWW, resumes in this same pass even if it was started
			// earlier in this frame, where Unity waits for the next frame.
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (c.Ready() && !c.MoveNext()) coroutines.Remove(c);
			}
			Each("LateUpdate");
			Graphics.drawn.Clear();
			foreach (Camera cam in Live().OfType<Camera>()) Call(cam.gameObject, "OnPostRender");
			GUI.BeginFrame();
			// OnGUI runs once per behaviour and frame here, whereas Unity calls it once per GUI
			// event, at least once for layout and once for repaint.
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>()) {
				if (FindMethod(b.GetType(), "OnGUI") == null) continue;
				GUI.BeginOnGUI();
				Call(b, "OnGUI");
			}
			GUI.EndFrame();
			foreach (Object o in pendingDestroy.ToArray()) Object.DestroyImmediate(o);
			pendingDestroy.Clear();
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationQuit to every component.</summary>
		public static void Quit() {
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) Call(c, "OnApplicationQuit");
		}

		static IEnumerable<Component> Live() {
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) yield return c;
		}

		static void Each(string method) {
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>()) if (b.started) Call(b, method);
		}

		internal static void Call(GameObject go, string method, object value = null) {
			foreach (Component c in go.components.ToArray()) Call(c, method, value);
		}

		static void Call(Component c, string method, object value = null) {
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m != null) Invoke(c, m, value);
		}

		internal static MethodInfo FindMethod(Type type, string name) {
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			methods[(type, name)] = m;
			return m;
		}

		internal static void Invoke(Component c, MethodInfo m, object value) {
			object[] args = new object[0];
			if (m.GetParameters().Length == 1) {
				Type p = m.GetParameters()[0].ParameterType;
				if (value != null && !p.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, p);
				args = new object[] { value };
			}
			object result;
			try {
				result = m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				// As in Unity, a script's exception is logged and the frame goes on.
				Console.Error.WriteLine(e.InnerException);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
		}
	}
}
