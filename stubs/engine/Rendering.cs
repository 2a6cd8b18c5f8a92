// Stand-in of the engine's rendering, physics, animation and audio parts (UnityEngine): data holders
// with real pixels (JPEG/PNG decoding through SkiaSharp), a camera whose Render fills its target with
// the background colour, rays against BoxColliders. Nothing is drawn or heard.
// WebCamTexture and AndroidJavaClass stand in for the phone's cameras and share activity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4, RGB24 = 3 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		// Rows from the bottom up, as the engine keeps them.
		Color32[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		/// <summary>
		/// Format and mipmap are ignored, so alpha is kept as given; Unity's RGB24 texture stores
		/// no alpha and reads it back as 1.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public Color[] GetPixels() { return pixels.Select(p => (Color)p).ToArray(); }
		public void SetPixels(Color[] colors) { pixels = colors.Select(c => (Color32)c).ToArray(); }
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
		public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }
		public void Apply() { }

		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			// With no active render texture nothing is read, and out-of-range pixels are skipped
			// silently; Unity reads from the screen in that case and logs an error for reading out
			// of bounds.
			if (rt == null) return;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx < rt.width && sy < rt.height && dx < width && dy < height)
						pixels[dy * width + dx] = rt.pixels[sy * rt.width + sx];
				}
		}

		public bool LoadImage(byte[] data)
		{
			using (SKCodec codec = data == null || data.Length == 0 ? null : SKCodec.Create(new SKMemoryStream(data)))
			using (SKBitmap decoded = codec == null ? null : SKBitmap.Decode(codec))
			{
				if (decoded == null) return false;
				using (SKBitmap bmp = decoded.Copy(SKColorType.Rgba8888))
				{
					width = bmp.Width;
					height = bmp.Height;
					byte[] b = bmp.Bytes;
					pixels = new Color32[width * height];
					for (int y = 0; y < height; y++)
						for (int x = 0; x < width; x++)
						{
							int i = ((height - 1 - y) * width + x) * 4;
							pixels[y * width + x] = new Color32(b[i], b[i + 1], b[i + 2], b[i + 3]);
						}
					return true;
				}
			}
		}

		internal byte[] Encode(SKEncodedImageFormat format, int quality)
		{
			int w = Math.Max(1, width), h = Math.Max(1, height);
			byte[] b = new byte[w * h * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 p = pixels[y * width + x];
					int i = ((height - 1 - y) * w + x) * 4;
					b[i] = p.r; b[i + 1] = p.g; b[i + 2] = p.b; b[i + 3] = p.a;
				}
			SKImageInfo info = new SKImageInfo(w, h, SKColorType.Rgba8888, SKAlphaType.Unpremul);
			using (SKImage image = SKImage.FromPixelCopy(info, b))
			using (SKData d = image.Encode(format, quality)) return d.ToArray();
		}

		internal override Object CloneAsset()
		{
			Texture2D copy = (Texture2D)base.CloneAsset();
			copy.pixels = (Color32[])pixels.Clone();
			return copy;
		}
	}

	public class RenderTexture : Texture
	{
		internal Color32[] pixels;
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		internal override Object CloneAsset()
		{
			Material copy = new Material(shader) { mainTexture = mainTexture };
			foreach (var kv in colors) copy.colors[kv.Key] = kv.Value;
			return copy;
		}
	}

	public class Renderer : Component
	{
		Material shared = new Material(null);
		[NonSerialized] bool instanced;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

		// As in the engine: the first use makes this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!instanced && shared != null) { shared = (Material)shared.CloneAsset(); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Font : Object { }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Font font { get; set; }
		public float characterSize { get; set; } = 1f;
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// A collider added to a text fits the text: longest line by number of lines, in characterSize units.
		internal void FitToContent()
		{
			TextMesh tm = gameObject.GetComponent<TextMesh>();
			if (tm == null) return;
			string[] lines = (tm.text ?? string.Empty).Split('\n');
			size = new Vector3(lines.Max(l => l.Length) * tm.characterSize, lines.Length * tm.characterSize, 0f);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default(RaycastHit);
			float best = distance;
			bool found = false;
			// Only BoxColliders are tested, and a ray that starts inside a box hits it at distance
			// 0; Unity ignores colliders that a ray starts inside.
			foreach (GameObject g in Engine.Live().Where(g => g.activeInHierarchy))
			{
				foreach (BoxCollider box in g.components.OfType<BoxCollider>())
				{
					if (!box.enabled || box.destroyed) continue;
					Transform t = g.transform;
					Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformVector(ray.direction);
					float? enter = Slab(o, d, box.center - box.size * 0.5f, box.center + box.size * 0.5f);
					if (enter.HasValue && enter.Value <= best)
					{
						best = enter.Value;
						found = true;
						hit = new RaycastHit { transform = t, collider = box, distance = best, point = ray.origin + ray.direction * best };
					}
				}
			}
			return found;
		}

		static float? Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
		{
			float tmin = 0f, tmax = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return null;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return null;
			}
			return tmin;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 1f);
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get
			{
				return Engine.Live().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public static Camera mainCamera { get { return main; } }

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, 0f), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float nx, ny;
			if (orthographic) { nx = l.x / (orthographicSize * Aspect); ny = l.y / orthographicSize; }
			else { nx = l.x / (l.z * TanHalf * Aspect); ny = l.y / (l.z * TanHalf); }
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, l.z);
		}

		/// <summary>
		/// Only clears the target to backgroundColor; no object in view is drawn into it, unlike
		/// Unity.
		/// </summary>
		public void Render()
		{
			if (targetTexture == null) return;
			Color32 bg = backgroundColor;
			for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = bg;
		}
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing { get; private set; }

		/// <summary>
		/// An unknown name creates an empty state here; Unity returns null for a clip that the
		/// component does not hold.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play() { playing = states.Keys.FirstOrDefault(); return playing != null; }
		/// <summary>
		/// Always returns true, even for a clip that was never added; Unity returns false when the
		/// clip cannot be played.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true from then on; in Unity it turns false when the clip ends or when
		/// there is no clip.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
	}

	// Device stand-in: a front and a back camera that play and stop; no picture is captured from them.
	public struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices
		{
			get
			{
				return new[] { new WebCamDevice { name = "Back Camera", isFrontFacing = false }, new WebCamDevice { name = "Front Camera", isFrontFacing = true } };
			}
		}

		public string deviceName { get; private set; }
		public bool isPlaying { get; private set; }

		public WebCamTexture(string deviceName)
		{
			this.deviceName = deviceName;
			name = deviceName;
			width = 640;
			height = 480;
		}

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Device stand-in for the share activity: sharing a file adds its size to the sent-bytes counter.
	public class AndroidJavaClass
	{
		public static long sentBytes;
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "Share_pic" && File.Exists((string)args[0])) sentBytes += new FileInfo((string)args[0]).Length;
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			object result = methodName == "Cal_sended_db" ? (object)sentBytes : null;
			return (T)result;
		}
	}
}
