// Stand-in for the Unity engine: not Unity, and no renderer. It gives the game's scripts the types
// and members they call, and runs them the way the Unity player does: scenes of GameObjects and
// components, Start and Update each frame, Invoke, coroutines, Instantiate and Destroy. The host
// (example/ and tests/) builds the scenes and drives the frames through Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		public static implicit operator bool(Object o)
		{
			// In Unity, an object passed to Destroy still tests true until the end of the frame;
			// here it tests false as soon as Destroy returns.
			return !ReferenceEquals(o, null) && o.Alive;
		}

		// Marks the object at once; it goes at the end of the frame.
		public static void Destroy(Object o)
		{
			if (!o)
				return;
			GameObject go = o as GameObject;
			if (go != null)
				go.MarkDestroyed();
			else
				o.destroyed = true;
			if (go != null || o is Component)
				Player.destroyed.Add(o);
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.prefab = false;
			clone.transform.localPosition = source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				Component component = pair.Value as Component;
				if (component != null && !(component is Transform))
					component.Remap(map);
			}
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			(clone as GameObject ?? ((Component)clone).gameObject).transform.position = position;
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.prefab = source.prefab;
			go.SetActive(source.activeSelf);
			map[source] = go;
			RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.sizeDelta = from.sizeDelta;
			map[from] = to;
			foreach (Component component in source.components.Skip(1))
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = go;
				copy.Cloned();
				go.Attach(copy);
				map[component] = copy;
			}
			foreach (Transform child in source.transform)
			{
				Transform childCopy = CloneTree(child.gameObject, map).transform;
				childCopy.parentTransform = to;
				to.children.Add(childCopy);
			}
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new RectTransform { gameObject = this });
			Player.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		// In the scene, as opposed to a prefab or a part of one.
		internal bool InScene
		{
			get { return transform.parentTransform == null ? !prefab : transform.parentTransform.gameObject.InScene; }
		}

		public void SetActive(bool value)
		{
			// In Unity, deactivating calls OnDisable and stops the object's coroutines; here no
			// OnDisable is called and Frame keeps stepping those coroutines.
			active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			Attach(component);
			return component;
		}

		internal void Attach(Component component)
		{
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
				Player.behaviours.Add(behaviour);
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Transform child in transform)
				child.gameObject.MarkDestroyed();
		}

		// Calls the method of that name on each behaviour of the object, private ones too.
		public void SendMessage(string methodName, object value)
		{
			// Unity's SendMessage reports an error when no behaviour has the method. This one does
			// nothing in that case, and it takes the first method of that name with at most one
			// parameter.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Player.objects.FirstOrDefault(go => go && go.name == name && go.InScene && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.objects.Where(go => go && go.tag == tag && go.InScene && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal new object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}

		// A copy made by Instantiate gets its own copy of any mutable state here.
		internal virtual void Cloned()
		{
		}

		// Points the copy's references to objects of the cloned hierarchy at their clones.
		internal void Remap(Dictionary<Object, Object> map)
		{
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(this);
					Object reference = value as Object;
					Events.UnityEventBase unityEvent = value as Events.UnityEventBase;
					if (reference != null && map.ContainsKey(reference))
						field.SetValue(this, map[reference]);
					else if (unityEvent != null)
						field.SetValue(this, unityEvent.Clone(map));
				}
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return parentTransform; } }

		public Vector3 position
		{
			// Unlike Unity, parents' rotation and scale are ignored: the world position is just
			// the sum of the local positions up the chain.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent(Transform parent)
		{
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null)
				parent.children.Add(this);
			position = world;
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + translation;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			// Unlike Unity, this is the plain local position; anchors and pivot play no part.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return localPosition; }
			set { localPosition = value; }
		}

		public Rect rect
		{
			// Unity's rect is in local space around the pivot. This one is the box centred on the
			// world position, and it ignores localScale.
			get { return new Rect(position.x - sizeDelta.x / 2, position.y - sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
		}

		// Bottom-left, top-left, top-right, bottom-right, scaled by localScale about the position.
		public void GetWorldCorners(Vector3[] corners)
		{
			float halfWidth = sizeDelta.x * localScale.x / 2, halfHeight = sizeDelta.y * localScale.y / 2;
			Vector3 p = position;
			corners[0] = new Vector3(p.x - halfWidth, p.y - halfHeight, p.z);
			corners[1] = new Vector3(p.x - halfWidth, p.y + halfHeight, p.z);
			corners[2] = new Vector3(p.x + halfWidth, p.y + halfHeight, p.z);
			corners[3] = new Vector3(p.x + halfWidth, p.y - halfHeight, p.z);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Player.invokes.Add(new Player.Pending { owner = this, methodName = methodName, due = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Player.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Player.Pending pending = new Player.Pending { owner = this, routine = routine };
			Player.routines.Add(pending);
			Player.Step(pending);
			return new Coroutine();
		}

		public void StopAllCoroutines()
		{
			Player.routines.RemoveAll(r => r.owner == this);
		}

		internal void Call(string methodName, params object[] args)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= args.Length);
				if (method != null)
				{
					object[] passed = args.Take(method.GetParameters().Length)
						.Select((a, i) => a is IConvertible ? Convert.ChangeType(a, method.GetParameters()[i].ParameterType) : a).ToArray();
					// Because of DoNotWrapExceptions, an exception from a script leaves Frame and
					// stops the host, whereas Unity logs the exception and goes on with the frame.
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, passed, null);
					return;
				}
			}
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float due;

		public WaitForSeconds(float seconds)
		{
			due = Time.time + seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	// The host's side of the player: scenes and frames (input is on Input). Not Unity's API.
	public static class Player
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public string methodName;
			public float due;
			public IEnumerator routine;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Pending> routines = new List<Pending>();
		internal static List<Object> destroyed = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string levelToLoad;

		internal static int frameCount;
		internal static string loadedLevel;
		public static bool quitRequested { get; internal set; }

		// Every object of the scene, active or not, in the order they were made.
		public static IEnumerable<GameObject> sceneObjects
		{
			get { return objects.Where(go => go && go.InScene).ToList(); }
		}

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Keeps the object and its children out of the scene: never started, updated or found.
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		// Forgets every object and pending call, for a fresh start.
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			destroyed.Clear();
			levelToLoad = null;
			loadedLevel = null;
			quitRequested = false;
			frameCount = 0;
			Input.Clear();
		}

		// One frame; uiEvents (a click, a slide, a drag) runs after Start and before Update, as
		// Unity's event system would.
		public static void Frame(Action uiEvents = null)
		{
			frameCount++;
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in objects.ToList())
					if (go.InScene)
						Object.Destroy(go);
				RemoveDestroyed();
				objects.Clear();
				behaviours.Clear();
				loadedLevel = level;
				scenes[level]();
			}
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour behaviour = behaviours[i];
				if (!behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					// Only Start, Update and OnDestroy are called here, besides Invoke and
					// coroutines; unlike Unity, there is no Awake, OnEnable, OnDisable or
					// LateUpdate.
					behaviour.Call("Start");
				}
			}
			if (uiEvents != null)
				uiEvents();
			foreach (MonoBehaviour behaviour in behaviours.ToList())
				if (behaviour.started && Runs(behaviour))
					behaviour.Call("Update");
			foreach (Pending invoke in invokes.ToList())
			{
				if (invoke.due <= Time.time && invokes.Remove(invoke) && invoke.owner)
					invoke.owner.Call(invoke.methodName);
			}
			foreach (Pending routine in routines.ToList())
			{
				WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
				if (!(routine.routine.Current is WaitForEndOfFrame) && (wait == null || wait.due <= Time.time))
					Step(routine);
			}
			foreach (Pending routine in routines.ToList())
				if (routine.routine.Current is WaitForEndOfFrame)
					Step(routine);
			RemoveDestroyed();
			Input.Clear();
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour && behaviour.gameObject.InScene && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Step(Pending routine)
		{
			if (!routines.Contains(routine))
				return;
			if (!routine.owner || !routine.routine.MoveNext())
				routines.Remove(routine);
		}

		static void RemoveDestroyed()
		{
			while (destroyed.Count > 0)
			{
				Object o = destroyed[0];
				destroyed.RemoveAt(0);
				GameObject go = o as GameObject;
				List<Component> gone = go != null ? Hierarchy(go).SelectMany(g => g.components).ToList() : new List<Component> { (Component)o };
				foreach (MonoBehaviour behaviour in gone.OfType<MonoBehaviour>())
					if (behaviour.started && behaviours.Remove(behaviour))
						behaviour.Call("OnDestroy");
				behaviours.RemoveAll(b => gone.Contains(b));
				invokes.RemoveAll(i => gone.Contains(i.owner));
				routines.RemoveAll(r => gone.Contains(r.owner));
				if (go == null)
				{
					((Component)o).gameObject.components.Remove((Component)o);
					continue;
				}
				foreach (GameObject part in Hierarchy(go))
					objects.Remove(part);
				if (go.transform.parentTransform != null)
					go.transform.parentTransform.children.Remove(go.transform);
			}
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject part in Hierarchy(child.gameObject))
					yield return part;
		}
	}
}
