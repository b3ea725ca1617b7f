// Stand-in for Unity's animation, sound, sprites and camera. Clips and sprites are blank
// placeholders with a name; the AudioSource is the device's speaker and prints what it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    // Plays one clip at a time; the first clip is the default state, to which a clip that does
    // not loop returns. Events send their function to the Animator's object as time passes them.
    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public float speed = 1f;
        AnimationClip current;
        float at;
        int plays;

        AnimationClip Current => current ?? (current = clips.FirstOrDefault());

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var clip = clips.FirstOrDefault(c => c.name == stateName);
            if (clip == null)
            {
                Debug.Log($"Animator on {name}: no state {stateName}");
                return;
            }
            if (clip == Current && float.IsNegativeInfinity(normalizedTime)) return;
            current = clip;
            at = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * clip.length;
            plays++;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
            => Current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = Current } };

        internal void Advance(float dt)
        {
            var clip = Current;
            if (clip == null) return;
            int play = plays;
            float from = at;
            at += dt * speed;
            foreach (var e in clip.events.Where(e => e.time >= from && e.time < at).ToArray())
            {
                SendMessage(e.functionName, e.stringParameter);
                if (play != plays || !gameObject.activeInHierarchy) return;
            }
            if (at <= clip.length) return;
            if (clip.loop) at -= clip.length;
            else { current = clips[0]; at = 0f; plays++; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public void Play() => Console.WriteLine($"sound: {clip?.name}{(loop ? " (loop)" : "")} at volume {volume:0.##}");
        public void Stop() => Console.WriteLine($"sound stopped: {clip?.name}");
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"sound: {oneShot?.name} at volume {volume:0.##}");
    }

    public class SpriteRenderer : Component
    {
        internal bool visible;
        internal override void Enabled() => visible = false;
    }

    // An orthographic camera looking at a 1280 x 720 screen.
    public class Camera : Behaviour
    {
        const float Width = 1280f, Height = 720f;
        public float orthographicSize = 5f;

        /// <summary>
        /// Any Camera on a live object tagged MainCamera counts here, enabled or not; Unity takes
        /// the first enabled one.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float Unit => 2f * orthographicSize / Height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
            => transform.position + new Vector3((p.x - Width / 2) * Unit, (p.y - Height / 2) * Unit, p.z);

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var d = w - transform.position;
            return new Vector3(d.x / Unit + Width / 2, d.y / Unit + Height / 2, d.z);
        }

        internal bool Sees(Vector3 w)
        {
            var d = w - transform.position;
            return Math.Abs(d.x) <= orthographicSize * Width / Height && Math.Abs(d.y) <= orthographicSize;
        }
    }
}
