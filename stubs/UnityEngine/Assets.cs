// Stand-in for Unity's assets and their players: Resources (files under Engine.ResourcesPath), Texture, AudioClip, TextAsset, Font, Material, Renderer, Animation, ParticleSystem, AudioSource.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Type> kinds = new Dictionary<string, Type> {
			{ ".txt", typeof(TextAsset) }, { ".csv", typeof(TextAsset) }, { ".bytes", typeof(TextAsset) }, { ".prefab", typeof(GameObject) },
			{ ".wav", typeof(AudioClip) }, { ".mp3", typeof(AudioClip) }, { ".ogg", typeof(AudioClip) },
			{ ".png", typeof(Texture) }, { ".jpg", typeof(Texture) }, { ".psd", typeof(Texture) }, { ".tga", typeof(Texture) } };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Clear() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string file = Files(Path.Combine(Engine.ResourcesPath, Path.GetDirectoryName(path) ?? ""), type).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
			return file == null ? null : Asset(file);
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type) { return Files(Path.Combine(Engine.ResourcesPath, path), type).Select(Asset).ToArray(); }

		static IEnumerable<string> Files(string dir, Type type)
		{
			if (!Directory.Exists(dir)) return new string[0];
			return Directory.GetFiles(dir)
				.Where(f => kinds.TryGetValue(Path.GetExtension(f).ToLowerInvariant(), out Type t) && type.IsAssignableFrom(t))
				.OrderBy(f => Path.GetFileNameWithoutExtension(f), StringComparer.Ordinal);
		}

		static Object Asset(string file)
		{
			if (loaded.TryGetValue(file, out Object o) && o) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			Type t = kinds[Path.GetExtension(file).ToLowerInvariant()];
			// A prefab loads as an empty, inactive object without the components and children a
			// Unity prefab holds, and textures and audio clips get only a name, not the file's
			// contents.
			if (t == typeof(TextAsset)) o = new TextAsset(File.ReadAllText(file));
			else if (t == typeof(GameObject)) { GameObject go = new GameObject(name, false); go.SetActive(false); o = go; }
			else o = (Object)Activator.CreateInstance(t);
			o.name = name;
			return loaded[file] = o;
		}
	}

	public class Texture : Object { }
	public class AudioClip : Object { }
	public class Font : Object { public Font() { } public Font(string name) { this.name = name; } }

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; offsets = new Dictionary<string, Vector2>(source.offsets); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
	}

	// Each renderer gets its own material copies on first use of material/materials, as Unity's instanced materials.
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = { new Material() };
		bool own = true;

		public Material material { get { return materials[0]; } set { mats = new[] { value }; own = true; } }
		public Material[] materials
		{
			get { if (!own) { mats = Array.ConvertAll(mats, m => new Material(m)); own = true; } return mats; }
			set { mats = value; own = true; }
		}
		// a 1x1 world-unit quad, scaled by the object's scale
		public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0)); } }
		internal override void OnCloned() { own = false; }
	}

	public class Animation : Behaviour
	{
		internal sealed class Clip { public string name, method; public float length; }
		internal List<Clip> clips = new List<Clip>();
		string playing;
		float left;
		bool wasOn;
		public bool playAutomatically;

		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { return Play(clips.Count > 0 ? clips[0].name : "default"); }
		public bool Play(string name)
		{
			Clip c = clips.Find(x => x.name == name);
			playing = name;
			// A clip that was never set still plays for one second and Play returns true, while
			// Unity returns false when the clip is missing.
			left = c != null ? c.length : 1f;
			return true;
		}
		public void Stop() { playing = null; }

		// Play Automatically: the first clip starts whenever the animation turns on.
		internal void Sync()
		{
			bool on = enabled && gameObject.activeInHierarchy;
			if (on && !wasOn && playAutomatically) Play();
			wasOn = on;
		}

		internal void SetClip(string name, float length, string method)
		{
			clips.RemoveAll(x => x.name == name);
			clips.Add(new Clip { name = name, length = length, method = method });
		}

		internal void Advance(float dt)
		{
			if (playing == null || !enabled) return;
			left -= dt;
			if (left > 1e-4f) return;
			Clip c = clips.Find(x => x.name == playing);
			playing = null;
			if (c != null && c.method != null) gameObject.SendMessage(c.method);
		}

		internal override void OnCloned() { clips = new List<Clip>(clips); wasOn = false; }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) p.playing = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) p.playing = false; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop because clips here have no length, while in Unity it
		/// turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Plays nothing and leaves isPlaying as it was, while Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot) { }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
	}
}
