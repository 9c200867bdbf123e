// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour, run
// headless by Host. Only the members the game's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Gives the game's scripts Unity's Object, GameObject, Component and MonoBehaviour, copies
	/// hierarchies on Instantiate by reflection, and hands activation, waking and method calls to
	/// Host.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Copies the GameObject (or the component's GameObject) with its children and components.
		/// Public fields, and the stand-ins' own fields, are copied as Unity's serializer does;
		/// references into the copied hierarchy point at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy)
				Host.Activate(copy, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelfField = source.activeSelfField;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components)
			{
				if (component is Transform)
					continue;
				var clone = (Component)Activator.CreateInstance(component.GetType(), true);
				clone.attachedObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParentRaw(copy.transform);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(field.FieldType))
						continue;
					// Private fields of the game's own types are skipped even when marked
					// [SerializeField], which Unity's Instantiate does copy.
					bool serialized = field.IsPublic || type.Assembly == typeof(Object).Assembly;
					if (serialized)
						field.SetValue(to, CopyValue(field.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object unityObject)
				return map.TryGetValue(unityObject, out Object mapped) ? mapped : unityObject;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			// Any other reference value, such as a plain [Serializable] class instance, is shared
			// by original and copy here, whereas Unity gives the copy its own instance.
			return value;
		}

		/// <summary>Keeps the object's root GameObject when a new scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfField = true;
		[NonSerialized] internal bool isPrefab;
		[NonSerialized] internal bool keepOnLoad;
		[NonSerialized] Transform ownTransform;

		/// <summary>
		/// A plain field, so any string is accepted; Unity throws when a tag not defined in the
		/// project is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.attachedObject = this;
			components.Add(ownTransform);
			Host.objects.Add(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool activeSelf
		{
			get { return activeSelfField; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfField || destroyed)
					return false;
				Transform parent = ownTransform.parent;
				return parent == null ? !isPrefab : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was != activeInHierarchy)
				Host.Activate(this, !was);
		}

		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T), true);
			component.attachedObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy && !Host.loading)
				Host.Wake(behaviour);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component component in components)
				if (component is T match)
					found.Add(match);
			return found.ToArray();
		}

		/// <summary>Searches this object, then its active children depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			// The object itself is searched even when inactive, unlike Unity, which returns only
			// components on active objects.
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in ownTransform.children)
			{
				if (!child.gameObject.activeInHierarchy)
					continue;
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public bool CompareTag(string otherTag)
		{
			return tag == otherTag;
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>Calls the method of that name on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour behaviour)
					Host.Call(behaviour, methodName, value == null ? null : new object[] { value });
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject attachedObject;

		public GameObject gameObject
		{
			get { return attachedObject; }
		}

		public Transform transform
		{
			get { return attachedObject.transform; }
		}

		public override string name
		{
			get { return attachedObject.name; }
			set { attachedObject.name = value; }
		}

		public string tag
		{
			get { return attachedObject.tag; }
		}

		public bool CompareTag(string otherTag)
		{
			return attachedObject.CompareTag(otherTag);
		}

		public T GetComponent<T>()
		{
			return attachedObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return attachedObject.GetComponentInChildren<T>();
		}

	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
				{
					if (value)
						Host.Call(behaviour, "OnEnable", null);
					else
						Host.Call(behaviour, "OnDisable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// <summary>Runs the routine to its first yield now, then on with the frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			// An inactive object's coroutine is returned without running; Unity logs an error
			// instead.
			if (gameObject.activeInHierarchy)
				Host.Resume(coroutine);
			return coroutine;
		}

		/// <summary>Calls the method of that name on this script after the given scaled seconds.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.PendingInvoke { target = this, methodName = methodName, time = Time.time + time });
		}
	}
}
