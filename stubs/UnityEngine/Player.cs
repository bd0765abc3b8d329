// Unity engine stand-in (Unity is not rebuilt): the player loop that calls the scripts in Unity's
// order, and what a host needs to drive it: load a scene, feed the mouse, keys and typed text,
// step a frame and show the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	class Routine {

		public MonoBehaviour owner;
		public IEnumerator body;
		public string name;
		public object wait;
		public float until;
		public int frame;
		public bool stopped;
	}

	public static class Player {

		internal static List<Routine> routines = new List<Routine>();
		internal static bool downloading;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject pressed;

		// Empties the world for a new scene.
		public static void Clear() {
			GameObject.all.Clear();
			routines.Clear();
			pressed = null;
			Input.held = Input.wasHeld = false;
			Input.key = KeyCode.None;
			GUI.focus = GUI.typed = GUI.field = null;
			Application.hasQuit = false;
		}

		// A press on target (null: on no object) at a screen point.
		public static void Press(GameObject target, Vector3 at) {
			pressed = target;
			Input.mousePosition = at;
			Input.held = true;
		}

		public static void Move(Vector3 at) {
			Input.mousePosition = at;
		}

		public static void Release() {
			Input.held = false;
		}

		public static void Key(KeyCode key) {
			Input.key = key;
		}

		public static void Type(string text) {
			GUI.typed = text;
		}

		// Runs one frame: mouse events, Start, Update, coroutines, OnGUI. True when it started a download.
		public static bool Step() {
			downloading = false;
			Time.frameCount++;
			Time.time += Time.deltaTime;
			if (pressed && Input.GetMouseButtonDown(0)) {
				Send(pressed, "OnMouseEnter");
				Send(pressed, "OnMouseDown");
			}
			if (pressed && Input.GetMouseButtonUp(0)) {
				Send(pressed, "OnMouseUp");
				Send(pressed, "OnMouseExit");
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.started && behaviour && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			Call("Update");
			foreach (Routine routine in routines.ToArray()) {
				if (Ready(routine))
					Resume(routine);
			}
			routines.RemoveAll(routine => routine.stopped);
			GUI.field = null;
			Call("OnGUI");
			Input.wasHeld = Input.held;
			Input.key = KeyCode.None;
			GUI.typed = null;
			return downloading;
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray()) {
				foreach (Component component in go.components) {
					if (component is MonoBehaviour)
						behaviours.Add((MonoBehaviour)component);
				}
			}
			return behaviours;
		}

		static void Call(string message) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.started && behaviour && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, message);
			}
		}

		internal static void Send(GameObject go, string message, params object[] args) {
			if (!go.activeInHierarchy)
				return;
			foreach (Component component in go.components.ToArray()) {
				if (component is MonoBehaviour)
					Call(component, message, args);
			}
		}

		// An exception thrown by a script is printed with its stack, and the loop goes on.
		static void Call(object target, string message, params object[] args) {
			MethodInfo method;
			if (!methods.TryGetValue((target.GetType(), message), out method)) {
				method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(target.GetType(), message)] = method;
			}
			try {
				if (method != null)
					method.Invoke(target, args);
			}
			catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}

		// A coroutine runs at once to its first yield.
		internal static void Begin(MonoBehaviour owner, IEnumerator body, string name) {
			Routine routine = new Routine { owner = owner, body = body, name = name };
			routines.Add(routine);
			Resume(routine);
		}

		// Never in the frame in which it last ran; WaitForSeconds on game time; a WWW once downloaded.
		static bool Ready(Routine routine) {
			if (routine.stopped || routine.frame == Time.frameCount)
				return false;
			if (routine.wait is WaitForSeconds)
				return Time.time >= routine.until;
			if (routine.wait is WWW)
				((WWW)routine.wait).Wait();
			return true;
		}

		static void Resume(Routine routine) {
			routine.frame = Time.frameCount;
			try {
				if (!routine.body.MoveNext()) {
					routine.stopped = true;
					return;
				}
				routine.wait = routine.body.Current;
				if (routine.wait is WaitForSeconds)
					routine.until = Time.time + ((WaitForSeconds)routine.wait).seconds;
			}
			catch (Exception e) {
				Console.WriteLine(e);
				routine.stopped = true;
			}
		}

		// Prints each sprite and text that can be seen on the active objects in hierarchy order, and the GUI field.
		public static void Show() {
			foreach (GameObject go in GameObject.all) {
				if (go.transform.parent == null)
					Show(go.transform);
			}
			if (GUI.field != null)
				Console.WriteLine("field: " + GUI.field);
		}

		static void Show(Transform t) {
			if (!t.gameObject.activeSelf)
				return;
			SpriteRenderer sprite = t.gameObject.GetComponent<SpriteRenderer>();
			TextMesh text = t.gameObject.GetComponent<TextMesh>();
			if (sprite && sprite.sprite && sprite.color.a > 0) {
				Vector3 p = t.position;
				Console.WriteLine("sprite " + t.name + " " + t.tag + " (" + p.x.ToString("F2") + ", " + p.y.ToString("F2") + ")" + (sprite.enabled ? "" : " hidden"));
			}
			if (text && text.color.a > 0 && text.text != string.Empty)
				Console.WriteLine("text " + t.name + ": " + text.text);
			foreach (Transform child in t.children)
				Show(child);
		}
	}
}
