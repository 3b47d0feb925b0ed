// Stand-in for the engine's value types and maths (Vector2, Vector3, Quaternion, Rect, Bounds, Mathf), as far
// as the scripts in src/ use them. Not Unity's code.
using System;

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

        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:0.00}, {y:0.00})";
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Moves current one frame (Time.deltaTime) toward target as a critically damped spring that takes about
        /// smoothTime to arrive; velocity carries the motion between calls.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            // Unlike Unity's Vector3.SmoothDamp, this stub takes no maxSpeed, sets no lower limit
            // on smoothTime and has no check that stops the result from overshooting target. It
            // always uses Time.deltaTime.
            float omega = 2f / smoothTime, x = omega * Time.deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 step = (velocity + change * omega) * Time.deltaTime;
            velocity = (velocity - step * omega) * decay;
            return target + (change + step) * decay;
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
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
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public bool Contains(Vector3 point) =>
            Math.Abs(point.x - center.x) <= Math.Abs(size.x) / 2 && Math.Abs(point.y - center.y) <= Math.Abs(size.y) / 2
            && Math.Abs(point.z - center.z) <= Math.Abs(size.z) / 2;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Round(float f) => (float)Math.Round(f);
    }
}
