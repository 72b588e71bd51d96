// Stand-in for the Unity engine (nothing is drawn): renderers, materials, sound, animation, GUI elements and assets hold their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
	public class Font : Object { }
	public class AudioClip : Object { public float length = 1; }
	public class TextAsset : Object { public string text { get; set; } }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader(string name) { this.name = name; }
		/// <summary>
		/// An unknown name makes and keeps a new shader, so this never gives null; Unity's
		/// Shader.Find gives null for a shader it does not have.
		/// </summary>
		public static Shader Find(string name) => found.TryGetValue(name, out var s) ? s : found[name] = new Shader(name);
	}

	public class Material : Object
	{
		// Colours, textures and texture offsets/scales by property name ("_MainTex_Offset", "_MainTex_Scale").
		public Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; values = new Dictionary<string, object>(source.values); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => values.TryGetValue("_MainTex", out var t) ? (Texture)t : null; set => values["_MainTex"] = value; }
		// Unset colours read as the usual shader defaults: grey half-alpha tint, otherwise white.
		public Color GetColor(string propertyName) =>
			values.TryGetValue(propertyName, out var c) ? (Color)c : propertyName == "_TintColor" ? new Color(0.5f, 0.5f, 0.5f, 0.5f) : Color.white;
		public void SetColor(string propertyName, Color color) => values[propertyName] = color;
		public void SetTextureOffset(string propertyName, Vector2 offset) => values[propertyName + "_Offset"] = offset;
		public void SetTextureScale(string propertyName, Vector2 scale) => values[propertyName + "_Scale"] = scale;
	}

	public class Renderer : Component
	{
		Material mat;
		bool own;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get => mat; set { mat = value; own = false; } }
		// The first read makes this renderer's own copy, as in Unity.
		public Material material
		{
			get { if (!own) { mat = mat == null ? new Material((Shader)null) : new Material(mat); own = true; } return mat; }
			set { mat = value; own = false; }
		}
		protected internal override void OnCloned() { if (own) mat = new Material(mat); }
	}

	public static class RenderSettings { public static bool fog { get; set; } }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time { get; set; } = 5; }
	public class ParticleEmitter : Component { public bool emit { get; set; } = true; }
	public class ParticleSystem : Component { public void Clear(bool withChildren) { } }
	public class TextMesh : Component { public string text { get; set; } = ""; }

	public class AudioSource : Behaviour
	{
		float playedAt;
		bool played;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public void Play() { if (clip == null) return; played = true; playedAt = Time.realtimeSinceStartup; }
		public bool isPlaying => played && clip != null && (loop || Time.realtimeSinceStartup - playedAt < clip.length);
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing, next;
		/// <summary>
		/// Any name makes a state here, where Unity gives null for a clip the component does not
		/// hold; likewise Play below returns true for any name, where Unity returns false when the
		/// clip can't be played.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };
		// The clip last played; a queued clip takes over once the current one has run its length.
		public string current { get { if (next != null && this[playing].normalizedTime >= 1) Play(next); return playing; } }
		public string queued => next;
		public bool Play(string animation)
		{
			var s = this[animation];
			foreach (var o in states.Values) if (o != s && o.layer == s.layer) o.Stop();
			s.Play();
			if (s.layer == 0) { playing = animation; next = null; }
			return true;
		}
		/// <summary>
		/// The fade length is ignored and the clip starts at once, while Unity blends the weights
		/// over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			if (playing == null) Play(animation); else next = animation;
			return this[animation];
		}
		protected internal override void OnCloned() => states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) => enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		public virtual Rect GetScreenRect() => new Rect();
	}

	public class GUITexture : GUIElement
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public Texture texture { get; set; }
		// Position is in viewport fractions; an empty pixelInset means the size is localScale times the screen, centred.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			var r = pixelInset;
			if (r.width == 0 && r.height == 0) return new Rect(p.x * w - s.x * w / 2, p.y * h - s.y * h / 2, s.x * w, s.y * h);
			return new Rect(p.x * w + r.x, p.y * h + r.y, r.width, r.height);
		}
	}

	public class GUIText : GUIElement
	{
		Material mat;
		public string text { get; set; } = "";
		public Font font { get; set; }
		public Vector2 pixelOffset { get; set; }
		public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
		// About 10 px per character and 20 px per line, from the lower-left corner.
		public override Rect GetScreenRect()
		{
			var lines = (text ?? "").Split('\n');
			var p = transform.position;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y, 10 * lines.Max(l => l.Length), 20 * lines.Length);
		}
		protected internal override void OnCloned() { if (mat != null) mat = new Material(mat); }
	}
}
