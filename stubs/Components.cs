// Stand-in for the game engine, which no registry here serves: the components and assets the game's
// scripts use. Textures and clips are blank placeholders that carry only a name.
using System.Collections.Generic;

namespace UnityEngine {
    public class Texture : Object {
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Component {
        public AudioClip clip;
        /// <summary>What this source has played, in order: the host's ear.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() {
            played.Add(clip);
        }
    }

    public class GUITexture : Component {
        public Texture texture;
        public bool enabled = true;
        /// <summary>The pixel rect the scene gives the texture on screen.</summary>
        public Rect pixelInset;

        public Rect GetScreenRect() {
            return pixelInset;
        }
    }

    public class Material {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string p_name, Texture p_texture) {
            textures[p_name] = p_texture;
        }

        public Texture GetTexture(string p_name) {
            return textures.GetValueOrDefault(p_name);
        }
    }

    public class Renderer : Component {
        public Material material = new Material();
    }

    /// <summary>An axis-aligned box centred on its transform's position.</summary>
    public class Collider : Component {
        public bool isTrigger;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal bool Overlaps(Collider p_other) {
            for(int v_axis = 0; v_axis < 3; v_axis++)
                if(System.Math.Abs(transform.position[v_axis] - p_other.transform.position[v_axis]) * 2f >= size[v_axis] + p_other.size[v_axis])
                    return false;
            return true;
        }

        // Slab test: the distance along the ray to where it enters the box, if it does ahead of its origin.
        internal bool Raycast(Ray p_ray, out float p_distance) {
            float v_near = float.NegativeInfinity;
            float v_far = float.PositiveInfinity;
            for(int v_axis = 0; v_axis < 3; v_axis++) {
                float v_origin = p_ray.origin[v_axis];
                float v_direction = p_ray.direction[v_axis];
                float v_min = transform.position[v_axis] - size[v_axis] / 2f;
                float v_max = transform.position[v_axis] + size[v_axis] / 2f;
                if(v_direction == 0f) {
                    if(v_origin < v_min || v_origin > v_max) {
                        v_near = float.PositiveInfinity;
                    }
                    continue;
                }
                float v_t1 = (v_min - v_origin) / v_direction;
                float v_t2 = (v_max - v_origin) / v_direction;
                v_near = System.Math.Max(v_near, System.Math.Min(v_t1, v_t2));
                v_far = System.Math.Min(v_far, System.Math.Max(v_t1, v_t2));
            }
            p_distance = v_near;
            return v_near >= 0f && v_near <= v_far;
        }
    }

    /// <summary>An orthographic camera looking straight down, the screen's up along world z.</summary>
    public class Camera : Component {
        public float orthographicSize = 5f;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        public Ray ScreenPointToRay(Vector3 p_position) {
            float v_unit = 2f * orthographicSize / pixelHeight;
            Vector3 v_eye = transform.position;
            Vector3 v_origin = new Vector3(v_eye.x + (p_position.x - pixelWidth / 2f) * v_unit, v_eye.y, v_eye.z + (p_position.y - pixelHeight / 2f) * v_unit);
            return new Ray(v_origin, new Vector3(0f, -1f, 0f));
        }
    }
}
