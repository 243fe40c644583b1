using UnityEngine;

public class TowelScript : MonoBehaviour {

		BodyCleanSceneScript bodyCleanScene;

		void Start()
		{
				// Looked up once, so a BodyCleanSceneScript must already exist when this starts.
				bodyCleanScene = FindObjectOfType<BodyCleanSceneScript> ();
		}

		//the towel rubs while it is over the dirt being cleaned
		void Update()
		{
				// Uses the same flag as CleanDirt, so the towel tests the dirt that is actually
				// being cleaned.
				GameObject dirt = bodyCleanScene.cleanFace ? bodyCleanScene.FaceDirt : bodyCleanScene.BodyDirt;
				// Re-evaluated every frame, so moving off the dirt stops cleaning at once.
				bodyCleanScene.isTowelRubbing = RectTransformUtility.RectangleContainsScreenPoint (dirt.GetComponent<RectTransform> (), transform.position);
		}
}
