// A plain stand-in for the Unity engine, not the engine: values, physics, rendering and UI. There
// is no renderer: a texture is a blank placeholder and a material only keeps what is set on it.
using System;
using System.Collections.Generic;
using System.Linq;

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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);
    }

    /// <summary>
    /// Keeps only the Euler angles it was made from.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f) => (float)Math.Sin(f);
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
    }

    /// <summary>
    /// A unit box around its object's position.
    /// </summary>
    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    /// <summary>
    /// A camera looking straight down: screen units are world x and z.
    /// </summary>
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Finds the nearest collider of an active object that the ray meets within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var collider in GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
            {
                float distance = Distance(ray, collider.transform.position);
                if (distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            if (nearest > maxDistance)
            {
                hitInfo = default;
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Distance along the ray to the unit box around center, or infinity if it misses.
        /// </summary>
        static float Distance(Ray ray, Vector3 center)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] middle = { center.x, center.y, center.z };
            float near = 0f;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0f)
                {
                    if (Math.Abs(origin[i] - middle[i]) > 0.5f)
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float t1 = (middle[i] - 0.5f - origin[i]) / direction[i];
                float t2 = (middle[i] + 0.5f - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// A blank placeholder for the game's art.
    /// </summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }
    }

    public class Renderer : Component
    {
        Material own;

        /// <summary>
        /// Each renderer's own material, made when first asked for.
        /// </summary>
        public Material material => own ??= new Material();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}
