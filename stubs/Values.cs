// Stand-in for the game engine, which no registry here serves: its value types, input, time, level
// loading and physics queries, as far as the game's scripts use them.
namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float p_x, float p_y) {
            x = p_x;
            y = p_y;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float p_x, float p_y, float p_z) {
            x = p_x;
            y = p_y;
            z = p_z;
        }

        /// <summary>
        /// Here any index other than 0 or 1 gives z, whereas Unity's Vector3 indexer throws for an
        /// index outside 0 to 2.
        /// </summary>
        public float this[int p_axis] => p_axis == 0 ? x : p_axis == 1 ? y : z;

        public static Vector3 MoveTowards(Vector3 p_current, Vector3 p_target, float p_max_distance) {
            float v_dx = p_target.x - p_current.x;
            float v_dy = p_target.y - p_current.y;
            float v_dz = p_target.z - p_current.z;
            float v_distance = (float)System.Math.Sqrt(v_dx * v_dx + v_dy * v_dy + v_dz * v_dz);
            if(v_distance <= p_max_distance || v_distance == 0f)
                return p_target;
            float v_step = p_max_distance / v_distance;
            return new Vector3(p_current.x + v_dx * v_step, p_current.y + v_dy * v_step, p_current.z + v_dz * v_step);
        }
    }

    public struct Rect {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float p_x, float p_y, float p_width, float p_height) {
            x = p_x;
            y = p_y;
            width = p_width;
            height = p_height;
        }

        public bool Contains(Vector2 p_point) {
            return p_point.x >= x && p_point.x < x + width && p_point.y >= y && p_point.y < y + height;
        }
    }

    public enum TouchPhase {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch {
        public TouchPhase phase;
        public int tapCount;
        public Vector2 position;
    }

    public static class Input {
        /// <summary>This frame's touches and mouse, set by the host.</summary>
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int p_index) {
            return touches[p_index];
        }
    }

    public static class Time {
        public static float timeScale = 1f;

        /// <summary>The frame's real step times timeScale.</summary>
        public static float deltaTime { get; internal set; }

        /// <summary>The frame's real step, whatever timeScale is.</summary>
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }
        internal static int levelToLoad = -1;

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(int p_level) {
            levelToLoad = p_level;
        }
    }

    public struct Ray {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 p_origin, Vector3 p_direction) {
            origin = p_origin;
            direction = p_direction;
        }

        public Vector3 GetPoint(float p_distance) {
            return new Vector3(origin.x + direction.x * p_distance, origin.y + direction.y * p_distance, origin.z + direction.z * p_distance);
        }
    }

    /// <summary>
    /// Only the hit point is filled here; Unity's RaycastHit also gives the distance, normal,
    /// collider and more.
    /// </summary>
    public struct RaycastHit {
        public Vector3 point;
    }

    public static class Physics {
        /// <summary>The nearest box on the masked layers within the distance.</summary>
        public static bool Raycast(Ray p_ray, out RaycastHit p_hit, float p_max_distance, int p_layer_mask) {
            p_hit = new RaycastHit();
            float v_nearest = p_max_distance;
            bool v_found = false;
            foreach(GameObject v_object in Engine.objects) {
                // Only the first Collider of each object is tested here, always as a box; Unity's
                // physics tests every collider an object holds, each in its own shape.
                Collider v_collider = (Collider)v_object.GetComponent(typeof(Collider));
                if(v_collider != null && (p_layer_mask & (1 << v_object.layer)) != 0
                   && v_collider.Raycast(p_ray, out float v_distance) && v_distance <= v_nearest) {
                    v_nearest = v_distance;
                    p_hit.point = p_ray.GetPoint(v_distance);
                    v_found = true;
                }
            }
            return v_found;
        }
    }
}
