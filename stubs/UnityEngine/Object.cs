// Stand-in for the Unity engine, which does not run here: just the members this game calls.
// Objects, components and the scene graph (every transform is a RectTransform, as on a UI canvas); the frame loop that drives them is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mIsDestroyed;
		public string name { get; set; } = "";

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.mIsDestroyed, bNull = ReferenceEquals(b, null) || b.mIsDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// The object is marked destroyed and OnDestroy runs at once; Unity delays the actual
		/// destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object o) => Engine.Destroy(o);
		public static void DontDestroyOnLoad(Object o) => Engine.KeepOnLoad(o is Component c ? c.gameObject : o as GameObject);
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.ActiveObjects().SelectMany(g => g.mComponents).OfType<T>().ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public new string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string typeName) => gameObject.mComponents.FirstOrDefault(c => c.GetType().Name == typeName);
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public void GetComponentsInChildren<T>(List<T> results) => gameObject.GetComponentsInChildren(results);
		public T[] GetComponentsInChildren<T>() { var l = new List<T>(); gameObject.GetComponentsInChildren(l); return l.ToArray(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool IsRunning => enabled && !mIsDestroyed && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mIsAwake, mIsStarted;
		internal readonly List<(string method, float time)> mInvokes = new List<(string, float)>();

		public void Invoke(string methodName, float seconds) => mInvokes.Add((methodName, Time.time + seconds));

		internal void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			if (m != null && m.GetParameters().Length == 0)
			{
				try { m.Invoke(this, null); }
				catch (TargetInvocationException e) { Debug.LogError(GetType().Name + "." + method + ": " + e.InnerException); if (Engine.IsStrict) throw; }
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { Engine.AddRoot(this); }
		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			transform = new RectTransform { gameObject = this };
			mComponents.Add(transform);
			transform.SetParent(parent);
		}

		public GameObject gameObject => this;
		public bool activeSelf => mActiveSelf;
		public bool activeInHierarchy => mActiveSelf && !mIsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			mActiveSelf = value;
			if (!wasActive && activeInHierarchy) Engine.Activate(this);
		}

		public T GetComponent<T>() => mComponents.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			mComponents.Add(c);
			if (Engine.IsLoadingScene == false && activeInHierarchy && c is MonoBehaviour mb) Engine.AwakeAndEnable(mb);
			return c;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) => transform.SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<T>()).FirstOrDefault();
		public void GetComponentsInChildren<T>(List<T> results)
		{
			results.Clear();
			foreach (GameObject g in transform.SelfAndDescendants())
			{
				if (g.activeInHierarchy) results.AddRange(g.mComponents.OfType<T>());
			}
		}

		/// <summary>
		/// Matches the object's name only; in Unity, a name containing '/' is followed through the
		/// hierarchy like a path.
		/// </summary>
		public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.ActiveObjects().Where(g => g.tag == tag).ToArray();
	}

	public class Transform : Component
	{
		private readonly List<Transform> mChildren = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition, localEulerAngles;
		// A property, as in the engine: calling Set on what it returns changes a copy only.
		public Vector3 localScale { get; set; } = Vector3.one;
		public int childCount => mChildren.Count;
		public Transform GetChild(int index) => mChildren[index];
		/// <summary>
		/// Looks only at direct children by exact name; Unity's Transform.Find also accepts a '/'
		/// path down through descendants.
		/// </summary>
		public Transform Find(string childName) => mChildren.FirstOrDefault(t => t.name == childName);
		public void SetParent(Transform newParent)
		{
			parent?.mChildren.Remove(this);
			parent = newParent;
			newParent?.mChildren.Add(this);
		}
		internal IEnumerable<GameObject> SelfAndDescendants() => new[] { gameObject }.Concat(mChildren.SelectMany(c => c.SelfAndDescendants()));
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
