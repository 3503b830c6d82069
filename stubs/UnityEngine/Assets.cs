// Stand-in for Unity's assets and renderers (not a renderer, no sound): they hold what they would show or
// play; Resources.Load reads files under the program's Resources/ folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class LineRenderer : Component
    {
        readonly List<Vector3> _points = new List<Vector3>();
        public float widthMultiplier = 1;

        /// <summary>Setting it grows or cuts the point list, keeping the points.</summary>
        public int positionCount
        {
            get { return _points.Count; }
            set
            {
                while (_points.Count < value)
                {
                    _points.Add(Vector3.zero);
                }
                _points.RemoveRange(value, _points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _points[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return _points[index];
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Takes the size from the PNG header; false when the bytes are no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(signature))
            {
                return false;
            }
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool _playing;
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get { return _playing && enabled; } }

        public void Play()
        {
            _playing = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>Host: an asset that has no file form here, such as a prefab.</summary>
        public static void Register(string path, Object asset)
        {
            registered[path] = asset;
        }

        /// <summary>What the host registered under path, else Resources/path.txt as a TextAsset or
        /// Resources/path.png as a Sprite, else null.</summary>
        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            }
            Texture2D texture = new Texture2D(0, 0) { name = path };
            if (File.Exists(file + ".png") && texture.LoadImage(File.ReadAllBytes(file + ".png")))
            {
                return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
