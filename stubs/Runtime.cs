// Stand-in for the rest of the Unity API that the scripts call (Unity cannot be had here): time,
// screen, log, input, application, PlayerPrefs, camera, audio, particles, UI and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public class HideInInspector : Attribute { }

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static HashSet<KeyCode> held = new ();
		public static bool GetKey (KeyCode key) => held.Contains (key);
	}

	public enum RuntimePlatform { Android = 11 }

	/// <summary>The stand-in is the Android player; Quit ends the console player.</summary>
	public static class Application
	{
		public static bool quitting;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void OpenURL (string url) => Console.WriteLine ("Open URL: " + url);
		public static void Quit () => quitting = true;
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, one key=value a line.</summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;
		static Dictionary<string, int> Prefs => prefs ??= System.IO.File.Exists (File)
			? System.IO.File.ReadLines (File).Select (l => l.Split ('=')).Where (p => p.Length == 2).ToDictionary (p => p[0].Trim (), p => int.Parse (p[1]))
			: new ();
		public static int GetInt (string key) => Prefs.GetValueOrDefault (key);
		public static void SetInt (string key, int value)
		{
			Prefs[key] = value;
			Save ();
		}
		public static void DeleteAll ()
		{
			Prefs.Clear ();
			Save ();
		}
		static void Save () => System.IO.File.WriteAllLines (File, Prefs.Select (p => p.Key + "=" + p.Value));
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.CompareTag ("MainCamera"));
		/// <summary>The ray through that pixel, with a 60 degree vertical field of view.</summary>
		public Ray ScreenPointToRay (Vector3 p)
		{
			var t = MathF.Tan (MathF.PI / 6);
			var d = new Vector3 ((2 * p.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * t, 1);
			return new Ray (transform.position, transform.rotation * d);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
		public void PlayOneShot (AudioClip clip) => Console.WriteLine ("Sound: " + clip.name);
	}

	public class ParticleSystem : Component
	{
		public void Play () { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	/// <summary>The player registers one build method per scene name, in build order.</summary>
	public static class SceneManager
	{
		public static List<(string name, Action build)> scenes = new ();
		public static Scene GetActiveScene () => new () { buildIndex = Engine.scene, name = scenes[Engine.scene].name };
		public static void LoadScene (int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
		public static void LoadScene (string sceneName) => LoadScene (scenes.FindIndex (s => s.name == sceneName));
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			LoadScene (sceneName);
			return Engine.loadOperation = new AsyncOperation ();
		}
	}
}
