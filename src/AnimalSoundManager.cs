/*
 * Plays and stops sound clips for animals and the player through a single scene-wide instance that
 * other scripts reach via Instance. At startup it gives each assigned clip its own AudioSource on
 * this GameObject and stores that source back in the clip entry. Play and stop calls then look up
 * the entry for an animal type and act on the source that matches the requested sound type.
 * Instance is set in Awake, so callers must not use it before Awake runs.
 */
using UnityEngine;

public class AnimalSoundManager : MonoBehaviour {
	public static AnimalSoundManager Instance;
	public AnimalSoundClips[] animalSoundClipsArray;
	public PlayerSoundClips playerSoundClips;
    /// <summary>
    /// Checked in playPlayerSound: while its Mounted flag is true, player sounds are skipped.
    /// </summary>
    public MalbersAnimations.HAP.Rider3rdPerson player;  // Rider is the Player
	void Awake () {
		Instance = this;			
	}
	
	void Start () {
		// Each assigned clip gets its own AudioSource, so several sounds can overlap. A clip left
		// empty gets no source, and the matching play or stop call then does nothing.
		for(int i=0; i< animalSoundClipsArray.Length; i++){
			if(animalSoundClipsArray[i].attackSound)
			{
				animalSoundClipsArray[i].attackSoundAudioSource = gameObject.AddComponent<AudioSource>();
				animalSoundClipsArray[i].attackSoundAudioSource.clip = animalSoundClipsArray[i].attackSound;
			}
			
			if(animalSoundClipsArray[i].deathSound)
			{
				animalSoundClipsArray[i].deathSoundAudioSource = gameObject.AddComponent<AudioSource>();
				animalSoundClipsArray[i].deathSoundAudioSource.clip = animalSoundClipsArray[i].deathSound;	
			}			
			
			if(animalSoundClipsArray[i].hitSound)
			{
				animalSoundClipsArray[i].hitSoundAudioSource = gameObject.AddComponent<AudioSource>();
				animalSoundClipsArray[i].hitSoundAudioSource.clip = animalSoundClipsArray[i].hitSound;	
			}
        }

        // playerSoundClips is read here with no null check, so it must exist by the time Start
        // runs.
        if (playerSoundClips.deathSound) {
            playerSoundClips.deathSoundAudioSource = gameObject.AddComponent<AudioSource>();
            playerSoundClips.deathSoundAudioSource.clip = playerSoundClips.deathSound;	
        }

        if (playerSoundClips.hitSound) {
            playerSoundClips.hitSoundAudioSource = gameObject.AddComponent<AudioSource>();
            playerSoundClips.hitSoundAudioSource.clip = playerSoundClips.hitSound;	
        }
    }

	/// <summary>
	/// Looks up the entry for animalType and plays the AudioSource for the requested kind, where
	/// Damaged maps to the hit source. Calling Play on a source that is already playing restarts it
	/// from the beginning.
	/// </summary>
	public void playSound(AnimalTypeEnum animalType , ANIMAL_SOUND_TYPE animalSoundType){
		AnimalSoundClips animalSoundClips = getParticularAnimalSounds(animalType);
		if(animalSoundClips == null){return;}
		switch(animalSoundType){
		case ANIMAL_SOUND_TYPE.Attack:
			if(animalSoundClips.attackSoundAudioSource){animalSoundClips.attackSoundAudioSource.Play();}
			break;
		case ANIMAL_SOUND_TYPE.Damaged:
			if(animalSoundClips.hitSoundAudioSource){animalSoundClips.hitSoundAudioSource.Play();}
			break;
		case ANIMAL_SOUND_TYPE.Death:
			if(animalSoundClips.deathSoundAudioSource){animalSoundClips.deathSoundAudioSource.Play();}
			break;
		}
	}
	
	/// <summary>
	/// Mirrors playSound but calls Stop, so a sound started when a state is entered can be cut off
	/// when that state is exited.
	/// </summary>
	public void stopSound(AnimalTypeEnum animalType , ANIMAL_SOUND_TYPE animalSoundType){
		AnimalSoundClips animalSoundClips = getParticularAnimalSounds(animalType);
		if(animalSoundClips == null){return;}

		switch(animalSoundType){
		case ANIMAL_SOUND_TYPE.Attack:
			if(animalSoundClips.attackSoundAudioSource){animalSoundClips.attackSoundAudioSource.Stop();}
			break;
		case ANIMAL_SOUND_TYPE.Damaged:
			if(animalSoundClips.hitSoundAudioSource){animalSoundClips.hitSoundAudioSource.Stop();}
			break;
		case ANIMAL_SOUND_TYPE.Death:
			if(animalSoundClips.deathSoundAudioSource){animalSoundClips.deathSoundAudioSource.Stop();}
			break;
		}
	}

	/// <summary>
	/// Linear search that returns the first entry whose animalType matches, so with duplicate types
	/// the later entries are never reached. When nothing matches it returns a fresh entry whose
	/// sources are all null, so callers end up doing nothing instead of failing.
	/// </summary>
	AnimalSoundClips getParticularAnimalSounds(AnimalTypeEnum animalType){
		AnimalSoundClips animalSoundClips = new AnimalSoundClips();
		for(int i=0; i< animalSoundClipsArray.Length; i++)
		{
			if(animalSoundClipsArray[i].animalType == animalType){
				animalSoundClips = animalSoundClipsArray[i];
				break;
			}
		}
		
		return animalSoundClips;
	}

    /// <summary>
    /// Only Damaged and Death have player sources, and other sound types do nothing. Hit and death
    /// sounds are skipped entirely while the rider is mounted, and player must be assigned for that
    /// check to run.
    /// </summary>
    public void playPlayerSound(ANIMAL_SOUND_TYPE animalSoundType) {
        if (playerSoundClips == null) { return; }

        if (player.Mounted) { return; }

        switch (animalSoundType) {
		    case ANIMAL_SOUND_TYPE.Damaged:
			    if(playerSoundClips.hitSoundAudioSource){playerSoundClips.hitSoundAudioSource.Play();}
			    break;
		    case ANIMAL_SOUND_TYPE.Death:
			    if(playerSoundClips.deathSoundAudioSource){playerSoundClips.deathSoundAudioSource.Play();}
			    break;
		    }
    }
    
    /// <summary>
    /// Unlike playPlayerSound this does not check Mounted, so stopping still works while riding.
    /// </summary>
    public void stopPlayerSound(ANIMAL_SOUND_TYPE animalSoundType) {
        if (playerSoundClips == null) { return; }

        switch (animalSoundType) {
        case ANIMAL_SOUND_TYPE.Damaged:
            if(playerSoundClips.hitSoundAudioSource){playerSoundClips.hitSoundAudioSource.Stop();}
            break;
        case ANIMAL_SOUND_TYPE.Death:
            if(playerSoundClips.deathSoundAudioSource){playerSoundClips.deathSoundAudioSource.Stop();}
            break;
        }
    }
}


/// <summary>
/// Per-animal inspector entry. The three clips are set in the editor, and the hidden AudioSource
/// fields are filled in by AnimalSoundManager.Start.
/// </summary>
[System.Serializable]
public class AnimalSoundClips{
	[SerializeField]
	public AnimalTypeEnum animalType;
	
	[SerializeField]
	public AudioClip hitSound;	
	[SerializeField]
	public AudioClip attackSound;	
	[SerializeField]	
	public AudioClip deathSound;
	
	[HideInInspector]	
	public AudioSource hitSoundAudioSource;
	[HideInInspector]	
	public AudioSource attackSoundAudioSource;
	[HideInInspector]	
	public AudioSource deathSoundAudioSource;
	
}

/// <summary>
/// Same shape as AnimalSoundClips but for the player, with no attack clip.
/// </summary>
[System.Serializable]
public class PlayerSoundClips {
	
	[SerializeField]
	public AudioClip hitSound;
	
	[SerializeField]
	public AudioClip deathSound;
	
	
	[HideInInspector]	
	public AudioSource hitSoundAudioSource;
	
	[HideInInspector]	
	public AudioSource deathSoundAudioSource;
	
}
