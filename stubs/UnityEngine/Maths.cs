// A stand-in for Unity: the engine's vectors, rotations and maths, handed on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

        internal N.Vector3 ToNumerics() => new N.Vector3(x, y, z);

        public float magnitude => ToNumerics().Length();

        public Vector3 normalized => magnitude < 1e-5f ? new Vector3(0, 0, 0) : this / magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    /// <summary>
    /// Only the internal constructor exists here; Unity's Quaternion can also be built from x, y, z
    /// and w directly.
    /// </summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        internal Quaternion(N.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        internal N.Quaternion ToNumerics() => new N.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.ToNumerics(), angle * Mathf.Deg2Rad));

        public static Quaternion Inverse(Quaternion q) => new Quaternion(N.Quaternion.Inverse(q.ToNumerics()));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.ToNumerics() * b.ToNumerics());

        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(N.Vector3.Transform(v.ToNumerics(), q.ToNumerics()));

        // The z, x, y angles of the rotation, each in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                float ax = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
                float ay = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float az = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        private static float Degrees(float radians)
        {
            // Each angle is rounded to three decimals before it is wrapped, which Unity does not
            // do.
            return (MathF.Round(radians * Mathf.Rad2Deg, 3) % 360 + 360) % 360;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
    }

    /// <summary>
    /// No alpha channel here, unlike Unity's Color, which also has a.
    /// </summary>
    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin => x;
        public float xMax => x + width;
        public float yMin => y;
        public float yMax => y + height;

        public bool Contains(Vector3 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size / 2;
        public Vector3 max => center + size / 2;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }
}
