// Stand-in for the Unity engine: the vector, rotation and colour types that the scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Plain float value types: Quaternion rotates a Vector3 with two cross products, Euler
    /// composes three AngleAxis turns, and Transform and Slerp build on these.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// Any index but 0 or 1 reads z here, where Unity's indexer throws for an index outside 0
        /// to 2.
        /// </summary>
        internal float this[int index] => index == 0 ? x : index == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>
        /// Turns the direction of a toward that of b by the fraction t of the angle between them and
        /// blends their lengths; t is clamped to 0…1. Opposite directions turn about the world's up.
        /// </summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float la = a.magnitude;
            float lb = b.magnitude;
            if (la == 0 || lb == 0)
            {
                return a + (b - a) * t;
            }
            Vector3 from = a / la;
            Vector3 to = b / lb;
            float angle = (float)Math.Acos(Math.Clamp(Dot(from, to), -1f, 1f)) * t;
            Vector3 axis = Cross(from, to);
            if (axis.magnitude < 1e-6f)
            {
                axis = Math.Abs(from.y) < 0.99f ? new Vector3(0, 1, 0) - from * from.y : new Vector3(1, 0, 0);
            }
            Vector3 side = Cross(axis / axis.magnitude, from);
            return (from * (float)Math.Cos(angle) + side * (float)Math.Sin(angle)) * (la + (lb - la) * t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>
        /// Unity's order: about z, then x, then y, all about the world's axes.
        /// </summary>
        internal static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

        internal Quaternion normalized
        {
            get
            {
                // A zero quaternion gives NaN parts here, where Unity's normalized returns the
                // identity.
                float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
                return new Quaternion(x / n, y / n, z / n, w / n);
            }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);

        public static Color green => new Color(0, 1, 0, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}
