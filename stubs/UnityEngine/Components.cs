// Stand-in for the Unity engine (not Unity's code): animation, sound, light, renderer and art objects.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1;
    }

    /// <summary>A clip plays for its length (1 s for a clip that the scene gave no length); a queued clip follows it.</summary>
    public class Animation : Behaviour
    {
        public System.Collections.Generic.Dictionary<string, float> lengths = new System.Collections.Generic.Dictionary<string, float>();
        public string clip;
        float end;
        string queued;

        public void AddClip(AnimationClip c, string name) { lengths[name] = c.length; }

        float Length(string name) { return lengths.TryGetValue(name, out float l) ? l : 1; }

        public bool isPlaying
        {
            get
            {
                if (Time.time >= end && queued != null) { clip = queued; end += Length(queued); queued = null; }
                return Time.time < end;
            }
        }

        /// <summary>As in Unity, playing the clip that already plays does not rewind it.</summary>
        public bool Play(string name)
        {
            queued = null;
            if (clip == name && isPlaying) return true;
            clip = name;
            end = Time.time + Length(name);
            return true;
        }

        /// <summary>
        /// The fadeLength argument is ignored here: the clip starts at once with no blend, whereas
        /// Unity fades it in over that time.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }

        public void CrossFadeQueued(string name)
        {
            if (isPlaying) queued = name; else Play(name);
        }

        public void Stop() { end = 0; queued = null; }

        public void Stop(string name) { if (clip == name) Stop(); }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float end;
        public bool isPlaying { get { return Time.time < end; } }
        public void Play() { end = Time.time + (clip != null ? clip.length : 1); }
        public void Stop() { end = 0; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Renderer : Behaviour { }

    public class GUITexture : Behaviour { }

    public class Sprite : Object { }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : System.Attribute
    {
        /// <summary>
        /// The type is ignored here; in Unity, RequireComponent makes adding the component also add
        /// the required one.
        /// </summary>
        public RequireComponent(System.Type type) { }
    }
}
