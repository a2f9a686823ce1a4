// Stand-in for the Unity engine: Resources and the asset types (text from files, art as blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
		static readonly string[] _textExtensions = { ".txt", ".xml", ".bytes" };

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			if (_loaded.TryGetValue(key, out Object cached) && cached) return cached;
			Object asset = Create(path, type);
			if (asset != null) _loaded[key] = asset;
			return asset;
		}

		/// <summary>
		/// Unity gives null for a path with no asset, but here only a missing text asset gives
		/// null: other types get a blank object of that name.
		/// </summary>
		static Object Create(string path, Type type)
		{
			string file = FindText(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			if (type == typeof(TextAsset)) return null;
			string name = Path.GetFileName(path);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var prefab = new GameObject(name, true);
				if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) && !type.IsAbstract) prefab.AddComponent(type);
				return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
			}
			Object art;
			try { art = type == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { return null; }
			art.name = name;
			return art;
		}

		static string FindText(string path)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in _textExtensions)
				if (File.Exists(basePath + ext)) return basePath + ext;
			return null;
		}

		public static void UnloadAsset(Object asset)
		{
			foreach (var pair in new List<KeyValuePair<string, Object>>(_loaded))
				if (ReferenceEquals(pair.Value, asset)) _loaded.Remove(pair.Key);
		}
		/// <summary>
		/// Unloads nothing in this stub, not even this cache: the operation is only marked done at
		/// the start of the next frame, while Unity frees the assets nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			Engine.CompleteNextFrame(op);
			return op;
		}
		internal static void ResetState() => _loaded.Clear();
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] bytes) => _bytes = bytes;
		public string text
		{
			get
			{
				int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
			}
		}
		public override string ToString() => text;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// Stand-in only: tests make materials with a shader.
	public sealed class Shader : Object
	{
		/// <summary>
		/// Never null here: any name gives a new shader, while Unity gives null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();

		// Stand-in only: a material of that shader (tests).
		public Material(Shader shader) => this.shader = shader;
		Material() { }
		public Shader shader { get; set; }
		public void SetFloat(string name, float value) => _props[name] = value;
		public float GetFloat(string name) => Get(name, 0f);
		T Get<T>(string name, T fallback) => _props.TryGetValue(name, out object v) && v is T t ? t : fallback;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount => vertices.Length;
		public Color[] colors { get; set; } = new Color[0];
		// Stand-in only: the getter, for tests (the scripts only set the colours).
		public Color32[] colors32
		{
			get { return Array.ConvertAll(colors, c => (Color32)c); }
			set { colors = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c); }
		}
		internal Mesh Copy()
		{
			return new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), uv = (Vector2[])uv.Clone(), triangles = (int[])triangles.Clone(), colors = (Color[])colors.Clone() };
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public enum WrapMode { Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		// Stand-in only: the setter, for tests (the scripts only read the length).
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}
}
