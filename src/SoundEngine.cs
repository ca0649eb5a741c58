/*
 * One instance, stored by Awake. playClip plays only ADDITIONAL_EFECTS and indexes
 * additionalEfects directly, so the index must be in range.
 */
using UnityEngine;

public class SoundEngine : MonoBehaviour {

	protected static SoundEngine instance;

	public AudioSource audioSource;
	public AudioClip[] additionalEfects;

	void Awake(){
		instance=this;
	}

	public static SoundEngine getInstance(){
		return instance;
	}

	public void playClip(ClipType type, int index){
		if(type==ClipType.ADDITIONAL_EFECTS){
			audioSource.PlayOneShot(additionalEfects[index]);
		}
	}
}
