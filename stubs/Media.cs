// Stand-in for the Unity 4 engine's audio, camera and texture classes (UnityEngine): audio keeps
// what would play, so the start can print it; the camera maps screen pixels to the world.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>A blank placeholder clip: a name and no sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true, isPlaying;

        /// <summary>The last clip played as a one-shot effect.</summary>
        public AudioClip lastOneShot;

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 480;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * pixelWidth / pixelHeight;
            return new Vector3(transform.position.x + (position.x / pixelWidth * 2 - 1) * halfWidth,
                transform.position.y + (position.y / pixelHeight * 2 - 1) * orthographicSize, position.z);
        }
    }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }
}
