// Stand-in for the Unity engine, which can't run here: objects, components, Instantiate and Destroy.
// Only the members the game's scripts call, plus the few the host needs to set scenes up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies the object with its children and components; fields that point into the original
		/// point into the copy. The copy enters the scene at once.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
			copy.name += "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(c, Remap(f.GetValue(c), map));
					}
				}
			}
			if (copy.activeSelf) {
				Engine.Toggle(copy, true);
			}
			return (T)map[original];
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.position = original.transform.position;
			copy.transform.Attach(parent);
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1)) {
				var c2 = (Component)c.MemberwiseClone();
				c2.gameObject = copy;
				copy.components.Add(c2);
				map[c] = c2;
			}
			foreach (Transform child in original.transform.children) {
				Clone(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object copy)) {
				return copy;
			}
			if (value is Object[] array) {
				var array2 = (Object[])array.Clone();
				for (int i = 0; i < array2.Length; i++) {
					array2[i] = (Object)Remap(array[i], map);
				}
				return array2;
			}
			return value;
		}

		/// <summary>Gone with its children at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject go) {
				Engine.doomed.Add(go);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, destroyed;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>A template for Instantiate that is no part of the scene, nor are its children.</summary>
		public static GameObject Prefab(string name) {
			return new GameObject(name) { prefab = true };
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.live);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene);
		internal bool live => inScene && activeInHierarchy;

		public void SetActive(bool value) {
			bool was = live;
			activeSelf = value;
			if (was != live) {
				Engine.Toggle(this, live);
			}
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>Positions are world positions: a child does not follow its parent.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();

		public void Translate(Vector3 translation) {
			position += translation;
		}

		public void SetParent(Transform parent) {
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			bool was = gameObject.live;
			Attach(parent);
			if (was != gameObject.live) {
				Engine.Toggle(gameObject, !was);
			}
		}

		internal void Attach(Transform parent) {
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}
	}

	/// <summary>The engine calls a script's Awake, OnEnable, Start, Update, OnDisable and OnTriggerEnter2D by name.</summary>
	public class MonoBehaviour : Component {
		internal bool awake, on, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
