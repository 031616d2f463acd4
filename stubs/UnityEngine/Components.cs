// Stand-in for the Unity engine (headless): renderers, materials, particles, canvas, audio and animation holders, Animator state machine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        /// <summary>
        /// The body is empty, so the texture is dropped and nothing reads it back in this stub;
        /// Unity assigns it to the named shader property.
        /// </summary>
        public void SetTexture(string name, Texture value)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }

        /// <summary>
        /// Here this is the same Material object as material. In Unity, reading material makes a
        /// per-renderer copy, so changes through material no longer reach sharedMaterial; here they
        /// do, and they reach every renderer that holds the object.
        /// </summary>
        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear
    }

    /// <summary>Playback is a flag: Play sets isPlaying, Stop and Clear reset it.</summary>
    public class ParticleSystem : Component
    {
        internal float duration = 5f;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isPlaying = false;
        public void Clear() => isPlaying = false;

        /// <summary>
        /// The body is empty, so time does not advance and isPlaying is unchanged in this stub;
        /// Unity advances the particle simulation by t seconds.
        /// </summary>
        public void Simulate(float t)
        {
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration
            {
                get { return m_System.duration; }
                set { m_System.duration = value; }
            }
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    /// <summary>No sound; isPlaying is true after Play until clip.length scaled seconds pass (or forever when looping), Stop or Pause;
    /// UnPause goes on with a clip that Pause stopped while it played.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private float m_StartTime;
        [NonSerialized] private float m_PausedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying => m_Playing && (loop || clip == null || Time.time - m_StartTime < clip.length);

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
            m_PausedAt = -1f;
        }

        public void Stop()
        {
            m_Playing = false;
            m_PausedAt = -1f;
        }

        public void Pause()
        {
            m_PausedAt = isPlaying ? Time.time : -1f;
            m_Playing = false;
        }

        public void UnPause()
        {
            if (m_PausedAt >= 0f)
            {
                m_StartTime += Time.time - m_PausedAt;
                m_Playing = true;
                m_PausedAt = -1f;
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    /// <summary>The host's animator setup: clips (the first is the default state) and, per int parameter, value to state name.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
        [NonSerialized] internal readonly Dictionary<string, Dictionary<int, string>> intStates = new Dictionary<string, Dictionary<int, string>>();

        /// <summary>Stand-in setup: SetInteger(parameter, value) switches to stateName.</summary>
        public RuntimeAnimatorController MapInt(string parameter, int value, string stateName)
        {
            if (!intStates.TryGetValue(parameter, out var map))
            {
                intStates[parameter] = map = new Dictionary<int, string>();
            }
            map[value] = stateName;
            return this;
        }

        internal float LengthOf(string state)
        {
            AnimationClip clip = Array.Find(animationClips, c => c != null && c.name == state);
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        public float normalizedTime { get; internal set; }

        public bool IsName(string n) => name != null && (name == n || n.EndsWith("." + name));
    }

    /// <summary>A state machine over the controller's clips; normalizedTime grows by speed * scaled dt / clip length each frame before LateUpdate.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        [NonSerialized] private string m_State;
        [NonSerialized] private float m_Time;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        private string State
        {
            get
            {
                if (m_State == null && runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0)
                {
                    m_State = runtimeAnimatorController.animationClips[0]?.name;
                }
                return m_State;
            }
        }

        public void SetInteger(string name, int value)
        {
            m_Ints[name] = value;
            if (runtimeAnimatorController != null && runtimeAnimatorController.intStates.TryGetValue(name, out var map)
                && map.TryGetValue(value, out string state) && state != State)
            {
                m_State = state;
                m_Time = 0f;
            }
        }

        /// <summary>
        /// The layer argument is ignored because this stub keeps a single state, unlike Unity,
        /// which plays the state on the given layer.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            m_Time = normalizedTime;
        }

        public void Update(float deltaTime)
        {
            if (State != null)
            {
                m_Time += speed * deltaTime / Length(m_State);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string state = State;
            return new AnimatorStateInfo { name = state, normalizedTime = m_Time };
        }

        private float Length(string state) => runtimeAnimatorController != null ? runtimeAnimatorController.LengthOf(state) : 1f;
    }

    /// <summary>The legacy animation component; plays nothing.</summary>
    public class Animation : Behaviour
    {
        /// <summary>
        /// This always returns true, even for a name with no clip; Unity's Animation.Play returns
        /// false when the animation cannot be played.
        /// </summary>
        public bool Play(string animation) => true;
    }
}
