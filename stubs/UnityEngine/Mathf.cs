// Stand-in for the Unity engine (headless): Mathf, Random (seedable), LayerMask, Ray, RaycastHit.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) => Math.Abs(f);
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Atan(float f) => (float)Math.Atan(f);
        internal static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 0 at startup, so every run gives the same sequence until
        /// InitState is called; Unity seeds its generator differently on each run.
        /// </summary>
        private static System.Random s_Rng = new System.Random(0);

        public static void InitState(int seed)
        {
            s_Rng = new System.Random(seed);
        }

        /// <summary>Integer in [min, max); returns min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);

        /// <summary>Float in [min, max] inclusive.</summary>
        public static float Range(float min, float max) => min + (float)s_Rng.NextDouble() * (max - min);
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
        public override string ToString() => $"Origin: {origin}, Dir: {direction}";
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }
}
