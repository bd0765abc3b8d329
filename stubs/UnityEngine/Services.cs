// Unity engine stand-in (Unity is not rebuilt): time, screen, input, GUI, PlayerPrefs, the
// application and WWW, as the scripts call them.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	// Game time: a fixed deltaTime a frame.
	public static class Time {

		public static readonly float deltaTime = 1f / 60;
		internal static float time;
		internal static int frameCount;
	}

	public static class Screen {

		public const int width = 480;
		public const int height = 800;
	}

	public enum KeyCode { None, Escape }

	public static class Input {

		internal static bool held, wasHeld;
		internal static KeyCode key;

		public static Vector3 mousePosition;

		/// <summary>
		/// The button number is ignored here; Unity tells buttons 0, 1 and 2 apart.
		/// </summary>
		public static bool GetMouseButton(int button) {
			return held;
		}

		public static bool GetMouseButtonDown(int button) {
			return held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return !held && wasHeld;
		}

		public static bool GetKeyDown(KeyCode keyCode) {
			return key == keyCode;
		}
	}

	public class GUIStyle {

		public int fontSize;
		public Vector2 contentOffset;
	}

	public class GUISkin {

		public GUIStyle textArea = new GUIStyle();
	}

	public static class GUI {

		public static GUISkin skin;
		internal static string nextName, focus, typed;

		// The text area drawn this frame, null when none is.
		public static string field;

		public static void SetNextControlName(string name) {
			nextName = name;
		}

		public static void FocusControl(string name) {
			focus = name;
		}

		// Typed text goes into the focused text area.
		public static string TextArea(Rect position, string text) {
			if (nextName != null && nextName == focus && typed != null) {
				text += typed;
				typed = null;
			}
			nextName = null;
			field = text;
			return text;
		}

		// True when a tap is released inside it (GUI points count from the top of the screen).
		public static bool Button(Rect position, string text) {
			nextName = null;
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonUp(0) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
	}

	// Kept in a file between runs, as the phone keeps them.
	public static class PlayerPrefs {

		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		public static void Open(string path) {
			file = path;
			values = null;
		}

		public static string GetString(string key) {
			string value;
			return Values().TryGetValue(key, out value) ? value : string.Empty;
		}

		/// <summary>
		/// Every set is written to the file at once; Unity writes on quit or Save.
		/// </summary>
		public static void SetString(string key, string value) {
			Values()[key] = value;
			File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
		}

		static Dictionary<string, string> Values() {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						string[] pair = line.Split('\t', 2);
						values[pair[0]] = pair[1];
					}
				}
			}
			return values;
		}
	}

	public static class Application {

		public static bool hasQuit;

		// The phone would open it.
		public static void OpenURL(string url) {
			Console.WriteLine("open: " + url);
		}

		public static void Quit() {
			hasQuit = true;
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// A real HTTP GET; HttpClient honours the http_proxy setting.
	public class WWW {

		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url) {
			Player.downloading = true;
			download = Get(url);
		}

		static async Task<byte[]> Get(string url) {
			try {
				return await (await client.GetAsync(url)).Content.ReadAsByteArrayAsync();
			}
			catch (Exception) {
				return new byte[0];
			}
		}

		internal void Wait() {
			download.Wait();
		}

		public string text { get { return Encoding.UTF8.GetString(download.Result); } }

		// The size in the PNG header; anything else gives Unity's 8 x 8 error picture.
		public Texture2D texture {
			get {
				byte[] bytes = download.Result;
				bool png = bytes.Length > 24 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG";
				return png ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20))) : new Texture2D(8, 8);
			}
		}
	}
}
