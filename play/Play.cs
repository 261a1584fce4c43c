/*
 * Builds each scene from its script type by reflection and drives it from typed commands.
 * RegisterScenes puts one builder per build index into EngineHost.scenes, and each builder makes
 * an object for the script plus one object for each public field the script declares, filled in by
 * Make. Main loads scene 0 and runs one frame. It then reads standard input line by line, hands
 * each line to Run and prints the resulting state with PrintState. Run relies on the script's
 * object being built first, so after every load EngineHost.objects[0] carries the scene's script.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using GlobalInfo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part of starting the game: builds each scene in code, as the editor's scene files
/// would, loads scene 0, then runs the typed commands from standard input and prints what they left.
/// </summary>
public static class Play
{
	/// <summary>
	/// The script of each scene, by build index.
	/// </summary>
	static readonly Type[] sceneScripts = { typeof(MainMenuBehaviour), typeof(LevelSelectController), typeof(LoadinBehaviour), typeof(GameManager) };
	/// <summary>
	/// Only GameObject fields with exactly these names start active. Every other GameObject field
	/// starts inactive, and so does every array entry, because its name carries an index such as
	/// "briefSounds[0]".
	/// </summary>
	static readonly string[] startActive = { "mainCanvas", "featurePanel", "briefSound", "mainUIPanel", "briefingCam" };
	/// <summary>
	/// GameObject fields with these names get a TweenAlpha, whose value starts at 0, so they have
	/// an alpha that PrintState reports.
	/// </summary>
	static readonly string[] fadedPanels = { "backgroundPanel", "failPanel", "clearPanel", "pausePanel", "comingSoonPanel" };
	/// <summary>
	/// Every array field gets this many entries, so indices 0 to 9 exist.
	/// </summary>
	const int arrayLength = 10;

	public static void Main()
	{
		// Makes PrintState format floats with '.' as the decimal separator whatever the machine's
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		RegisterScenes();
		EngineHost.Load(0);
		// Load runs only Awake; this first frame runs Start and the first Update, so the first
		// printed state already includes them.
		EngineHost.Frame();
		PrintState();
		string line;
		// The quit flag is checked before reading, so no line is read once Application.Quit has
		// run. End of input, or a line that is "quit" after trimming, also ends the loop.
		while (!EngineHost.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line);
			PrintState();
		}
	}

	public static void RegisterScenes()
	{
		for (int i = 0; i < sceneScripts.Length; i++)
		{
			// Copied into a local for each pass so each lambda keeps its own type. Capturing i
			// instead would leave every builder reading 4, past the end of sceneScripts.
			Type script = sceneScripts[i];
			EngineHost.scenes[i] = () => Build(script);
		}
	}

	/// <summary>
	/// One object holding the script, and one object for each of its public fields, named after the
	/// field and wired into it; arrays get ten entries.
	/// </summary>
	static void Build(Type scriptType)
	{
		// Made before any field object. After Load clears the list, this object is therefore
		// objects[0], and its first MonoBehaviour is the script.
		Component script = new GameObject(scriptType.Name).AddComponent(scriptType);
		// DeclaredOnly keeps out inherited public fields such as Behaviour.enabled, a bool that
		// Make has no case for.
		foreach (FieldInfo field in scriptType.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type type = field.FieldType;
			if (type.IsArray)
			{
				Array entries = Array.CreateInstance(type.GetElementType(), arrayLength);
				for (int i = 0; i < arrayLength; i++)
				{
					// Entries are named like "initPos[3]" and, for component types, placed at x =
					// index + 1. Entry 0 sits at 1 and entry 9 at 10, while non-array fields stay
					// at 0.
					entries.SetValue(Make(field.Name + "[" + i + "]", type.GetElementType(), i + 1), i);
				}
				field.SetValue(script, entries);
			}
			else
			{
				field.SetValue(script, Make(field.Name, type, 0));
			}
		}
	}

	static object Make(string name, Type type, int position)
	{
		if (type == typeof(float))
		{
			return 10f;
		}
		if (type == typeof(string))
		{
			// The field name is kept in the text; for example, a field AppAD gives
			// "placeholder-AppAD".
			return "placeholder-" + name;
		}
		if (type == typeof(AudioClip) || type == typeof(Sprite))
		{
			// Assets are not GameObjects, so they are never added to EngineHost.objects. Their
			// name is what PlayOneShot prints and what a sprite swap can be read back by.
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		GameObject gameObject = new GameObject(name);
		if (type == typeof(GameObject))
		{
			gameObject.SetActive(Array.IndexOf(startActive, name) >= 0);
			if (Array.IndexOf(fadedPanels, name) >= 0)
			{
				gameObject.AddComponent<TweenAlpha>();
			}
			return gameObject;
		}
		if (type == typeof(Button))
		{
			// A Button gets an Image beside it, so GetComponent<Image> finds a sprite holder and
			// PrintState reports it.
			gameObject.AddComponent<Image>();
		}
		gameObject.transform.position = new Vector3(position, 0, 0);
		// The Transform already exists as the first component, so it is returned rather than added
		// twice. Any other type, such as UILabel, is added to an object named after the field.
		return type == typeof(Transform) ? gameObject.transform : gameObject.AddComponent(type);
	}

	/// <summary>
	/// Runs one typed command; a line it can't read gets one line saying so.
	/// </summary>
	public static void Run(string line)
	{
		// A null separator array splits on any whitespace. A blank line gives no words, so command
		// is "" and the line falls through to "can't read".
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		float x = 0, y = 0;
		// On failure, TryParse leaves x at 0 and numbers false.
		bool numbers = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
		if (command == "click" && words.Length == 2)
		{
			// GetMethod with Type.EmptyTypes finds only public methods that take no parameters; a
			// frame follows so Update and coroutines react to the click.
			MonoBehaviour script = EngineHost.objects[0].GetComponent<MonoBehaviour>();
			MethodInfo method = script.GetType().GetMethod(words[1], Type.EmptyTypes);
			if (method == null)
			{
				Console.WriteLine(script.GetType().Name + " has no method " + words[1]);
				return;
			}
			method.Invoke(script, null);
			EngineHost.Frame();
		}
		else if (command == "key" && words.Length == 2 && words[1] == "Escape")
		{
			// Frame clears both key sets at its end, so Escape is down for one frame and up for
			// the next; a key command costs two frames.
			EngineHost.keysDown.Add(KeyCode.Escape);
			EngineHost.Frame();
			EngineHost.keysUp.Add(KeyCode.Escape);
			EngineHost.Frame();
		}
		else if (command == "wait" && words.Length == 2 && numbers)
		{
			// Seconds become 1/64 s frames, rounded: "wait 0.2" is 12.8, so 13 frames. Frames
			// still run when timeScale is 0, although scaled time then stands still. Zero or
			// negative gives no frame.
			for (long frames = (long)Math.Round(x / EngineHost.frameLength); frames > 0 && !EngineHost.quit; frames--)
			{
				EngineHost.Frame();
			}
		}
		else if (command == "swipe" && words.Length == 3 && numbers && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			EngineHost.axes["Mouse X"] = x;
			EngineHost.axes["Mouse Y"] = y;
			EngineHost.Frame();
		}
		else if (command == "kill" && words.Length == 1)
		{
			// kill and hit change MainGameInfo without running a frame, so the game reacts only on
			// the next frame of a later command.
			MainGameInfo.killedNumber++;
		}
		else if (command == "hit" && words.Length == 2 && numbers)
		{
			MainGameInfo.health -= x;
		}
		else
		{
			Console.WriteLine("can't read: " + line);
		}
	}

	static void PrintState()
	{
		Console.WriteLine("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume
			+ ", mission " + MainGameInfo.currentMission + ", look " + MainGameInfo.scr_horSpeed + " " + MainGameInfo.scr_verSpeed);
		List<string> active = new List<string>();
		List<string> widgets = new List<string>();
		// Inactive objects are scanned too, so their widgets are printed; an object adds one entry
		// per widget type it carries.
		foreach (GameObject gameObject in EngineHost.objects)
		{
			if (gameObject.activeSelf)
			{
				active.Add(gameObject.name);
			}
			UILabel label = gameObject.GetComponent<UILabel>();
			UISlider slider = gameObject.GetComponent<UISlider>();
			UISprite sprite = gameObject.GetComponent<UISprite>();
			TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
			Image image = gameObject.GetComponent<Image>();
			if (label != null)
			{
				widgets.Add(gameObject.name + " \"" + label.text + "\"");
			}
			if (slider != null)
			{
				widgets.Add(gameObject.name + " value " + slider.value);
			}
			if (sprite != null)
			{
				widgets.Add(gameObject.name + " fill " + sprite.fillAmount);
			}
			if (tween != null)
			{
				widgets.Add(gameObject.name + " alpha " + tween.value);
			}
			if (image != null)
			{
				widgets.Add(gameObject.name + " sprite " + (image.sprite == null ? "none" : image.sprite.name));
			}
		}
		Console.WriteLine("  active: " + string.Join(", ", active));
		Console.WriteLine("  widgets: " + string.Join(", ", widgets));
	}
}
