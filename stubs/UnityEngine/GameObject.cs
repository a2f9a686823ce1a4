// Stand-in for the Unity engine: GameObject, its components, activation, tags and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A scene-object model kept in memory. Each GameObject owns a component list whose first entry
	/// is its Transform, and it registers in Engine.Objects unless it is an asset. Lookups walk
	/// that list or the transform tree. Activation changes refresh every component below the
	/// object. Destroying runs GoDown(false) and then GoDown(true) on every behaviour before it
	/// marks and unregisters the tree.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true, _dontDestroy, _isAsset;
		string _tag = "Untagged";

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			_isAsset = isAsset;
			var tr = new Transform();
			tr._gameObject = this;
			_components.Add(tr);
			if (!isAsset) Engine.Objects.Add(this);
		}

		public Transform transform => (Transform)_components[0];
		public GameObject gameObject => this;
		// Stand-in only: the tag the host's scenes and tests give an object (the scripts compare it).
		public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
		public bool CompareTag(string t) => _tag == t;
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed) return false;
				for (Transform t = transform; t != null; t = t._parent)
					if (!t._gameObject._activeSelf || t._gameObject._isAsset) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			RefreshTree();
		}

		// Brings every behaviour below this object in line with its active/enabled state.
		internal void RefreshTree()
		{
			foreach (Transform t in transform.SelfAndDescendants().ToArray())
				foreach (Component c in t.gameObject._components.ToArray())
					c.Refresh();
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in rc._types)
					if (GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			c.Refresh();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component[] GetComponents(Type type) => _components.Where(c => type.IsInstanceOfType(c) && !c._destroyed).ToArray();
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy) continue;
				if (path.Contains("/") ? go.transform.Path() == path || go.transform.Path().EndsWith("/" + path) : go.name == path) return go;
			}
			return null;
		}
		/// <summary>
		/// A tag that no active object carries gives null in this stub, unlike Unity, which throws
		/// when the tag is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g._tag == tag && g.activeInHierarchy);


		// Messages reach public and private methods of the scripts on active objects, with or without the one argument.
		// Stand-in only: a message without an argument, as the host and the stand-ins send it.
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Deliver(new[] { this }, methodName, value, options);
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Deliver(transform.SelfAndDescendants().Select(t => t.gameObject).ToArray(), methodName, parameter, options);
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(name) { _activeSelf = _activeSelf, _tag = _tag };
			map[this] = go;
			Transform src = transform, dst = go.transform;
			map[src] = dst;
			dst._localPosition = src._localPosition;
			dst._localRotation = src._localRotation;
			dst._localScale = src._localScale;
			if (parent != null) dst.SetParent(parent, false);
			foreach (Component c in _components)
			{
				if (c is Transform || c._destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = go;
				go._components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src._children.ToArray()) child.gameObject.CloneTree(map, dst);
			return go;
		}

		internal override void DestroyNow()
		{
			if (_destroyed) return;
			GameObject[] tree = transform.SelfAndDescendants().Select(t => t.gameObject).ToArray();
			foreach (GameObject g in tree)
				foreach (Component c in g._components.ToArray())
					if (c is Behaviour b) b.GoDown(false);
			foreach (GameObject g in tree)
				foreach (Component c in g._components.ToArray())
					if (c is Behaviour b) b.GoDown(true);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g._components) c._destroyed = true;
				g._destroyed = true;
				Engine.Objects.Remove(g);
			}
			transform.Detach();
		}
	}
}
