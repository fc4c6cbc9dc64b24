// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, sprites, texts, sound,
// animation and particles. Nothing is drawn or heard: each keeps the values the game sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGB565 = 7, RGBA32 = 4, ARGB32 = 5 }


	public class Material : Object
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; foreach (var kv in source.mColors) mColors[kv.Key] = kv.Value; }
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; else mColors[property] = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color32[] mPixels;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			Resize(width, height);
			this.format = format;
		}
		void Resize(int w, int h) { this.width = w; this.height = h; mPixels = new Color32[w * h]; }
		/// <summary>
		/// Coordinates out of range give clear here. Unity clamps or repeats them according to the
		/// texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return InRange(x, y) ? (Color)mPixels[y * width + x] : Color.clear; }
		public void SetPixel(int x, int y, Color color) { if (InRange(x, y)) mPixels[y * width + x] = color; }
		bool InRange(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height; }
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, mPixels, Math.Min(colors.Length, mPixels.Length)); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		/// <summary>Reads the screen into the texture; nothing is rendered here, so the pixels read are blank (black).</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			if (source.x < 0 || source.y < 0 || source.xMax > Screen.width || source.yMax > Screen.height)
				Debug.LogError("Trying to read pixel out of bounds");
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.black);
		}
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }

		/// <summary>Loads a PNG written by EncodeToPNG (8-bit RGB/RGBA, no interlace); other data leaves a 2x2 texture, as Unity does.</summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				int w = 0, h = 0, ch = 0;
				MemoryStream idat = new MemoryStream();
				for (int p = 8; p + 8 <= data.Length;)
				{
					int len = (data[p] << 24) | (data[p + 1] << 16) | (data[p + 2] << 8) | data[p + 3];
					string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
					if (type == "IHDR") { w = BE(data, p + 8); h = BE(data, p + 12); ch = data[p + 17] == 6 ? 4 : 3; }
					if (type == "IDAT") idat.Write(data, p + 8, len);
					p += 12 + len;
				}
				idat.Position = 0;
				byte[] raw = new byte[h * (w * ch + 1)];
				using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) z.ReadExactly(raw);
				Resize(w, h);
				int stride = w * ch;
				byte[] prev = new byte[stride], cur = new byte[stride];
				for (int y = 0; y < h; y++)
				{
					int filter = raw[y * (stride + 1)];
					for (int i = 0; i < stride; i++)
					{
						int a = i >= ch ? cur[i - ch] : 0, b = prev[i], c = i >= ch ? prev[i - ch] : 0, x = raw[y * (stride + 1) + 1 + i];
						int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
						cur[i] = (byte)(filter == 1 ? x + a : filter == 2 ? x + b : filter == 3 ? x + (a + b) / 2 : filter == 4 ? x + (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : x);
					}
					for (int x = 0; x < w; x++)
						mPixels[(h - 1 - y) * w + x] = new Color32(cur[x * ch], cur[x * ch + 1], cur[x * ch + 2], ch == 4 ? cur[x * ch + 3] : (byte)255);
					byte[] t = prev; prev = cur; cur = t;
				}
				return true;
			}
			catch (Exception) { Resize(2, 2); return false; }
		}
		static int BE(byte[] d, int p) { return (d[p] << 24) | (d[p + 1] << 16) | (d[p + 2] << 8) | d[p + 3]; }

		/// <summary>A real PNG of the pixel buffer (8-bit RGBA, rows top to bottom).</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++) { Color32 c = mPixels[y * width + x]; z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4); }
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutBE(ihdr, 0, width); PutBE(ihdr, 4, height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void PutBE(byte[] d, int p, int v) { d[p] = (byte)(v >> 24); d[p + 1] = (byte)(v >> 16); d[p + 2] = (byte)(v >> 8); d[p + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBE(head, 0, data.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			byte[] crc = new byte[4];
			PutBE(crc, 0, (int)Crc(head, data));
			s.Write(crc, 0, 4);
		}
		static uint Crc(byte[] head, byte[] data)
		{
			uint c = 0xFFFFFFFF;
			for (int i = 4; i < head.Length + data.Length; i++)
			{
				c ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		/// <summary>
		/// The stub drops pivot and pixelsPerUnit. Unity keeps both on the sprite and uses them for
		/// its pivot and bounds.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null) throw new ArgumentNullException("texture");
			if (rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
				throw new ArgumentException("Could not create sprite: the rectangle lies outside the texture");
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { SetFirst(value); } }
		public Material material
		{
			get
			{
				Material m = sharedMaterial;
				if (m == null || m.name.EndsWith(" (Instance)")) return m;
				Material inst = new Material(m) { name = m.name + " (Instance)" };
				SetFirst(inst);
				return inst;
			}
			set { SetFirst(value); }
		}
		/// <summary>
		/// The getter returns the shared array itself. Unity's materials getter instantiates each
		/// material for this renderer and returns a new array of them.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		void SetFirst(Material m) { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = m; }
	}
	public class MeshRenderer : Renderer { }

	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture value) { mTextures[name] = value; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public MaterialPropertyBlock propertyBlock;
		public void SetPropertyBlock(MaterialPropertyBlock properties) { propertyBlock = properties; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Keeps what is set; a clip plays for its length in (unscaled) time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute;
		public int timeSamples;
		float mStartedAt = -1f;
		bool mPaused;
		/// <summary>
		/// Pitch is ignored here. In Unity a pitch of 2 plays a 1-second clip in half a second, but
		/// here the clip still plays for clip.length.
		/// </summary>
		public bool isPlaying { get { return mStartedAt >= 0 && !mPaused && clip != null && (loop || Time.unscaledTime - mStartedAt < clip.length); } }
		public float time { get { return mStartedAt < 0 ? 0 : Time.unscaledTime - mStartedAt; } set { mStartedAt = Time.unscaledTime - value; } }
		public void Play() { mStartedAt = Time.unscaledTime; mPaused = false; }
		public void PlayDelayed(float delay) { mStartedAt = Time.unscaledTime + delay; mPaused = false; }
		public void Stop() { mStartedAt = -1f; mPaused = false; }
		public void Pause() { mPaused = true; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string currentState;
		public void Play(string stateName, int layer) { currentState = stateName; }
	}
	public class Animation : Behaviour { }

	public class ParticleSystem : Component
	{
		public float duration = 1f, startLifetime = 1f, startDelay, emissionRate = 10f;
		public Color startColor = Color.white;
		public bool loop, enableEmission = true;
		/// <summary>
		/// Empty here. Unity's Emit spawns count particles at once.
		/// </summary>
		public void Emit(int count) { }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static readonly List<string> drawn = new List<string>();
		public static void Box(Rect position, string text) { drawn.Add(text); }
		public static void Label(Rect position, string text) { drawn.Add(text); }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

namespace UnityEngine.iOS
{
	public enum DeviceGeneration { Unknown = 0 }
}
