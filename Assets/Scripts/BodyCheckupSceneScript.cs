/*
 * Runs a checkup: clicking the thermometer icon shows the thermometer, then clicking the
 * stethoscope icon shows the stethoscope and heart meter. While the stethoscope is held, the
 * heartbeat sound and "CheckupAnimation" play; releasing pauses both. SceneCompleted shows the
 * Next button, stops the heartbeat, restores the volume and hides the sad face.
 */
using UnityEngine;

public class BodyCheckupSceneScript : MonoBehaviour {

		public AudioSource audioSource, HeatBeatSound;
		public AudioClip ClickSound, SparkleSound;
		public GameObject HeartMeter, HeartMeterDefault, Thermometer, Sthetoscope, Sparkle;
		public VoiceSounds voiceSounds;
		public GameObject NextButton;
	    public GameObject [] ArrowIndicators;
		public GameObject thermometerIcon;
		public GameObject SthetoscopeIcon;
		[HideInInspector]public int step;
		[HideInInspector]private bool isSceneCompleted;
		CharacterSettings characterSettings;
		bool isChecking;

		void Start()
		{
		     characterSettings = FindObjectOfType<CharacterSettings> ();
		     ArrowIndicators[0].SetActive(true);
             Debug.Log("start "+step);
             Debug.Log("Width "+Sthetoscope.GetComponent<RectTransform>().rect.width/4);
		}

		void Update()
		{
				// Escape returns to the previous scene.
				if (Input.GetKeyUp (KeyCode.Escape)) {
						Application.LoadLevel ("Scene3");
				}
		}

		void LateUpdate()
		{
			 
			 
		}


		public void SceneCompleted()
		{
            isSceneCompleted=true;
			NextButton.SetActive(true);
			voiceSounds.PlayVoiceSound ();
			Sthetoscope.SetActive (false);

			HeatBeatSound.audio.Stop ();
			audioSource.volume = 1;	
			characterSettings.HideSadFace ();
				PlaySparkle ();

		}

		public void PlaySparkle()
		{
				Sparkle.GetComponent<Animation> ().Play ();
			     audioSource.PlayOneShot (SparkleSound);
		}

		public void OnThermometerIconClick()
		{
			    // Step rises before the check and again inside it, so a first click takes it from
			    // 0 to 2, the value the stethoscope click requires.
			    step++;
			    thermometerIcon.SetActive(false);
				if (step == 1) {
						audioSource.PlayOneShot (ClickSound);
						ArrowIndicators [0].SetActive (false);
						Thermometer.SetActive (true);
						ArrowIndicators [1].SetActive (true);
						step++;
						PlaySparkle ();
		    }
		    
		}

		public void OnSthetoscopeIconClick()
		{
				if (step == 2) {
				        SthetoscopeIcon.SetActive(false);
						audioSource.PlayOneShot (ClickSound);
						step++;
						ArrowIndicators [1].SetActive (false);
						Sthetoscope.SetActive(true);
						HeartMeter.SetActive (true);
						PlaySparkle ();
				}

		}

		public void OnSthetoscope_TouchDown()
		{
				// The animation is started once, then only its speed changes: 1 while touching and
				// 0 on release, so it pauses in place and resumes from there.
				if (!animation.isPlaying) {
						animation.Play ("CheckupAnimation");
				}
				Sthetoscope.animation.Stop ();
				isChecking = true;
				animation ["CheckupAnimation"].speed = 1;
				HeartMeterDefault.SetActive (false);
				if (!HeatBeatSound.audio.isPlaying) {
						HeatBeatSound.audio.Play ();
						// Other audio is muted while the heartbeat plays and brought back to full
						// volume on touch up or completion.
						audioSource.volume = 0;	
				}
		}

		public void OnSthetoscope_TouchUp()
		{
			Sthetoscope.animation.Play ();
				animation ["CheckupAnimation"].speed = 0;
				HeatBeatSound.audio.Stop ();
				isChecking = false;
			    HeartMeterDefault.SetActive (true);
			audioSource.volume = 1;	
		}

		public void OnSthetoscope_Drag()
		{
				if (Input.GetMouseButton (0)) {
						Vector3 pos=Input.mousePosition;
						// Places the stethoscope half its width right of and 150 units below the
						// pointer, using screen coordinates directly as its position.
						pos=new Vector3(pos.x+Sthetoscope.GetComponent<RectTransform>().rect.width/2,pos.y-150,pos.z);
						Sthetoscope.transform.position = pos;
				}
		
		}
}
