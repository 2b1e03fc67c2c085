// Stand-in for the Unity engine's value types, assets and inspector attributes (not the engine
// itself): only the members the game calls. Assets are blank placeholders; no sound or picture is made.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Exact comparison, unlike Unity, whose == treats vectors that differ by about 1e-5 or
        /// less as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).x == 0 && (a - b).y == 0 && (a - b).z == 0;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>Holds its Euler angles; the game needs no rotation maths.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        /// <summary>
        /// Angles are stored as given, so eulerAngles can read back as -30 or 400, unlike Unity,
        /// which returns each between 0 and 360.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        /// <summary>The maximum is excluded, as in the engine's int overload.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public class AsyncOperation
    {
        public float progress;
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { public Texture mainTexture; }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool loop;
        public void Play() => Debug.Log("Music: " + clip + " at volume " + volume);
        public void PlayOneShot(AudioClip oneShot) => Debug.Log("Sound: " + oneShot + " at volume " + volume);
    }

    public static class RenderSettings
    {
        public static Color ambientLight, ambientGroundColor, ambientEquatorColor, fogColor;
        public static Material skybox;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class SpaceAttribute : Attribute { }
}
