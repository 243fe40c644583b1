/*
 * Runs a wash sequence: a shower, then applying and rubbing in shampoo, a second shower, then
 * towel, dryer and comb stages. Step 1 has sub-stages tracked by showerCount, ShampooIconClicked
 * and startShower2. After the first OnShowerComplete, the shampoo icon shows a blob to rub in.
 * When the rubbed-in overlay is fully opaque, the shower plays again while Update fades the
 * shampoo out and the water drops in. The second OnShowerComplete moves to Step2. From there each
 * tool is pressed, dragged to fill the progress bar and fade an overlay, and the next step is
 * called; completion sets step to 100 so that no handler matches again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BearedWashScript : MonoBehaviour {

		public Canvas myCanvas;
		public AudioSource audioSource;
		public AudioClip SparkleSound, ClickSound;
		public GameObject sparklesPrefab;
		public VoiceSounds voiceSounds;
		public GameObject NextButton ;
		public GameObject HandIndicator;
		public GameObject ShampooBlob, Shower, Shampoo, Towel,  Dryer, Comb;
		public GameObject BearedComb, BearedDryerAnimation, BearedWaterDrops, BearedShampoo;
		public GameObject Progress, ProgressBar;
		public ParticleSystem waterparticles;
		public AudioSource TowelSound, DryerSound, CombSound,ShowerSound;
		private Vector3 ShampooInitialPosition, TowelInitialPosition, DryerInitialPosition,CombInitialPosition;
		public GameObject[] ArrowIndicators;
		[HideInInspector]public int step;
		[HideInInspector]private bool isSceneCompleted;
		/// <summary>
		/// Set once the water drops are fully opaque, which stops the per-frame fade in Update.
		/// </summary>
		private bool isShowerCompleted;
		/// <summary>
		/// Counts OnShowerComplete calls: 1 means the first rinse is done and shampoo is allowed;
		/// any later call moves on to Step2.
		/// </summary>
		private int showerCount;
		private bool ShampooIconClicked;
		/// <summary>
		/// Set when rubbing finishes, to start the second shower's fade in Update.
		/// </summary>
		private bool startShower2;

		void Start()
		{
				InitializeInitialPositions ();
				Step1 ();
		}

		public void InitializeInitialPositions()
		{
				ShampooInitialPosition = Shampoo.transform.localPosition;
				TowelInitialPosition = Towel.transform.localPosition;
				DryerInitialPosition = Dryer.transform.localPosition;
				CombInitialPosition = Comb.transform.localPosition;

		}

		void Update()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {

						// Escape returns to character selection.
						Application.LoadLevel ("CharacterSelection");
				}


                // Once the second shower starts, the drops' alpha rises by 0.4 per second, so from
                // 0 they are opaque after 2.5 s; CrossFadeAlpha on the shampoo is issued again on
                // each of those frames.
                if (startShower2)
                {
		        if(!isShowerCompleted){
                    BearedShampoo.GetComponent<Image>().CrossFadeAlpha(0f,2f,false);
		        BearedWaterDrops.GetComponent<Image> ().color = new Color (1, 1, 1, BearedWaterDrops.GetComponent<Image> ().color.a + Time.deltaTime * 0.4f);
					if (BearedWaterDrops.GetComponent<Image> ().color.a >= 1f) {
							isShowerCompleted = true;
						}

                }
                }
		}
	
		public void ShowArrowIndicator()
		{
				for (int i = 0; i < ArrowIndicators.Length; i++) {
						ArrowIndicators [i].SetActive (false);
				}

				ArrowIndicators [step-1].SetActive (true);
		}

		public void HideArrowIndicators()
		{
				for (int i = 0; i < ArrowIndicators.Length; i++) {
						ArrowIndicators [i].SetActive (false);
				}
		}

		public void StartShower()
		{
		
			// Plays the clip on this object's own Animation component, not on the shower object.
			animation.Play("ShowerAnimation");
		}

	    /// <summary>
	    /// Starts the water particles and sound; OnShowerComplete stops the sound.
	    /// </summary>
	    public void startwater(){
		waterparticles.Play ();
		ShowerSound.Play ();
	  }

		public void Step1()
		{
				step = 1;
				HideProgress ();
				StartShower ();
		}

		public void OnShowerComplete()
		{
		        showerCount++;
			
            ShowerSound.Stop(); 
		    // After the first rinse only the shampoo arrow (index 0, since step is still 1) is
		    // shown.
		    if (showerCount == 1){
			ShowArrowIndicator();
			}else{	
			Step2 ();
			}
	
		}

		public void Step2()
		{
				Shampoo.SetActive (true);
				// The shampoo overlay is hidden and the water drops are left showing for the towel
				// to dry off.
				BearedShampoo.SetActive (false);
			    BearedWaterDrops.SetActive (true);
				PlaySparkle ();
				step = 2;
				ShowArrowIndicator ();
				ShowProgress ();
		}

		public void Step3()
		{

				TowelSound.Stop ();
				Towel.transform.localPosition = TowelInitialPosition;
				PlaySparkle ();
				step = 3;
				ShowArrowIndicator ();
				ShowProgress ();
				Shampoo.SetActive (false);
				Towel.SetActive (false);
				Dryer.SetActive(true);
				Comb.SetActive (true);
		}

		public void Step4()
		{
				DryerSound.Stop ();
				BearedDryerAnimation.SetActive (false);
				Dryer.transform.localPosition = DryerInitialPosition;
				PlaySparkle ();
				step = 4;
				ShowArrowIndicator ();
				ShowProgress ();
		}

		public void OnSceneCompleted()
		{
				step = 100;
				Comb.transform.localPosition = CombInitialPosition;
				CombSound.Stop ();
				PlaySparkle ();
				HideProgress ();
				NextButton.SetActive(true);
				isSceneCompleted = true;
				voiceSounds.PlayVoiceSound ();

		}

        public void OnShampooIconClick()
        {
            // Only allowed between the first and second shower; the flag it sets unlocks
            // OnShampooBlobRubbing.
            if (step == 1 && showerCount==1)
            {
			ShampooIconClicked=true;
	        Shampoo.SetActive(false);
	        HideArrowIndicators();
            ShampooBlob.SetActive(true);
            HandIndicator.SetActive(true);
            }


        }

		public void OnTowelDrag()
		{
				if (step == 2) {
						DragObj(Towel);
						UpdateProgessBar(0.5f);
						// The bar fills in 2 s at speed 0.5, and the drops' alpha falls by 0.6 per
						// second, so they reach 0 at about 1.7 s.
						BearedWaterDrops.GetComponent<Image> ().color = new Color (1, 1, 1, BearedWaterDrops.GetComponent<Image> ().color.a - Time.deltaTime * 0.6f);
						if (ProgressBar.transform.localScale.y >= 1f) {
								BearedWaterDrops.GetComponent<Image> ().color = new Color (1, 1, 1,0f);
								Step3 ();
						}
				}
		}

		public void OnTowelPointerDown()
		{
				if (step == 2) {
				HideArrowIndicators ();
						TowelSound.Play ();
						Towel.GetComponent<ScaleItween> ().StopScaling ();
				}
		}

		public void OnTowelPointerUp()
		{
				if (step == 2) {
						TowelSound.Stop ();
						Towel.GetComponent<ScaleItween> ().StartScaling ();
				}
		}

		public void OnDryerDrag()
		{
				if (step == 3) {
						DragObj (Dryer);
						// The dryer fades no overlay and is the slowest stage: at 0.2 the bar
						// takes 5 s of dragging.
						UpdateProgessBar(0.2f);
						if (ProgressBar.transform.localScale.y >= 1f) {

								Step4 ();
						}
				}
		}

		public void OnDryerPointerDown()
		{
				if (step == 3) {
						HideArrowIndicators ();
						DryerSound.Play ();
						// The blowing effect is shown only while the dryer is held.
						BearedDryerAnimation.SetActive (true);
						Dryer.GetComponent<ScaleItween> ().StopScaling ();
				}
		}

		public void OnDryerPointerUp()
		{
				if (step == 3) {
						BearedDryerAnimation.SetActive (false);
						DryerSound.Stop ();
						Dryer.GetComponent<ScaleItween> ().StartScaling ();
				}
		}

		public void OnCombDrag()
		{
				if (step == 4) {
						DragObj (Comb);
						UpdateProgessBar(0.3f);
						BearedComb.GetComponent<Image> ().color = new Color (1, 1, 1, BearedComb.GetComponent<Image> ().color.a - Time.deltaTime * 0.6f);
						if (ProgressBar.transform.localScale.y >= 1f) {
								BearedComb.GetComponent<Image> ().color = new Color (1, 1, 1,0f);
								OnSceneCompleted ();
						}
				}
		}

		public void OnCombPointerDown()
		{
				if (step == 4) {
						HideArrowIndicators ();
						CombSound.Play ();
						Comb.GetComponent<ScaleItween> ().StopScaling ();
				}	
		}

		public void OnCombPointerUp()
		{
				if (step == 4) {
						CombSound.Stop ();
						Comb.GetComponent<ScaleItween> ().StartScaling ();
				}
		}

		public void HideProgress()
		{
				Progress.SetActive (false);
		}

		public void ShowProgress()
		{
				Progress.SetActive (true);
				ProgressBar.transform.localScale= new Vector3 (1, 0, 0);
		}

		public void UpdateProgessBar(float speed=0.5f)
		{
				ProgressBar.transform.localScale += new Vector3 (0, Time.deltaTime * speed, 0);
		}

		public void DragObj(GameObject obj)
		{
				Vector2 localPoint;
				RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform,Input.mousePosition, myCanvas.worldCamera,out localPoint);
				obj.transform.position = myCanvas.transform.TransformPoint(localPoint);
		}

		public void PlaySparkle()
		{
				audioSource.PlayOneShot (SparkleSound);
				Instantiate (sparklesPrefab, sparklesPrefab.transform.position, Quaternion.identity);
		}
		public void OnShampooBlobRubbing()
		{
				// Each rubbing event moves the blob and shampoo alphas in opposite directions at
				// 0.4 per second, so from 0 the shampoo overlay becomes opaque after 2.5 s of
				// rubbing.
				if(step==1 && ShampooIconClicked && showerCount==1){
				HandIndicator.SetActive(false);
				ShampooBlob.GetComponent<Image> ().color = new Color (1, 1, 1, ShampooBlob.GetComponent<Image> ().color.a - Time.deltaTime * 0.4f);
				BearedShampoo.GetComponent<Image> ().color = new Color (1, 1, 1, BearedShampoo.GetComponent<Image> ().color.a + Time.deltaTime * 0.4f);
				if (BearedShampoo.GetComponent<Image> ().color.a >=1f)
				{
				    startShower2=true;
                    StartShower();

				}
		}
		}
}
