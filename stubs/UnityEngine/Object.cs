// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform: a plain tree
// of objects that Host runs. It is not Unity's code and does only what the scripts in src/ rely on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj) {
				Host.pendingDestroys.Add(obj);
			}
		}

		// Clones a GameObject, or a component's GameObject, with its children and components.
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = source.CloneInto(null, copies);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component) {
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			if (clone.activeSelf) {
				Host.Activate(clone);
			}
			return (T)copies[original];
		}

		// Copies the engine's own fields and the scripts' public ones, as Unity serializes them; references
		// to objects inside the cloned hierarchy point at their copies.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies) {
			for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType) {
				bool engine = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (field.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && !field.IsPublic)) {
						continue;
					}
					object value = field.GetValue(from);
					if (value is Object[] array) {
						Array mapped = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++) {
							mapped.SetValue(Map(array[i], copies), i);
						}
						value = mapped;
					}
					else if (value is Object o) {
						value = Map(o, copies);
					}
					else if (value != null && !(value is string) && !field.FieldType.IsValueType) {
						continue;
					}
					field.SetValue(to, value);
				}
			}
		}

		static Object Map(Object o, Dictionary<Object, Object> copies) {
			return !ReferenceEquals(o, null) && copies.TryGetValue(o, out Object copy) ? copy : o;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Host.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Host.Activate(this);
			}
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
			if (activeInHierarchy) {
				Host.Awaken(c);
			}
			return c;
		}

		// Active objects only.
		public static GameObject FindGameObjectWithTag(string tag) {
			return Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> copies) {
			GameObject clone = new GameObject(name) { tag = tag, active = active };
			copies[this] = clone;
			copies[transform] = clone.transform;
			clone.transform.parentT = parent;
			if (parent != null) {
				parent.children.Add(clone.transform);
			}
			foreach (Component c in components) {
				if (!(c is Transform)) {
					copies[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.CloneInto(clone.transform, copies);
			}
			return clone;
		}
	}

	public class Component : Object {
		[field: NonSerialized] public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	// Its messages (Awake, OnEnable, Start, Update and the contact messages) are found by name; see Host.
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;
	}

	// Position is the parent's position plus localPosition; the parents' rotation and scale are not applied.
	public class Transform : Component {
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }

		// The world position is kept.
		public void SetParent(Transform newParent) {
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (parentT != null) {
				parentT.children.Remove(this);
			}
			parentT = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
			position = world;
			if (!was && gameObject.activeInHierarchy) {
				Host.Activate(gameObject);
			}
		}
	}
}
