// Stand-in for Unity's audio (AudioSource, UnityEngine.Audio mixer) and DOTween's DOFade, DOKill and OnComplete: no sound here;
// AudioSource.Play prints the clip's name (the stand-in speaker) unless its mixer group is turned down.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// AudioSource keeps only the time of the last Play: isPlaying stays true for clip.length
    /// seconds, or until Stop when loop is set. Pause and UnPause do nothing, so a paused source
    /// still counts as playing, unlike Unity.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float m_playTime = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying => m_playTime >= 0 && clip != null && (loop || Time.time - m_playTime < clip.length);

        public void Play()
        {
            m_playTime = Time.time;
            if (clip == null) return;
            float db = 0;
            if (outputAudioMixerGroup != null && outputAudioMixerGroup.audioMixer != null)
                outputAudioMixerGroup.audioMixer.GetFloat(outputAudioMixerGroup.name + "Volume", out db);
            if (db > -80) Console.WriteLine("[sound] " + (outputAudioMixerGroup != null ? outputAudioMixerGroup.name : "") + " " + clip.name);
        }
        public void Stop() { m_playTime = -1; }
        public void Pause() { }
        public void UnPause() { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value)
        {
            m_values[name] = value;
            Console.WriteLine("[sound] " + name + " " + value + " dB");
            return true;
        }
        public bool GetFloat(string name, out float value) => m_values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; set; }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener { }

    // フェードは時間をかけずにすぐ終わる：止めるフェードは残らず、終わりの処理はすぐに呼ばれる
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this UnityEngine.AudioSource target, float endValue, float duration) { target.volume = endValue; return new Tweener(); }
        public static int DOKill(this UnityEngine.Component target) => 0;
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tweener { action(); return t; }
    }
}
