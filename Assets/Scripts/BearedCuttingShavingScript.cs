/*
 * Runs a four-stage grooming sequence on a UI canvas: scissors, trimmer, shaving brush, then
 * razor, each working only while `step` matches its stage. Pressing a tool hides the arrows,
 * starts its sound and stops its ScaleItween pulse, and releasing reverses that. Each drag event
 * moves the tool under the pointer, grows the progress bar and fades a beard overlay. When the
 * bar's y scale reaches 1, the drag handler sets the overlay's final alpha and calls the next
 * StepN, which puts the tool back, plays a sparkle, advances `step`, moves the arrow and empties
 * the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class BearedCuttingShavingScript : MonoBehaviour {

		public Canvas myCanvas;
		public AudioSource audioSource;
		public AudioClip SparkleSound, ClickSound;
		public GameObject sparklesPrefab;
		public VoiceSounds voiceSounds;
		public GameObject NextButton ;
		public GameObject HandIndicator;
		public GameObject Scissors, Trimmer, ShavingBrush, Razor;
		public GameObject BearedDefault, BearedScissors, BearedTrimmer, BearedShave, BearedFoam;
		public GameObject Progress, ProgressBar;
		public AudioSource scissorsSound, TrimmerSound, ShavingSound, RazorSound;
		/// <summary>
		/// Captured once in Start so each StepN can return the finished tool to where it began.
		/// </summary>
		private Vector3 scissorsInitialPosition, trimmerInitialPosition, shavingFoamBrushInitialPosition,razorInitialPosition;
		public GameObject[] ArrowIndicators;
		/// <summary>
		/// 1 to 4 pick which tool's handlers respond; OnSceneCompleted sets 100 so that none of
		/// them match again.
		/// </summary>
		[HideInInspector]public int step;
		[HideInInspector]private bool isSceneCompleted;

		void Start()
		{
				// Positions must be stored before any step can restore them, and Step1 must set
				// step before ShowArrowIndicator indexes with it.
				InitializeInitialPositions ();
				Step1 ();
				ShowArrowIndicator ();
				ShowProgress ();
		}

		public void InitializeInitialPositions()
		{
			scissorsInitialPosition = Scissors.transform.localPosition;
			trimmerInitialPosition = Trimmer.transform.localPosition;
			shavingFoamBrushInitialPosition = ShavingBrush.transform.localPosition;
			razorInitialPosition = Razor.transform.localPosition;

		}

		void Update()
		{
			if (Input.GetKeyDown (KeyCode.Escape)) {
			
				// Escape goes back to the wash scene.
				Application.LoadLevel ("BearedWash");
			}
		}
	
		public void ShowArrowIndicator()
		{
				for (int i = 0; i < ArrowIndicators.Length; i++) {
						ArrowIndicators [i].SetActive (false);
				}

				// Only valid while step is between 1 and ArrowIndicators.Length, so it must not be
				// called after completion sets step to 100.
				ArrowIndicators [step-1].SetActive (true);
		}

		public void HideArrowIndicators()
		{
				for (int i = 0; i < ArrowIndicators.Length; i++) {
						ArrowIndicators [i].SetActive (false);
				}
		}

		public void Step1()
		{
				step = 1;
		}

        public void Step2()
        {
            // Stops the scissors' snipping animation and sound in case the pointer is still down
            // when the stage ends.
            Scissors.animation.Stop();
		    scissorsSound.Stop ();
			Scissors.transform.localPosition = scissorsInitialPosition;
            PlaySparkle();
			step = 2;
			ShowArrowIndicator ();
			ShowProgress ();
		}

		public void Step3()
		{

				TrimmerSound.Stop ();
				Trimmer.transform.localPosition = trimmerInitialPosition;
				PlaySparkle ();
				step = 3;
				ShowArrowIndicator ();
				ShowProgress ();
				// The trimmer stage is done, so the first pair of tools is swapped out for the
				// brush and razor.
				Scissors.SetActive (false);
				Trimmer.SetActive (false);
				ShavingBrush.SetActive(true);
				Razor.SetActive (true);
		}

		public void Step4()
		{
				ShavingSound.Stop ();
				ShavingBrush.transform.localPosition = shavingFoamBrushInitialPosition;
				PlaySparkle ();
				step = 4;
				ShowArrowIndicator ();
				ShowProgress ();
		}

		public void OnSceneCompleted()
		{
				step = 100;
				RazorSound.Stop ();
				Razor.transform.localPosition = razorInitialPosition;
				PlaySparkle ();
				Progress.SetActive (false);
				NextButton.SetActive(true);
				isSceneCompleted = true;
				voiceSounds.PlayVoiceSound ();

		}

		public void OnScissorsDrag()
		{
				if (step == 1) {
						DragObj (Scissors);
						UpdateProgessBar(0.3f);
						// The alpha falls by 0.5 per second of summed drag-frame time while the
						// bar grows by 0.3, so from alpha 1 the overlay reaches 0 after about 2 s
						// and the bar fills after about 3.3 s.
						BearedScissors.GetComponent<Image> ().color = new Color (1, 1, 1, BearedScissors.GetComponent<Image> ().color.a - Time.deltaTime * 0.5f);
						if (ProgressBar.transform.localScale.y >= 1f) {
								// Forces the overlay fully transparent before the next stage
								// begins.
								BearedScissors.GetComponent<Image> ().color = new Color (1, 1, 1, 0f);
								Step2 ();
						}
				}
		}
	
		public void OnSciccorsPointerDown()
		{
			if (step == 1){
					HideArrowIndicators ();
	                Scissors.animation.Play();
					scissorsSound.Play ();
					// The idle pulse is paused while the tool is held and restarted on release.
					Scissors.GetComponent<ScaleItween> ().StopScaling ();
				}
		}

	    public void OnScissorsPointerUp()
	    {
			if (step == 1){
                Scissors.animation.Stop();
				scissorsSound.Stop ();
				Scissors.GetComponent<ScaleItween> ().StartScaling ();
			}
	    }

		public void OnTrimmerDrag()
		{
				if (step == 2) {
						DragObj (Trimmer);
						UpdateProgessBar(0.3f);
						BearedTrimmer.GetComponent<Image> ().color = new Color (1, 1, 1, BearedTrimmer.GetComponent<Image> ().color.a - Time.deltaTime * 0.5f);
						if (ProgressBar.transform.localScale.y >= 1f) {
								BearedTrimmer.GetComponent<Image> ().color = new Color (1, 1, 1, 0f);
								Step3 ();
						}
				}
		}

		public void OnTrimmerPointerDown()
		{
				if (step == 2) {
						HideArrowIndicators ();
						TrimmerSound.Play ();
						Trimmer.GetComponent<ScaleItween> ().StopScaling ();
				}

		}

		public void OnTrimmerPointerUp()
		{
				if (step == 2) {
						TrimmerSound.Stop ();
						Trimmer.GetComponent<ScaleItween> ().StartScaling ();
				}
		}

		public void OnShavingBrushDrag()
		{
				if (step == 3) {
						DragObj (ShavingBrush);
						UpdateProgessBar(0.3f);
						// Foam fades in rather than out, so this stage adds alpha; the next line
						// forces it fully opaque at the end.
						BearedFoam.GetComponent<Image> ().color = new Color (1, 1, 1, BearedFoam.GetComponent<Image> ().color.a + Time.deltaTime * 0.5f);
						if (ProgressBar.transform.localScale.y >= 1f) {
								BearedFoam.GetComponent<Image> ().color = new Color (1, 1, 1,1);
								Step4 ();
						}
				}
		}

		public void OnShavingBrushPointerDown()
		{
				if (step == 3) {
						HideArrowIndicators ();
						ShavingSound.Play ();
						ShavingBrush.GetComponent<ScaleItween> ().StopScaling ();
				}
		}

		public void OnShavingBrushPointerUp()
		{
				if (step == 3) {
						ShavingSound.Stop ();
						ShavingBrush.GetComponent<ScaleItween> ().StartScaling ();
				}
		}

		public void OnRazorDrag()
		{
				if (step == 4) {
						DragObj (Razor);
						UpdateProgessBar(0.3f);
						// The razor clears both the foam and the remaining shave overlay at the
						// same rate.
						BearedFoam.GetComponent<Image> ().color = new Color (1, 1, 1, BearedFoam.GetComponent<Image> ().color.a - Time.deltaTime * 0.5f);
						BearedShave.GetComponent<Image> ().color = new Color (1, 1, 1, BearedShave.GetComponent<Image> ().color.a - Time.deltaTime * 0.5f);
						if (ProgressBar.transform.localScale.y >= 1f) {
								BearedFoam.GetComponent<Image> ().color = new Color (1, 1, 1,0f);
								BearedShave.GetComponent<Image> ().color = new Color (1, 1, 1,0f);
								OnSceneCompleted ();
						}
				}
		}

		public void OnRazorPointerDown()
		{
				if (step == 4) {
						HideArrowIndicators ();
						RazorSound.Play ();
						Razor.GetComponent<ScaleItween> ().StopScaling ();
				}	
		}

		public void OnRazorPointerUp()
		{
				if (step == 4) {
						RazorSound.Stop ();
						Razor.GetComponent<ScaleItween> ().StartScaling ();
				}
		}

		public void ShowProgress()
		{
			Progress.SetActive (true);
			// The bar starts empty; its y scale is the fill fraction that the drag handlers
			// compare against 1.
			ProgressBar.transform.localScale= new Vector3 (1, 0, 0);
		}

		public void UpdateProgessBar(float speed=0.5f)
		{
			// Grows by frame time times speed, e.g. 0.3 per second of dragging, so about 3.3 s to
			// fill.
			ProgressBar.transform.localScale += new Vector3 (0, Time.deltaTime * speed, 0);
		}

		public void DragObj(GameObject obj)
		{
				Vector2 localPoint;
			    // Converts the pointer's screen position into the canvas rectangle's local space
			    // using the canvas camera, then back to world space, so the tool follows the
			    // pointer whatever the canvas scale.
			    RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform,Input.mousePosition, myCanvas.worldCamera,out localPoint);
			    obj.transform.position = myCanvas.transform.TransformPoint(localPoint);
		}

		public void PlaySparkle()
		{
				audioSource.PlayOneShot (SparkleSound);
				// The sparkle is spawned at the prefab's own position, not at the tool.
				Instantiate (sparklesPrefab, sparklesPrefab.transform.position, Quaternion.identity);
		}
}
