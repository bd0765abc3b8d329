// Unity engine stand-in (Unity is not rebuilt): the scene's objects and components that the
// scripts call, kept as Unity keeps them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// False once destroyed, as in Unity.
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>
		/// Unlike Unity, which delays destruction to the end of the frame and can also destroy a
		/// component, this stub removes the object and its children at once and throws on anything
		/// that is not a GameObject.
		/// </summary>
		public static void Destroy(Object obj) {
			((GameObject)obj).Remove();
		}
	}

	public class GameObject : Object {

		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Deactivating stops the coroutines of this object's behaviours and of its children's.
		public void SetActive(bool value) {
			if (!value) {
				foreach (Routine routine in Player.routines) {
					if (routine.owner.transform.IsIn(transform))
						routine.stopped = true;
				}
			}
			active = value;
		}

		// Fills the serialized fields as Unity's serializer does.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			Serialize(component);
			components.Add(component);
			return component;
		}

		static void Serialize(object target) {
			foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				Type type = field.FieldType;
				if (field.GetValue(target) != null)
					continue;
				if (type == typeof(string))
					field.SetValue(target, string.Empty);
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					field.SetValue(target, Activator.CreateInstance(type));
				else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)) {
					object value = Activator.CreateInstance(type);
					Serialize(value);
					field.SetValue(target, value);
				}
			}
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T)
					return (T)component;
			}
			return null;
		}

		/// <summary>
		/// Unlike Unity, a name with slashes is not read as a path here; only an exact name on an
		/// active object matches.
		/// </summary>
		public static GameObject Find(string name) {
			return all.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return all.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName, object value) {
			Player.Send(this, methodName, value);
		}

		internal void Remove() {
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Remove();
			transform.parent = null;
			all.Remove(this);
			destroyed = true;
			foreach (Component component in components)
				component.destroyed = true;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } }
	}

	// position = parent position + parent scale x localPosition; rotation is only kept.
	public class Transform : Component {

		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 rotation;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		Vector3 lossyScale {
			get {
				if (parent == null)
					return localScale;
				Vector3 s = parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position {
			get {
				if (parent == null)
					return localPosition;
				Vector3 p = parent.position, s = parent.lossyScale;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if (parent == null) {
					localPosition = value;
					return;
				}
				Vector3 p = parent.position, s = parent.lossyScale;
				localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			rotation = new Vector3(rotation.x + xAngle, rotation.y + yAngle, rotation.z + zAngle);
		}

		public Transform FindChild(string name) {
			return children.Find(child => child.name == name);
		}

		internal bool IsIn(Transform root) {
			for (Transform t = this; t != null; t = t.parent) {
				if (t == root)
					return true;
			}
			return false;
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		/// <summary>
		/// Unlike Unity, which refuses to start a coroutine on an inactive object and returns a
		/// Coroutine, this stub starts it regardless and returns nothing.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Player.Begin(this, routine, null);
		}

		public void StartCoroutine(string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Player.Begin(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		// Stops the coroutines started under that name, as Unity does.
		public void StopCoroutine(string methodName) {
			foreach (Routine routine in Player.routines) {
				if (routine.owner == this && routine.name == methodName)
					routine.stopped = true;
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class SpriteRenderer : Component {

		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public bool enabled = true;
	}

	public class Sprite : Object {

		// As Unity: no sprite when the rect reaches outside the texture.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height) {
				Debug.Log("Could not create a sprite: the rect is outside the texture");
				return null;
			}
			return new Sprite();
		}
	}

	public class Texture2D : Object {

		public readonly int width;
		public readonly int height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class TextMesh : Component {

		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	// Orthographic, size 5, on a 480 x 800 screen.
	public class Camera : Component {

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unit = 10f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}

	public class BoxCollider2D : Component {

		public Vector2 size;
	}

	public class HideInInspector : Attribute {
	}
}
