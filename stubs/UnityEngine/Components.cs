// Stand-in for the Unity engine's components (not Unity): bodies, colliders, sprites, animators,
// audio and the camera. Bodies keep a velocity but do not move: the host places them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		/// <summary>The physics step that AddForce's change of velocity is worked out for.</summary>
		public const float fixedDeltaTime = 0.02f;
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;

		public void WakeUp() { }

		/// <summary>Changes the velocity as one physics step of that force would, for a mass of 1.</summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * fixedDeltaTime; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	/// <summary>What a contact hands to OnCollisionEnter2D and OnCollisionExit2D: the other object.</summary>
	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }

		public Transform transform { get { return gameObject.transform; } }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController(string name) { this.name = name; }
	}

	/// <summary>Keeps its integer parameters; plays nothing.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing: each play, pause and stop is recorded in the engine's output.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play() { Engine.Log("sound: " + clip.name); }

		public void Pause() { Engine.Log("sound paused: " + clip.name); }

		public void Stop() { Engine.Log("sound stopped: " + clip.name); }

		public void PlayOneShot(AudioClip oneShot) { Engine.Log("sound: " + oneShot.name); }
	}

	/// <summary>An orthographic camera centred on its transform.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
					if (go.live && go.CompareTag("MainCamera") && go.GetComponent<Camera>()) return go.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x / Screen.width * 2 - 1) * halfWidth,
				centre.y + (point.y / Screen.height * 2 - 1) * orthographicSize, point.z);
		}
	}
}
