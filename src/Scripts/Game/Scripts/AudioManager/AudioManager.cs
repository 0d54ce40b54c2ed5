/*
 * Global singleton that plays one-shot sounds and one music track, with clips looked up by id from
 * two Inspector lists merged in DoAwake. Sounds play on a growing pool of AudioSources, and each
 * source returns to the pool after its clip length. Music runs on a single source driven by one
 * coroutine at a time. PlayMusic and PlayExtrasMusic share the musicCoroutine handle.
 * PlayGameMusic runs a level-based playlist, guarded by gameMusicPlayingNow. Every volume is the
 * entity volume times the player's percentage setting divided by 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : wqGlobalSingletonBehaviour<AudioManager>
{
    [SerializeField]
    private List<AudioClipEntity> soundAudioClipEntities;

    [SerializeField]
    private List<AudioClipEntity> musicAudioClipEntities;

	[SerializeField]
	private List<AudioClipId> gameMusicIds;

    private AudioSource musicSource;

    /// <summary>
    /// Built in DoAwake; PlaySound and PlayMusic depend on it existing.
    /// </summary>
    private Dictionary<AudioClipId, AudioClipEntity> cachedAudioClipEntities;

    /// <summary>
    /// Idle sound sources. The pool grows when it is empty and is never trimmed.
    /// </summary>
    private List<AudioSource> freeSoundSources = new List<AudioSource>();

    private AudioClipEntity currentPlayingMusicClip;

    private const int MIN_MUSIC_CLIPS_IN_ROW = 1;
	private const int MAX_MUSIC_CLIPS_IN_ROW = 1;
	/// <summary>
	/// Pause between passes of the game playlist.
	/// </summary>
	private const int SILENCE_TIME_SECONDS = 0;
	/// <summary>
	/// At -0.001 the fade loops never run, because 0 &lt;= -0.001 is false. Volume therefore jumps
	/// straight to its end value, and PlayingMusic waits the clip length plus 0.002 seconds.
	/// </summary>
	private const float FADE_TIME_SECONDS = -0.001f;

	private bool gameMusicPlayingNow = false;
	public bool GameMusicPlayingNow {
		get {return gameMusicPlayingNow;}
		set {gameMusicPlayingNow = value;}
	}

	/// <summary>
	/// Handle for the current PlayingMusic run, so that starting new music can stop it.
	/// </summary>
	private Coroutine musicCoroutine;

    /// <summary>
    /// Runs on the player's music-volume event. For example, MusicVolume 50 with a clip volume of
    /// 0.8 gives 0.4.
    /// </summary>
    public void UpdateMusic()
    {
        if (currentPlayingMusicClip != null)
        {
            musicSource.volume = ((Player.Instance.MusicVolume / 100.0f) * currentPlayingMusicClip.Volume);
        }
    }

    /// <summary>
    /// The music source is created here, before anything can play. An id that appears twice across
    /// the two lists makes Dictionary.Add throw.
    /// </summary>
    public override void DoAwake()
    {
        base.DoAwake();
        Player.I.event_music_volume_changed += UpdateMusic;

        this.gameObject.AddComponent<AudioListener>();
        musicSource = CreateNewAudioSource();

        cachedAudioClipEntities = new Dictionary<AudioClipId, AudioClipEntity>();
		if(soundAudioClipEntities != null)
		{
			foreach(AudioClipEntity soundAudioClipEntity in soundAudioClipEntities)
			{
				cachedAudioClipEntities.Add(soundAudioClipEntity.Id, soundAudioClipEntity);
			}
		}
		if(musicAudioClipEntities != null)
		{
			foreach(AudioClipEntity musicAudioClipEntity in musicAudioClipEntities)
			{
				cachedAudioClipEntities.Add(musicAudioClipEntity.Id, musicAudioClipEntity);
			}
		}
	}

    /// <summary>
    /// Looping is off; music repeats only through the PlayingMusic loop.
    /// </summary>
    private AudioSource CreateNewAudioSource()
    {
        var source = this.gameObject.AddComponent<AudioSource>();
        source.loop = false;
        return source;
    }

	/// <summary>
	/// Plays sound with specified id.
	/// </summary>
	/// <param name="soundId">Sound identifier.</param>
	/// <param name="delay">Delay.</param>
	public void PlaySound(AudioClipId soundId, float delay = 0.0f)
    {
        // A non-zero delay re-enters this method with delay 0 after the wait.
        if (!delay.Equals(0.0f))
        {
            StartCoroutine(PlaySoundDelayed(soundId, delay));
            return;
        }

        // An unknown sound id is ignored here, unlike PlayMusic, whose indexer throws.
        if (!cachedAudioClipEntities.ContainsKey(soundId)) return;
        if (freeSoundSources.Count == 0)
        {
            freeSoundSources.Add(CreateNewAudioSource());
        }
        
        // The source is removed from the pool so that overlapping sounds never share it.
        var source = freeSoundSources[0];
        freeSoundSources.Remove(source);

		source.clip = cachedAudioClipEntities[soundId].TargetAudioClip;



        // Per-sound gain. With an entity volume of 1 and SoundVolume 80, food production gets 0.4,
        // a worker starting to walk gets 1.6, and other sounds get 0.8.
        if (soundId == AudioClipId.sound_produce_food)
        {
            source.volume = cachedAudioClipEntities[soundId].Volume * 0.5f * (Player.Instance.SoundVolume/100.0f);
        }
        else if (soundId == AudioClipId.sound_worker_start_walk)
        {
            source.volume = cachedAudioClipEntities[soundId].Volume * 2f * (Player.Instance.SoundVolume / 100.0f);
        }
        else
        {
            source.volume = cachedAudioClipEntities[soundId].Volume * (Player.Instance.SoundVolume/100.0f);
        }

		source.Play();

        // Volume is fixed at start, so later changes to SoundVolume do not affect sounds already
        // playing.
        StartCoroutine(MakeSoundAudioSourceFree(source, cachedAudioClipEntities[soundId].TargetAudioClip.length));
    }

    private System.Collections.IEnumerator MakeSoundAudioSourceFree(AudioSource source, float delay)
    {
        yield return new WaitForSeconds(delay);

        source.Stop();
        freeSoundSources.Add(source);
    }

    private System.Collections.IEnumerator PlaySoundDelayed(AudioClipId soundId, float delay)
    {
        yield return new WaitForSeconds(delay);

        PlaySound(soundId);
    }

	/// <summary>
	/// Plays music by specified identifier. (Plays only if new music differs from previously playing clip).
	/// </summary>
	/// <param name="musicId">Music identifier.</param>
    public void PlayMusic(AudioClipId musicId)
    {
        // Requesting the clip already tracked as current returns early without restarting it.
        if (currentPlayingMusicClip == cachedAudioClipEntities[musicId])
        {
            return;
        }

		if (musicCoroutine != null)
		{
			StopCoroutine(musicCoroutine);
		}
		musicCoroutine = StartCoroutine(PlayingMusic(musicId));
    }

	/// <summary>
	/// Plays the extras music.
	/// </summary>
	/// <param name="musicId">Music identifier.</param>
	public void PlayExtrasMusic(AudioClipId musicId)
	{
		// Unlike PlayMusic, this has no same-clip check, so it always restarts the track.
		if (musicCoroutine != null)
		{
			StopCoroutine(musicCoroutine);
		}
		musicCoroutine = StartCoroutine(PlayingMusic(musicId));
	}

	/// <summary>
	/// The game playlist is stopped by its string name, which only works because PlayGameMusic
	/// started it by name. If the id is missing, the clip and source are left unchanged and the
	/// loop times itself by the previous clip.
	/// </summary>
	private IEnumerator PlayingMusic(AudioClipId musicId)
	{
		if(gameMusicPlayingNow)
		{
			StopCoroutine("PlayingGameMusic");
			gameMusicPlayingNow = false;
		}
		if(currentPlayingMusicClip != null)
			yield return StartCoroutine(MusicFadeOut());
		
		while (true)
		{
			if (cachedAudioClipEntities.ContainsKey(musicId))
			{
				currentPlayingMusicClip = cachedAudioClipEntities[musicId];
				musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
				musicSource.volume = 0.0f;
				
				musicSource.Play();
			}			
			
			yield return StartCoroutine(MusicFadeIn());
			
			yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);
			yield return StartCoroutine(MusicFadeOut());
		}
	}

	/// <summary>
	/// Plays the game music at ingame maps depending on the current level.
	/// </summary>
	public void PlayGameMusic()
	{
        // Started by name so that PlayingMusic can stop it with StopCoroutine(string).
        StartCoroutine("PlayingGameMusic");
	}

    private IEnumerator PlayingGameMusic()
    {
        // Prevents a second playlist from starting while one is already running.
        if (gameMusicPlayingNow) yield break;

        if (musicCoroutine != null)
        {
            StopCoroutine(musicCoroutine);
            yield return StartCoroutine(MusicFadeOut());
            musicCoroutine = null;
        }

        gameMusicPlayingNow = true;
        while (true)
        {
            List<AudioClipId> curMusicIdsList = new List<AudioClipId>();

            #region COMPILING GAMEMUSIC PLAYLISTS
            // The playlist is 1000 copies of a single id chosen by level. Levels up to 12 get
            // music_comics, up to 24 music_02, up to 37 music_03 and up to 52 music_01. Levels
            // 53–54 get music_02, 55–57 music_01, 58–60 music_comics, and higher levels music_03.
            int i = 0; 
            if (Player.I.CurrentLevel <= 12)
            {
                for (; i < 1000; ++i ) 
                {
                    curMusicIdsList.Add(AudioClipId.music_comics);
                }
            }
            else if (Player.I.CurrentLevel <= 24)
            {
                for (; i < 1000; ++i)
                {
                    curMusicIdsList.Add(AudioClipId.music_02);
                }
            }
            else if (Player.I.CurrentLevel <= 37)
            {
                for (; i < 1000; ++i)
                {
                    curMusicIdsList.Add(AudioClipId.music_03);
                }
            }
            else if (Player.I.CurrentLevel <= 52)
            {
                for (; i < 1000; ++i)
                {
                    curMusicIdsList.Add(AudioClipId.music_01);
                }
            }
            else // The rest maps:
            {
                if (Player.I.CurrentLevel == 53 || Player.I.CurrentLevel == 54)
                {
                    for (; i < 1000; ++i)
                    {
                        curMusicIdsList.Add(AudioClipId.music_02);
                    }
                }
                else if (Player.I.CurrentLevel == 55 || Player.I.CurrentLevel == 56 || Player.I.CurrentLevel == 57)
                {
                    for (; i < 1000; ++i)
                    {
                        curMusicIdsList.Add(AudioClipId.music_01);
                    }
                }
                else if (Player.I.CurrentLevel == 58 || Player.I.CurrentLevel == 59 || Player.I.CurrentLevel == 60)
                {
                    for (; i < 1000; ++i)
                    {
                        curMusicIdsList.Add(AudioClipId.music_comics);
                    }
                }
                else
                {
                    for (; i < 1000; ++i)
                    {
                        curMusicIdsList.Add(AudioClipId.music_03);
                    }
                }
            }
            #endregion

            // CurrentLevel is read again only when the list is rebuilt after all 1000 plays, so a
            // level change does not switch tracks before then.
            foreach (AudioClipId id in curMusicIdsList)
            {
                currentPlayingMusicClip = cachedAudioClipEntities[id];
                musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                musicSource.volume = 0.0f;
                musicSource.Play();

                yield return StartCoroutine(MusicFadeIn());
                yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length);
                yield return StartCoroutine(MusicFadeOut());
            }

            yield return new WaitForSeconds(SILENCE_TIME_SECONDS);
        }
    }

	/// <summary>
	/// Steps volume from the current maximum toward 0 by a step that grows with elapsed time, then
	/// forces it to 0.
	/// </summary>
	private IEnumerator MusicFadeOut()
	{
		float elapsedTime = 0.0f;
		
		while (elapsedTime <= FADE_TIME_SECONDS)
		{
			var maxVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
			var speed = (elapsedTime / FADE_TIME_SECONDS) * maxVolume;
			
			musicSource.volume = Mathf.MoveTowards(maxVolume, 0f, speed);
			
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		
		musicSource.volume = 0.0f;
	}
	
	/// <summary>
	/// Ramps from the starting volume to the current maximum and then sets the maximum exactly, so
	/// the result is the same even when the loop does not run.
	/// </summary>
	private IEnumerator MusicFadeIn()
	{
		float elapsedTime = 0.0f;
		float cachedVolume = musicSource.volume;
		
		while (elapsedTime <= FADE_TIME_SECONDS)
		{
			var maxVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
			var speed =  (elapsedTime / FADE_TIME_SECONDS) * Mathf.Abs(cachedVolume - maxVolume);
			
			musicSource.volume = Mathf.MoveTowards(cachedVolume, maxVolume, speed);
			
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		
		musicSource.volume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100.0f);
	}

    /// <summary>
    /// Maps an extras index to a position in the music list. For example, id 0 plays
    /// musicAudioClipEntities[2]. An id outside 0–4 throws IndexOutOfRangeException.
    /// </summary>
    int[] musicChangesLinks = { 2, 3, 4, 1, 0 };
    public void PlayExtrasMusicByID(int id)
    {
        PlayExtrasMusic(musicAudioClipEntities[musicChangesLinks[id]].Id);
    }

    /// <summary>
    /// Marks a clip as current without playing it, so a later PlayMusic for that id returns early
    /// and UpdateMusic uses this clip's volume.
    /// </summary>
    public void SetCurAudioExtras(int id)
    {
        currentPlayingMusicClip = musicAudioClipEntities[id];
    }
}
