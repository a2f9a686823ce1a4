// Stand-in for the Unity engine: the frame loop, scene loading and message delivery behind the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Stand-in only: runs the engine's frames.
	public static class FrameDriver
	{
		// Stand-in only: Time.deltaTime per frame at timeScale 1.
		public const float kStepSeconds = 0.05f;

		// Stand-in only: runs one frame.
		public static void Step() => Engine.Step();

		// Stand-in only: runs the given number of frames.
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Engine.Step(); }

		// Stand-in only: runs frames until done() holds (checked before each frame); false if maxFrames ran out.
		public static bool RunUntil(Func<bool> done, int maxFrames = 20000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Engine.Step();
			}
			return done();
		}

		// Stand-in only: destroys every object; clears time, input, pending loads, the loaded scene name, PlayerPrefs in memory
		// (read back from the file on next use) and the engine's statics. Registered scene builders stay.
		public static void Reset() => Engine.Reset();
	}

	// Stand-in only: the scene builders that Application.LoadLevel runs.
	public static class SceneManagerStandIn
	{
		internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

		// Stand-in only: registers the code that builds a scene's objects.
		public static void Register(string sceneName, Action build)
		{
			Builders[sceneName] = build;
		}
	}

	static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> _pendingOps = new List<AsyncOperation>();
		static string _pendingLevel;
		static AsyncOperation _pendingLevelOp;

		internal static string PendingLevel => _pendingLevel;

		internal static void QueueDestroy(Object o, float when) => _destroys.Add(new KeyValuePair<Object, float>(o, when));
		internal static void CompleteNextFrame(AsyncOperation op) => _pendingOps.Add(op);

		static readonly List<KeyValuePair<string, AsyncOperation>> _additive = new List<KeyValuePair<string, AsyncOperation>>();
		internal static AsyncOperation QueueAdditive(string name)
		{
			var op = new AsyncOperation();
			_additive.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		internal static AsyncOperation QueueLevel(string name)
		{
			_pendingLevel = name;
			_pendingLevelOp = new AsyncOperation();
			return _pendingLevelOp;
		}

		internal static void Step()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (AsyncOperation op in _pendingOps.ToArray()) op._done = true;
			_pendingOps.Clear();

			foreach (MonoBehaviour b in LiveBehaviours())
				if (!b._startCalled && b._live) { b._startCalled = true; Messages.Call(b, "Start"); }
			foreach (GameObject go in Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go._components.ToArray())
					{
						if (c is MonoBehaviour mb) { if (mb._startCalled && mb._live) Messages.Frame(mb, 0); }
						else if (!c._destroyed && go._activeSelf && (!(c is Behaviour eb) || eb._live)) c.EngineTick(Time.deltaTime);
					}
			foreach (Coroutine co in Coroutines.ToArray())
				if (co.ReadyInFrame()) co.Advance();
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b._startCalled && b._live) Messages.Frame(b, 1);
			List<MonoBehaviour> guis = LiveBehaviours().FindAll(b => Messages.FrameCalls(b)[2] != null);
			GUI.Labels.Clear();
			if (guis.Count > 0)
				foreach (Event e in Input.FrameEvents())
					foreach (MonoBehaviour b in guis)
					{
						Event.current = e;
						if (b._live) Messages.Frame(b, 2);
					}
			Event.current = null;
			foreach (Coroutine co in Coroutines.ToArray())
				if (!co._done && co._wait is WaitForEndOfFrame) co.Advance();

			foreach (var d in _destroys.ToArray())
				if (d.Value <= Time.time) { _destroys.Remove(d); if (!d.Key._destroyed) d.Key.DestroyNow(); }
			if (_pendingLevel != null) LoadPending();
			foreach (var add in _additive.ToArray())
			{
				_additive.Remove(add);
				// An unregistered scene name builds nothing here but the operation still reports
				// done, while Unity logs an error for a scene missing from the build settings.
				if (SceneManagerStandIn.Builders.TryGetValue(add.Key, out Action build)) build();
				add.Value._done = true;
			}
			Input.EndFrame();
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				foreach (Component c in go._components)
					if (c is MonoBehaviour b && b._live) list.Add(b);
			return list;
		}

		static void LoadPending()
		{
			string name = _pendingLevel;
			AsyncOperation op = _pendingLevelOp;
			_pendingLevel = null;
			foreach (GameObject go in Objects.ToArray())
				if (go.transform._parent == null && !go._dontDestroy && !go._destroyed) go.DestroyNow();
			_destroys.RemoveAll(d => d.Key._destroyed);
			Application._loadedLevelName = name;
			// An unregistered name has still cleared the scene and set the level name by this
			// point, leaving the scene empty; Unity instead logs that a level missing from the
			// build settings can't be loaded and keeps the current scene.
			if (SceneManagerStandIn.Builders.TryGetValue(name, out Action build)) build();
			op._done = true;
		}

		internal static void Reset()
		{
			// Teardown code may create objects (a lazy singleton): those go too.
			for (int i = 0; i < 5 && Objects.Count > 0; i++)
				foreach (GameObject go in Objects.ToArray())
					if (go.transform._parent == null) go.DestroyNow();
			foreach (GameObject go in Objects.ToArray()) go.DestroyNow();
			Objects.Clear();
			Coroutines.Clear();
			_destroys.Clear();
			_pendingOps.Clear();
			_additive.Clear();
			_pendingLevel = null;
			_pendingLevelOp = null;
			Application.ResetState();
			Time.ResetState();
			Input.ResetState();
			PlayerPrefs.ResetState();
			Screen.ResetState();
			Random.InitState(0);
			GUI.Labels.Clear();
			Resources.ResetState();
		}

	}

	// Finds and calls script methods by name, public or private, as the engine's messages do.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> _cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			if (_cache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition() || SameSignature(o, m)))
						list.Add(m);
			return _cache[(type, name)] = list.ToArray();
		}

		static bool SameSignature(MethodInfo a, MethodInfo b)
		{
			return a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
		}

		static readonly Dictionary<Type, MethodInfo[]> _frameMethods = new Dictionary<Type, MethodInfo[]>();

		// Update, LateUpdate and OnGUI of a script, bound once as delegates (null when the script has none).
		internal static Action[] FrameCalls(MonoBehaviour b)
		{
			if (b._frameCalls != null) return b._frameCalls;
			Type t = b.GetType();
			if (!_frameMethods.TryGetValue(t, out MethodInfo[] ms))
				_frameMethods[t] = ms = new[] { "Update", "LateUpdate", "OnGUI" }.Select(n => Lifecycle(t, n)).ToArray();
			// A non-void Update, LateUpdate or OnGUI is called through Run here, so one returning
			// IEnumerator starts a new coroutine on each call; Unity rejects such a method with a
			// script error instead.
			return b._frameCalls = ms.Select(m => m == null ? null : m.ReturnType == typeof(void)
				? (Action)Delegate.CreateDelegate(typeof(Action), b, m) : () => Run(b, m, null)).ToArray();
		}

		// Calls a per-frame method: an exception is logged, as the engine does.
		internal static void Frame(MonoBehaviour b, int which)
		{
			Action a = FrameCalls(b)[which];
			if (a == null) return;
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static MethodInfo Lifecycle(Type t, string name) => Find(t, name).FirstOrDefault(x => x.GetParameters().Length == 0);

		// Lifecycle call: a parameterless method; one returning IEnumerator runs as a coroutine.
		internal static void Call(Component target, string name)
		{
			if (!(target is MonoBehaviour)) return;
			MethodInfo m = Lifecycle(target.GetType(), name);
			if (m != null) Run(target, m, null);
		}

		internal static object Invoke(Component target, string name, object value, bool wantsValue, out bool found)
		{
			MethodInfo[] ms = Find(target.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
				?? ms.FirstOrDefault();
			found = m != null;
			if (m == null) return null;
			if (wantsValue) return Call(target, m, value);
			Run(target, m, value);
			return null;
		}

		static object Call(Component target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": " + e.Message); }
			return null;
		}

		static void Run(Component target, MethodInfo m, object value)
		{
			object r = Call(target, m, value);
			if (r is IEnumerator e && target is MonoBehaviour mb && !mb._destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
		}

		internal static void Deliver(GameObject[] targets, string name, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject go in targets)
				foreach (Component c in go.activeInHierarchy ? go._components.ToArray() : new Component[0])
				{
					if (c._destroyed || !(c is MonoBehaviour)) continue;
					Invoke(c, name, value, false, out bool found);
					any |= found;
				}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage: nothing receives " + name + ".");
		}
	}
}
