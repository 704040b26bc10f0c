// Stand-in for the Unity engine's ParticleSystem, renderers, GUITexture and textures: nothing is drawn, their settings are kept.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;

        // Systems play from the start, as they do when set to play on awake.
        bool _playing = true;

        public bool isPlaying { get { return _playing; } }

        public void Play(bool withChildren = true)
        {
            SetPlaying(true, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            SetPlaying(false, withChildren);
        }

        // Runs the system on by t (there are no particles) and leaves it paused.
        public void Simulate(float t, bool withChildren = true)
        {
            SetPlaying(false, withChildren);
        }

        void SetPlaying(bool playing, bool withChildren)
        {
            _playing = playing;
            if (withChildren) SetChildren(transform, playing);
        }

        static void SetChildren(Transform parent, bool playing)
        {
            foreach (Transform child in parent)
            {
                foreach (ParticleSystem system in child.GetComponents<ParticleSystem>()) system._playing = playing;
                SetChildren(child, playing);
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float startWidth;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
