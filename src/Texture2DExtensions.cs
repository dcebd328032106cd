using UnityEngine;

/// <summary>
/// Drawing helpers for the end-of-run photo.
/// </summary>
public static class Texture2DExtensions
{
    /// <summary>
    /// Blends _Source over the texture by the source's alpha, its lower-left corner at (_X, _Y).
    /// Pixels falling outside the texture are skipped. The caller applies the texture afterwards.
    /// </summary>
    public static void DrawComposite(this Texture2D _Texture, Texture2D _Source, int _X, int _Y)
    {
        int _Width = _Texture.width;
        int _Height = _Texture.height;
        int _SourceWidth = _Source.width;
        int _SourceHeight = _Source.height;

        Color[] _Pixels = _Texture.GetPixels(0);
        Color[] _SourcePixels = _Source.GetPixels(0);

        for (int _SY = 0; _SY < _SourceHeight; _SY++)
        {
            int _DY = _Y + _SY;
            if (_DY < 0 || _DY >= _Height)
            {
                continue;
            }
            for (int _SX = 0; _SX < _SourceWidth; _SX++)
            {
                int _DX = _X + _SX;
                if (_DX < 0 || _DX >= _Width)
                {
                    continue;
                }

                Color _Src = _SourcePixels[_SY * _SourceWidth + _SX];
                Color _Dst = _Pixels[_DY * _Width + _DX];
                float _Alpha = _Src.a;

                // For example, a half transparent white pixel over black gives mid grey.
                Color _Out = _Dst;
                _Out.r = _Src.r * _Alpha + _Dst.r * (1f - _Alpha);
                _Out.g = _Src.g * _Alpha + _Dst.g * (1f - _Alpha);
                _Out.b = _Src.b * _Alpha + _Dst.b * (1f - _Alpha);
                _Out.a = _Alpha + _Dst.a * (1f - _Alpha);
                _Pixels[_DY * _Width + _DX] = _Out;
            }
        }

        _Texture.SetPixels(_Pixels, 0);
    }
}
