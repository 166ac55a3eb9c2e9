// Stand-in for the Unity engine (not rebuilt): objects and components, and a small player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Copies only the name with (Clone) added, the tag, position and rotation, with no
			// components or children, where Unity clones the whole object; an original that isn't
			// a GameObject throws here.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = ((GameObject)original).tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Takes only whole GameObjects: a component passed here throws, where Unity removes just
		/// that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>An active object by name, or by a path such as "Player/weapon/Bullet".</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && ("/" + Engine.Path(o)).EndsWith("/" + name));
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// A world position kept per object: moving a parent leaves its children where they are,
		/// unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Transform FindChild(string name)
		{
			GameObject child = Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name);
			return child == null ? null : child.transform;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>The player loop: scenes by the builders the host registers; frames of 0.02 s times timeScale.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static string nextScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		public static void Step()
		{
			if (nextScene != null)
			{
				objects.Clear();
				routines.Clear();
				Application.loadedLevelName = nextScene;
				nextScene = null;
				scenes[Application.loadedLevelName]();
			}
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			foreach (MonoBehaviour b in Live().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
			{
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			// FixedUpdate runs at most once per frame, where Unity runs it as many times as the
			// elapsed time calls for.
			if (Time.timeScale > 0)
				Each("FixedUpdate");
			Each("Update");
			foreach (Routine r in routines.ToList())
			{
				// A coroutine whose object is inactive waits here and resumes once the object is
				// active again; Unity stops it for good.
				if (r.owner.gameObject.activeInHierarchy && (r.wait -= Time.deltaTime) <= 0 && !Advance(r))
					routines.Remove(r);
			}
			Each("LateUpdate");
			foreach (GameObject o in doomed)
			{
				o.activeSelf = false;
				objects.Remove(o);
			}
			doomed.Clear();
			Input.EndFrame();
			Time.time += Time.deltaTime;
		}

		public static void Collide(GameObject target, GameObject other)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				Send(b, "OnCollisionEnter", new Collision { gameObject = other });
		}

		public static string Path(GameObject o)
		{
			return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r))
				routines.Add(r);
		}

		internal static void StopCoroutine(IEnumerator body) { routines.RemoveAll(r => r.body == body); }

		static bool Advance(Routine r)
		{
			bool more = false;
			Safe(() => more = r.body.MoveNext());
			WaitForSeconds w = more ? r.body.Current as WaitForSeconds : null;
			r.wait = w == null ? 0 : w.seconds;
			return more;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
			{
				if (b.enabled && b.gameObject.activeInHierarchy)
					Send(b, message);
			}
		}

		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				Safe(() => m.Invoke(b, args));
		}

		/// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
		static void Safe(Action call)
		{
			try
			{
				call();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.GetBaseException());
			}
		}
	}
}
