// Stand-in for the Unity engine: rendering, animation, particle, audio and collider components as plain data holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
						foreach (Component c in go._components)
							if (c is Camera cam && cam.enabled && !cam._destroyed) return cam;
				return null;
			}
		}

		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float orthographicSize { get; set; } = 5f;
		public float aspect => rect.height == 0 ? 1f : rect.width * Screen.width / (rect.height * Screen.height);

		// A simple orthographic camera looking along its forward axis.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographicSize, w = h * aspect;
			return new Vector3(l.x / (2f * w) + 0.5f, l.y / (2f * h) + 0.5f, l.z);
		}
	}

	public class Renderer : Component
	{
		// Stand-in only: the setter, for tests (the scripts only read it).
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		[NonSerialized] Mesh _own;
		public Mesh sharedMesh { get; set; }
		// The first read gives this filter its own copy of the shared mesh, as the engine does.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh != null && sharedMesh != _own) sharedMesh = _own = sharedMesh.Copy();
				return sharedMesh;
			}
			set { sharedMesh = _own = value; }
		}
	}

	public class Collider : Component
	{
		// Stand-in only: the getter, for tests (the scripts only set it).
		public bool enabled { get; set; } = true;
	}
	// Stand-in only: the collider the host's scenes and tests add (the scripts only look for a Collider).
	public class BoxCollider : Collider { }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal int _hash;
		internal float _time;
		// Stand-in only: how far the state has played (tests).
		public float normalizedTime => _time;
		[Obsolete] public int nameHash => _hash;
		// Stand-in only: whether it is the named state (tests).
		public bool IsName(string name) => Animator.StringToHash(name) == _hash;
	}

	// Plays named states of a one-second length; normalizedTime advances with game time and speed.
	public class Animator : Behaviour
	{
		int _state;
		float _stateTime;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }

		public static int StringToHash(string name) { unchecked { int h = (int)2166136261; foreach (char c in name) h = (h ^ c) * 16777619; return h; } }
		// Stand-in only: plays the named state from its start (tests).
		public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
		public void Play(int stateNameHash, int layer, float normalizedTime) { _state = stateNameHash; _stateTime = normalizedTime; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { _hash = _state, _time = _stateTime }; }
		internal override void EngineTick(float dt) => _stateTime += dt * speed;
	}

	public sealed class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
		public string name { get; private set; }
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length => clip.length;
	}

	// Legacy animation: clips by name; a playing state's time runs to its clip's length, unless the clip loops.
	public class Animation : Behaviour
	{
		readonly List<AnimationState> _states = new List<AnimationState>();
		// Stand-in only: the setter, for tests (the scripts only read the clip).
		public AnimationClip clip { get; set; }
		public bool isPlaying => _states.Any(s => s.enabled);
		// The default clip has its state too, under its name.
		public AnimationState this[string name]
		{
			get
			{
				if (clip != null && clip.name == name && !_states.Any(s => s.name == name)) AddClip(clip, name);
				return _states.FirstOrDefault(s => s.name == name);
			}
		}
		public void AddClip(AnimationClip c, string name) { _states.RemoveAll(s => s.name == name); _states.Add(new AnimationState(name, c)); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			Stop();
			s.enabled = true;
			return true;
		}
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public void Stop() { foreach (AnimationState s in _states) { s.enabled = false; s.time = 0f; } }

		internal override void EngineTick(float dt)
		{
			foreach (AnimationState s in _states.Where(s => s.enabled))
			{
				s.time += dt * s.speed;
				if (s.clip.wrapMode != WrapMode.Loop && s.clip.wrapMode != WrapMode.PingPong && s.clip.wrapMode != WrapMode.ClampForever && s.time >= s.length)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}

	// Plays on activation (playOnAwake) for its duration, or until stopped when looping.
	public class ParticleSystem : Component
	{
		public struct CollisionEvent
		{
			public Vector3 intersection { get; set; }
		}

		[NonSerialized] float _time;
		[NonSerialized] bool _playing, _wasActive;
		// Stand-in only: duration and loop, set by tests (the scripts do not read them).
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public int safeCollisionEventSize => _collisions.Count;
		public bool isPlaying => _playing;

		ParticleSystem[] Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() => Play(true);
		public void Play(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { if (!p._playing) p._time = 0f; p._playing = true; } }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p._playing = false; }
		[NonSerialized] readonly List<CollisionEvent> _collisions = new List<CollisionEvent>();
		public int GetCollisionEvents(GameObject go, CollisionEvent[] events)
		{
			int n = Math.Min(events.Length, _collisions.Count);
			_collisions.CopyTo(0, events, 0, n);
			return n;
		}
		// Stand-in only: the particles hit other at that point; both objects get OnParticleCollision, as from the engine's physics.
		public void Collide(GameObject other, Vector3 intersection)
		{
			_collisions.Add(new CollisionEvent { intersection = intersection });
			gameObject.SendMessage("OnParticleCollision", other, SendMessageOptions.DontRequireReceiver);
			other.SendMessage("OnParticleCollision", gameObject, SendMessageOptions.DontRequireReceiver);
			_collisions.Clear();
		}

		internal override void Refresh()
		{
			bool active = !_destroyed && gameObject.activeInHierarchy;
			if (active && !_wasActive && playOnAwake) Play(false);
			if (!active && _wasActive) _playing = false;
			_wasActive = active;
		}

		internal override void EngineTick(float dt)
		{
			if (!isPlaying) return;
			_time += dt;
			if (!loop && _time >= duration) _playing = false;
		}
	}

	public class AudioSource : Behaviour
	{
		float _time;
		bool _playing;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying => _playing;
		public void Play() { _playing = clip != null; _time = 0f; }
		public void Stop() => _playing = false;
		internal override void EngineTick(float dt)
		{
			if (_playing && (_time += dt) >= clip.length && !loop) _playing = false;
		}
	}
}
