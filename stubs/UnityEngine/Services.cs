// Part of the stand-in for the Unity engine (see Engine.cs): time, input, screen, settings, files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at a sixtieth of a second, unlike Unity, where it is the measured length of the
		/// last frame; time likewise counts frames at 60 a second.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }

		public static float time { get { return Player.frameCount / 60f; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080, unlike Unity, which reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 1920; } }

		public static int height { get { return 1080; } }
	}

	public static class Input
	{
		static bool mouseDown, mouseUp, escape;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 can read as down or up here, while Unity reports the other mouse
			// buttons too.
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && escape;
		}

		// The host's side: each flag holds for the one frame that follows.
		public static void Press(Vector3 position)
		{
			mousePosition = position;
			mouseDown = true;
		}

		public static void Move(Vector3 position)
		{
			mousePosition = position;
		}

		public static void Release(Vector3 position)
		{
			mousePosition = position;
			mouseUp = true;
		}

		public static void PressEscape()
		{
			escape = true;
		}

		internal static void Clear()
		{
			mouseDown = mouseUp = escape = false;
		}
	}

	public static class Application
	{
		static string dataPath;

		// Chosen by the host; a new folder means the PlayerPrefs are read from there again.
		public static string persistentDataPath
		{
			get { return dataPath; }
			set
			{
				dataPath = value;
				Directory.CreateDirectory(value);
				PlayerPrefs.values = null;
			}
		}

		public static void LoadLevel(string name)
		{
			Player.levelToLoad = name;
		}

		public static void Quit()
		{
			Player.quitRequested = true;
		}
	}

	// Kept in a file in persistentDataPath, a line a key: key, type, value.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values;

		static string FileName { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FileName))
					{
						foreach (string[] parts in File.ReadAllLines(FileName).Select(l => l.Split('\t')))
						{
							values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
								: parts[1] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Entries);
		}

		// The host's side: each key as its line in the file.
		public static IEnumerable<string> Entries
		{
			get
			{
				return Values.OrderBy(pair => pair.Key, StringComparer.Ordinal).Select(pair => pair.Key + "\t"
					+ (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Reads Resources/<path>.png beside the program.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load<Texture2D>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			Texture2D texture = new Texture2D(0, 0) { name = Path.GetFileName(path) };
			texture.LoadImage(File.ReadAllBytes(file));
			if (typeof(T) == typeof(Sprite))
				return new Sprite { name = texture.name } as T;
			return texture as T;
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				// Takes the first active object that has a Camera, unlike Unity, which returns the
				// first enabled camera tagged MainCamera.
				return Player.objects.Where(go => go && go.InScene && go.activeInHierarchy)
					.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}

		// A world unit is a screen pixel.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera camera, Vector3 worldPoint)
		{
			return worldPoint;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera camera)
		{
			Vector3[] corners = new Vector3[4];
			rect.GetWorldCorners(corners);
			return screenPoint.x >= corners[0].x && screenPoint.x <= corners[2].x && screenPoint.y >= corners[0].y && screenPoint.y <= corners[2].y;
		}
	}
}
