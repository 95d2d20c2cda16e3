using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Audio manager. This singleton serves as a central location for managing audio across all the scenes.
/// </summary>
public class AudioManager : MonoBehaviour {

    /// <summary>
    ///  Current game phase. The manager auto selects the correct music track to play.
    /// </summary>
    public enum AudioMusicPhase
    {
        MainMenu,
        Game,
        Results,
        Off
    }
    /// <summary>
    /// Starts as Off, matching currentMusicPhase, so a first PlayMusic(Off) does nothing.
    /// </summary>
    private AudioMusicPhase loadedPhaseMusic = AudioMusicPhase.Off;
    public List<AudioClip> musicPhaseMusicSelections = new List<AudioClip>();
    /// <summary>
    /// Holds one entry per distinct clip played, kept for the life of the manager.
    /// </summary>
    private Dictionary<AudioClip,float> lastPlayedTime = new Dictionary<AudioClip, float>();
    /// <summary>
    /// Time within which another "duplicate" SFX shouldn't play.
    /// </summary>
    private const float kDupSoundTimeFrame = 0.1f;

    /// <summary>
    /// Source for background audio. This should have looping enabled on it.
    /// </summary>
    public AudioSource sourceMusic;

    /// <summary>
    /// Source for sound effects that are infrequent - such as a button press or dialog appearing.
    /// </summary>
    public AudioSource sourceSFx;

    /// <summary>
    /// The current music phase. The manager will automatically select a track based on this value.
    /// </summary>
    private AudioMusicPhase currentMusicPhase;

    #region audioclips

    /// <summary>
    /// Each music phase supports N music selections. Inspect this list for the music selections 
    /// for the given phase.
    /// </summary>
    public List<AudioClip> musicMainMenu;
    public List<AudioClip> musicGameplay;
    public List<AudioClip> musicResults;

    // Main menu SFXs
    public AudioClip mainMenuButtonAppearing;
    public AudioClip mainMenuButtonAppeared;
    public AudioClip mainMenuLightning;
    public AudioClip mainMenuLogoClank;
    public AudioClip mainMenuButtonSelected;
    public AudioClip optionsMenuOptionViewSelected;
    public AudioClip optionsMenuResetScoresSelected;
    public AudioClip optionsMenuResetScoresConfirmed;
    public AudioClip optionsMenuResetScoresCancelled;
    public AudioClip optionsMenuReturnToMainMenu;

    // Results screen SFXs
    public AudioClip resultsMenuBreakdownSelected;
    public AudioClip resultsBackSelected;
    public AudioClip resultsMenuMainMenuSelected;
    public AudioClip resultsMenuSaveSelected;
    
    // Investigator pick SFXs
    public AudioClip investigatorPickBackButton;
    public AudioClip investigatorPickDialogTitleAppeared;
    public AudioClip investigatorPickDialogOptionSelected;
    public AudioClip investigatorPickEnterMuseum;
    public AudioClip investigatorPickDroppedOnTarget;
    public AudioClip investigatorPickDroppedOnPool;
    public AudioClip investigatorPickRandomButton;
    public AudioClip investigatorPickInvestigatorSelected;
    
    // Location pick SFXs
    public AudioClip locationPickLeftArrow;
    public AudioClip locationPickRightArrow;
    public AudioClip locationPickMapMovement;
    public AudioClip locationPickLocationTapped;
    public AudioClip locationPickLocationPreviewShow;
    public AudioClip locationPickLocationPreviewHide;
    public AudioClip locationPickLocationPlay;
    public AudioClip locationPickMapPing;
    public AudioClip locationPickNameplateTapped;
    public AudioClip locationPickEntranceLoaded; 
    public AudioClip locationPickLocationCompleted;
    public AudioClip locationPickLocationAppears;

    // location entrance SFXs
        
    
    public AudioClip locationEntranceFirstAidSelected;
    public AudioClip locationEntranceLostAndFoundSelected;
    public AudioClip locationEntranceSouvenirShopSelected;
    public AudioClip locationEntranceNotEnoughMoney;
    public AudioClip locationEntranceItemPurchased;
    public AudioClip locationEntranceSpinStarted;

    // Header SFXs
    public AudioClip headerDayNightChanged;
    public AudioClip headerElderSignEarned;
    public AudioClip headerDoomEarned;
    public AudioClip headerSanityDamaged;
    public AudioClip headerSanityGained;
    public AudioClip headerStaminaDamaged; 
    public AudioClip headerStaminaGained;
    public AudioClip headerGlyphAdded;
    public AudioClip headerGlyphLocked;
    public AudioClip headerAbilityUsed;
    public AudioClip headerAbilityAvailable;
    public AudioClip headerInventoryAvailable;
    public AudioClip headerButtonInvestigator;
    public AudioClip headerButtonPause;
    public AudioClip headerButtonAncientOne;
    public AudioClip headerInventoryItemSelected;
    public AudioClip headerTrophyLost;
    public AudioClip headerTrophyGain;
    
    // Location play SFXs
    public AudioClip locationPlayEnterTextHit;
    public AudioClip locationPlayInfoShow;
    public AudioClip locationPlayInfoHide;
    public AudioClip locationPlayBookFlip;
    public AudioClip locationPlayTerrorAppears;
    public AudioClip locationPlayTerrorDisappears;
    public AudioClip locationPlayGlyphsAppears;
    public AudioClip locationPlayGlyphDraggingStart;
    public AudioClip locationPlayGlyphDroppedTask;
    public AudioClip locationPlayGlyphDroppedPortal;
    public AudioClip locationPlayGlyphAssisted;
    public AudioClip locationPlayTaskSelected;
    public AudioClip locationPlayTaskDeselected;
    public AudioClip locationPlayTaskComplete;
    public AudioClip locationPlayMonsterComplete;
    public AudioClip locationPlayVortexAppear;
    public AudioClip locationPlayVortexDisappears;
    public AudioClip locationPlayFailButtonTapped;
    public AudioClip locationPlayNameplateTapped;
    public AudioClip locationPlayAssistShow;
    public AudioClip locationPlayAssistHide;

    // Dialog SFXs
    public AudioClip dialogGenericShow;
    public AudioClip dialogGenericHide;
    public AudioClip dialogGenericCloseButton;
    public AudioClip dialogGenericConfirmButton;
    public AudioClip dialogGenericDieDropped;
    public AudioClip dialogGenericSelectionMade;
    public AudioClip dialogGenericDieChanged;
    public AudioClip inventoryPanelShow;
    public AudioClip inventoryPanelHide; 
    public AudioClip dialogPauseAppear;
    public AudioClip dialogPauseHide;
    public AudioClip dialogPauseResignTapped;
    public AudioClip dialogResignConfirmed;
    public AudioClip dialogResignCancelled;

    public AudioClip dialogLocationSuccessAppear;
    public AudioClip dialogLocationSuccessItemAppear;
    public AudioClip dialogLocationFailAppear;
    public AudioClip dialogLocationFailItemAppear;

    public AudioClip dialogInvestigatorsAppear;
    public AudioClip dialogInvestigatorsHide;
    public AudioClip dialogInvestigatorsSelected;
    public AudioClip dialogInvestigatorsInventorySelected;


    public AudioClip dialogMonsterAppears;
    public AudioClip dialogAncientOneAppear;
    public AudioClip dialogAncientOneDisappear;
    public AudioClip transitionBlindsMove;

    public AudioClip dialogInvestigatorNewEnterInvestigator;
    public AudioClip dialogInvestigatorNewHitInvestigator;
    public AudioClip dialogInvestigatorLostEnterInvestigator;
    public AudioClip dialogInvestigatorLostInvestigatorStop;
    public AudioClip dialogInvestigatorLostStampHit;

    public AudioClip dialogInvestigatorLostDead;
    public AudioClip dialogInvestigatorLostInsane;

    public AudioClip dialogMidnightChime;
    public AudioClip dialogMidnightNext;

    public AudioClip dialogGameOverStart;

    public AudioClip helpGuidePrevious;
    public AudioClip helpGuideNext;
    public AudioClip helpGuideSelected;
    public AudioClip helpGuideBack;

    public AudioClip optionsSFXEnabled;
    #endregion
    // Internally handles the singleton pattern
    private static AudioManager instance = null;
	/// <summary>
	/// Found lazily by tag; stays null while no object carries the AudioManager tag.
	/// </summary>
	public static AudioManager Instance {
		get {
		    if(instance == null)
            {
                GameObject found = GameObject.FindGameObjectWithTag("AudioManager");
                if(found != null)
                    instance = found.GetComponent<AudioManager>();
            }
			return instance;
		}
	}

    /// <summary>
    /// Returns the current music phase.
    /// </summary>
    /// <value>The current music phase.</value>
    public AudioMusicPhase CurrentMusicPhase
    {
        get
        {
            return currentMusicPhase;
        }
    }
    // Allow for querying of music/sfx enabled state
    private string keyMusicOn = "OptionMusicOn";
    private bool musicEnabled = true;
    public bool MusicEnabled
    {
        get { return musicEnabled; }
        set { SetMusicEnabled(value); }
    }

    private string keySFx = "SFxOn";
    /// <summary>
    /// Writing this field directly skips saving the option; use SFxEnabled.
    /// </summary>
    public bool sfxEnabled = true;
    public bool SFxEnabled
    {
        get { return sfxEnabled; }
        set { SetSFxEnabled(value); }
    }

    #region unity messages

    /// <summary>
    /// Start on awake, apply the stored audio options.
    /// </summary>
    void Start () {
        // Initializes to the off phase.
        currentMusicPhase = AudioMusicPhase.Off;

        // Destroy all other copies that are not this one
        GameObject[] managers = GameObject.FindGameObjectsWithTag("AudioManager");
        // The first object returned by the tag lookup is kept and every later one is destroyed.
        if(managers.Length > 1)
        {
            for(int i=1;i < managers.Length;i++)
            {
                Destroy(managers[i].gameObject);
            }
        }

        // Read options from PlayerPrefs to determine audio levels
        if(PreviewLabs.PlayerPrefs.GetInt(keyMusicOn, 1) == 0)
        {
            // Both setters also write the option back to the stored prefs.
            SetMusicEnabled(false);
        }
        else
        {
            SetMusicEnabled(true);
        }
        if(PreviewLabs.PlayerPrefs.GetInt(keySFx, 1) == 0)
        {
            SetSFxEnabled(false);
        }
        else
        {
            // With effects on, this also plays optionsSFXEnabled at startup if it is set.
            SetSFxEnabled(true);
        }
        DontDestroyOnLoad(gameObject); // persist across scenes
	}

    /// <summary>
    /// It is possible that the audio source might stop playing - and if so, start over with randomly chosing the next song.
    /// </summary>
    void Update()
    {
        // A null clip means no phase music, so Off stays silent instead of being restarted.
        if (musicEnabled && sourceMusic.clip != null)
        {
            if (!sourceMusic.isPlaying)
            {
                RandomlyPlayMusicFromSelections();
                // If the random pick is the clip already set, the pick returns without playing, so
                // playback is restarted here.
                if (!sourceMusic.isPlaying)
                {
                    sourceMusic.Play();
                }
            }
        }
    }
    /// <summary>
    /// Persists our player pref values to the filesystem on the iPad. Sometimes the system
    /// crashes and doesn't hit this flush, so we have to try to do it on deinit and after SFX/music
    /// states are changed.
    /// </summary>
    public void OnApplicationQuit()
    {
        PreviewLabs.PlayerPrefs.Flush();
    }
    #endregion

    #region public items

    /// <summary>
    /// Jumps to the supplied music phase and starts loading its music.
    /// </summary>
    /// <param name="newPhase">New phase.</param>
    public void PlayMusic(AudioMusicPhase newPhase)
    {
        // Asking for the current phase again neither reloads nor reshuffles.
        if (currentMusicPhase == newPhase)
            return;
        else
        {
            
            currentMusicPhase = newPhase;
            // Any load still running is stopped first so two loads never fill the list at once.
            StopCoroutine("LoadResourcesForPhase");
            StartCoroutine("LoadResourcesForPhase", currentMusicPhase);
        }
    }

    /// <summary>
    /// Plays a sfx if set. If an identical sfx was played at nearly the same time 
    /// (i.e. multiple buttons pressed close together levels), skips playing.
    /// </summary>
    /// <param name="toPlay">sfx to play.</param>
    public void PlaySFx(AudioClip toPlay)
    {
        // Check for duplicate, just return in that case
        if (toPlay != null && sfxEnabled)
        {
            if (lastPlayedTime.ContainsKey(toPlay))
            {
                // Time.time does not advance while timeScale is 0, so a clip played during a pause
                // will not play again until time moves.
                if (Time.time - lastPlayedTime[toPlay] < kDupSoundTimeFrame)
                {
                    return; // Too soon, don't play
                }
            }
            sourceSFx.PlayOneShot(toPlay);
            // The time is stamped only when the clip plays, so skipped calls do not extend the
            // window.
            lastPlayedTime[toPlay] = Time.time;
        }
    }

    /// <summary>
    /// Handles global mute music by disabling or playing the music audio source.
    /// </summary>
    /// <param name="isEnabled">If set to <c>true</c> music is enabled.</param>
    public void SetMusicEnabled(bool isEnabled)
    {
        musicEnabled = isEnabled;
        if (isEnabled)
        {
            sourceMusic.Play();
            PreviewLabs.PlayerPrefs.SetInt(keyMusicOn, 1);
        }
        else
        {
            sourceMusic.Stop();
            PreviewLabs.PlayerPrefs.SetInt(keyMusicOn, 0);
        }
    }

    /// <summary>
    /// Sets the status of SFx playing to <c>true</c> for play or <c>false</c> to not play sound
    /// effects.
    /// </summary>
    /// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
    public void SetSFxEnabled(bool isEnabled)
    {
        sfxEnabled = isEnabled;
        if (isEnabled)
        {
            // The confirmation clip plays only because the flag was set on the line above; PlaySFx
            // checks it.
            PlaySFx(optionsSFXEnabled);
            PreviewLabs.PlayerPrefs.SetInt(keySFx, 1);
        }
        else
        {
            PreviewLabs.PlayerPrefs.SetInt(keySFx, 0);
        }
    }
    #endregion

    #region private implementation

    /// <summary>
    /// Calleds whenever state changes. This handles randomly selecting one of the music selectionist
    /// hads for that phase.
    /// </summary>
    protected void RandomlyPlayMusicFromSelections()
    {
        AudioClip nextSongToPlay = null;
        // An empty list, as the Off phase leaves, stops the music.
        if(musicPhaseMusicSelections.Count <= 0)
        {
            // Stop
            sourceMusic.Stop();
            return;
        }
        // The upper bound is exclusive; with 7 clips the index is 0 to 6.
        int selection = UnityEngine.Random.Range(0, musicPhaseMusicSelections.Count);
        nextSongToPlay = musicPhaseMusicSelections[selection];
        // Check to see if we need to play a new track
        if(sourceMusic.clip == nextSongToPlay)
        {
            // no new music needed
            return;
        }
        sourceMusic.Stop();
        sourceMusic.clip = nextSongToPlay;
        sourceMusic.Play();
    }

    /// <summary>
    ///  Coroutine that will load the Resources referenced to be used for the selected phase. It will unload all other 
    ///  resources. 
    /// </summary>
    /// <returns>Coroutine status.</returns>
    /// <param name="phaseToLoad">Phase to load.</param>
    protected IEnumerator LoadResourcesForPhase(AudioMusicPhase phaseToLoad)
    {
        // Turn off the music first
        if (phaseToLoad == AudioMusicPhase.Off)
        {
            // Clearing the clip keeps Update from restarting music in the Off phase.
            sourceMusic.clip = null;
            sourceMusic.Stop();
        }
        // check to see if we already have this phase loaded
        if (loadedPhaseMusic == phaseToLoad)
        {
            RandomlyPlayMusicFromSelections();
            yield break; // stop coroutine
        }
        else
        {
            // Set before loading finishes, so a load stopped midway still counts as loaded.
            loadedPhaseMusic = phaseToLoad;
            List<string> musicToLoad = new List<string>(); // hold resource paths we need to load
            switch (phaseToLoad)
            {
                case AudioMusicPhase.MainMenu:
                    musicToLoad.Add("Audio/Music/TheDanceBegins");
                    break;
                case AudioMusicPhase.Game:
                    musicToLoad.Add("Audio/Music/Track1");
                    musicToLoad.Add("Audio/Music/Track2");
                    musicToLoad.Add("Audio/Music/Track3");
                    musicToLoad.Add("Audio/Music/Track4");
                    musicToLoad.Add("Audio/Music/Track5");
                    musicToLoad.Add("Audio/Music/Track6");
                    musicToLoad.Add("Audio/Music/FirstNight");
                    break;
                case AudioMusicPhase.Results:
                    musicToLoad.Add("Audio/Music/Track6");
                    break;
            }
            // Clear the previous selections
            musicPhaseMusicSelections.Clear();
            // Go through all of the resource selections and load them
            ResourceWrapper.PendingAudioResourceRequest audioLoading = null;
            foreach (string toLoad in musicToLoad)
            {
                audioLoading = ResourceWrapper.Instance.LoadAudioClipForResource(toLoad);
                // Clips load one at a time in list order, polled every 0.2 seconds; a load that
                // never finishes holds the coroutine here.
                while (!audioLoading.isLoaded)
                {
                    yield return new WaitForSeconds(0.2f);
                }
                musicPhaseMusicSelections.Add(audioLoading.loadedClip);
            }

            // Issue an unloadunused assets before returning control and playing music
            yield return Resources.UnloadUnusedAssets();

            // Play randomly based on the phase
            RandomlyPlayMusicFromSelections();
        }
    }
    #endregion
}
