//------------------------------------------------------------------------------------------

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------------------

public class SoundController : Singleton<SoundController>
{
    //------------------------------------------------------------------------------------------
    // [PUBLIC METHODS]
    //------------------------------------------------------------------------------------------

    public void Awake()
    {

    }


    // Plays a looping background music
    public void PlayMusic(string audioId, Transform targetTransform = null)
    {
        // A null target plays the audio without a transform.
        if (targetTransform == null)
        {
            AudioController.PlayMusic(audioId);    
        }
        else
        {
            AudioController.PlayMusic(audioId, targetTransform);
        }
        
    }

    // Plays a sound effect in the received targetPosition
    public void PlaySFX(string audioId, Transform targetTransform = null)
    {
        if (targetTransform == null)
        {
            AudioController.Play(audioId);
        }
        else
        {
            AudioController.Play(audioId, targetTransform);    
        }
        
    }

    /// <summary>
    /// The volume argument is not passed on to AudioController.
    /// </summary>
    public void PlayMusic(string audioId, float volume, Transform targetTransform = null)
    {
        if (targetTransform == null)
        {
            AudioController.PlayMusic(audioId);
        }
        else
        {
            AudioController.PlayMusic(audioId, targetTransform);
        }
    }

    /// <summary>
    /// The volume argument is not passed on to AudioController.
    /// </summary>
    public void PlaySFX(string audioId, float volume, Transform targetTransform = null)
    {
        if (targetTransform == null)
        {
            AudioController.Play(audioId);
        }
        else
        {
            AudioController.Play(audioId, targetTransform);
        }
    }

    // Stops currently playing music with specifed fade out time. If fadeOutTime == -1,
    // it'll stop with default crossFadeTime
    public void StopCurrentMusic(float fadeOutTime = -1)
    {
        // The -1 sentinel picks AudioController's musicCrossFadeTime. Every other value, including
        // 0, is used as given.
        if (fadeOutTime == -1)
        {
            AudioController.StopMusic(SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.StopMusic(fadeOutTime);
        }
        
    }

    // Stops all the currently playing music with specified fade out time. If fadeOutTime ==-1,
    // it'll stop with default crossFadeTime
    public void StopAllPlayingMusic(float fadeOutTime = -1)
    {
        if (fadeOutTime == -1)
        {
            // Stops music and SFX alike, using the music cross-fade time when the sentinel is
            // passed.
            AudioController.StopAll(SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.StopAll(fadeOutTime);
        }

    }

    // Stops the currently playing audio of specified id with specified fade out time. If fadeOutTime ==-1,
    // it'll stop with default crossFadeTime
    public void StopAudioOfId(string audioId, float fadeOutTime = -1)
    {
        if (fadeOutTime == -1)
        {
            // With the sentinel, stopping a single audio id also fades over the music cross-fade
            // time.
            AudioController.Stop(audioId, SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.Stop(audioId, fadeOutTime);
        }
        
    }

    // Pauses any currently playing SFX and music
    public void PauseAll(float fadeOutTime = -1)
    {
        if (fadeOutTime == -1)
        {
            // Pausing SFX with the sentinel also uses the music cross-fade time.
            AudioController.PauseAll(SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.PauseAll(fadeOutTime);
        }
        
    }

    // Pauses currently playing music. If music is already paused, carries out any pending commands.
    public void PauseCurrentMusic(float fadeOutTime = -1)
    {
        if (fadeOutTime == -1)
        {
            AudioController.PauseMusic(SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.PauseMusic(fadeOutTime);
        }
    }

    // Pauses currently playing SFX of specifed category. If category wise SFX are already paused,
    // carries out any pending commands.
    public void PauseCategory(string categoryName, float fadeOutTime = -1)
    {
        if (fadeOutTime == -1)
        {
            // With the sentinel, category pauses fade over the music cross-fade time as well.
            AudioController.PauseCategory(categoryName, SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.PauseCategory(categoryName, fadeOutTime);
        }
    }

    //Un pauses currently paused SFXs and music
    public void UnPauseAll(float fadeInTime = -1)
    {
        if (fadeInTime == -1)
        {
            // A fade-in time of -1 selects musicCrossFadeTime, the same as for the pause calls.
            AudioController.UnpauseAll(SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.UnpauseAll(fadeInTime);
        }
        
    }

    // Un pauses currently paused music. 
    public void UnPauseCurrentMusic(float fadeInTime = -1)
    {
        if (fadeInTime == -1)
        {
            AudioController.UnpauseMusic(SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.UnpauseMusic(fadeInTime);
        }
        
    }

    // Unpauses currently playing SFX of specifed category. 
    public void UnPauseCategory(string categoryName, float fadeInTime = -1)
    {
        if (fadeInTime == -1)
        {
            // With the sentinel, category unpausing uses the music cross-fade time.
            AudioController.UnpauseCategory(categoryName, SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime);
        }
        else
        {
            AudioController.UnpauseCategory(categoryName, fadeInTime);
        }
    }

    // Mutes any currently playing SFXs and music
    public void MuteAll()
    {
        AudioController.MuteAll(true);
    }

    // Un mutes any currently muted SFXs and music
    public void UnMuteAll()
    {
        AudioController.MuteAll(false);
    }

    // Mutes any currently playing SFXs
    public void MuteSFX()
    {
        AudioController.MuteSFX(true);
    }

    // Un mutes any currently muted SFXs
    public void UnMuteSFX()
    {
        AudioController.MuteSFX(false);
    }

    // Mutes any currently playing music
    public void MuteMusic()
    {
        AudioController.MuteMusic(true);
    }

    // Un mutes any currently muted music
    public void UnMuteMusic()
    {
        AudioController.MuteMusic(false);
    }

    // Sets global volume of the Audio Manager
    public void SetGlobalVolume(float volume)
    {
        AudioController.SetGlobalVolume(volume);
    }

    // Fades the global volume up to full (true) or down to silence (false) over fadeTime
    public IEnumerator ControlSound(bool soundOn, float fadeTime)
    {
        for (float elapsed = 0; elapsed < fadeTime; elapsed += Time.deltaTime)
        {
            SetGlobalVolume(soundOn ? elapsed / fadeTime : 1 - elapsed / fadeTime);
            yield return null;
        }
        SetGlobalVolume(soundOn ? 1 : 0);
    }

    // Sets volume for specifed category of SFXs
    public void SetCategoryVolume(string name, float volume)
    {
        AudioController.SetCategoryVolume(name, volume);
    }

    // Set loop mode for the specified audio id
    public void SetLoopModeOfAudioId(string audioId, AudioItem.LoopMode loopMode)
    {
        // Changes the shared audio item, so every later play of this id loops this way.
        AudioController.GetAudioItem(audioId).Loop = loopMode;
    }

    // Set volume for the specified audio id
    public void SetVolumeOfAudioId(string audioId, float volume)
    {
        // Changes the shared audio item, so the new volume applies to every later play of this id.
        AudioController.GetAudioItem(audioId).Volume = volume;
    }

    // Check if music is paused currently
    public bool IsCurrentMusicPaused()
    {
        return AudioController.IsMusicPaused();
    }

    // Check if specifed id audio is currently playing
    public bool IsAudioPlaying(string audioId)
    {
        // A null id asks whether any audio at all is playing.
        return (audioId == null) ? AudioController.IsPlaying() : AudioController.IsPlaying(audioId);
    }

    // Gets currently playing audio objects, if includePausedAudio == true, get current paused 
    // audio objects as well
    public List<AudioObject> GetCurrentlyPlayingAudioObjects(bool includePausedAudio = false)
    {
        return AudioController.GetPlayingAudioObjects(includePausedAudio);
    }

    // Gets currently paused audio objects
    public List<AudioObject> GetCurrentlyPausedAudioObjects()
    {
        return AudioController.GetPausedAudioObjects();
    }

    // Gets count of currently playing audio objects with specified audio id
    public int GetCurrentlyPlayingAudioObjectsCount(string audioId, bool includePausedAudio = false)
    {
        return AudioController.GetPlayingAudioObjectsCount(audioId, includePausedAudio);
    }

    // Gets count of currently paused audio objects with specified audio id
    public int GetCurrentlyPausedAudioObjectsCount(string audioId)
    {
        return AudioController.GetPausedAudioObjectsCount(audioId);
    }
}
