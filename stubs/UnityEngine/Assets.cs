// Stand-in for the Unity engine's assets and plain components (UnityEngine.Resources, TextAsset,
// AudioClip, AudioSource, Sprite, Material, Texture, Texture2D, RenderTexture, Camera, Canvas,
// Animator, Renderer, SpriteRenderer, TrailRenderer, WWW). There is no renderer: a camera "renders"
// its background colour, textures hold plain pixels, and PNG work is handed to SkiaSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SkiaSharp;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>Folder of the files the game loads; by default Resources/ beside the program.</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Registers a prefab or other asset under a Resources path (the host's part).</summary>
        public static void Register(string path, Object asset) { registered[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            string name = path.Split('/').Last();
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (var ext in new[] { "", ".txt", ".json", ".bytes" })
                {
                    string file = Path.Combine(Root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = name };
                }
            }
            // Missing art and sound load as blank placeholders.
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            // Unlike Unity, whose Resources.Load answers null for a path with no asset, a missing
            // clip, sprite or 4 by 4 texture comes back here as a non-null blank.
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(Texture2D)) return new Texture2D(4, 4) { name = name };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Read-only in Unity, where it gives the clip's duration; here it can be set, and it stays
        /// 0 on the placeholder clips.
        /// </summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>Clips started with PlayOneShot, newest last.</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();
        /// <summary>
        /// In Unity, isPlaying turns false when a clip that does not loop ends; here it stays true
        /// until Stop.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only records the clip: volumeScale is ignored and nothing plays, while Unity mixes the
        /// clip in at that scale.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { OneShots.Add(oneShot); }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Color color = Color.white;
        readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();
        public void SetMatrix(string name, Matrix4x4 value) { matrices[name] = value; }
        public Matrix4x4 GetMatrix(string name) { return matrices.TryGetValue(name, out Matrix4x4 m) ? m : default(Matrix4x4); }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        internal Color32[] pixels = new Color32[0];

        internal void Resize(int w, int h)
        {
            width = w; height = h;
            pixels = new Color32[w * h];
        }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, DXT1 = 10 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { Resize(width, height); }
        /// <summary>
        /// The format and the mip chain are ignored; every texture here holds plain Color32 pixels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            if (rt == null) return;
            for (int y = 0; y < (int)source.height && y + destY < height; y++)
                for (int x = 0; x < (int)source.width && x + destX < width; x++)
                    pixels[(y + destY) * width + x + destX] = rt.pixels[((int)source.y + y) * rt.width + (int)source.x + x];
        }

        /// <summary>
        /// Empty in this stub; in Unity, Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul))
            {
                // Unity's rows run bottom-up; PNG's run top-down.
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        bitmap.SetPixel(x, height - 1 - y, new SKColor(c.r, c.g, c.b, c.a));
                    }
                using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100)) return data.ToArray();
            }
        }

        /// <summary>Decodes any image SkiaSharp reads (PNG, JPEG, WebP) into this texture.</summary>
        public bool LoadImage(byte[] data)
        {
            using (var bitmap = data == null || data.Length == 0 ? null : SKBitmap.Decode(data))
            {
                if (bitmap == null) return false;
                Resize(bitmap.Width, bitmap.Height);
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        SKColor c = bitmap.GetPixel(x, height - 1 - y);
                        pixels[y * width + x] = new Color32(c.Red, c.Green, c.Blue, c.Alpha);
                    }
                return true;
            }
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height) { Resize(width, height); }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height); }
        public static void ReleaseTemporary(RenderTexture temp) { temp.Release(); }
        public void Release() { pixels = new Color32[0]; width = 0; height = 0; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public RenderTexture targetTexture;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                var cams = Engine.SceneObjects().OfType<Camera>().Where(c => c.gameObject.activeInHierarchy).ToList();
                // Unity's Camera.main is null when no enabled camera is tagged MainCamera; this
                // stub falls back to the first active camera and checks no enabled flag.
                return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }

        /// <summary>No renderer: the target is filled with the background colour.</summary>
        public void Render()
        {
            if (targetTexture == null) return;
            Color c = backgroundColor;
            var px = new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), 255);
            for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = px;
        }

        /// <summary>An orthographic camera looking along z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 cam = transform.position;
            // The camera's rotation and its projection setting are ignored here, unlike Unity.
            return new Vector3(cam.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                cam.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize, position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for with Play.</summary>
        public string CurrentState { get; private set; }
        public void Play(string stateName) { CurrentState = stateName; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Keeps its object's recent positions for as long as time says.</summary>
    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public Color startColor = Color.white, endColor = Color.white;
        readonly List<(Vector3 position, float at)> points = new List<(Vector3, float)>();
        int lastFrame = -10;

        public int positionCount { get { return points.Count; } }
        public Vector3 GetPosition(int index) { return points[index].position; }
        public void Clear() { points.Clear(); }

        internal override void EngineUpdate()
        {
            if (Time.frameCount - lastFrame > 1) points.Clear();
            lastFrame = Time.frameCount;
            points.RemoveAll(p => Time.time - p.at > time);
            Vector3 pos = transform.position;
            if (points.Count == 0 || points[points.Count - 1].position != pos) points.Add((pos, Time.time));
        }
    }

    /// <summary>Fetches a URL (http, https, file or a plain path) on a background task; done on a later frame.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task<byte[]> fetch;

        public WWW(string url)
        {
            this.url = url;
            fetch = Task.Run(async () =>
            {
                if (url.StartsWith("http://") || url.StartsWith("https://")) return await client.GetByteArrayAsync(url);
                return File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
            });
        }

        public string url { get; }
        public bool isDone { get { return fetch.IsCompleted; } }
        public byte[] bytes { get { return fetch.IsCompletedSuccessfully ? fetch.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public string error { get { return fetch.IsFaulted ? fetch.Exception.InnerException.Message : null; } }
        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }
        public void Dispose() { }
    }
}
