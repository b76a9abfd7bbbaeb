// Stand-in for ClockStone's Audio Toolkit: SingletonMonoBehaviour, AudioController, AudioCategory,
// AudioItem and AudioObject. It keeps what plays, pauses and is muted, by audio id and category,
// with one music track at a time; no sound is made. Written from the callers and the toolkit's
// public documentation.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Instance is the first active T in the scene (found again after it is destroyed).</summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null) sInstance = (T)FindObjectOfType(typeof(T));
            return sInstance;
        }
    }

    public static bool DoesInstanceExist() { return Instance != null; }
}

[Serializable]
public class AudioCategory
{
    public string Name;
    public float Volume = 1f;
    public List<AudioItem> AudioItems = new List<AudioItem>();
}

[Serializable]
public class AudioItem
{
    public enum LoopMode { DoNotLoop, LoopClip, LoopSequence, PlaySequenceAndLoopLast, IntroLoopOutroSequence }

    public string Name;
    public LoopMode Loop = LoopMode.DoNotLoop;
    public float Volume = 1f;
    /// <summary>Seconds a non-looping play lasts (there are no clips to measure).</summary>
    public float clipLength = 1f;
}

/// <summary>One playing (or paused) instance of an audio item.</summary>
public class AudioObject
{
    public string audioID { get; internal set; }
    public string category { get; internal set; }
    public bool isMusic { get; internal set; }
    /// <summary>
    /// Only recorded in this stub: the AudioObject here is a plain object, so nothing is attached
    /// to parent or follows it. In the Audio Toolkit, an AudioObject is a component on a pooled
    /// GameObject that is placed under the given parent.
    /// </summary>
    public Transform parent { get; internal set; }
    public bool isPaused { get; internal set; }
    /// <summary>Seconds played (unscaled, not counting pauses).</summary>
    public float audioTime { get; internal set; }
    internal bool stopped;
    internal AudioItem item;
    internal float fade = 1f;          // fade volume factor
    internal float fadeTarget = 1f;
    internal float fadeSpeed;          // factor per second, 0 = none
    internal bool pauseWhenFaded, stopWhenFaded;

    /// <summary>Alive and not paused.</summary>
    public bool isPlaying { get { return !stopped && !isPaused; } }

    /// <summary>Heard volume: item x category x global x fade, 0 when muted.</summary>
    public float volume
    {
        get
        {
            AudioController c = AudioController.Instance;
            if (c == null || c.IsMuted(this)) return 0f;
            return item.Volume * c.CategoryVolume(category) * c.globalVolume * fade;
        }
    }

    public override string ToString()
    {
        return audioID + (isMusic ? " (music)" : "") + (isPaused ? " paused" : "");
    }
}

/// <summary>
/// Items are configured in the scene: `categories`, or AddItem(id, category, loop) from a builder.
/// All the play/stop/pause calls are static and act on the scene's instance.
/// </summary>
public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public float musicCrossFadeTime = 0f;
    public List<AudioCategory> categories = new List<AudioCategory>();
    public float globalVolume = 1f;
    public bool allMuted, sfxMuted, musicMuted;

    private readonly List<AudioObject> mObjects = new List<AudioObject>();
    private AudioObject mMusic;

    /// <summary>Builder helper: adds (or replaces) the item `id` in `category`.</summary>
    public AudioItem AddItem(string id, string category, bool loop)
    {
        AudioCategory cat = categories.Find(c => c.Name == category);
        if (cat == null) { cat = new AudioCategory { Name = category }; categories.Add(cat); }
        cat.AudioItems.RemoveAll(i => i.Name == id);
        AudioItem item = new AudioItem { Name = id, Loop = loop ? AudioItem.LoopMode.LoopClip : AudioItem.LoopMode.DoNotLoop };
        cat.AudioItems.Add(item);
        return item;
    }

    /// <summary>The current music track, or null.</summary>
    public static AudioObject currentMusic
    {
        get { AudioController c = Instance; return c != null && c.mMusic != null && !c.mMusic.stopped ? c.mMusic : null; }
    }

    internal bool IsMuted(AudioObject o) { return allMuted || (o.isMusic ? musicMuted : sfxMuted); }

    internal float CategoryVolume(string name)
    {
        AudioCategory cat = categories.Find(c => c.Name == name);
        return cat != null ? cat.Volume : 1f;
    }

    private AudioItem FindItem(string id, out string category)
    {
        foreach (AudioCategory cat in categories)
            foreach (AudioItem item in cat.AudioItems)
                if (item.Name == id) { category = cat.Name; return item; }
        category = null;
        return null;
    }

    private static AudioController Ctrl()
    {
        AudioController c = Instance;
        if (c == null) Debug.Log("Warning: no AudioController in the scene");
        return c;
    }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        foreach (AudioObject o in mObjects.ToArray())
        {
            if (o.isPaused) continue;
            o.audioTime += dt;
            if (o.fadeSpeed > 0f)
            {
                float step = o.fadeSpeed * dt;
                o.fade = o.fade < o.fadeTarget ? Mathf.Min(o.fade + step, o.fadeTarget) : Mathf.Max(o.fade - step, o.fadeTarget);
                if (o.fade == o.fadeTarget) EndFade(o);
            }
            // A non-looping object ends after item.clipLength seconds of unpaused, unscaled time.
            // In the toolkit it ends when its audio clip finishes playing. Every loop mode other
            // than DoNotLoop keeps the object until it is stopped.
            if (o.item.Loop == AudioItem.LoopMode.DoNotLoop && o.audioTime >= o.item.clipLength) Remove(o);
        }
    }

    private void EndFade(AudioObject o)
    {
        o.fadeSpeed = 0f;
        if (o.stopWhenFaded) Remove(o);
        else if (o.pauseWhenFaded) { o.isPaused = true; o.pauseWhenFaded = false; }
    }

    private void Remove(AudioObject o)
    {
        o.stopped = true;
        o.isPaused = false;
        mObjects.Remove(o);
        if (mMusic == o) mMusic = null;
    }

    private void FadeTo(AudioObject o, float target, float time, bool stop, bool pause)
    {
        o.stopWhenFaded = stop;
        o.pauseWhenFaded = pause;
        o.fadeTarget = target;
        if (time <= 0f || o.isPaused) { o.fade = target; o.fadeSpeed = 0f; EndFade(o); }
        else o.fadeSpeed = 1f / time;
    }

    private AudioObject PlayItem(string id, Transform parent, bool music)
    {
        string category;
        AudioItem item = FindItem(id, out category);
        if (item == null)
        {
            Debug.Log("Warning: audio item '" + id + "' not found");
            return null;
        }
        // Only the item and its category are looked up here: no clip, sub-item, pitch or
        // AudioSource is chosen and no sound is made. The Audio Toolkit instead picks a sub-item
        // clip of the item and plays it through an AudioSource.
        AudioObject o = new AudioObject { audioID = id, category = category, isMusic = music, parent = parent, item = item };
        mObjects.Add(o);
        return o;
    }

    private void Each(Func<AudioObject, bool> which, Action<AudioObject> act)
    {
        foreach (AudioObject o in mObjects.ToArray()) if (which(o)) act(o);
    }

    // ---- static API -------------------------------------------------------------------------

    /// <summary>Stops the current music (fading over musicCrossFadeTime) and plays `id` as music.</summary>
    public static AudioObject PlayMusic(string id) { return PlayMusic(id, null); }

    public static AudioObject PlayMusic(string id, Transform parent)
    {
        AudioController c = Ctrl();
        if (c == null) return null;
        if (c.mMusic != null) { AudioObject old = c.mMusic; c.mMusic = null; c.FadeTo(old, 0f, c.musicCrossFadeTime, true, false); }
        AudioObject o = c.PlayItem(id, parent, true);
        if (o == null) return null;
        c.mMusic = o;
        if (c.musicCrossFadeTime > 0f) { o.fade = 0f; c.FadeTo(o, 1f, c.musicCrossFadeTime, false, false); }
        return o;
    }

    public static AudioObject Play(string id) { return Play(id, null); }

    public static AudioObject Play(string id, Transform parent)
    {
        AudioController c = Ctrl();
        return c != null ? c.PlayItem(id, parent, false) : null;
    }

    public static bool StopMusic(float fadeOut)
    {
        AudioController c = Ctrl();
        if (c == null || c.mMusic == null) return false;
        AudioObject m = c.mMusic;
        c.mMusic = null;
        c.FadeTo(m, 0f, fadeOut, true, false);
        return true;
    }

    public static void StopAll(float fadeOut)
    {
        AudioController c = Ctrl();
        if (c == null) return;
        c.mMusic = null;
        c.Each(o => true, o => c.FadeTo(o, 0f, fadeOut, true, false));
    }

    public static bool Stop(string id, float fadeOut)
    {
        AudioController c = Ctrl();
        if (c == null) return false;
        bool any = false;
        c.Each(o => o.audioID == id, o => { any = true; c.FadeTo(o, 0f, fadeOut, true, false); });
        return any;
    }

    private static void Pause(Func<AudioObject, bool> which, float fadeOut)
    {
        AudioController c = Ctrl();
        if (c != null) c.Each(o => !o.isPaused && which(o), o => c.FadeTo(o, 0f, fadeOut, false, true));
    }

    private static void Unpause(Func<AudioObject, bool> which, float fadeIn)
    {
        AudioController c = Ctrl();
        if (c == null) return;
        c.Each(o => o.isPaused && which(o), o =>
        {
            o.isPaused = false;
            o.fade = fadeIn > 0f ? 0f : 1f;
            c.FadeTo(o, 1f, fadeIn, false, false);
        });
    }

    public static void PauseAll(float fadeOut) { Pause(o => true, fadeOut); }
    public static void PauseMusic(float fadeOut) { Pause(o => o.isMusic, fadeOut); }
    public static void PauseCategory(string category, float fadeOut) { Pause(o => o.category == category, fadeOut); }
    public static void UnpauseAll(float fadeIn) { Unpause(o => true, fadeIn); }
    public static void UnpauseMusic(float fadeIn) { Unpause(o => o.isMusic, fadeIn); }
    public static void UnpauseCategory(string category, float fadeIn) { Unpause(o => o.category == category, fadeIn); }

    public static void MuteAll(bool mute) { AudioController c = Ctrl(); if (c != null) c.allMuted = mute; }
    public static void MuteSFX(bool mute) { AudioController c = Ctrl(); if (c != null) c.sfxMuted = mute; }
    public static void MuteMusic(bool mute) { AudioController c = Ctrl(); if (c != null) c.musicMuted = mute; }

    public static void SetGlobalVolume(float volume) { AudioController c = Ctrl(); if (c != null) c.globalVolume = Mathf.Clamp(volume, 0f, 1f); }

    public static void SetCategoryVolume(string name, float volume)
    {
        AudioController c = Ctrl();
        if (c == null) return;
        AudioCategory cat = c.categories.Find(x => x.Name == name);
        if (cat != null) cat.Volume = Mathf.Clamp(volume, 0f, 1f);
        else Debug.Log("Warning: audio category '" + name + "' not found");
    }

    public static AudioItem GetAudioItem(string id)
    {
        AudioController c = Ctrl();
        if (c == null) return null;
        string category;
        return c.FindItem(id, out category);
    }

    public static bool IsMusicPaused() { AudioObject m = currentMusic; return m != null && m.isPaused; }

    public static bool IsPlaying() { AudioController c = Instance; return c != null && c.mObjects.Exists(o => o.isPlaying); }

    public static bool IsPlaying(string id) { AudioController c = Instance; return c != null && c.mObjects.Exists(o => o.isPlaying && o.audioID == id); }

    public static List<AudioObject> GetPlayingAudioObjects(bool includePausedAudio = false)
    {
        AudioController c = Instance;
        if (c == null) return new List<AudioObject>();
        return c.mObjects.FindAll(o => includePausedAudio || !o.isPaused);
    }

    public static List<AudioObject> GetPausedAudioObjects()
    {
        AudioController c = Instance;
        return c == null ? new List<AudioObject>() : c.mObjects.FindAll(o => o.isPaused);
    }

    public static int GetPlayingAudioObjectsCount(string id, bool includePausedAudio = false)
    {
        return GetPlayingAudioObjects(includePausedAudio).FindAll(o => o.audioID == id).Count;
    }

    public static int GetPausedAudioObjectsCount(string id)
    {
        return GetPausedAudioObjects().FindAll(o => o.audioID == id).Count;
    }
}
