// Stand-in for the Unity engine (UnityEngine): textures, materials, renderers, animator, colliders, camera and audio.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { m_Name = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(string name) { m_Name = name; }

        /// <summary>
        /// Copies only the name, main texture and the floats set through SetFloat, whereas Unity's
        /// copy constructor copies every property of the source material.
        /// </summary>
        public Material(Material source)
        {
            m_Name = source.m_Name;
            mainTexture = source.mainTexture;
            foreach (KeyValuePair<string, float> kv in source.floats) floats[kv.Key] = kv.Value;
        }

        public Texture mainTexture { get; set; }

        public void SetFloat(string name, float value) { floats[name] = value; }

        /// <summary>0 for a property never set.</summary>
        public float GetFloat(string name)
        {
            float v;
            return floats.TryGetValue(name, out v) ? v : 0f;
        }
    }

    /// <summary>
    /// A new renderer has one blank material of its own. Reading material / materials first replaces the shared
    /// material(s) with this renderer's own copies ("name (Instance)"), as Unity does.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = { new Material("Default-Material") };
        readonly List<Material> owned = new List<Material>();

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                Own(0);
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        void Own(int i)
        {
            if (i >= m_Materials.Length || (object)m_Materials[i] == null || owned.Exists(m => ReferenceEquals(m, m_Materials[i]))) return;
            Material copy = new Material(m_Materials[i]);
            copy.m_Name = m_Materials[i].m_Name + " (Instance)";
            m_Materials[i] = copy;
            owned.Add(copy);
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { m_Name = name; }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }

        // No animation runs here, so nothing reads the parameter back.
        public void SetBool(string name, bool value) { }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider { }

    public class ParticleEmitter : Component
    {
        [SerializeField] bool m_Emit = true;

        public bool emit { get { return m_Emit; } set { m_Emit = value; } }
    }

    public class Camera : Behaviour
    {
        [SerializeField] float m_Depth;
        [SerializeField] float m_FieldOfView = 60f;

        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
    }

    public class AudioClip : Object
    {
        readonly float m_Length;

        /// <summary>
        /// Unity's AudioClip has no public constructor and clips are made through AudioClip.Create;
        /// here a name and a length in seconds are given directly.
        /// </summary>
        public AudioClip(string name, float length)
        {
            m_Name = name;
            m_Length = length;
        }

        /// <summary>Seconds.</summary>
        public float length { get { return m_Length; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>
    /// Plays on the frames' real (unscaled) time: a clip that does not loop stops when its length has passed;
    /// PlayDelayed reports isPlaying at once and starts the sound after the delay; a null clip never plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] float m_PanStereo;
        [SerializeField] float m_MinDistance = 1f;
        [SerializeField] float m_MaxDistance = 500f;
        bool playing, paused;
        float delay, position;

        /// <summary>Giving a different clip stops the source.</summary>
        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (!ReferenceEquals(value, m_Clip)) Stop();
                m_Clip = value;
            }
        }

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float panStereo { get { return m_PanStereo; } set { m_PanStereo = value < -1f ? -1f : value > 1f ? 1f : value; } }
        public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }
        public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }
        public bool isPlaying { get { return playing; } }

        /// <summary>Resumes a paused source, else starts the clip from its beginning.</summary>
        public void Play()
        {
            if ((object)m_Clip == null) return;
            if (!paused) position = 0f;
            paused = false;
            delay = 0f;
            playing = true;
        }

        public void PlayDelayed(float delay)
        {
            if ((object)m_Clip == null) return;
            Stop();
            this.delay = delay;
            playing = true;
        }

        public void Pause()
        {
            if (!playing) return;
            playing = false;
            paused = true;
        }

        /// <summary>Resumes a paused source; one that is not paused is left as it is.</summary>
        public void UnPause()
        {
            if (paused) Play();
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            delay = 0f;
            position = 0f;
        }

        /// <summary>
        /// Unity has no such method; here the host advances playback, and time left over after the
        /// delay counts as play time: a delay of 0.5 and a tick of 0.7 leave position at 0.2. A
        /// looping clip of 2 seconds at position 2.3 wraps to 0.3.
        /// </summary>
        internal void Tick(float seconds)
        {
            if (!playing || (object)m_Clip == null) return;
            if (delay > 0f)
            {
                delay -= seconds;
                if (delay > 0f) return;
                seconds = -delay;
                delay = 0f;
            }
            position += seconds;
            if (position < m_Clip.length) return;
            if (m_Loop) position = m_Clip.length > 0f ? position % m_Clip.length : 0f;
            else Stop();
        }
    }
}
