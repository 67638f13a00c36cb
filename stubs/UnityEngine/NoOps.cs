// Stand-in for the Unity engine (UnityEngine): audio, animation, camera, rendering, colliders and input as no-ops that keep their values
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Unity reports the clip's real duration in seconds. This stub always gives 0.
        /// </summary>
        public float length => 0f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f, volume = 1f, time;
        public bool mute;
        // Clips are blank (no length): a looping one plays until stopped, another ends at once.
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null && loop; }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// This stub never plays anything: isPlaying is always false and Play always returns true.
        /// Unity returns false from Play when there is no clip to play.
        /// </summary>
        public bool isPlaying => false;
        public bool Play() => true;
        public bool Play(string animation) => true;
        public void Stop() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        public bool orthographic = true;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// This stub stores only the _MainTex property and ignores any other name. Unity sets the
        /// named texture property of the shader.
        /// </summary>
        public void SetTexture(string propertyName, Texture texture) { if (propertyName == "_MainTex") mainTexture = texture; }
    }

    // Missing art is blank: a texture only knows its size.
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase { get; set; }
    }

    // No touch or mouse: the player drives the UI through SendMessage.
    public static class Input
    {
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
        public static Vector3 mousePosition => Vector3.zero;
    }

    public class GUIContent
    {
        public string text;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public static class GUIUtility
    {
        // The clipboard (TextEditor.Copy writes it).
        public static string systemCopyBuffer = "";
    }

    public class TextEditor
    {
        public GUIContent content = new GUIContent();
        public void OnFocus() { }
        public void Copy() => GUIUtility.systemCopyBuffer = content?.text ?? "";
    }
}
