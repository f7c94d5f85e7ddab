// Stand-in for the Unity engine (not Unity): objects, components, the hierarchy and coroutines,
// with only the members that the game's scripts call, plus the few that the host uses.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.alive; }

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : false; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Marks the object to be destroyed at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.destroyQueue.Add(o); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here, unlike Unity, which also clones a component
			// together with its object.
			GameObject copy = Engine.Clone((GameObject)original, null);
			Engine.Refresh(copy);
			return copy;
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool live;

		public bool activeSelf { get; internal set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Creates an active object in the current scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		/// <summary>Runs OnEnable or OnDisable for this object and its children whose state changes.</summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string value) { return tag == value; }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool alive { get { return !destroyed && gameObject; } }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public bool CompareTag(string value) { return gameObject.tag == value; }

		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

		public Collider2D collider2D { get { return gameObject.collider2D; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public IEnumerator body;
			public double wakeAt;
			public int frame;
			public bool dead;
		}

		List<Routine> routines = new List<Routine>();
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the routine to its first yield at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			routines.Add(r);
			Step(r);
			// Returns null here, unlike Unity, which returns a Coroutine handle.
			return null;
		}

		/// <summary>Starts the method of that name, private ones too.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		}

		public void StopAllCoroutines()
		{
			foreach (Routine r in routines) r.dead = true;
			routines.Clear();
		}

		internal void ResetState()
		{
			routines = new List<Routine>();
			awoken = started = false;
		}

		void Step(Routine r)
		{
			r.frame = Engine.frameCount;
			bool more = r.body.MoveNext();
			if (r.dead) return;
			if (!more)
			{
				r.dead = true;
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeAt = Engine.time + (wait == null ? 0 : wait.seconds);
		}

		/// <summary>Resumes each routine whose wait is over (in scaled time), once a frame.</summary>
		internal void RunCoroutines()
		{
			foreach (Routine r in routines.ToArray())
				if (!r.dead && r.frame < Engine.frameCount && r.wakeAt <= Engine.time + 1e-6)
					Step(r);
		}
	}
}
