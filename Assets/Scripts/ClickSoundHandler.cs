/*
 * Plays the assigned click clip once on the attached audio source.
 */
using UnityEngine;

public class ClickSoundHandler : MonoBehaviour {

		public AudioClip ClickSound;

		public void PlayClickSound()
		{
				audio.PlayOneShot (ClickSound);
		}
}
