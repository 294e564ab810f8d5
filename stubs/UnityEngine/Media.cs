// Stand-in for Unity's engine API, written for this project (not Unity's code): textures, materials, text
// assets, audio (silent) and the legacy Animation component (clip times only).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width => m_Width;
        public int height => m_Height;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        /// <summary>
        /// A texture of that size, all pixels clear.
        /// </summary>
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        /// <summary>
        /// The pixels, row by row from the bottom (a loaded image's are not decoded: they stay clear).
        /// </summary>
        public Color[] GetPixels() => (Color[])m_Pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_Pixels.Length)
                throw new ArgumentException("SetPixels: " + colors.Length + " colours for " + m_Pixels.Length + " pixels");
            m_Pixels = (Color[])colors.Clone();
        }
    }

    public class Material : Object
    {
        public Material(string contents)
        {
            // The stand-in draws nothing, so the shader source is not kept.
        }

        /// <summary>
        /// A copy of source, with its texture.
        /// </summary>
        public Material(Material source)
        {
            m_Name = source.m_Name;
            mainTexture = source.mainTexture;
        }

        public Texture mainTexture { get; set; }
    }

    public class TextAsset : Object
    {
        internal string m_Text;

        public string text => m_Text;
    }

    public class AudioClip : Object
    {
        internal float m_Length;

        /// <summary>
        /// Length in seconds (0 for a blank placeholder).
        /// </summary>
        public float length => m_Length;
    }

    /// <summary>
    /// Plays nothing (there is no sound device); it keeps the settings.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Stop()
        {
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>
        /// The master volume of all sound.
        /// </summary>
        public static float volume { get; set; } = 1f;
    }

    public class AnimationClip : Object
    {
        internal float m_Length;
        internal bool m_Loop;

        public float length => m_Length;
    }

    public class AnimationState
    {
        internal readonly AnimationClip m_Clip;
        internal bool m_Playing;

        internal AnimationState(AnimationClip clip)
        {
            m_Clip = clip;
        }

        /// <summary>
        /// Seconds into the clip; advances by Time.deltaTime each frame while the clip plays.
        /// </summary>
        public float time { get; set; }
        public float length => m_Clip.length;

        internal void Stop()
        {
            m_Playing = false;
            time = 0f;
        }
    }

    /// <summary>
    /// Unity's legacy animation player, keeping time only: a playing clip's state advances by Time.deltaTime each
    /// frame (after the coroutines, before LateUpdate) while the component is enabled on an active object. A looping
    /// clip wraps; any other stops at its end and rewinds to 0, as Unity's WrapMode.Once does.
    /// </summary>
    public class Animation : Behaviour
    {
        /// <summary>
        /// The clips, settable from a prefab layout: space-separated entries "name:lengthInSeconds", with ":loop"
        /// added for a looping clip, e.g. clipList="shine:1.0:loop getIncome:1.5".
        /// </summary>
        public string clipList;

        [NonSerialized] Dictionary<string, AnimationState> m_States;
        [NonSerialized] string m_ParsedClipList;

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (m_States == null || m_ParsedClipList != clipList)
                {
                    m_States = new Dictionary<string, AnimationState>();
                    m_ParsedClipList = clipList;
                    foreach (string entry in (clipList ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] parts = entry.Split(':');
                        AnimationClip clip = new AnimationClip();
                        clip.m_Name = parts[0];
                        clip.m_Length = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 0f;
                        clip.m_Loop = parts.Length > 2 && parts[2] == "loop";
                        m_States[clip.m_Name] = new AnimationState(clip);
                    }
                }
                return m_States;
            }
        }

        /// <summary>
        /// The state of the clip of that name, or null.
        /// </summary>
        public AnimationState this[string name] => States.TryGetValue(name, out AnimationState state) ? state : null;
        public AnimationClip GetClip(string name) => this[name]?.m_Clip;
        public bool isPlaying => States.Values.Any(state => state.m_Playing);
        public bool IsPlaying(string name) => this[name]?.m_Playing == true;

        /// <summary>
        /// Plays the clip and stops the others. A clip that is already playing goes on without rewinding.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in States.Values)
            {
                if (other != state)
                    other.Stop();
            }
            state.m_Playing = true;
            return true;
        }

        /// <summary>
        /// Stops the clip and rewinds it.
        /// </summary>
        public void Stop(string name) => this[name]?.Stop();

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState state in States.Values)
            {
                if (!state.m_Playing)
                    continue;
                state.time += deltaTime;
                if (state.time >= state.length && state.m_Clip.m_Loop)
                    state.time = state.length > 0f ? state.time % state.length : 0f;
                else if (state.time >= state.length)
                    state.Stop();
            }
        }
    }
}
