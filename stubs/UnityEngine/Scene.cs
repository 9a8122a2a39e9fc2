// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, scripts and the
// frame loop that calls their messages. Unity is not rebuilt here: this plain stand-in only lets
// the game's scripts run. Host is the host-facing part that the example and the tests drive.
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
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Copies the object, its children and their components; references inside the copy point at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here; Unity also accepts a component and returns
			// that component's copy.
			var copy = ((GameObject)original).Copy(map);
			foreach (var c in map.Values.OfType<Component>())
				c.Remap(map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; Unity also removes a single component this way.
		/// </summary>
		public static void Destroy(Object obj) => Host.destroying.Add((GameObject)obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		bool self = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool active { get => self && (transform.parent == null || transform.parent.gameObject.active); set => self = value; }
		public void SetActive(bool value) => self = value;
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		// Calls the method of that name on each script of the object, with the value where it takes one.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToArray())
				received |= script.Call(methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		/// <summary>
		/// An undefined tag gives an empty array here, and FindWithTag gives null, where Unity
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.active && o.tag == tag).ToArray();

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { tag = tag, self = self };
			copy.components.Clear();
			foreach (var c in components)
			{
				var cc = c.Clone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			map[this] = copy;
			copy.transform = (Transform)map[transform];
			foreach (var child in transform.children)
				child.gameObject.Copy(map).transform.Attach(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool active => gameObject.active;
		public AudioSource audio => gameObject.audio;
		public Rigidbody rigidbody => gameObject.rigidbody;

		/// <summary>
		/// Every field is copied here, private ones included, while Unity's Instantiate carries
		/// over only serialized fields.
		/// </summary>
		internal virtual Component Clone() => (Component)MemberwiseClone();

		internal void Remap(Dictionary<Object, Object> map)
		{
			for (var t = GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var value = f.GetValue(this);
					if (value is Object o && map.TryGetValue(o, out var copy))
						f.SetValue(this, copy);
					else if (value is Object[] array)
					{
						var copies = (Object[])array.Clone();
						for (int i = 0; i < copies.Length; i++)
							if (copies[i] is Object e && map.TryGetValue(e, out var ce))
								copies[i] = ce;
						f.SetValue(this, copies);
					}
				}
		}
	}

	// Plainly: world = parent + local, for position and for angles.
	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get => _parent;
			set
			{
				var p = position;
				var e = eulerAngles;
				_parent?.children.Remove(this);
				Attach(value);
				position = p;
				eulerAngles = e;
			}
		}
		internal void Attach(Transform parent)
		{
			_parent = parent;
			parent?.children.Add(this);
		}
		internal override Component Clone()
		{
			var t = (Transform)base.Clone();
			t._parent = null;
			t.children = new List<Transform>();
			return t;
		}

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}
		public Vector3 eulerAngles
		{
			get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
			set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
		}
		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
		public Vector3 forward
		{
			get
			{
				float x = eulerAngles.x * Mathf.Deg2Rad, y = eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
			}
		}

		public void Rotate(float x, float y, float z) => localEulerAngles = localEulerAngles + new Vector3(x, y, z);
		public void LookAt(Vector3 point)
		{
			var d = point - position;
			eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / Mathf.Deg2Rad, MathF.Atan2(d.x, d.z) / Mathf.Deg2Rad, 0);
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float until;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		List<Coroutine> routines = new List<Coroutine>();
		List<Repeat> invokes = new List<Repeat>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal override Component Clone()
		{
			var b = (MonoBehaviour)base.Clone();
			b.awoken = b.started = false;
			b.routines = new List<Coroutine>();
			b.invokes = new List<Repeat>();
			return b;
		}

		// A message by name: Unity logs what a script throws and goes on.
		internal bool Call(string method, object value = null)
		{
			var key = (GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine };
			if (Step(c))
				routines.Add(c);
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		static bool Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
				return false;
			// Any yielded value other than WaitForSeconds waits one frame here, so a yielded
			// coroutine or nested IEnumerator is not waited for as it is in Unity.
			c.until = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
			c.frame = Host.frame;
			return true;
		}

		class Repeat
		{
			internal string method;
			internal float until, rate;
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invokes.Add(new Repeat { method = methodName, until = Time.time + time, rate = repeatRate });
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

		// Runs the coroutines and invokes that are due, in scaled time.
		internal void Tick()
		{
			foreach (var c in routines.ToArray())
				if (c.frame < Host.frame && Time.time >= c.until - 1e-4f && !Step(c))
					routines.Remove(c);
			foreach (var i in invokes.ToArray())
				if (Time.time >= i.until - 1e-4f)
				{
					i.until += i.rate;
					Call(i.method);
				}
		}
	}
}
