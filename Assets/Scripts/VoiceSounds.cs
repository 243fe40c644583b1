/*
 * Plays one voice clip, chosen at random; the int Range excludes its upper bound, so any clip can
 * be picked.
 */
using UnityEngine;

public class VoiceSounds : MonoBehaviour {

		public AudioClip[] voiceClips;

		public void PlayVoiceSound()
		{
				audio.PlayOneShot (voiceClips [Random.Range (0, voiceClips.Length)]);
		}
}
