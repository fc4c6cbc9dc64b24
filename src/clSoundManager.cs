/*
 * Plays music and sound effects through the AudioSource components on its own GameObject: slot 0
 * is the music channel and every later slot is a sound-effect voice. mLoadAudio must be called
 * repeatedly until it returns true; it loads the clips from the Resources folders "Musics" and
 * "Sounds" and then reads or writes the enable flags in a small binary file. Each started sound
 * gets an increasing ID that callers use to stop or query that voice. Volume fades run as
 * coroutines that restart themselves, and a stored pause flag makes music started during a pause
 * pause at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class clSoundManager : MonoBehaviour {

	// ------------------------------------------------------------
	// CONSTS
	// ------------------------------------------------------------
	public const int cLOAD_AUDIO_STEP_COUNT					= 3;

	// ------------------------------------------------------------
	// DEFS
	// ------------------------------------------------------------

	// ENUMERATOR
	public enum enFade {
		Null = 0,
		In,
		Out
	}

	// TYPES
	public struct stAudioSource {
		public int					pID;
		public bool					pPaused;
		public AudioSource			pSource;
		public enFade				pFade;
	}

	// ------------------------------------------------------------
	// FIELDS
	// ------------------------------------------------------------
	private int pSoundID;
	private string pFilePath;
	private clSoundManagerDefs.stCapabilities pCapabilities;
	/// <summary>
	/// Built in Awake in GetComponents order, so index 0 is the first AudioSource and acts as
	/// music. The music methods read pAudio[0] directly, so the object needs at least one
	/// AudioSource.
	/// </summary>
	private stAudioSource[] pAudio;
	private Object[] pMusicList;
	private Object[] pSoundList;

	/// <summary>
	/// Starts at 0 and counts completed mLoadAudio steps; pMusicList and pSoundList stay null until
	/// their steps have run.
	/// </summary>
	private int pLoadStep;
	private bool pPaused;
	private List<IEnumerator> pCoroutines;

	// ------------------------------------------------------------
	// COROUTINE
	// ------------------------------------------------------------
	private IEnumerator mFadeIn(int aIdx, float aFrequency, float aAmount) {
		
		// Captures the clip and waits aFrequency seconds before each step. If the slot was stopped
		// or given another clip meanwhile, the fade ends silently. Example: amount 0.1 every 0.05
		// s raises volume from 0 to 1 in ten steps, about 0.5 s.
		AudioClip lClip = pAudio[aIdx].pSource.clip;
		yield return new WaitForSeconds(aFrequency);

		if(pAudio[aIdx].pSource.clip != null && pAudio[aIdx].pSource.clip == lClip) {
			pAudio[aIdx].pSource.volume						+= aAmount;
			if(pAudio[aIdx].pSource.volume < 1) {
		    	StartCoroutine(mFadeIn(aIdx, aFrequency, aAmount));
			}
		}//if is audioclip not null
	}

	private IEnumerator mFadeOut(int aIdx, float aFrequency, float aAmount) {

		// Same stepping as mFadeIn, but downward; once volume hits 0 the source is stopped and its
		// clip cleared, which frees the slot for mPlaySound.
		AudioClip lClip = pAudio[aIdx].pSource.clip;
		yield return new WaitForSeconds(aFrequency);

		if(pAudio[aIdx].pSource.clip != null && pAudio[aIdx].pSource.clip == lClip) {
			pAudio[aIdx].pSource.volume						-= aAmount;
			if(pAudio[aIdx].pSource.volume > 0) {
		    	StartCoroutine(mFadeOut(aIdx, aFrequency, aAmount));
			} else {
		    	pAudio[aIdx].pSource.Stop();
				pAudio[aIdx].pSource.clip					= null;
			}
		}//if is audioclip not null
	}

	// ------------------------------------------------------------
	// METHOD
	// ------------------------------------------------------------
	private int mGetMusicIndexByName(string aName) {
		// Exact, case-sensitive match; returns -1 when absent, which mPlayMusic's range check then
		// rejects without any effect.
		int lMax = pMusicList.Length;
		for(int count = 0; count < lMax; count++) {
			if(string.CompareOrdinal(pMusicList[count].name, aName) == 0) {
				return count;
			}
		}//for
		return -1;
	}

	private int mGetSoundIndexByName(string aName) {
		int lMax = pSoundList.Length;
		for(int count = 0; count < lMax; count++) {
			if(string.CompareOrdinal(pSoundList[count].name, aName) == 0) {
				return count;
			}
		}//for
		return -1;
	}

	private void mInitiate() {

		// WEB PLAYER DOESN'T ACCESS HDD
		if(Application.isWebPlayer) {
			// In a web player, the file step is skipped and the defaults from Awake stay in use.
			return;
		}

		// JA EXISTE O ARQUIVO?
		if(File.Exists(pFilePath)) {

			// CARREGA O ARQUIVO
			mLoadData();

		} else { // NAO EXISTE O ARQUIVO? CRIA ELE!
			
			// CRIA O ARQUIVO
			mSaveData();

		}//if exist file
	}

	// ---------------------------------------
	// MUSIC
	// ---------------------------------------
	public void mReset() {
		
		// PARA MUSICA
		if((pAudio[0].pSource != null) && (pAudio[0].pSource.clip != null)) {
			// Music slot ID is reset to 0 here, like the loop below, unlike mStopSound which uses
			// -1.
			pAudio[0].pSource.Stop();
			pAudio[0].pID = 0;
			pAudio[0].pPaused = false;
			pAudio[0].pSource.clip = null;
		}

		// PARA OS OUTROS SONS
		int lMax = pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			if((pAudio[count].pSource != null) && (pAudio[count].pSource.clip != null)) {
				pAudio[count].pSource.Stop();
				pAudio[count].pID = 0;
				pAudio[count].pPaused = false;
				pAudio[count].pSource.clip = null;
			}//if has audioclip
		}//for
	}

	public void mPlayMusic(int aIdx, bool aLoop, int aTimeSamples) {
		if(pCapabilities.pMusic.pCanPlay) {
			if((aIdx > -1) && (aIdx < pMusicList.Length)) {
		
				// JA TIVER UM MUSIC TOCANDO, PARA ELA
				if((pAudio[0].pSource.clip != null) && pAudio[0].pSource.isPlaying) {
					pAudio[0].pSource.Stop();
					pAudio[0].pSource.clip				= null;
				}

				// SEM PAUSA PARA QUE NAO DE BUG NO FADE
				pAudio[0].pPaused						= false;

				// INICIA MUSICA
				pAudio[0].pSource.clip					= pMusicList[aIdx] as AudioClip;
				pAudio[0].pSource.loop					= aLoop;
				pAudio[0].pSource.volume				= pCapabilities.pMusic.pVolume;
				// Playback starts at the given sample offset with the stored music volume, not at
				// the volume left by any fade.
				pAudio[0].pSource.timeSamples			= aTimeSamples;
				pAudio[0].pSource.Play();

				// AGORA SIM PAUSA PARA QUE NAO TENHA MUSICA PLAY ENQUANTO ESTA JOGO PAUSADO
				if(pPaused) {
					// Play has just made the source playing, so mPauseMusic can pause it and set
					// pPaused, letting a later resume restart it.
					mPauseMusic(true);
				}

			}//if aIdx is not greater than the array size
		}//if can play music
	}

	public void mPlayMusic(string aName, bool aLoop, int aTimeSamples) {
		int lIdx								= mGetMusicIndexByName(aName);
		mPlayMusic(lIdx, aLoop, aTimeSamples);
	}

	public void mStopMusic(string aName) {
		if(pAudio[0].pSource.clip != null) {
			if(string.CompareOrdinal(pAudio[0].pSource.clip.name, aName) == 0) {
				pAudio[0].pSource.Stop();
				pAudio[0].pSource.clip = null;
			}//if same name
		}//if is ok to stop
	}

	public void mStopMusic() {
		if(pAudio[0].pSource.clip != null) {
			pAudio[0].pSource.Stop();
			pAudio[0].pSource.clip = null;
		}//if is ok to stop
	}

	public void mPauseMusic(string aName, bool aPause) {

		bool lTrue = true;

		if(pAudio[0].pSource.clip != null) {
			if(string.CompareOrdinal(pAudio[0].pSource.clip.name, aName) == 0) {

				// PLAY?
				if(aPause == false) {

					// Resumes only what this class paused itself (pPaused set); a stopped or
					// never-started clip is not restarted.
					if(pAudio[0].pPaused) {
						pAudio[0].pPaused	= false;
						pAudio[0].pSource.Play();
					}

				// OU PAUSE?
				} else if(aPause == lTrue) { // {} PARA NAO DAR WARNING "Se nao tem {}, if esta afetando apenas a linha acima"

					// Pauses only a source that is actually playing, so the flag marks exactly the
					// voices that a resume should restart.
					if(pAudio[0].pSource.isPlaying) {
						pAudio[0].pPaused	= true;
						pAudio[0].pSource.Pause();
					}

				}//if aPause

			}//if same name
		}//if is ok to pause
	}

	public void mPauseMusic(bool aPause) {
		if(pAudio[0].pSource.clip != null) {
			mPauseMusic(pAudio[0].pSource.clip.name, aPause);
		}//if has audioclip
	}

	// ---------------------------------------
	// SOUNDS
	// ---------------------------------------
	public float mGetSoundLength(int aIdx) {
		// Prefers the length of a matching clip already on a voice, else the resource clip;
		// returns 0 when sounds are disabled or the index is out of range.
		if(pCapabilities.pSound.pCanPlay) {
			if((aIdx > -1) && (aIdx < pSoundList.Length)) {
				int lMax = pAudio.Length;
				for(int count = 1; count < lMax; count++) {
					if(pAudio[count].pSource != null && pAudio[count].pSource.clip != null && string.CompareOrdinal(pAudio[count].pSource.clip.name, pSoundList[aIdx].name) == 0) {
						return pAudio[count].pSource.clip.length;
					}//if same audioclip name
				}//for
				return (pSoundList[aIdx] as AudioClip).length;
			}//if aIdx is not greater than the array size
		}//if can play music
		return 0;
	}

	private int mPlaySound(int aIdx, bool aLoop, float aDelay, float aVolume, enFade aFade, float aFadeFrequency, float aFadeAmount) {
		if(pCapabilities.pSound.pCanPlay) {
			if((aIdx > -1) && (aIdx < pSoundList.Length)) {
				int lMax = pAudio.Length;
				for(int count = 1; count < lMax; count++) {
					// A slot is free when it is neither playing nor marked paused, so paused
					// voices keep their place for resuming.
					if(pAudio[count].pSource.isPlaying == false && !pAudio[count].pPaused) {

						// ID
						pSoundID++;
						pAudio[count].pID				= pSoundID;

						// SEM PAUSA PARA QNAO DE BUG NO FADE
						pAudio[count].pPaused			= false;

						// INICIA SOM
						pAudio[count].pSource.clip		= pSoundList[aIdx] as AudioClip;
						pAudio[count].pSource.loop		= aLoop;
						pAudio[count].pSource.volume	= aVolume;

						// DELAY
						if(aDelay > 0) {
							pAudio[count].pSource.PlayDelayed(aDelay);
						} else {
							pAudio[count].pSource.Play();
							switch(aFade) {
								case enFade.In: {
									StartCoroutine(mFadeIn(count, aFadeFrequency, aFadeAmount));
									break; }
								case enFade.Out: {
									StartCoroutine(mFadeOut(count, aFadeFrequency, aFadeAmount));
									break; }
							}
						}

						// RETORNA O ID
						return pAudio[count].pID;

					}//if not playing
				}//for
				// All voices are busy; nothing plays and -1 is returned.
				Debug.Log("SoundManager: Need More AudioSource!!!");
			}//if aIdx is not greater than the array size
		}//if can play music
		return -1;
	}

	public void mPlaySound(int aIdx) {
		mPlaySound(aIdx, false, 0, pCapabilities.pSound.pVolume, enFade.Null, 0, 0);
	}

	public void mPlaySound(int aIdx, bool aLoop) {
		mPlaySound(aIdx, aLoop, 0, pCapabilities.pSound.pVolume, enFade.Null, 0, 0);
	}

	public void mPlaySound(int aIdx, float aDelay) {
		mPlaySound(aIdx, false, aDelay, pCapabilities.pSound.pVolume, enFade.Null, 0, 0);
	}

	public void mPlaySound(int aIdx, float aDelay, float aVolume) {
		// aVolume is a percentage of the stored sound volume. Example: stored 0.8 and 50 give 0.4;
		// 150 is clamped to 100 and gives 0.8.
		aVolume													= Mathf.Clamp(aVolume, 0f, 100f);
		aVolume													= (aVolume > 0) ? pCapabilities.pSound.pVolume * aVolume / 100 : 0;
		mPlaySound(aIdx, false, aDelay, aVolume, enFade.Null, 0, 0);
	}

	public void mPlaySound(string aName) {
		int lIdx												= mGetSoundIndexByName(aName);
		mPlaySound(lIdx, false, 0, pCapabilities.pSound.pVolume, enFade.Null, 0, 0);
	}

	public void mPlaySound(int aIdx, bool aLoop, ref int aSoundID) {
		aSoundID												= mPlaySound(aIdx, aLoop, 0, pCapabilities.pSound.pVolume, enFade.Null, 0, 0);
	}

	public void mPlaySound(int aIdx, bool aLoop, float aVolume, enFade aFade, float aFadeFrequency, float aFadeAmount) {
		mPlaySound(aIdx, aLoop, 0, aVolume, aFade, aFadeFrequency, aFadeAmount);
	}

	private void mStopSound(string aName, int aSoundID) {
		
		int lIdx										= -1;
		
		// A non-negative ID selects the voice by ID and ignores the name; otherwise the first
		// voice playing a clip with that name is chosen. Only one voice is stopped.
		if(aSoundID > -1) {
			int lMax = pAudio.Length;
			for(int count = 1; count < lMax; count++) {
				if(pAudio[count].pSource != null && pAudio[count].pSource.clip != null && pAudio[count].pID == aSoundID) {
					lIdx								= count;
					break;
				}//if is ok to stop
			}//for
		} else {
			int lMax = pAudio.Length;
			for(int count = 1; count < lMax; count++) {
				if(pAudio[count].pSource != null && pAudio[count].pSource.clip != null && string.CompareOrdinal(pAudio[count].pSource.clip.name, aName) == 0) {
					lIdx 							= count;
					break;
				}//if same name
			}//for
		}//if exists SoundID

		if(lIdx > -1) {
			// -1 prevents the stopped voice from matching a later ID lookup.
			pAudio[lIdx].pID						= -1;
			pAudio[lIdx].pPaused					= false;
			pAudio[lIdx].pSource.Stop();
			pAudio[lIdx].pSource.clip				= null;
		}//if found index
	}

	public void mStopSound(int aIdx) {
		// aIdx must be a valid sound index; unlike the play methods, there is no range check here.
		string lName							= pSoundList[aIdx].name;
		mStopSound(lName, -1);
	}

	public void mStopSound(int aIdx, int aSoundID) {
		string lName							= pSoundList[aIdx].name;
		mStopSound(lName, aSoundID);
	}

	public void mStopSound() {
		int lMax = pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			if(pAudio[count].pSource != null && pAudio[count].pSource.clip != null) {
				pAudio[count].pSource.Stop();
				pAudio[count].pID			= 0;
				pAudio[count].pPaused		= false;
				pAudio[count].pSource.clip	= null;
			}//is stop
		}//for
	}

	public void mPauseSound(bool aPause) {

		bool lTrue = true;

		int lMax = pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			if(pAudio[count].pSource != null && pAudio[count].pSource.clip != null) {

				// PLAY
				if(aPause == false) {

					if(pAudio[count].pPaused) {
						pAudio[count].pPaused	= false;
						pAudio[count].pSource.Play();
					}

				// PAUSE
				} else if(aPause == lTrue) { // {} PARA NAO DAR WARNING "Se nao tem {}, if esta afetando apenas a linha acima"
					
					if(pAudio[count].pSource.isPlaying) {
						pAudio[count].pPaused	= true;
						pAudio[count].pSource.Pause();
					}

				}//if aPause

			}//is stop
		}//for

	}

	public void mPause(bool aPause) {
		// Stored before pausing so that mPlayMusic, called during the pause, pauses the new track
		// too.
		pPaused					= aPause;
		mPauseMusic(aPause);
		mPauseSound(aPause);
	}

	// ---------------------------------------
	// FADE
	// ---------------------------------------
	public void mSetFadeIn(int aIdx, float aFrequency, float aAmount) {
		// aIdx 0 selects the music slot; any other value is read as a sound-list index and fades
		// every playing voice with that clip name.
		if(aIdx == 0) {
			if((pAudio[0].pSource.clip != null) && pAudio[0].pSource.isPlaying) {
				StartCoroutine(mFadeIn(0, aFrequency, aAmount));
			}
			return;
		}
		int lMax = pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			if((pAudio[count].pSource.clip != null) && (string.CompareOrdinal(pAudio[count].pSource.clip.name, pSoundList[aIdx].name) == 0) && pAudio[count].pSource.isPlaying) {
				StartCoroutine(mFadeIn(count, aFrequency, aAmount));
			}
		}//for
	}

	public void mSetFadeOut(int aIdx, float aFrequency, float aAmount) {
		if(aIdx == 0) {
			if((pAudio[0].pSource.clip != null) && pAudio[0].pSource.isPlaying) {
				StartCoroutine(mFadeOut(0, aFrequency, aAmount));
			}
			return;
		}
		int lMax = pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			if((pAudio[count].pSource.clip != null) && (string.CompareOrdinal(pAudio[count].pSource.clip.name, pSoundList[aIdx].name) == 0) && pAudio[count].pSource.isPlaying) {
				StartCoroutine(mFadeOut(count, aFrequency, aAmount));
			}
		}//for
	}

	// ---------------------------------------
	// CAPABILITIES
	// ---------------------------------------
	public void mSetCapabilities(bool aCanPlayMusic, bool aCanPlaySound, bool aSaveData) {

		// Only the two enable flags are saved; volumes are not written to the file.
		pCapabilities.pMusic.pCanPlay			= aCanPlayMusic;
		pCapabilities.pSound.pCanPlay			= aCanPlaySound;

		if(aSaveData) { // SAVE DATA
			mSaveData();
		}
	}

	// MUSIC
	public void mSetMusicCapabilities(bool aSaveData) {
		// Toggles music while keeping the sound flag as it is.
		mSetCapabilities(!pCapabilities.pMusic.pCanPlay, pCapabilities.pSound.pCanPlay, aSaveData);
	}

	public void mSetMusicCapabilities(bool aCanPlayMusic, bool aSaveData) {
		mSetCapabilities(aCanPlayMusic, pCapabilities.pSound.pCanPlay, aSaveData);
	}

	public bool mGetMusicCapabilities() {
		return pCapabilities.pMusic.pCanPlay;
	}

	// SOUND
	public void mSetSoundCapabilities(bool aSaveData) {
		mSetCapabilities(pCapabilities.pMusic.pCanPlay, !pCapabilities.pSound.pCanPlay, aSaveData);
	}

	public void mSetSoundCapabilities(bool aCanPlaySound, bool aSaveData) {
		mSetCapabilities(pCapabilities.pMusic.pCanPlay, aCanPlaySound, aSaveData);
	}

	public bool mGetSoundCapabilities() {
		return pCapabilities.pSound.pCanPlay;
	}

	// ---------------------------------------
	// VOLUME
	// ---------------------------------------
	public void mSetMusicVolume(float aVolume) {
		// Updates both the stored default for later tracks and the current music slot.
		pCapabilities.pMusic.pVolume			= aVolume;
		pAudio[0].pSource.volume				= aVolume;
	}

	public void mSetMusicVolume(int aIdx, float aVolume) {
		// Sets any slot's volume directly without changing the stored defaults.
		pAudio[aIdx].pSource.volume				= aVolume;
	}

	public float mGetMusicVolume() {
		if(pAudio[0].pSource.clip != null) {
			return pAudio[0].pSource.volume;
		}
		return 0;
	}

	public void mSetPitchMusic(float aValue) {
		if((pAudio[0].pSource != null) && (pAudio[0].pSource.clip != null)) {
			// Pitch changes only while music is playing; at other times the call does nothing.
			if(pAudio[0].pSource.isPlaying) {
				pAudio[0].pSource.pitch				= aValue;
			}//is playing
		}//if has audioclip
	}

	public void mSetSoundVolume(float aVolume) {
		// Sets every sound voice at once, including idle ones, and the default for later sounds.
		pCapabilities.pSound.pVolume			= aVolume;
		int lMax 								= pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			pAudio[count].pSource.volume		= aVolume;
		}
	}

	public void mSetSoundVolume(int aIdx, float aVolume) {
		string lSoundName						= pSoundList[aIdx].name;
		// A volume above the stored sound volume is ignored; otherwise every voice playing that
		// clip is changed.
		if(aVolume <= pCapabilities.pSound.pVolume) {
			int lMax = pAudio.Length;
			for(int count = 1; count < lMax; count++) {
				if((pAudio[count].pSource.clip != null) && (string.CompareOrdinal(pAudio[count].pSource.clip.name, lSoundName) == 0)) {
					pAudio[count].pSource.volume= aVolume;
				}
			}
		}
	}

	// ------------------------------------------------------------
	// CURRENTS
	// ------------------------------------------------------------
	public bool mIsSoundPlaying(int aIdx) {
		int lMax = pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			// Reports the first voice holding that clip, even if another voice with the same clip
			// is playing.
			if(pAudio[count].pSource.clip != null && (string.CompareOrdinal(pAudio[count].pSource.clip.name, pSoundList[aIdx].name) == 0)) {
				return pAudio[count].pSource.isPlaying;
			}
		}//for
		return false;
	}

	public bool mIsSoundPlaying(int aIdx, int aSoundID) {
		int lMax = pAudio.Length;
		for(int count = 1; count < lMax; count++) {
			if(pAudio[count].pSource.clip != null && (string.CompareOrdinal(pAudio[count].pSource.clip.name, pSoundList[aIdx].name) == 0) && (pAudio[count].pID == aSoundID)) {
				return pAudio[count].pSource.isPlaying;
			}
		}//for
		return false;
	}

	public float mGetMusicPlayingTime() {
		// Seconds into the track; 0 when nothing is playing, including while paused.
		if((pAudio[0].pSource.clip != null) && pAudio[0].pSource.isPlaying) {
			return pAudio[0].pSource.time;
		}
		return 0;
	}

	public bool mIsMusicPlaying() {
		if(pAudio[0].pSource.clip != null) {
			return pAudio[0].pSource.isPlaying;
		}
		return false;
	}

	public bool mIsMusicPlaying(string aName) {
		if((pAudio[0].pSource.clip != null) && (string.CompareOrdinal(pAudio[0].pSource.clip.name, aName) == 0)) {
			return pAudio[0].pSource.isPlaying;
		}
		return false;
	}

	// ------------------------------------------------------------
	// DATA
	// ------------------------------------------------------------
	public bool mLoadData() {
		// Expects two booleans, music flag then sound flag, in the order mSaveData writes them.
		// Exceptions are logged and give false; a short file can leave the music flag already
		// updated.
		bool lReturn					= false;
		FileStream lFileStream			= null;
		try {
			
			// OPEN FILE
			lFileStream					= new FileStream(pFilePath, FileMode.Open);
			BinaryReader lBinaryReader	= new BinaryReader(lFileStream);
			
			// READ FILE
			if(lBinaryReader != null) {
				pCapabilities.pMusic.pCanPlay		= lBinaryReader.ReadBoolean();
				pCapabilities.pSound.pCanPlay		= lBinaryReader.ReadBoolean();
				lReturn								= true;
			}
			
			// CLOSE FILE
			lBinaryReader.Close();
			lFileStream.Close();

		} catch(System.Exception e) {
			Debug.Log("clSoundManager::mLoadData -> Exception: " + e.ToString());
		} finally {
			if(lFileStream != null) lFileStream.Close();
		}//try : catch
		return lReturn;
	}

	public bool mSaveData() {

		bool lReturn					= false;
		FileStream lFileStream			= null;
		try {

			// CREATE FILE
			lFileStream					= new FileStream(pFilePath, FileMode.Create);
			BinaryWriter lBinaryWriter	= new BinaryWriter(lFileStream);
			
			// WRITE FILE
			lBinaryWriter.Write(pCapabilities.pMusic.pCanPlay);
			lBinaryWriter.Write(pCapabilities.pSound.pCanPlay);


			// CLOSE FILE
			lBinaryWriter.Close();
			lFileStream.Close();

			lReturn							= true;

		} catch(System.Exception e) {
			Debug.Log("clSoundManager::mSaveData -> Exception: " + e.ToString());
		} finally {
			if(lFileStream != null) lFileStream.Close();
		}//try : catch

		return lReturn;
	}

	// ------------------------------------------------------------
	// LOAD / INITIATE
	// ------------------------------------------------------------
	public bool mLoadAudio() {
		// Does one step per call so loading can be spread over frames; once all three steps are
		// done, further calls do nothing and return true.
		switch(pLoadStep) {
			case 0: {
				pMusicList				= Resources.LoadAll("Musics", typeof(AudioClip));
				pLoadStep++;
				break; }
			case 1: {
				pSoundList				= Resources.LoadAll("Sounds", typeof(AudioClip));
				pLoadStep++;
				break; }
			case 2: {
				mInitiate();
				pLoadStep++;
				break; }
		}//switch
		return pLoadStep >= cLOAD_AUDIO_STEP_COUNT;
	}

	// ------------------------------------------------------------
	// MESSAGES
	// ------------------------------------------------------------
	public void UMSG_PAUSE_SOUND() {
		// Parameterless entry points that pause or resume all audio through mPause.
		mPause(true);
	}

	public void UMSG_RESUME_SOUND() {
		mPause(false);
	}

	// ------------------------------------------------------------
	// UNITY
	// ------------------------------------------------------------
	void Awake() {
		int lCount							= 0;
		pAudio								= new stAudioSource[GetComponents<AudioSource>().Length];
		foreach(AudioSource lComp in GetComponents<AudioSource>()) {
			pAudio[lCount].pID				= -1;
			pAudio[lCount].pSource			= lComp;
			lCount++;
		}
		// The save file sits in the path from clAuxFunctions.mGetApplicationSavePath plus the
		// sound data file name.
		pFilePath							= clAuxFunctions.mGetApplicationSavePath() + clSoundManagerDefs.cSOUND_DATA_FILENAME;
		// Defaults until mLoadAudio's last step: music and sound enabled at volume 1.
		pCapabilities						= new clSoundManagerDefs.stCapabilities(true, 1f);
	}
}
