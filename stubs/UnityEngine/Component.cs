// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour with the engine's lifecycle and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject.transform;
		public bool CompareTag(string t) => _gameObject.CompareTag(t);

		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => _gameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => _gameObject.BroadcastMessage(methodName, parameter, options);

		// The obsolete shortcuts of the old engine API.
		[Obsolete] public Collider collider => GetComponent<Collider>();
		[Obsolete] public Camera camera => GetComponent<Camera>();
		[Obsolete] public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		// Per-frame work of the engine's own components (animation clocks, particle lifetimes).
		internal virtual void EngineTick(float dt) { }
		// Called when the object may have been activated or deactivated.
		internal virtual void Refresh() { }

		internal override void DestroyNow()
		{
			if (_destroyed) return;
			// Destroying a Transform here destroys its whole object, while Unity refuses to
			// destroy a Transform component and logs an error instead.
			if (this is Transform) { _gameObject.DestroyNow(); return; }
			if (this is Behaviour b) { b.GoDown(false); b.GoDown(true); }
			_destroyed = true;
			_gameObject._components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true, _awoken, _live, _startCalled;

		public bool enabled { get { return _enabled; } set { if (_enabled == value) return; _enabled = value; Refresh(); } }

		internal override void Refresh()
		{
			if (_destroyed) return;
			bool active = _gameObject.activeInHierarchy;
			if (active && !_awoken)
			{
				_awoken = true;
				Messages.Call(this, "Awake");
				if (_destroyed) return;
				active = _gameObject.activeInHierarchy;
			}
			bool live = active && _enabled;
			if (live && !_live) { _live = true; Messages.Call(this, "OnEnable"); }
			else if (!live && _live) { _live = false; Messages.Call(this, "OnDisable"); }
			if (!active && this is MonoBehaviour mb) mb.StopAllCoroutines();
		}

		// First pass (destroy=false): OnDisable; second pass: coroutines stopped and OnDestroy.
		internal void GoDown(bool destroy)
		{
			if (!destroy)
			{
				if (_live) { _live = false; Messages.Call(this, "OnDisable"); }
				return;
			}
			if (this is MonoBehaviour mb) mb.StopAllCoroutines();
			if (_awoken) { _awoken = false; Messages.Call(this, "OnDestroy"); }
			_destroyed = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal Action[] _frameCalls;

		public Coroutine StartCoroutine(IEnumerator routine) => Launch(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!CanRun()) return null;
			IEnumerator routine = Messages.Invoke(this, methodName, value, true, out bool found) as IEnumerator;
			if (!found || routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Launch(routine, methodName);
		}

		bool CanRun()
		{
			if (_destroyed || !_gameObject.activeInHierarchy)
			{
				Debug.LogError("No coroutine starts on '" + name + "': its object is inactive.");
				return false;
			}
			return true;
		}

		Coroutine Launch(IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!CanRun()) return null;
			var co = new Coroutine(this, routine, method);
			_coroutines.Add(co);
			Engine.Coroutines.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(string methodName) { foreach (Coroutine c in _coroutines.ToArray()) if (c._method == methodName) c.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in _coroutines.ToArray()) if (c._routine == routine) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in _coroutines.ToArray()) c.Stop(); }

	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) => _seconds = seconds;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool _done;
		public bool isDone => _done;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal readonly string _method;
		internal object _wait;
		internal float _resumeTime;
		internal int _yieldFrame;
		internal bool _done;
		readonly List<Coroutine> _waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method) { _owner = owner; _routine = routine; _method = method; }

		internal void Advance()
		{
			if (_done) return;
			bool more;
			try { more = _routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (_done) return;
			if (!more) { Finish(); return; }
			object y = _routine.Current;
			_yieldFrame = Time.frameCount;
			if (y is IEnumerator ie)
			{
				y = _owner.StartCoroutine(ie);
				if (y == null) { Finish(); return; }
			}
			_wait = y;
			if (y is WaitForSeconds w) _resumeTime = Time.time + w._seconds;
			else if (y is Coroutine c && !c._done) c._waiters.Add(this);
		}

		// Whether the per-frame pass resumes this coroutine now (end-of-frame and nested waits resume elsewhere).
		internal bool ReadyInFrame()
		{
			if (_done || _yieldFrame >= Time.frameCount) return false;
			switch (_wait)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Time.time >= _resumeTime;
				case Coroutine c: return c._done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		internal void Stop()
		{
			if (_done) return;
			_done = true;
			_owner._coroutines.Remove(this);
			Engine.Coroutines.Remove(this);
		}

		void Finish()
		{
			Stop();
			foreach (Coroutine w in _waiters.ToArray())
				if (!w._done && w._wait == this) w.Advance();
		}
	}
}
