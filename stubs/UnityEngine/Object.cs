// Stand-in for the Unity engine, which is not rebuilt: objects, components and the scene,
// with only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => this == other as Object;
		public override int GetHashCode() => base.GetHashCode();
		static bool Dead(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

		/// <summary>
		/// Takes effect at once, unlike Unity, which destroys at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component) component.gameObject.components.Remove(component);
			if (obj is GameObject gameObject)
			{
				GameObject.scene.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			}
		}

		public static void DontDestroyOnLoad(Object obj) => Keep(obj is Component c ? c.transform : ((GameObject)obj).transform);

		static void Keep(Transform transform)
		{
			transform.gameObject.kept = true;
			foreach (Transform child in transform) Keep(child);
		}

		/// <summary>
		/// Inactive objects are searched too, which Unity's FindObjectOfType skips by default.
		/// </summary>
		public static Object FindObjectOfType(Type type) =>
			GameObject.scene.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; } = true;
		public bool active { get => activeSelf; set => activeSelf = value; }
		public void SetActive(bool value) => activeSelf = value;
		public Transform transform => GetComponent<Transform>();
		public GameObject gameObject => this;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			if (component is Transform) components.RemoveAll(c => c is Transform);
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		/// <summary>
		/// Inactive objects are found too, unlike Unity's GameObject.Find, which returns only
		/// active ones.
		/// </summary>
		public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name);

		public void SendMessage(string methodName, object value)
		{
			var receivers = components.Select(c => (c, m: c.GetType().GetMethod(methodName, Members))).Where(r => r.m != null).ToList();
			if (receivers.Count == 0) Debug.LogError($"SendMessage {methodName} has no receiver on {name}");
			foreach (var (c, m) in receivers)
			{
				try { m.Invoke(c, new[] { value }); }
				catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the whole routine at once and ignores what it yields, so waits such as
		/// WaitForSeconds take no time; Unity resumes a coroutine over later frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext()) { }
		}

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Members).Invoke(this, null));
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Renderer : Component
	{
		public Bounds bounds;
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
