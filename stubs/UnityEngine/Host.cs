// Stand-in for the Unity player loop, host-facing: the scene's objects and one frame at a time.
// Order of a frame: Awake, Start, physics, Update, coroutines and invokes, LateUpdate,
// OnAnimatorIK, OnGUI, then destroys and a level load.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroying = new List<GameObject>();
		internal static int frame;

		// Takes an object the host built, with its children, out of the scene: a prefab.
		public static GameObject Prefab(GameObject prefab)
		{
			Remove(prefab, false);
			return prefab;
		}

		static void Remove(GameObject o, bool destroy)
		{
			objects.Remove(o);
			o.destroyed |= destroy;
			foreach (var child in o.transform.children)
				Remove(child.gameObject, destroy);
		}

		public static void Frame(float dt = 1f / 30)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			Each(b => !b.awoken, b => { b.awoken = true; b.Call("Awake"); });
			Each(b => !b.started, b => { b.started = true; b.Call("Start"); });
			Physics.Step();
			Each(b => b.started, b => b.Call("Update"));
			Each(b => b.started, b => b.Tick());
			Each(b => b.started, b => b.Call("LateUpdate"));
			Each(b => b.started && b.gameObject.GetComponent<Animator>(), b => b.Call("OnAnimatorIK"));
			Each(b => b.started, b => { GUI.matrix = Matrix4x4.identity; b.Call("OnGUI"); });
			Input.EndFrame();
			foreach (var o in destroying)
				Remove(o, true);
			destroying.Clear();
			Application.Load();
		}

		public static void Run(float seconds, float dt = 1f / 30)
		{
			for (float t = 0; t < seconds - dt / 2; t += dt)
				Frame(dt);
		}

		static void Each(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> call)
		{
			foreach (var o in objects.ToArray())
				foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
					if (o.active && !o.destroyed && due(b))
						call(b);
		}

		// A new run: empty scene, prefs, time and input.
		public static void Reset()
		{
			objects.Clear();
			destroying.Clear();
			Physics.contacts.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Time.time = Time.deltaTime = 0;
			Input.Reset();
			GUI.drawn.Clear();
			Debug.log.Clear();
			Random.Reset();
		}
	}
}
