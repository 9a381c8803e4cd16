// Stand-in for the Unity engine: the host's part. A host (the example, the tests) builds a scene's
// objects, sets the input for the next frame and plays frames; the engine calls the behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public GameObject owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<string> levels = new List<string>();
		internal static string levelToLoad;
		static int frame;

		/// <summary>Input for the next frame: the touches, the keys released and a click on the GUI.</summary>
		public static Touch[] touches = new Touch[0];
		public static KeyCode[] keysUp = new KeyCode[0];
		public static Vector2? click;

		/// <summary>
		/// Plays one frame of the given length: Start once, then Update, the coroutines that are due
		/// and OnGUI on every active behaviour. Returns the level that the frame loaded, or null.
		/// </summary>
		public static string PlayFrame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.gameObject.activeSelf)
					Call(behaviour, "Update", null);
			foreach (Routine routine in routines.ToList())
				if (routines.Contains(routine) && routine.frame < frame && Time.time >= routine.until)
					Resume(routine);
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.gameObject.activeSelf)
					Call(behaviour, "OnGUI", null);
			touches = new Touch[0];
			keysUp = new KeyCode[0];
			click = null;
			if (levelToLoad == null)
				return null;
			GameObject.all.RemoveAll(g => !kept.Contains(g));
			routines.RemoveAll(r => !kept.Contains(r.owner));
			if (!levels.Contains(levelToLoad))
				levels.Add(levelToLoad);
			Application.loadedLevelName = levelToLoad;
			levelToLoad = null;
			return Application.loadedLevelName;
		}

		/// <summary>Empties the scene and the engine's state, as a fresh start of the game.</summary>
		public static void Reset()
		{
			GameObject.all.Clear();
			routines.Clear();
			kept.Clear();
			levels.Clear();
			levelToLoad = null;
			Application.loadedLevelName = "";
			Application.platform = RuntimePlatform.LinuxPlayer;
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		/// <summary>Calls the named method, public or not, with the value if it takes one; an IEnumerator it returns runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour behaviour, string name, object value)
		{
			MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || method.GetParameters().Length > 1)
				return false;
			object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
			IEnumerator routine = method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine != null)
				behaviour.StartCoroutine(routine);
			return true;
		}

		internal static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.body.MoveNext() || !routine.owner.activeSelf)
				return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.until = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add(routine);
		}
	}
}
