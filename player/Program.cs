// The console player: registers the scenes, loads scene 0 and reads commands from standard input,
// one a line, until the end or Application.Quit. '#' starts a comment.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Runs until input ends or a command sets Application.quitting, which is checked before each
	/// read, so a quit stops the loop without reading another line.
	/// </summary>
	public static void Main ()
	{
		Start ();
		string line;
		while (!Application.quitting && (line = Console.ReadLine ()) != null)
			Do (line);
	}

	/// <summary>
	/// Time scale and the quit flag are reset so a repeated Start begins from the same state, and
	/// one frame runs before any command is read.
	/// </summary>
	public static void Start ()
	{
		Time.timeScale = 1;
		Application.quitting = false;
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Engine.Frame ();
	}

	public static void Do (string line)
	{
		// Text after the first '#' is dropped and empty words are removed, so a blank or
		// comment-only line gives no words and returns at the null case.
		var t = line.Split ('#')[0].Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (t.FirstOrDefault ())
			{
			case null:
				return;
			case "wait":
				// "wait 0.5" runs 30 frames; keys added by "key" stay held throughout this wait
				// and are released after it.
				Engine.Run (float.Parse (t[1], CultureInfo.InvariantCulture));
				Input.held.Clear ();
				return;
			case "key":
				Input.held.Add (Enum.Parse<KeyCode> (t[1]));
				return;
			case "show":
				// Any words after "show" together name one object, and only it and its descendants
				// are listed.
				var root = t.Length > 1 ? Find (t, t.Length).g : null;
				foreach (var g in Engine.objects.Where (g => g.activeInHierarchy && (root == null || Under (g.transform, root.transform))))
					Console.WriteLine (g.name + " " + g.transform.position + Describe (g));
				return;
			case "call":
				// The last word is kept back for the method name: "call GameManager Foo 3" first
				// tries "GameManager Foo", then "GameManager", leaving Foo and 3.
				var (o, rest) = Find (t, t.Length - 1);
				var c = o.GetComponents<MonoBehaviour> ().FirstOrDefault (c => c.GetType ().GetMethod (rest[0]) != null)
					?? throw new Exception ("no " + rest[0] + " on " + o.name);
				var m = c.GetType ().GetMethod (rest[0]);
				var p = m.GetParameters ();
				// Words after the method name are joined with spaces and converted to the first
				// parameter's type.
				m.Invoke (c, p.Length == 0 ? null : new[] { Convert.ChangeType (string.Join (" ", rest.Skip (1)), p[0].ParameterType, CultureInfo.InvariantCulture) });
				return;
			case "set":
				var (s, args) = Find (t, t.Length - 2);
				var f = s.GetComponents<Component> ().Select (c => (c, f: c.GetType ().GetField (args[0]))).FirstOrDefault (x => x.f != null);
				if (f.f == null)
					throw new Exception ("no field " + args[0] + " on " + s.name);
				f.f.SetValue (f.c, Convert.ChangeType (args[1], f.f.FieldType, CultureInfo.InvariantCulture));
				return;
			default:
				throw new Exception ("unknown command " + t[0]);
			}
		}
		catch (Exception e)
		{
			Console.WriteLine ("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
		}
	}

	/// <summary>The active object named by the longest run of words from t[1] that names one, and the words after it.</summary>
	static (GameObject g, string[] rest) Find (string[] t, int end)
	{
		// The longest run is tried first, so a name with spaces such as Main Camera wins over an
		// object named by its first word alone.
		for (var k = end; k > 1; k--)
			if (GameObject.Find (string.Join (" ", t[1..k])) is GameObject g && g)
				return (g, t[k..]);
		throw new Exception ("no active object " + (t.Length > 1 ? t[1] : ""));
	}

	static bool Under (Transform t, Transform root) => t == root || t.parent != null && Under (t.parent, root);

	static string Describe (GameObject g) =>
		(g.GetComponent<Text> () is Text x ? " \"" + x.text + "\"" : "")
		+ (g.GetComponent<Image> () is Image i ? " " + i.color : "")
		+ (g.GetComponent<Toggle> () is Toggle o ? " isOn " + o.isOn : "");
}
