// Stand-in for the Unity engine's Texture2D and Sprite: a real pixel buffer (rows from the
// bottom, as the engine keeps them); the screen that ReadPixels reads is blank. JPEG encoding
// hands on to the StbImageWriteSharp package.
namespace UnityEngine
{
    /// <summary>
    /// A Texture2D is a flat colour array indexed y * width + x, which the pixel calls, bilinear
    /// sampling and JPEG encoding all use; a Sprite holds only its texture and rect.
    /// </summary>
    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }

    public class Texture2D : Object
    {
        Color[] mPixels;
        public int width { get; private set; }
        public int height { get; private set; }
        public TextureFormat format { get; private set; }

        public Texture2D(int _Width, int _Height) : this(_Width, _Height, TextureFormat.RGBA32, true) { }
        public Texture2D(int _Width, int _Height, TextureFormat _Format, bool _MipMap)
        {
            width = _Width;
            height = _Height;
            format = _Format;
            mPixels = new Color[_Width * _Height];
            for (int i = 0; i < mPixels.Length; i++) mPixels[i] = Color.white;
        }

        public Color GetPixel(int _X, int _Y)
        {
            _X = Mathf.Clamp(_X, 0, width - 1);
            _Y = Mathf.Clamp(_Y, 0, height - 1);
            return mPixels[_Y * width + _X];
        }
        public void SetPixel(int _X, int _Y, Color _Color)
        {
            if (_X >= 0 && _Y >= 0 && _X < width && _Y < height) mPixels[_Y * width + _X] = _Color;
        }
        public Color[] GetPixels() { return (Color[])mPixels.Clone(); }
        public Color[] GetPixels(int _MipLevel) { return GetPixels(); }
        public void SetPixels(Color[] _Colors) { System.Array.Copy(_Colors, mPixels, System.Math.Min(_Colors.Length, mPixels.Length)); }
        public void SetPixels(Color[] _Colors, int _MipLevel) { SetPixels(_Colors); }

        /// <summary>The colour at a point given in 0..1, blended from the four nearest pixels.</summary>
        public Color GetPixelBilinear(float _U, float _V)
        {
            float fx = _U * width - 0.5f, fy = _V * height - 0.5f;
            int x = (int)Mathf.Floor(fx), y = (int)Mathf.Floor(fy);
            float tx = fx - x, ty = fy - y;
            Color bottom = Color.Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx);
            Color top = Color.Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        /// <summary>Copies a part of the screen; the screen holds nothing drawn, so it reads black.</summary>
        public void ReadPixels(Rect _Source, int _DestX, int _DestY)
        {
            for (int y = 0; y < (int)_Source.height; y++)
                for (int x = 0; x < (int)_Source.width; x++) SetPixel(_DestX + x, _DestY + y, new Color(0, 0, 0, 1));
        }

        /// <summary>
        /// Does nothing here; in Unity, Apply uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int _Quality)
        {
            byte[] rgb = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) {
                    Color c = mPixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 3;
                    rgb[i] = (byte)(Mathf.Clamp01(c.r) * 255);
                    rgb[i + 1] = (byte)(Mathf.Clamp01(c.g) * 255);
                    rgb[i + 2] = (byte)(Mathf.Clamp01(c.b) * 255);
                }
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
                new StbImageWriteSharp.ImageWriter().WriteJpg(rgb, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, _Quality);
                return stream.ToArray();
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D _Texture, Rect _Rect, Vector2 _Pivot)
        {
            // The pivot argument is dropped, unlike Unity, which keeps it as the sprite's pivot.
            return new Sprite { texture = _Texture, rect = _Rect };
        }
    }
}
