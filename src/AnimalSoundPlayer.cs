/*
 * Animator state behaviour that plays a configured sound when its state is entered and stops it
 * when the state is exited, routing both calls through AnimalSoundManager.Instance.
 */
using UnityEngine;

public class AnimalSoundPlayer : StateMachineBehaviour {
	public bool isPlayerAnimator;
	public ANIMAL_SOUND_TYPE animalSoundType;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		MalbersAnimations.Animal animal = animator.GetComponent<MalbersAnimations.Animal>();
		
		// Player animators skip the Animal lookup and use the player sound set. Other animators
		// need an Animal component to pick the matching sound entry.
		if (isPlayerAnimator) {
			AnimalSoundManager.Instance.playPlayerSound (animalSoundType);
			return;
		}

        if(animal == null){return;}

        AnimalSoundManager.Instance.playSound(animal.animalType , animalSoundType);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){	
		if (isPlayerAnimator) {
			AnimalSoundManager.Instance.stopPlayerSound (animalSoundType);
			return;
		}

		
		MalbersAnimations.Animal animal = animator.GetComponent<MalbersAnimations.Animal>();
        if(animal == null){return;}

		AnimalSoundManager.Instance.stopSound(animal.animalType , animalSoundType);
	}
}
