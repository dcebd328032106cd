using UnityEngine;

/// <summary>
/// Text formats and hit tests shared by the menus.
/// </summary>
public static class UIUtils
{
    /// <summary>
    /// Groups thousands and always shows one digit, as GoldTextInEnterance does. For example,
    /// 1234567 gives "1,234,567" and 0 gives "0".
    /// </summary>
    public static string GoldToString(long _Gold)
    {
        return string.Format("{0:#,###0}", _Gold);
    }

    /// <summary>
    /// Shows the meter multiplier with at most two decimals and no trailing zeros. For example, 1
    /// gives "1" and 1.5 gives "1.5".
    /// </summary>
    public static string MeterMultiplierFormatter(double _Multiplier)
    {
        return _Multiplier.ToString("0.##");
    }

    /// <summary>
    /// True when the screen point lies inside the tile's rect placed at its position and grown by
    /// its scale, as the carousels size their tiles. Rotation is not taken into account.
    /// </summary>
    public static bool IsPositionOver(Vector2 _ScreenPoint, RectTransform _RectTransform)
    {
        Rect _Rect = _RectTransform.rect;
        Vector3 _Position = _RectTransform.position;
        Vector3 _Scale = _RectTransform.lossyScale;

        float _Left = _Position.x + _Rect.xMin * _Scale.x;
        float _Right = _Position.x + _Rect.xMax * _Scale.x;
        float _Bottom = _Position.y + _Rect.yMin * _Scale.y;
        float _Top = _Position.y + _Rect.yMax * _Scale.y;

        return _ScreenPoint.x >= Mathf.Min(_Left, _Right) && _ScreenPoint.x <= Mathf.Max(_Left, _Right)
            && _ScreenPoint.y >= Mathf.Min(_Bottom, _Top) && _ScreenPoint.y <= Mathf.Max(_Bottom, _Top);
    }
}
