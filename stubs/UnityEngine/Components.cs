// Stand-in for the Unity engine's built-in components and scene management: no rendering, no
// physics engine; animations are blank clips, and trigger colliders compare positions with bounds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Unity projects the point through the camera onto the rectangle's plane and may
            // return false. This stub ignores the camera and the rectangle's rotation and scale,
            // and always returns true.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The point in the camera's own axes: right, up, and depth along its view.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => Quaternion.Inverse(transform.rotation) * (position - transform.position);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// This is a unit box at the object's position whatever the mesh, where Unity's box fits
        /// the rendered mesh.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

        /// <summary>There is no geometry, so nothing stands between two points.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => false;

        /// <summary>A trigger gets OnTriggerEnter when another collider's position comes inside its bounds.</summary>
        internal static void SendTriggers()
        {
            List<Collider> all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
            {
                // Unity also sends OnTriggerStay and OnTriggerExit, to both objects, and needs a
                // Rigidbody on one of them. Here only the trigger's own object gets
                // OnTriggerEnter.
                foreach (Collider other in all.Where(o => o != trigger && trigger.bounds.Contains(o.transform.position)))
                {
                    now.Add((trigger, other));
                    if (inside.Contains((trigger, other))) continue;
                    foreach (Behaviour b in trigger.gameObject.components.OfType<Behaviour>().ToList())
                    {
                        if (b.isActiveAndEnabled) Engine.Send(b, "OnTriggerEnter", other);
                    }
                }
            }
            inside = now;
        }
    }

    public static class LayerMask
    {
        static List<string> layers = new List<string> { "Default" };

        /// <summary>
        /// An unknown name is added as a new layer, where Unity returns -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float time;
        public float speed = 1;
    }

    /// <summary>Plays blank clips: it only remembers which clip was played last.</summary>
    public class Animation : Behaviour
    {
        public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string lastPlayed;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

        public bool Play() => states.Count > 0 && Play(states.Keys.First());

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) return false;
            lastPlayed = animation;
            return true;
        }
    }

    public class Sprite : Object { }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        /// <summary>
        /// This is always the full 0 to 1 rectangle, where Unity gives the sprite's own area in its
        /// texture.
        /// </summary>
        public static Vector4 GetOuterUV(Sprite sprite) => new Vector4(0, 0, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        internal static Scene active;
        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
