// A stand-in for Unity: the scene's objects, their components and the hierarchy of transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public Renderer renderer => transform.renderer;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Transform transform => gameObject.transform;

        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

        public bool active
        {
            get => gameObject.active;
            set => gameObject.active = value;
        }

        public Component GetComponent(Type type) => gameObject.components.Find(type.IsInstanceOfType);
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Set before the child is placed: the child keeps its local place.
        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter instead keeps the child's world position and rotation.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>
        /// Finds only direct children by exact name; Unity's Find also takes a path of names joined
        /// by /.
        /// </summary>
        public Transform Find(string name) => children.Find(child => child.name == name);
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field here; Unity's renderer.material hands out a copy of the shared material on
        /// first read.
        /// </summary>
        public Material material;

        // The object's box, centred on it, before its transform moves and turns it.
        public Vector3 size;

        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = -min;
                for (int corner = 0; corner < 8; corner++)
                {
                    Vector3 local = new Vector3(
                        (corner & 1) == 0 ? -size.x / 2 : size.x / 2,
                        (corner & 2) == 0 ? -size.y / 2 : size.y / 2,
                        (corner & 4) == 0 ? -size.z / 2 : size.z / 2);
                    Vector3 p = transform.rotation * local + transform.position;
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class Terrain : Component
    {
        // A flat terrain.
        public float height;

        /// <summary>
        /// worldPosition is ignored here; Unity's SampleHeight gives the height at that point,
        /// relative to the terrain's position.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition) => height;
    }

    public class Camera : Component
    {
        private const float HalfFieldOfView = 30 * Mathf.Deg2Rad;

        public int cullingMask = -1;
        public Color backgroundColor;

        public static Camera main
        {
            // Unity returns the first enabled camera tagged MainCamera; this one takes the camera
            // of the first active object, with no tag.
            get
            {
                foreach (GameObject gameObject in Player.objects)
                {
                    if (gameObject.active && gameObject.transform.GetComponent(typeof(Camera)) is Camera camera) return camera;
                }
                return null;
            }
        }

        private static float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(HalfFieldOfView);
            Vector3 direction = new Vector3(
                (2 * position.x / Screen.width - 1) * tan * Aspect,
                (2 * position.y / Screen.height - 1) * tan,
                1);
            return new Ray(transform.position, transform.rotation * direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = MathF.Tan(HalfFieldOfView);
            return new Vector3(
                (p.x / (p.z * tan * Aspect) + 1) * Screen.width / 2,
                (p.y / (p.z * tan) + 1) * Screen.height / 2,
                p.z);
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
    }

    public class Material : Object
    {
        // What SetFloat and SetTexture were given, by property name.
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string propertyName, float value) => values[propertyName] = value;

        public void SetTexture(string propertyName, Texture texture) => values[propertyName] = texture;
    }

    public class Font : Object
    {
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values that can be set here; in Unity the screen size follows the window and is
        /// read-only.
        /// </summary>
        public static int width = 1024, height = 768;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        // The nearest of the active objects with a collider whose bounds the ray crosses.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (GameObject gameObject in Player.objects)
            {
                Component collider = gameObject.transform.GetComponent(typeof(Collider));
                if (!gameObject.active || collider == null) continue;
                float distance = Entry(ray, gameObject.renderer.bounds);
                if (distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = gameObject.transform;
                }
            }
            return hitInfo.transform != null;
        }

        private static float Entry(Ray ray, Bounds box)
        {
            // A ray that starts inside a box hits it at distance 0 here. Unity's Raycast skips
            // colliders that contain the ray's origin, and it tests the collider's own shape.
            float near = 0, far = float.MaxValue;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { box.min.x, box.min.y, box.min.z };
            float[] max = { box.max.x, box.max.y, box.max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                float t1 = (min[axis] - origin[axis]) / direction[axis];
                float t2 = (max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.MaxValue;
        }
    }
}
