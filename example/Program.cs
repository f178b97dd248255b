/*
 * Runs the game without a screen, driven by a text script. Main builds a Host and feeds it each
 * line of standard input until the input ends or the game asks to quit, then calls End so the
 * PlayerPrefs are saved. The Host constructor resets the Player, points persistentDataPath at the
 * save folder, registers the scenes and asks for SplashScreen. It then runs one frame so that
 * scene is built before the first command. Run turns each command into one of these: frames,
 * pointer or escape input, a UI action on a named object, or a printed dump of the scene tree or
 * the PlayerPrefs. All printing goes to the TextWriter the Host was given.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: starts the game in SplashScreen and runs frames on the commands
/// typed on standard input, one a line (see README.md). Its first argument is the folder for
/// Application.persistentDataPath, else save/ under the working folder.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host host = new Host(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "save"), Console.Out);
		string line;
		// The loop stops on end of input, on a quit command, or when a frame sets
		// Player.quitRequested; the last two set Ended.
		while (!host.Ended && (line = Console.ReadLine()) != null)
			host.Run(line);
		// This runs on every exit path, including plain end of input, so the PlayerPrefs are
		// always saved.
		host.End();
		return 0;
	}
}

public class Host
{
	readonly TextWriter output;

	public bool Ended { get; private set; }

	public Host(string dataPath, TextWriter output)
	{
		this.output = output;
		Player.Reset();
		Application.persistentDataPath = dataPath;
		Scenes.Register();
		Application.LoadLevel("SplashScreen");
		// Frame builds a scene only while a level is pending, so without this frame the first
		// command would find no objects.
		Player.Frame();
	}

	public void Run(string line)
	{
		// RemoveEmptyEntries means repeated spaces between words don't shift the arguments, and a
		// blank line is ignored.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || Ended)
			return;
		switch (words[0])
		{
			case "frames":
				// A missing count throws IndexOutOfRangeException and a non-number throws
				// FormatException; nothing here catches either.
				Frames(int.Parse(words[1]));
				break;
			case "wait":
				// Seconds are counted at 60 frames each and rounded, so "wait 0.5" gives 30 frames
				// and "wait 0.005" gives none.
				Frames((int)Math.Round(Number(words[1]) * 60));
				break;
			case "click":
				Act(words, go => go.GetComponent<Button>(), button => button.onClick.Invoke());
				break;
			case "slide":
				// Only the name is passed on, so the third word is the new value rather than an
				// index, and the first active slider of that name is used.
				Act(words.Take(2).ToArray(), go => go.GetComponent<Slider>(), slider => slider.value = Number(words[2]));
				break;
			case "drag":
				Act(words.Take(2).ToArray(), go => go.GetComponent<ScrollRect>(), scroll => scroll.Drag(Number(words[2])));
				// The drag is then given frames to play out, one per dragStep of distance rounded
				// up; a drag of 2.5 steps in either direction gives 3 frames.
				Frames((int)Math.Ceiling(Math.Abs(Number(words[2])) / ScrollRect.dragStep));
				break;
			case "down":
				Input.Press(new Vector3(Number(words[1]), Number(words[2]), 0));
				// Each pointer command is followed by one frame so scripts see it in Update; Frame
				// clears Input at its end, so the press lasts that frame only.
				Frames(1);
				break;
			case "move":
				Input.Move(new Vector3(Number(words[1]), Number(words[2]), 0));
				Frames(1);
				break;
			case "up":
				Input.Release(new Vector3(Number(words[1]), Number(words[2]), 0));
				Frames(1);
				break;
			case "key":
				// Any words after "key" are ignored; escape is the only key sent.
				Input.PressEscape();
				Frames(1);
				break;
			case "dump":
				Dump(words.Length > 1 ? words[1] : null);
				break;
			case "prefs":
				foreach (string entry in PlayerPrefs.Entries)
					output.WriteLine(entry);
				break;
			case "quit":
				Ended = true;
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
	}

	// Saves the PlayerPrefs, as Unity does at quit.
	public void End()
	{
		Ended = true;
		PlayerPrefs.Save();
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Ended; i++)
		{
			Player.Frame();
			Ended = Player.quitRequested;
		}
	}

	// Acts on the component of the active object NAME (the K-th of that name) in the next frame.
	void Act<T>(string[] words, Func<GameObject, T> component, Action<T> act) where T : Component
	{
		// The index is 1-based. "click Play 2" skips the first active Play with a Button and takes
		// the second. An index of 0 skips nothing.
		int index = words.Length > 2 ? int.Parse(words[2]) : 1;
		Player.Frame(() =>
		{
			// Objects of that name that lack the component are skipped before counting, so K
			// counts only matching objects.
			T target = Player.sceneObjects.Where(go => go.name == words[1] && go.activeInHierarchy)
				.Select(component).Where(c => c != null).Skip(index - 1).FirstOrDefault();
			if (target != null)
				act(target);
			else
				output.WriteLine("no active " + words[1] + (words.Length > 2 ? " " + index : string.Empty) + " with a " + typeof(T).Name);
		});
		// A click's handler can ask to quit, which ends the host like a quit inside Frames.
		Ended = Player.quitRequested;
	}

	void Dump(string name)
	{
		output.WriteLine("scene " + SceneManager.GetActiveScene().name);
		// With no name, every active root object is printed with its tree. With a name, each
		// active object of that name starts its own tree at depth 0, even if it is a child.
		foreach (GameObject go in Player.sceneObjects.Where(go => go.activeInHierarchy && (name == null ? go.transform.parent == null : go.name == name)))
			Dump(go, 0);
	}

	void Dump(GameObject go, int depth)
	{
		Vector3 p = go.transform.position;
		Vector2 size = ((RectTransform)go.transform).sizeDelta;
		string line = new string(' ', 2 * depth) + go.name + " at (" + Format(p.x) + ", " + Format(p.y) + ") size " + Format(size.x) + "x" + Format(size.y)
			+ " scale " + Format(go.transform.localScale.x);
		Text text = go.GetComponent<Text>();
		RawImage raw = go.GetComponent<RawImage>();
		Image image = go.GetComponent<Image>();
		AudioSource audio = go.GetComponent<AudioSource>();
		Slider slider = go.GetComponent<Slider>();
		LineRenderer lineRenderer = go.GetComponent<LineRenderer>();
		ParticleSystem particles = go.GetComponent<ParticleSystem>();
		ScrollRect scroll = go.GetComponent<ScrollRect>();
		if (text != null)
			line += " text \"" + text.text + "\" size " + text.fontSize;
		if (raw != null)
			line += " texture " + (raw.texture ? (raw.texture.name + " ").TrimStart() + raw.texture.width + "x" + raw.texture.height : "none");
		if (image != null)
			line += " sprite " + (image.sprite ? image.sprite.name : "none") + (image.enabled ? string.Empty : " disabled");
		if (audio != null)
			line += " clip " + Name(audio.clip) + " volume " + Format(audio.volume) + " played " + Name(audio.played);
		if (slider != null)
			line += " value " + Format(slider.value);
		if (lineRenderer != null)
			line += " points " + lineRenderer.positionCount + " colour " + Format(lineRenderer.startColor.r) + " " + Format(lineRenderer.startColor.g) + " " + Format(lineRenderer.startColor.b);
		if (particles != null)
			line += " emission " + Format(particles.emissionRate);
		if (scroll != null)
			line += " horizontal " + scroll.horizontal;
		output.WriteLine(line);
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf)
				Dump(child.gameObject, depth + 1);
	}

	static string Name(UnityEngine.Object o)
	{
		return o ? o.name : "none";
	}

	static string Format(float value)
	{
		// At most two decimals and no trailing zeros, in invariant culture: 12.345 prints as
		// 12.35, 3.0 as 3 and 0.5 as 0.5.
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static float Number(string word)
	{
		// Invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
