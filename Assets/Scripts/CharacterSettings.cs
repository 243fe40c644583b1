/*
 * Hides the character's sad face object when HideSadFace is called.
 */
using UnityEngine;

public class CharacterSettings : MonoBehaviour {

		public GameObject SadFace;

		public void HideSadFace()
		{
				SadFace.SetActive (false);
		}
}
