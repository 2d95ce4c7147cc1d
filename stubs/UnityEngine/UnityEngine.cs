// A plain stand-in for the Unity engine and its Analytics service, which this machine lacks: only
// the members that src/ and its host call. Textures hold their pixels in memory, no shader runs,
// and Analytics prints each event where Unity would send it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None, HideAndDontSave }

    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        bool mDestroyed;

        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object o) { return o is not null && !o.mDestroyed; }

        public static void DestroyImmediate(Object o) { o.mDestroyed = true; }
    }

    public class MonoBehaviour : Object
    {
        public bool enabled { get; set; } = true;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black { get { return new Color(0, 0, 0, 1); } }

        public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
        public static Color operator /(Color x, float d) { return new Color(x.r / d, x.g / d, x.b / d, x.a / d); }
        /// <summary>
        /// Compares exactly, unlike Unity, whose colour equality allows a tiny difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 480;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
    }

    public class Texture : Object
    {
        internal Color[] mPixels;

        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            mPixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }

        /// <summary>Copies a rect of RenderTexture.active (the screen) to x, y in this texture.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var screen = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    mPixels[(destY + y) * width + destX + x] = screen.mPixels[((int)source.y + y) * screen.width + (int)source.x + x];
                }
            }
        }

        /// <summary>
        /// Does nothing here, since pixels live only in memory; Unity uploads the changes to the
        /// GPU.
        /// </summary>
        public void Apply() { }

        public Color[] GetPixels() { return (Color[])mPixels.Clone(); }

        public void SetPixels(Color[] colors) { colors.CopyTo(mPixels, 0); }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : base(width, height) { }

        public static RenderTexture active { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always true, unlike Unity, which depends on the hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        Dictionary<string, object> mValues = new Dictionary<string, object>();

        /// <summary>
        /// The shader is ignored, and GetFloat gives only what SetFloat stored, else 0.
        /// </summary>
        public Material(Shader shader) { }

        public void SetFloat(string name, float value) { mValues[name] = value; }
        public void SetTexture(string name, Texture value) { mValues[name] = value; }
        public float GetFloat(string name) { return mValues.TryGetValue(name, out var value) ? (float)value : 0; }
    }

    public static class Graphics
    {
        /// <summary>Copies the source into dest, or into RenderTexture.active (the screen) when dest is null.</summary>
        public static void Blit(Texture source, RenderTexture dest) { source.mPixels.CopyTo((dest ?? RenderTexture.active).mPixels, 0); }
        /// <summary>
        /// Ignores the material and copies the source as is; Unity renders it through the
        /// material's shader.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material material) { Blit(source, dest); }
    }

    /// <summary>Keeps its keys in PlayerPrefs.txt in the working folder, a key=value line each.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> mValues;

        static Dictionary<string, int> Values
        {
            get
            {
                mValues ??= File.Exists(FileName)
                    ? File.ReadAllLines(FileName).ToDictionary(l => l.Substring(0, l.LastIndexOf('=')), l => int.Parse(l.Substring(l.LastIndexOf('=') + 1)))
                    : new Dictionary<string, int>();
                return mValues;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value)); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Returns nothing, unlike Unity, which returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var pairs = (eventData ?? new Dictionary<string, object>()).Select(p => " " + p.Key + "=" + p.Value);
            Console.WriteLine(customEventName + string.Concat(pairs));
        }
    }
}
