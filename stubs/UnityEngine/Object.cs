// Stand-in for the Unity engine, not Unity's code: objects, game objects, components and
// transforms, with only the members that the scripts of src/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		// Clones the whole hierarchy; references into it are pointed at the clone's counterparts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, clones);
			foreach (KeyValuePair<Object, Object> pair in clones) {
				CopyFields(pair.Key, pair.Value, clones);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return clones[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> clones) {
			GameObject copy = new GameObject();
			clones[source] = copy;
			clones[source.transform] = copy.transform;
			foreach (Component component in source.components.Where(c => !(c is Transform))) {
				clones[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
			}
			foreach (Transform child in source.transform) {
				Clone(child.gameObject, clones).transform.Attach(copy.transform);
			}
			return copy;
		}

		// The engine's own fields and the scripts' public fields are copied, as Unity serializes them.
		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> clones) {
			for (Type type = source.GetType(); type != typeof(object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// A private script field is never copied here, even when marked
					// SerializeField, which Unity does copy.
					if (field.IsDefined(typeof(NonSerializedAttribute), false) || !field.IsPublic && type.Assembly != typeof(Object).Assembly) {
						continue;
					}
					object value = field.GetValue(source);
					Object inside;
					if (value is Object && clones.TryGetValue((Object)value, out inside)) {
						value = inside;
					}
					field.SetValue(copy, value);
				}
			}
		}

		// Only game objects are destroyed here, at the end of the frame.
		public static void Destroy(Object obj) {
			// A component passed here queues null, which Remove skips, so it stays; Unity would
			// destroy that component.
			Engine.destroyQueue.Add(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.scene.SelectMany(g => g.GetComponents<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public int layer;
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool kept;
		[NonSerialized] Transform ownTransform;

		public GameObject() {
			name = "New Game Object";
			ownTransform = Add(new Transform());
			Engine.scene.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		internal T Add<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new() {
			// Awake runs at the start of the next frame here, while Unity calls it inside
			// AddComponent on an active object.
			return Add(new T());
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// Every object here is active, so includeInactive changes nothing.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform) {
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public static GameObject Find(string name) {
			// A name containing a slash is compared as a whole string here, while Unity reads it
			// as a path through the hierarchy.
			return Engine.scene.FirstOrDefault(g => g.name == name);
		}
	}

	public class Component : Object
	{
		[field: NonSerialized] public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	// World position = parent's world position + parent's world scale × localPosition; no rotation.
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Scale(parentTransform.lossyScale, localPosition, 1); }
			set { localPosition = parentTransform == null ? value : Scale(value - parentTransform.position, parentTransform.lossyScale, -1); }
		}

		internal Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Scale(parentTransform.lossyScale, localScale, 1); }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				Attach(value);
				position = world;
			}
		}

		internal void Attach(Transform newParent) {
			if ((object)parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if ((object)newParent != null) {
				newParent.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		// Multiplies a by b component-wise, or divides with a power of -1.
		static Vector3 Scale(Vector3 a, Vector3 b, int power) {
			return new Vector3(a.x * (float)Math.Pow(b.x, power), a.y * (float)Math.Pow(b.y, power), a.z * (float)Math.Pow(b.z, power));
		}
	}
}
