// Stand-in for the Unity engine: the components and assets that the scripts in src/ use, as plain
// storage. Sound is printed, not played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Plain storage: moving a parent does not move its children.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		/// <summary>Turns the forward axis towards the target: yaw about y, then pitch about x.</summary>
		public void LookAt(Transform target)
		{
			Vector3 direction = target.position - position;
			double yaw = Math.Atan2(direction.x, direction.z);
			double pitch = -Math.Atan2(direction.y, Math.Sqrt(direction.x * direction.x + direction.z * direction.z));
			rotation.eulerAngles = new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class AudioClip : Object { }

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
		/// <summary>
		/// HitTest here checks only pixelInset, whereas Unity's also places the texture on screen
		/// by its transform's position.
		/// </summary>
		public bool HitTest(Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Sound: play " + clip + (loop ? " looped" : "") + " at " + volume);
		}

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine("Sound: stop " + clip);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound: " + clip); }
	}

	public class AudioListener : Component
	{
		public static float volume = 1;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			// An unknown name makes a new state here; Unity gives null for a clip the Animation
			// does not have.
			get
			{
				states.TryAdd(name, new AnimationState());
				return states[name];
			}
		}

		public void Play(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
	}
}
