// Stand-in for the Unity engine: the base of every engine object, its fake null, destroy, clone and find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Destroyed objects act as null: they compare equal to null and convert to false. Instantiate
	/// clones a GameObject tree, and Cloner then copies each non-Transform component's fields,
	/// remapping Objects through the clone map. Any other object gets a shallow MemberwiseClone.
	/// </summary>
	public class Object
	{
		internal bool _destroyed;
		string _name = "";

		public string name
		{
			get { return this is Component c && c._gameObject != null ? c._gameObject.name : _name; }
			set { if (this is Component c && c._gameObject != null) c._gameObject.name = value; else _name = value ?? ""; }
		}
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, Time.time + t);
		}
		// Stand-in only: destroys the object now (tests).
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }

		internal virtual void DestroyNow() => _destroyed = true;

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject._dontDestroy = true;
		}

		// A GameObject (or a component's GameObject) is cloned with its children, its components' serialized fields
		// copied and references inside the cloned tree pointing at the clones; Awake/OnEnable run once it is built.
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		static Object Clone(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("Instantiate: the original is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy._name = original._name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = srcGo.CloneTree(map, null);
			root.name = srcGo.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) Cloner.CopyFields(c, (Component)pair.Value, map);
			root.RefreshTree();
			return map[original];
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go._components)
					if (type.IsInstanceOfType(c) && !c._destroyed) list.Add(c);
			}
			return list.ToArray();
		}
	}

	// Copies the serialized fields of a component into its clone, remapping references inside the cloned tree.
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type t)
		{
			if (_fields.TryGetValue(t, out var f)) return f;
			var list = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(Object) && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (fi.IsInitOnly || fi.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					bool engineType = fi.DeclaringType.Namespace == "UnityEngine";
					if (engineType || fi.IsPublic || fi.IsDefined(typeof(SerializeField), true)) list.Add(fi);
				}
			return _fields[t] = list.ToArray();
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo fi in Fields(src.GetType())) fi.SetValue(dst, CopyValue(fi.GetValue(src), map));
			if (src is Behaviour b) ((Behaviour)dst)._enabled = b._enabled;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array a)
			{
				Array c = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			if (!t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object c = Activator.CreateInstance(t);
				CopyFields(v, c, map);
				return c;
			}
			// Any other value, such as a Dictionary or an instance of a class without
			// [Serializable], is shared by reference with the clone; Unity does not serialize such
			// fields, so its clone keeps its own initial value.
			return v;
		}
	}
}
