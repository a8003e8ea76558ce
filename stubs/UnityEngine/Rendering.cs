// Stand-in for the Unity engine (UnityEngine, UnityEngine.Rendering): cameras, renderers, materials, sprites and
// meshes. They keep their state and draw nothing. Plain replacement so the game's scripts run outside Unity.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }

    public enum ReflectionProbeUsage
    {
        Off,
        BlendProbes,
        BlendProbesAndSkybox,
        Simple
    }
}

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Component c in EngineLoop.components)
                {
                    if (c is Camera camera && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// Returns the point unchanged. Unity projects it into screen pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Makes a ray from the screen point along world forward. Unity casts it from the
            // camera through that point.
            return new Ray(position, Vector3.forward);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }
    }

    public class Sprite : Object
    {
    }

    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        /// <summary>
        /// Stores nothing here. Unity stores the indices in the submesh.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
        }

        public void RecalculateBounds()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public Material[] materials { get; set; } = { new Material { name = "Default-Material" } };

        public Material material
        {
            // Returns the first material itself. Unity's getter gives the renderer its own copy on
            // first use.
            get { return materials.Length > 0 ? materials[0] : null; }
            set { SetFirst(value); }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { SetFirst(value); }
        }

        public bool receiveShadows { get; set; } = true;

        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; } = Rendering.ReflectionProbeUsage.BlendProbes;

        public bool useLightProbes { get; set; } = true;

        private void SetFirst(Material value)
        {
            if (materials.Length == 0)
            {
                materials = new Material[1];
            }
            materials[0] = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;

        public Color endColor { get; set; } = Color.white;

        public void SetPositions(Vector3[] positions)
        {
        }
    }
}
