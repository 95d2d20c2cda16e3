// Stand-in for the Unity engine's assets and components that draw or sound: Resources, TextAsset, Material,
// Texture2D, Mesh, the renderers, colliders, Camera, audio and particles. Nothing is drawn or played;
// Resources.Load reads text from the copied Resources folder and gives a blank placeholder for art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>
        /// A missing path gives null only for TextAsset; any other kind, Object included, gets a
        /// placeholder, unlike Unity, whose Resources.Load gives null for every missing path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string dir = Path.GetDirectoryName(Path.Combine(folder, path));
                if (Directory.Exists(dir))
                {
                    foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                    {
                        TextAsset asset = new TextAsset();
                        asset.name = Path.GetFileName(path);
                        asset.bytes = File.ReadAllBytes(file);
                        return asset;
                    }
                }
                if (type == typeof(TextAsset)) { return null; }
            }
            // Art and sound are not in the sources: a blank placeholder of the asked kind stands for each.
            Object placeholder;
            if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object)) { placeholder = new Texture2D(1, 1); }
            else if (type == typeof(GameObject)) { placeholder = new GameObject(Path.GetFileName(path)); ((GameObject)placeholder).SetActive(false); }
            else { placeholder = (Object)Activator.CreateInstance(type, true); }
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    // A camera that maps world to screen one to one: there is no view here to project onto.
    public class Camera : Behaviour
    {
        static Camera main;

        public static Camera mainCamera
        {
            // The first read makes a camera object tagged MainCamera if none is held, where
            // Unity's main camera property gives null when the scene has no camera so tagged.
            get
            {
                if (main == null)
                {
                    GameObject go = new GameObject("Main Camera");
                    go.tag = "MainCamera";
                    main = go.AddComponent<Camera>();
                }
                return main;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// PlayOneShot plays nothing and leaves isPlaying as it was, where Unity's reports true
        /// while the one-shot sound plays.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public void ClearParticles() { }
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[0];
    }
}
