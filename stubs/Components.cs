// Stand-in for the Unity engine: audio, animation, rendering and 2D collider components.
// Nothing is heard or drawn, animation clips do not run, and there is no physics solver: the host
// sends trigger contacts itself.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float vol = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool isPlaying;

        public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0f, 1f); } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        // HOST: the state it was last told to play.
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Copy()
        {
            Renderer r = (Renderer)base.Copy();
            r.material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
            return r;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour { }

    public class EdgeCollider2D : Collider2D { }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
}
