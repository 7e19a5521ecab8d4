/*
 * A plain stand-in for the Unity engine: audio, particles, animation, materials, textures,
 * quality settings, resources and the page calls. Clips, textures and meshes are blank
 * placeholders with a name and a length or size; nothing is heard or rendered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AudioClip : Object {
		public float length;
		internal Func<bool> ready = () => true;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		public bool isReadyToPlay { get { return ready(); } }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		double played;

		public bool isPlaying { get; private set; }

		// A source that is switched off stops, as in Unity.
		public new bool enabled { get { return base.enabled; } set { base.enabled = value; if (!value) Stop(); } }

		public void Play() {
			if (!enabled || !clip) return;
			played = 0;
			isPlaying = true;
		}

		public void Stop() { isPlaying = false; }

		internal void Advance(float deltaTime) {
			if (!isPlaying) return;
			played += deltaTime;
			if (!clip || (clip.length > 0 && played >= clip.length)) isPlaying = false;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	public class AnimationState {
		public string name;
		public float length;
		public float speed = 1;
		double t;
		internal bool playing;

		public float time { get { return (float)t; } set { t = value; } }

		// A state that passes its end, or its start when reversed, stops and rewinds.
		internal void Advance(float deltaTime) {
			if (!playing) return;
			t += speed * (double)deltaTime;
			if ((speed >= 0 && t >= length) || (speed < 0 && t <= 0)) {
				playing = false;
				t = 0;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable {
		readonly List<AnimationState> states = new List<AnimationState>();

		public void AddClip(string name, float length) { states.Add(new AnimationState { name = name, length = length }); }

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

		public bool Play(string name) {
			AnimationState s = this[name];
			if (s == null) return false;
			s.playing = true;
			return true;
		}

		public bool isPlaying { get { return states.Any(s => s.playing); } }

		public bool IsPlaying(string name) {
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		internal void Advance(float deltaTime) { foreach (AnimationState s in states) s.Advance(deltaTime); }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) {
			this.shader = shader;
			name = shader != null ? shader.name : string.Empty;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName) {
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public bool SetPass(int pass) {
			Graphics.pass = this;
			return true;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings {
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object o;
			return prefabs.TryGetValue(path, out o) ? o : null;
		}

		/// <summary>The host's part: puts a prefab under a path; it leaves the scene.</summary>
		public static void Add(string path, GameObject prefab) {
			Host.objects.Remove(prefab);
			prefabs[path] = prefab;
		}
	}

	public static class Application {
		/// <summary>Each page call and URL opened, for the host to read; no browser page is here.</summary>
		public static readonly List<string> calls = new List<string>();

		public static void ExternalCall(string functionName, params object[] args) {
			Keep(functionName + "(" + string.Join(", ", args) + ")");
		}

		public static void OpenURL(string url) { Keep(url); }

		static void Keep(string call) {
			Console.WriteLine("page: " + call);
			calls.Add(call);
		}
	}
}
