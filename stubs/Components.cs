// Stand-in for the Unity engine's built-in components that the game uses (Animator, AnimationCurve,
// audio, particles, CanvasGroup, CharacterController): each keeps or records what the game sets, so
// that the host can show it; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Triggers in the order they were fired, for the host to read.
        /// </summary>
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// Straight lines between its keys, held flat before the first and after the last.
    /// </summary>
    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public float Evaluate(float time)
        {
            Keyframe from = keys.LastOrDefault(k => k.time <= time, keys[0]);
            Keyframe to = keys.FirstOrDefault(k => k.time > time, keys[keys.Length - 1]);
            return to.time > from.time ? Mathf.Lerp(from.value, to.value, (time - from.time) / (to.time - from.time)) : from.value;
        }
    }

    public class AudioSource : Component
    {
        public int plays;
        public void Play() => plays++;
    }

    public class ParticleSystem : Component
    {
        public int plays;
        public void Play() => plays++;
    }

    public class AudioLowPassFilter : Component
    {
        public float cutoffFrequency = 5000;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Moves by velocity over this frame in x and z.
        /// </summary>
        public void SimpleMove(Vector3 velocity) =>
            transform.position += new Vector3(velocity.x, 0, velocity.z) * Time.deltaTime;
    }
}
