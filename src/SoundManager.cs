/*
 * Plays the game's sounds through one persistent GameObject holding two audio sources, one for
 * interface effects and one for music. Clips are loaded from Resources into a list indexed by
 * AudioClipID. Volumes sit in a list indexed by VolumeID: they start at 1.0 and take stored
 * configuration values unless arcade volume is restricted. Play picks the source and volume slot
 * from the clip ID, then sets clip, volume and loop before starting. ChangeBackgroundMusic
 * restarts music only when it is stopped or a different track is requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton <SoundManager>
{
	// Public enumerations.
	public enum AudioSourceID
	{
		/// <summary>
		/// Values double as indexes into mAudioSources, with NONE at -1 and the count last.
		/// </summary>
		AUDIO_SOURCE_ID_NONE = -1,
		AUDIO_SOURCE_ID_INTERFACE,
		AUDIO_SOURCE_ID_MUSIC,
		AUDIO_SOURCE_IDS
	};
	
	public enum AudioClipID
	{
		/// <summary>
		/// Each value indexes mAudioClips; Play routes the first six to the interface source and
		/// the three music clips to the music source.
		/// </summary>
		AUDIO_CLIP_ID_NONE = -1,
		AUDIO_CLIP_ID_CLICK_1,
		AUDIO_CLIP_ID_CLICK_2,
		AUDIO_CLIP_ID_HIT_1,
		AUDIO_CLIP_ID_MISS_1,
		AUDIO_CLIP_ID_TICK_1,
		AUDIO_CLIP_ID_CHOICE_1,
		AUDIO_CLIP_ID_MUSIC_1,
		AUDIO_CLIP_ID_MUSIC_2,
		AUDIO_CLIP_ID_MUSIC_3,
		AUDIO_CLIP_ID_MUSIC_4,
		AUDIO_CLIP_IDS
	};
	
	public enum VolumeID
	{
		/// <summary>
		/// Indexes both mVolumes and the configuration's stored volumes.
		/// </summary>
		VOLUME_ID_NONE = -1,
		VOLUME_ID_EFFECTS,
		VOLUME_ID_MUSIC,
		VOLUME_IDS
	};
	
	// Private attributes.
	private bool 						mRandomSwitch, mIsSwitchNew;
	/// <summary>
	/// Owns both audio sources and survives scene loads.
	/// </summary>
	private GameObject 					mGameObjectRoot;
	private List <float>				mVolumes;
	private List <AudioClip> 			mAudioClips;
	private List <AudioSource> 			mAudioSources;
	
	public SoundManager ()
	{
		// The error does not stop construction; Initialize still creates a new root object and its
		// sources.
		if (Singleton <SoundManager>.GetInstance () != null)
		{
			Debug.LogError ("Constructor called for an already present singleton!!!");
		}

		Initialize ();
	}
	
	// Launch randomized sign.
	public bool LaunchSwitchAndGetResult ()
	{
		// asymmetrical behaviour for immediate toggling and offline toggling.
		mRandomSwitch = mIsSwitchNew ? DateTime.Now.Minute % 2 != 0 : ! mRandomSwitch;
		
		// disable immediate toggling flag.
		mIsSwitchNew = false;
				
		// The first call uses the parity of the current minute, overwriting the seed set in
		// Initialize; later calls alternate.
		return (mRandomSwitch);
	}
	
	public float GetVolume (VolumeID volumeID)
	{
		float volume;
		
		volume = 0.0f;
		// Out-of-range IDs log and return 0 instead of throwing.
		if(volumeID > VolumeID.VOLUME_ID_NONE && volumeID < VolumeID.VOLUME_IDS)
		{
			volume = mVolumes [(int) volumeID];
		}
		else
		{
			Debug.Log ("Value out of range.");
		}
		
		return (volume);
	}
	
	public void SetVolume (VolumeID volumeID, float newVolume)
	{
		if(volumeID > VolumeID.VOLUME_ID_NONE && volumeID < VolumeID.VOLUME_IDS)
		{
			// saver.
			mVolumes[(int) volumeID] = newVolume;
			
			switch(volumeID)
			{
				
			case VolumeID.VOLUME_ID_EFFECTS:
				// The new volume reaches the source at once and is also reapplied by the next
				// Play.
				mAudioSources [(int) AudioSourceID.AUDIO_SOURCE_ID_INTERFACE].volume = newVolume;
				break;
				
			case VolumeID.VOLUME_ID_MUSIC:
				mAudioSources [(int) AudioSourceID.AUDIO_SOURCE_ID_MUSIC].volume = newVolume;
				break;
			default:
				Debug.Log ("Option with no behaviour associated.");
				break;
			}
		}
		else
		{
			Debug.Log ("Value out of range.");
		}
		
		return;
	}
	
	public void Play (AudioClipID audioClipID, bool isLooped = false)
	{
		AudioSourceID audioSourceID;
		VolumeID volumeID;
		
		audioSourceID = AudioSourceID.AUDIO_SOURCE_ID_NONE;
		volumeID = VolumeID.VOLUME_ID_NONE;
		// The clip ID selects both the source and the volume slot. NONE or the count fall to
		// default and leave the source NONE, so nothing plays.
		switch(audioClipID)
		{
		
		case AudioClipID.AUDIO_CLIP_ID_CLICK_1:
		case AudioClipID.AUDIO_CLIP_ID_CLICK_2:
		case AudioClipID.AUDIO_CLIP_ID_HIT_1:
		case AudioClipID.AUDIO_CLIP_ID_MISS_1:
		case AudioClipID.AUDIO_CLIP_ID_TICK_1:
		case AudioClipID.AUDIO_CLIP_ID_CHOICE_1:
			audioSourceID = AudioSourceID.AUDIO_SOURCE_ID_INTERFACE;
			volumeID = VolumeID.VOLUME_ID_EFFECTS;
			break;
			
		case AudioClipID.AUDIO_CLIP_ID_MUSIC_1:
		case AudioClipID.AUDIO_CLIP_ID_MUSIC_2:
		case AudioClipID.AUDIO_CLIP_ID_MUSIC_3:
		case AudioClipID.AUDIO_CLIP_ID_MUSIC_4:
			audioSourceID = AudioSourceID.AUDIO_SOURCE_ID_MUSIC;
			volumeID = VolumeID.VOLUME_ID_MUSIC;
			break;
		default:
			Debug.Log ("Option with no behaviour associated.");
			break;
		}
		
		// is the source valid?
		if(audioSourceID > AudioSourceID.AUDIO_SOURCE_ID_NONE && audioSourceID < AudioSourceID.AUDIO_SOURCE_IDS)
		{
			// setter.
			mAudioSources [(int) audioSourceID].clip = mAudioClips [(int) audioClipID];
			// Volume is reapplied from mVolumes on every play. Assigning a clip replaces whatever
			// the source was playing, so a new effect cuts off the previous one.
			mAudioSources [(int) audioSourceID].volume = mVolumes [(int) volumeID];
			mAudioSources [(int) audioSourceID].loop = isLooped;
			mAudioSources [(int) audioSourceID].Play();
		}
		
		return;
	}
	
	public void ChangeBackgroundMusic (AudioClipID audioClipID)
	{
		// Repeated calls with the current track leave it playing uninterrupted; a requested change
		// is always started looped.
		if(! mAudioSources [(int) AudioSourceID.AUDIO_SOURCE_ID_MUSIC].isPlaying
		   || mAudioSources [(int) AudioSourceID.AUDIO_SOURCE_ID_MUSIC].clip != mAudioClips [(int) audioClipID])
		{
			Play (audioClipID, true);
		}
		
		return;
	}
	
	public bool IsAudioSourceCollectionIntact ()
	{
		bool isCollectionIntact;
		
		isCollectionIntact = true;
		// Stops at the first null; Unity's overloaded comparison also treats destroyed components
		// as null.
		for(int i = 0; isCollectionIntact && i < mAudioSources.Count; isCollectionIntact &= (mAudioSources [i] != null), i ++)
		{
			// just a place holder.
		}
		
		return (isCollectionIntact);
	}
	
	private void Initialize ()
	{
		// initialize root game object.
		mGameObjectRoot = new GameObject ();
		// Keeps the sources alive across scene changes.
		GameObject.DontDestroyOnLoad (mGameObjectRoot);
		
		// initialize randomized switch.
		mRandomSwitch = (DateTime.Now.Second % 2 != 0);
		mIsSwitchNew = true;
		
		mVolumes = new List <float> ((int) VolumeID.VOLUME_IDS);
		// Lists are pre-filled so indexed assignment works; volumes stay at 1.0 when arcade volume
		// is restricted.
		for (int i = 0; i < (int) VolumeID.VOLUME_IDS; i ++)
		{
			mVolumes.Add (1.0f);
		}
		if (! ConfigurationManager.IS_ARCADE_VOLUME_RESTRICTED)
		{
			mVolumes [(int) SoundManager.VolumeID.VOLUME_ID_EFFECTS] = Singleton <ConfigurationManager>.GetInstance ().GetVolume ((int) SoundManager.VolumeID.VOLUME_ID_EFFECTS);
			mVolumes [(int) SoundManager.VolumeID.VOLUME_ID_MUSIC] = Singleton <ConfigurationManager>.GetInstance ().GetVolume ((int) SoundManager.VolumeID.VOLUME_ID_MUSIC);
		}
		
		mAudioClips = new List <AudioClip> ((int) AudioClipID.AUDIO_CLIP_IDS);
		for(int i = 0; i < (int) AudioClipID.AUDIO_CLIP_IDS; i ++)
		{
			mAudioClips.Add (null);
		}
		
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_CLICK_1] = Resources.Load <AudioClip> ("Sounds/Effects/Click01");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_CLICK_2] = Resources.Load <AudioClip> ("Sounds/Effects/Click02");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_HIT_1] = Resources.Load <AudioClip> ("Sounds/Effects/Hit01");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_MISS_1] = Resources.Load <AudioClip> ("Sounds/Effects/Miss01");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_TICK_1] = Resources.Load <AudioClip> ("Sounds/Effects/Tick01");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_CHOICE_1] = Resources.Load <AudioClip> ("Sounds/Effects/Choice01");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_MUSIC_1] = Resources.Load <AudioClip> ("Sounds/Music/Music01");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_MUSIC_2] = Resources.Load <AudioClip> ("Sounds/Music/Music02");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_MUSIC_3] = Resources.Load <AudioClip> ("Sounds/Music/Music03");
		mAudioClips [(int) AudioClipID.AUDIO_CLIP_ID_MUSIC_4] = Resources.Load <AudioClip> ("Sounds/Music/Music04");

		mAudioSources = new List <AudioSource> ((int) AudioSourceID.AUDIO_SOURCE_IDS);
		for(int i = 0; i < (int) AudioSourceID.AUDIO_SOURCE_IDS; i ++)
		{
			mAudioSources.Add (null);
		}
		
		// Both sources live on the same object. Their volume of 1.0 set below is replaced by the
		// stored volume on each Play.
		mAudioSources [(int) AudioSourceID.AUDIO_SOURCE_ID_INTERFACE] = mGameObjectRoot.AddComponent <AudioSource> ();
		mAudioSources [(int) AudioSourceID.AUDIO_SOURCE_ID_MUSIC] = mGameObjectRoot.AddComponent <AudioSource> ();
		
		for(int i = 0; i < mAudioSources.Count; i ++)
		{
			// setter.
			mAudioSources[i].clip = null;
			mAudioSources[i].playOnAwake = false;
			mAudioSources[i].loop = false;
			mAudioSources[i].volume = 1.0f;
			mAudioSources[i].enabled = true;
		}
	}
};
