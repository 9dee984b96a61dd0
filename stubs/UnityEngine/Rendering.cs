// A stand-in for the Unity engine, not the engine: renderers, textures, cameras, GUI elements, animation, audio, colliders.
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material mat;
        public bool enabled = true;

        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        /// <summary>
        /// Returns the same instance as material, unlike Unity, where reading material gives this
        /// renderer its own copy and sharedMaterial gives the shared one.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class Font : Object { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4, PVRTC_RGB4 = 32 }

    /// <summary>A texture with real pixels (RGBA, row 0 at the bottom, as Unity).</summary>
    public class Texture2D : Texture
    {
        internal byte[] pixels;
        private int w, h;

        /// <summary>
        /// The format and mipmap arguments are ignored: every texture here stores four bytes per
        /// pixel (RGBA) and has no mipmaps, whereas Unity builds the texture in the format asked
        /// for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }

        public override int width { get { return w; } set { } }
        public override int height { get { return h; } set { } }

        internal void Resize(int width, int height)
        {
            w = width;
            h = height;
            pixels = new byte[width * height * 4];
        }

        public Color GetPixel(int x, int y)
        {
            int i = (y * w + x) * 4;
            return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, pixels[i + 3] / 255f);
        }

        public void SetPixel(int x, int y, Color c)
        {
            int i = (y * w + x) * 4;
            pixels[i] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255);
            pixels[i + 1] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255);
            pixels[i + 2] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255);
            pixels[i + 3] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255);
        }

        /// <summary>Reads from the active render target; the stand-in renders nothing, so the pixels read are blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < h; y++)
                for (int x = 0; x < (int)source.width && destX + x < w; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        /// <summary>
        /// Empty here, because SetPixel and LoadImage write straight into the pixel array that
        /// GetPixel and EncodeToPNG read, while Unity's Apply is what uploads pixel changes to the
        /// GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            PngBuilder builder = PngBuilder.Create(w, h, true);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int i = (y * w + x) * 4;
                    builder.SetPixel(new Pixel(pixels[i], pixels[i + 1], pixels[i + 2], pixels[i + 3], false), x, h - 1 - y);
                }
            using (var stream = new MemoryStream())
            {
                builder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>Replaces the texture with a decoded PNG; false when the bytes are not one.</summary>
        public bool LoadImage(byte[] data)
        {
            Png png;
            try { png = Png.Open(new MemoryStream(data)); }
            catch (Exception) { return false; }
            Resize(png.Width, png.Height);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Pixel p = png.GetPixel(x, h - 1 - y);
                    int i = (y * w + x) * 4;
                    pixels[i] = p.R;
                    pixels[i + 1] = p.G;
                    pixels[i + 2] = p.B;
                    pixels[i + 3] = p.A;
                }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

        public static RenderTexture active { get; set; }
    }

    /// <summary>An orthographic camera: screen points are a real projection of world points.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int renderCount;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
            return new Vector3((p.x - c.x) / halfW * 0.5f * Screen.width + Screen.width * 0.5f,
                (p.y - c.y) / halfH * 0.5f * Screen.height + Screen.height * 0.5f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
            return new Vector3(c.x + (s.x - Screen.width * 0.5f) / (0.5f * Screen.width) * halfW,
                c.y + (s.y - Screen.height * 0.5f) / (0.5f * Screen.height) * halfH, c.z + s.z);
        }

        /// <summary>Draws nothing: a renderer is not rebuilt. Counts the calls.</summary>
        public void Render() { renderCount++; }
    }

    /// <summary>A GUI element placed in viewport coordinates by its transform's position.</summary>
    public class GUIElement : Behaviour
    {
        public Vector2 ScreenPoint() { return new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height); }
    }

    public class GUIText : GUIElement
    {
        public string text = string.Empty;
        public Font font;
        public Material material;
        public Vector2 pixelOffset;
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = Color.gray;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8, Clamp = 1 }

    public class AnimationState
    {
        public string name;
        public float length = 1;
        public float speed = 1;
        public float time;
        public float weight;
        public WrapMode wrapMode;
        public bool enabled;
    }

    /// <summary>Named clips; playing one records it and moves its time on each frame.</summary>
    public class Animation : Behaviour
    {
        internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>Every clip started, in order (what the stand-in records of the animation).</summary>
        public List<string> played = new List<string>();

        public AnimationState this[string clip]
        {
            get
            {
                if (!states.TryGetValue(clip, out AnimationState s)) states[clip] = s = new AnimationState { name = clip };
                return s;
            }
        }

        public string clip { get; private set; }

        public bool isPlaying { get { return clip != null; } }

        /// <summary>
        /// Indexing with an unknown name creates a state, so any name plays and this always returns
        /// true, unlike Unity, which returns false when no such clip exists.
        /// </summary>
        public bool Play(string name)
        {
            foreach (AnimationState s in states.Values) s.enabled = false;
            AnimationState state = this[name];
            state.enabled = true;
            state.time = 0;
            state.weight = 1;
            clip = name;
            played.Add(name);
            return true;
        }

        /// <summary>
        /// Ignores fadeLength and switches at once through Play, unlike Unity, which fades the
        /// other clips out over that time.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }

        /// <summary>
        /// Ignores fadeLength and sets the weight at once, unlike Unity, which moves the weight
        /// toward targetWeight over that time.
        /// </summary>
        public void Blend(string name, float targetWeight, float fadeLength)
        {
            AnimationState state = this[name];
            state.enabled = true;
            state.weight = targetWeight;
            played.Add(name);
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values) s.enabled = false;
            clip = null;
        }

        public void Rewind(string name) { this[name].time = 0; }

        internal override Component Clone()
        {
            var a = (Animation)base.Clone();
            a.states = new Dictionary<string, AnimationState>();
            foreach (var pair in states) a.states[pair.Key] = new AnimationState { name = pair.Key, length = pair.Value.length, wrapMode = pair.Value.wrapMode };
            a.played = new List<string>();
            return a;
        }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.Values)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever && (s.time > s.length || s.time < 0))
                {
                    s.time = Mathf.Clamp(s.time, 0, s.length);
                    s.enabled = false;
                    if (s.name == clip) clip = null;
                }
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public int oneShots;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only counts the call and ignores the clip, unlike Unity, which plays it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { oneShots++; }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual bool Overlaps(Collider other) { return false; }
    }

    /// <summary>A trigger sphere, checked in x/y only.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override bool Overlaps(Collider other)
        {
            if (!(other is SphereCollider s)) return false;
            Vector3 a = transform.position, b = other.transform.position;
            float dx = a.x - b.x, dy = a.y - b.y, r = radius + s.radius;
            return dx * dx + dy * dy < r * r;
        }
    }
}
