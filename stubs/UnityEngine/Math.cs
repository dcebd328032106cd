// Stand-in for the Unity engine's math types: vectors, quaternions (rotation order Z, X, Y),
// colours, rectangles and Mathf, with the members the game calls.
namespace UnityEngine
{
    /// <summary>
    /// Vector equality compares the distance between the two values against 1e-5, normalizing turns
    /// shorter vectors into zero, and every Lerp clamps its factor to 0..1. Quaternion.Euler
    /// multiplies the axis rotations as Y times X times Z, so z is applied first.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float _X, float _Y) { x = _X; y = _Y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }
        public static float Distance(Vector2 _A, Vector2 _B) { return (_A - _B).magnitude; }
        public static Vector2 Lerp(Vector2 _A, Vector2 _B, float _T) { _T = Mathf.Clamp01(_T); return new Vector2(_A.x + (_B.x - _A.x) * _T, _A.y + (_B.y - _A.y) * _T); }
        public static Vector2 operator +(Vector2 _A, Vector2 _B) { return new Vector2(_A.x + _B.x, _A.y + _B.y); }
        public static Vector2 operator -(Vector2 _A, Vector2 _B) { return new Vector2(_A.x - _B.x, _A.y - _B.y); }
        public static Vector2 operator -(Vector2 _A) { return new Vector2(-_A.x, -_A.y); }
        public static Vector2 operator *(Vector2 _A, float _D) { return new Vector2(_A.x * _D, _A.y * _D); }
        public static Vector2 operator *(float _D, Vector2 _A) { return _A * _D; }
        public static Vector2 operator /(Vector2 _A, float _D) { return new Vector2(_A.x / _D, _A.y / _D); }
        public static bool operator ==(Vector2 _A, Vector2 _B) { return (_A - _B).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 _A, Vector2 _B) { return !(_A == _B); }
        public override bool Equals(object _Other) { return _Other is Vector2 && this == (Vector2)_Other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
        public static implicit operator Vector3(Vector2 _V) { return new Vector3(_V.x, _V.y, 0); }
        public static implicit operator Vector2(Vector3 _V) { return new Vector2(_V.x, _V.y); }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _X, float _Y, float _Z) { x = _X; y = _Y; z = _Z; }
        public Vector3(float _X, float _Y) { x = _X; y = _Y; z = 0; }
        public void Set(float _X, float _Y, float _Z) { x = _X; y = _Y; z = _Z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector3 _A, Vector3 _B) { return (_A - _B).magnitude; }
        public static Vector3 Lerp(Vector3 _A, Vector3 _B, float _T) { _T = Mathf.Clamp01(_T); return _A + (_B - _A) * _T; }
        /// <summary>Spherical when both are directions of similar length; plain lerp for nearly parallel ones.</summary>
        public static Vector3 Slerp(Vector3 _A, Vector3 _B, float _T)
        {
            _T = Mathf.Clamp01(_T);
            float ma = _A.magnitude, mb = _B.magnitude;
            if (ma < 1e-5f || mb < 1e-5f) return Lerp(_A, _B, _T);
            float dot = Mathf.Clamp((_A.x * _B.x + _A.y * _B.y + _A.z * _B.z) / (ma * mb), -1, 1);
            float angle = (float)System.Math.Acos(dot);
            if (angle < 1e-4f) return Lerp(_A, _B, _T);
            float s = Mathf.Sin(angle);
            Vector3 dir = _A.normalized * (Mathf.Sin((1 - _T) * angle) / s) + _B.normalized * (Mathf.Sin(_T * angle) / s);
            return dir * (ma + (mb - ma) * _T);
        }
        public static Vector3 operator +(Vector3 _A, Vector3 _B) { return new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z); }
        public static Vector3 operator -(Vector3 _A, Vector3 _B) { return new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z); }
        public static Vector3 operator -(Vector3 _A) { return new Vector3(-_A.x, -_A.y, -_A.z); }
        public static Vector3 operator *(Vector3 _A, float _D) { return new Vector3(_A.x * _D, _A.y * _D, _A.z * _D); }
        public static Vector3 operator *(float _D, Vector3 _A) { return _A * _D; }
        public static Vector3 operator /(Vector3 _A, float _D) { return new Vector3(_A.x / _D, _A.y / _D, _A.z / _D); }
        public static bool operator ==(Vector3 _A, Vector3 _B) { return (_A - _B).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 _A, Vector3 _B) { return !(_A == _B); }
        public override bool Equals(object _Other) { return _Other is Vector3 && this == (Vector3)_Other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        internal static Vector3 Scale(Vector3 _A, Vector3 _B) { return new Vector3(_A.x * _B.x, _A.y * _B.y, _A.z * _B.z); }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float _X, float _Y, float _Z, float _W) { x = _X; y = _Y; z = _Z; w = _W; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        static Quaternion Axis(float _Degrees, int _Axis)
        {
            float h = _Degrees * Mathf.Deg2Rad / 2, s = Mathf.Sin(h);
            return new Quaternion(_Axis == 0 ? s : 0, _Axis == 1 ? s : 0, _Axis == 2 ? s : 0, Mathf.Cos(h));
        }
        /// <summary>Rotates about z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(float _X, float _Y, float _Z) { return Axis(_Y, 1) * Axis(_X, 0) * Axis(_Z, 2); }
        public static Quaternion Euler(Vector3 _E) { return Euler(_E.x, _E.y, _E.z); }

        public Vector3 eulerAngles {
            get {
                // Inverse of Euler(): rotation matrix entries for the Y * X * Z order.
                float sinX = 2 * (w * x - y * z);
                float ex = System.Math.Abs(sinX) >= 1 ? 90 * System.Math.Sign(sinX) : (float)System.Math.Asin(sinX) * Mathf.Rad2Deg;
                float ey = (float)System.Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
                float ez = (float)System.Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
            set { this = Euler(value); }
        }
        static float Wrap(float _Angle) { _Angle %= 360; if (_Angle < 0) _Angle += 360; return _Angle >= 359.9999f ? 0 : _Angle; }

        public static Quaternion operator *(Quaternion _A, Quaternion _B)
        {
            return new Quaternion(
                _A.w * _B.x + _A.x * _B.w + _A.y * _B.z - _A.z * _B.y,
                _A.w * _B.y - _A.x * _B.z + _A.y * _B.w + _A.z * _B.x,
                _A.w * _B.z + _A.x * _B.y - _A.y * _B.x + _A.z * _B.w,
                _A.w * _B.w - _A.x * _B.x - _A.y * _B.y - _A.z * _B.z);
        }
        public static Vector3 operator *(Quaternion _Q, Vector3 _V)
        {
            Quaternion p = _Q * new Quaternion(_V.x, _V.y, _V.z, 0) * Inverse(_Q);
            return new Vector3(p.x, p.y, p.z);
        }
        public static Quaternion Inverse(Quaternion _Q) { return new Quaternion(-_Q.x, -_Q.y, -_Q.z, _Q.w); }
        public override string ToString() { return eulerAngles.ToString(); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float _R, float _G, float _B, float _A) { r = _R; g = _G; b = _B; a = _A; }
        public Color(float _R, float _G, float _B) : this(_R, _G, _B, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color Lerp(Color _A, Color _B, float _T)
        {
            _T = Mathf.Clamp01(_T);
            return new Color(_A.r + (_B.r - _A.r) * _T, _A.g + (_B.g - _A.g) * _T, _A.b + (_B.b - _A.b) * _T, _A.a + (_B.a - _A.a) * _T);
        }
        public static Color operator *(Color _C, float _D) { return new Color(_C.r * _D, _C.g * _D, _C.b * _D, _C.a * _D); }
        public static Color operator +(Color _A, Color _B) { return new Color(_A.r + _B.r, _A.g + _B.g, _A.b + _B.b, _A.a + _B.a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float _X, float _Y, float _Width, float _Height) { x = _X; y = _Y; width = _Width; height = _Height; }
        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
        public bool Contains(Vector2 _Point) { return _Point.x >= xMin && _Point.x < xMax && _Point.y >= yMin && _Point.y < yMax; }
    }

    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Abs(float _V) { return System.Math.Abs(_V); }
        public static int Abs(int _V) { return System.Math.Abs(_V); }
        public static float Sqrt(float _V) { return (float)System.Math.Sqrt(_V); }
        public static float Sin(float _V) { return (float)System.Math.Sin(_V); }
        public static float Cos(float _V) { return (float)System.Math.Cos(_V); }
        public static float Floor(float _V) { return (float)System.Math.Floor(_V); }
        public static float Max(float _A, float _B) { return _A > _B ? _A : _B; }
        public static int Max(int _A, int _B) { return _A > _B ? _A : _B; }
        public static float Min(float _A, float _B) { return _A < _B ? _A : _B; }
        public static int Min(int _A, int _B) { return _A < _B ? _A : _B; }
        public static float Clamp(float _V, float _Min, float _Max) { return _V < _Min ? _Min : _V > _Max ? _Max : _V; }
        public static int Clamp(int _V, int _Min, int _Max) { return _V < _Min ? _Min : _V > _Max ? _Max : _V; }
        public static float Clamp01(float _V) { return Clamp(_V, 0, 1); }
        public static float Lerp(float _A, float _B, float _T) { return _A + (_B - _A) * Clamp01(_T); }
    }
}
