// Stand-in for the Unity engine (not the real one): plain state holders for sprites, text, sound,
// animation and the camera; nothing is drawn or heard.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        private Vector3[] positions = new Vector3[0];

        /// <summary>
        /// Here the copied array also sets the point count; Unity keeps a separate positionCount
        /// that must be set first.
        /// </summary>
        public void SetPositions(Vector3[] points) => positions = (Vector3[])points.Clone();

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        [System.NonSerialized] private System.Collections.Generic.Dictionary<string, int> ints;
        public void SetInteger(string key, int value) => (ints ??= new System.Collections.Generic.Dictionary<string, int>())[key] = value;
        public int GetInteger(string key) => ints != null && ints.TryGetValue(key, out int v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unlike Unity, isPlaying stays true until Stop is called, since no clip ever plays out.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main => Engine.SceneObjects
            .Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }
}
