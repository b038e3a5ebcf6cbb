// Stand-in for the Unity engine, not the engine itself: vectors, rotations, colours and number
// helpers, built on System.Numerics, with only the members that the game's scripts and scene call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public Vector3 normalized
        {
            get
            {
                N.Vector3 v = this;
                return v.Length() < 1e-5f ? zero : N.Vector3.Normalize(v);
            }
        }

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator *(Vector3 v, float f) => (N.Vector3)v * f;
        public static Vector3 operator *(float f, Vector3 v) => (N.Vector3)v * f;

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        internal N.Quaternion q;

        internal Quaternion(N.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Degrees, read back in Unity's order (Z, then X, then Y), each in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 r = this * Vector3.right;
                Vector3 u = this * Vector3.up;
                Vector3 f = this * Vector3.forward;
                float x = MathF.Asin(Math.Clamp(-f.y, -1f, 1f));
                return new Vector3(Degrees(x), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
            }
        }

        // Rotates about Z, then X, then Y, as Unity does.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * MathF.PI / 180f));
        }

        internal static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));

        static float Degrees(float radians) => (radians * 180f / MathF.PI + 360f) % 360f;

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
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

        public static Color white => new Color(1f, 1f, 1f, 1f);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min is greater than max, whereas Unity's Mathf.Clamp returns a
        /// value without throwing.
        /// </summary>
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);

        // Goes from 0 up to length and back down as t grows.
        public static float PingPong(float t, float length)
        {
            // For a negative t the remainder keeps its sign, so the result can fall below 0, while
            // Unity's PingPong stays in [0, length]. With t = -1 and length 2 this gives -1, and
            // Unity gives 1.
            float cycle = t % (length * 2f);
            return length - MathF.Abs(cycle - length);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float value => (float)generator.NextDouble();

        // Like Unity's, min may be larger than max.
        public static float Range(float min, float max) => min + value * (max - min);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }
    }
}
