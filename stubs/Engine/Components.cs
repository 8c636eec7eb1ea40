// Stand-in for Unity's built-in components, physics queries, Texture2D and the UI package
// (UnityEngine.UI Text, Slider, InputField). Nothing is drawn or played: each component keeps
// what the scripts do to it, and the screen a Texture2D reads is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using StandIn;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Pause is called, unlike Unity, where it turns false once a
        /// non-looping clip reaches its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop(bool withChildren = true) => isPlaying = false;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Rigidbody : Component { public Vector3 angularVelocity; }
    public class Camera : Behaviour { }
    public class Collider : Behaviour { public bool isTrigger; }
    public class SphereCollider : Collider { public float radius = 0.5f; }

    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider other) { collider = other; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Engine.Raycast(origin, direction, out hitInfo, maxDistance);
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly byte[] pixels;

        /// <summary>
        /// format and mipChain are ignored: every texture holds 3 bytes per pixel and has no
        /// mipmaps, whereas Unity allocates for the format and mip chain asked for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>Copies from the screen, which the stand-in renderer leaves blank (black).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                Array.Clear(pixels, (y * width + destX) * 3, Math.Max(0, Math.Min(width - destX, (int)source.width)) * 3);
        }

        /// <summary>
        /// Apply does nothing here, unlike Unity, where it uploads the pixel data to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
                for (int row = height - 1; row >= 0; row--) // Unity's rows go bottom-up, PNG's top-down.
                {
                    z.WriteByte(0);
                    z.Write(pixels, row * width * 3, width * 3);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8; // bits per channel
            header[9] = 2; // RGB
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream png, string type, byte[] body)
        {
            var bytes = new byte[body.Length + 12];
            BigEndian(bytes, 0, body.Length);
            for (int i = 0; i < 4; i++) bytes[4 + i] = (byte)type[i];
            body.CopyTo(bytes, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < bytes.Length - 4; i++)
            {
                crc ^= bytes[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(bytes, bytes.Length - 4, (int)~crc);
            png.Write(bytes);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
        public int fontSize = 14;
    }

    public class Slider : Behaviour { public float value; }

    public class InputField : Behaviour
    {
        public class SubmitEvent
        {
            readonly List<Action<string>> listeners = new List<Action<string>>();
            public void AddListener(Action<string> call) => listeners.Add(call);
            public void Invoke(string value) => listeners.ForEach(l => l(value));
        }

        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts only name this namespace; the stand-in loads its one scene through StandIn.Engine.</summary>
    public static class SceneManager { }
}
