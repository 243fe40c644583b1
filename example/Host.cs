// The host's part of the Unity player, on the stand-in engine of stubs/UnityEngine: builds one scene as its scene file
// would, then plays the touches typed on standard input, one a line, and says after each what changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Names of scene-script fields whose objects Build creates inactive; an array field with one
	/// of these names gets all four of its objects inactive.
	/// </summary>
	static readonly string[] hidden = { "NextButton", "ArrowIndicators", "HandIndicator", "ShampooBlob", "Dryer", "Comb", "BearedDryerAnimation",
		"BearedWaterDrops", "ShavingBrush", "Razor", "Thermometer", "Sthetoscope", "HeartMeter", "Spray" };
	/// <summary>
	/// Names whose Image starts with alpha 0 in Make, so a later fade-in shows up in Report as an
	/// alpha change; every other Image starts at 1.
	/// </summary>
	static readonly string[] clear = { "BearedShampoo", "BearedWaterDrops", "BearedFoam", "BodyDirtCleaner", "FaceDirtCleaner" };
	/// <summary>
	/// Each field with one of these names gets a TowelScript if the scene is BodyCleanSceneScript,
	/// and a ScaleItween otherwise; the cast in Build assumes the field is a GameObject.
	/// </summary>
	static readonly string[] tools = { "Scissors", "Trimmer", "ShavingBrush", "Razor", "Towel", "Dryer", "Comb" };
	/// <summary>
	/// The activeSelf and alpha of each object at the last Report, which the next Report compares
	/// against.
	/// </summary>
	static Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
	static Dictionary<GameObject, string> alphas = new Dictionary<GameObject, string>();
	/// <summary>
	/// The scene script that Build made; Report reads its public field named step, so a script
	/// without one makes Report throw.
	/// </summary>
	public static MonoBehaviour scene;

	public static void Main(string[] args)
	{
		Build(args);
		Console.WriteLine(Report());
		// Input stops being read once the game has loaded another level, because a loaded level
		// ends this scene.
		for (string line; Application.loadedLevelName == null && (line = Console.ReadLine()) != null; )
		{
			Touch(line);
			Console.WriteLine(Report());
		}
	}

	// The scene of a scene script, given as in `dotnet run --project example -- BodyCleanSceneScript cleanFace=true`, after its first frame.
	public static MonoBehaviour Build(params string[] args)
	{
		Player.NewScene();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>().Play();
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<CanvasInputHandler>();
		canvas.AddComponent<AudioSource>();
		canvas.AddComponent<ClickSoundHandler>().ClickSound = new AudioClip("ClickSound");
		canvas.AddComponent<TopMenuHandler>().MenuPanel = Make("MenuPanel", false);
		canvas.AddComponent<CharacterSettings>().SadFace = Make("SadFace", true);

		// The name is looked up as a full type name in the scripts' assembly, so a script inside a
		// namespace must be given with that namespace.
		Type script = typeof(CanvasInputHandler).Assembly.GetType(args[0]) ?? throw new ArgumentException("no scene script " + args[0]);
		scene = (MonoBehaviour)new GameObject(args[0]).AddComponent(script);
		Animation animation = scene.gameObject.AddComponent<Animation>();
		// Each clip lasts 3 s and calls its end method at its last moment; the shower clip also
		// calls startwater at 0.5 s. The events reach the scene script through SendMessage on its
		// own object.
		Clip(animation, "ShowerAnimation", "OnShowerComplete").AddEvent(new AnimationEvent { functionName = "startwater", time = 0.5f });
		Clip(animation, "CheckupAnimation", "SceneCompleted");
		Clip(animation, "SprayAnimation", "StartStep2");
		bool clean = scene is BodyCleanSceneScript;
		// Public fields are filled by type: GameObject, four GameObjects named name0 to name3, an
		// AudioClip, or a component on a new object of the field's name; fields of other types
		// keep their values.
		foreach (FieldInfo field in script.GetFields())
		{
			string name = field.Name;
			// In the body-clean scene the Towel also starts hidden.
			bool show = !hidden.Contains(name) && !(clean && name == "Towel");
			if (field.FieldType == typeof(GameObject)) field.SetValue(scene, Make(name, show));
			else if (field.FieldType == typeof(GameObject[])) field.SetValue(scene, new[] { 0, 1, 2, 3 }.Select(i => Make(name + i, show)).ToArray());
			else if (field.FieldType == typeof(AudioClip)) field.SetValue(scene, new AudioClip(name));
			else if (field.FieldType.IsSubclassOf(typeof(Component)))
			{
				GameObject holder = new GameObject(name);
				if (field.FieldType == typeof(VoiceSounds)) holder.AddComponent<AudioSource>();
				field.SetValue(scene, holder.AddComponent(field.FieldType));
			}
			if (tools.Contains(name)) ((GameObject)field.GetValue(scene)).AddComponent(clean ? typeof(TowelScript) : typeof(ScaleItween));
		}
		// This assumes an active object carries VoiceSounds, which the loop above only makes when
		// the scene script has a VoiceSounds field.
		UnityEngine.Object.FindObjectOfType<VoiceSounds>().voiceClips = new[] { new AudioClip("WellDone"), new AudioClip("GreatJob") };
		// The remaining arguments set fields after the defaults above: cleanFace=true becomes the
		// bool true through Convert.ChangeType. Only the text between the first and second '=' is
		// used.
		foreach (string[] pair in args.Skip(1).Select(a => a.Split('=')))
		{
			FieldInfo field = script.GetField(pair[0]);
			field.SetValue(scene, Convert.ChangeType(pair[1], field.FieldType));
		}
		// Report records a baseline, and then the first frame runs every Start, so the first
		// report that Main prints shows what Start changed.
		shown.Clear();
		alphas.Clear();
		Report();
		Player.Frame(1 / 30f);
		return scene;
	}

	static GameObject Make(string name, bool show)
	{
		GameObject made = new GameObject(name);
		made.AddComponent<Animation>();
		made.AddComponent<Image>().color = new Color(1, 1, 1, clear.Contains(name) ? 0 : 1);
		made.SetActive(show);
		return made;
	}

	static AnimationClip Clip(Animation animation, string name, string end)
	{
		AnimationClip clip = new AnimationClip { name = name, length = 3 };
		clip.AddEvent(new AnimationEvent { functionName = end, time = clip.length });
		animation.AddClip(clip, name);
		return clip;
	}

	// One line of input: `<Handler> [x y] [frames]`, `wait N` or `key Escape`; frames are 1/30 s.
	public static void Touch(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// "wait 30" runs 30 frames, about one second, with the button up.
		if (words[0] == "wait") { Frames(int.Parse(words[1]), null); return; }
		// The key is down in the first of the two frames and up in the second.
		if (words[0] == "key") { Input.PressKey(Enum.Parse<KeyCode>(words[1])); Frames(2, null); return; }
		// The first script, in creation order, on any object (active or not) with a public method
		// of that name.
		MonoBehaviour handler = Player.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s => s.GetType().GetMethod(words[0]) != null);
		if (handler == null) { Console.WriteLine("no script of this scene has " + words[0]); return; }
		MethodInfo method = handler.GetType().GetMethod(words[0]);
		// The position is set only when x and y are given; otherwise the pointer stays where the
		// last touch left it.
		if (words.Length > 2) Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
		Input.mouseButton = true;
		// An even word count means the last word is the frame count: "Tap 100 200 5" and "Tap 5"
		// hold for 5 frames, while "Tap 100 200" holds for 1. The method is invoked before each
		// frame while the button is held.
		Frames(words.Length % 2 == 0 ? int.Parse(words[words.Length - 1]) : 1, () => method.Invoke(handler, null));
		Input.mouseButton = false;
	}

	static void Frames(int count, Action touch)
	{
		// This stops early once a level is loaded, so nothing more runs after the scene ends.
		for (int i = 0; i < count && Application.loadedLevelName == null; i++)
		{
			if (touch != null) touch();
			Player.Frame(1 / 30f);
		}
	}

	// The step, and what changed since the last report: objects shown or hidden, image alphas, sounds, level, URL.
	public static string Report()
	{
		List<string> said = new List<string> { "step " + scene.GetType().GetField("step").GetValue(scene) };
		foreach (GameObject o in Player.objects)
		{
			bool was;
			// An object first seen counts as shown only if it is active; an object seen before
			// counts only when its activeSelf flipped.
			if (shown.TryGetValue(o, out was) ? was != o.activeSelf : o.activeSelf) said.Add((o.activeSelf ? "shown " : "hidden ") + o.name);
			shown[o] = o.activeSelf;
			Image image = o.GetComponent<Image>();
			// Objects without an Image record null; an object's first alpha is only recorded,
			// never reported.
			string alpha = image == null ? null : image.color.a.ToString("0.00"), before;
			if (alphas.TryGetValue(o, out before) && before != alpha) said.Add(o.name + " alpha " + alpha);
			alphas[o] = alpha;
		}
		if (AudioSource.played.Count > 0) said.Add("played " + string.Join(", ", AudioSource.played));
		AudioSource.played.Clear();
		if (Application.loadedLevelName != null) said.Add("loaded " + Application.loadedLevelName);
		if (Application.openedURL != null) said.Add("opened " + Application.openedURL);
		// The URL is cleared so that it is reported once, while a loaded level is reported every
		// time.
		Application.openedURL = null;
		return string.Join("; ", said);
	}
}
