// Stand-in for the Unity engine's assets and audio: Sprite and AudioClip placeholders with names,
// Texture2D with real pixels, and an AudioSource that reports what it plays.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
        }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        /// <summary>
        /// Unity rejects an array of the wrong length; this stub copies as many colors as fit and
        /// ignores the rest.
        /// </summary>
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        /// <summary>
        /// Empty here; Unity uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    /// <summary>Plays on unscaled time, as Unity's audio ignores Time.timeScale.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float startedAt;
        bool playing;

        public bool isPlaying { get { return playing && (loop || Time.unscaledTime - startedAt < clip.length); } }

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
            Engine.Report("sound " + clip.name + (loop ? " (loop)" : ""));
        }
        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.Report("sound " + oneShot.name);
        }
        public void Stop() { playing = false; }
    }
}
