/*
 * Runs a two-stage cleaning mini-game on UI images: spraying first, then rubbing with a towel. The
 * `step` field moves from 1 to 2 in `StartStep2` and from 2 to 3 in `OnTowelIconClick`, so each
 * icon click only works at its own stage. While spraying, `LateUpdate` fades the cleaner overlay
 * in. While the mouse is held and the towel is both rubbing and dragging, it fades the dirt and
 * cleaner out. Once the selected dirt image's alpha drops below 0.1, `SceneCompleted` runs a
 * single time. `cleanBody` and `cleanFace` decide which image pair is used.
 */
using UnityEngine;

public class BodyCleanSceneScript : MonoBehaviour 
{	
	public AudioSource audioSource;
	public AudioSource TowelSound;
	public AudioSource SpraySound;

	public AudioClip SparkleSound;
	public AudioClip ClickSound;

	public GameObject Towel;
	public GameObject Spray;
	public GameObject Sparkle;

	public VoiceSounds voiceSounds;

	public GameObject NextButton;
	public GameObject BodyDirt;
	public GameObject FaceDirt;
	public GameObject BodyDirtCleaner;
	public GameObject FaceDirtCleaner;
	public GameObject HandIndicator;
	public GameObject[] ArrowIndicators;
	public GameObject sprayIcon;
	public GameObject TowelIcon;

	[HideInInspector]
	public int step;
	[HideInInspector]
	private bool isSceneCompleted;
	[HideInInspector]
	public bool isTowelRubbing;
	[HideInInspector]
	public bool isTowelDragging;

	/// <summary>
	/// Each flag is checked on its own, so if both are true, both image pairs are updated.
	/// </summary>
	public bool cleanBody = true;
	public bool cleanFace;

	private bool isSpraying;

	void Start () 
	{
		step = 1;
		ArrowIndicators[0].SetActive (true);
		Debug.Log("start "+step);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		//handling back button
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(cleanBody)
				Application.LoadLevel("CharacterSelection");

			if(cleanFace)
				Application.LoadLevel("Scene1");
		}
	}

	void LateUpdate()
	{
		//if spray then show cleaner
		if(isSpraying)
		{
			ShowCleaner();
		}
		
		//if towel is rubbin and dragging only then hide haand indicators
		if(Input.GetMouseButton(0))
		{
			// Both flags are needed: dragging alone, without rubbing, removes no dirt.
			if(isTowelRubbing && isTowelDragging)
			{
				HandIndicator.SetActive(false);
				
				//clean the dirt slowlly on alpha value
				CleanDirt();	
			}
		}
		
		//if dirt color is less than 0.1 vaalue then scene is completed
		if(cleanBody)
		{
			if(!isSceneCompleted)
			{
				// 0.1 rather than 0 because the lerp toward zero only approaches it and never
				// quite reaches it.
				if(BodyDirt.GetComponent<UnityEngine.UI.Image>().color.a < 0.10f)
				{
					SceneCompleted();
				}
			}
		}
		
		if(cleanFace)
		{
			//face dirt checking
			if(!isSceneCompleted)
			{
				if(FaceDirt.GetComponent<UnityEngine.UI.Image>().color.a < 0.10f)
				{
					SceneCompleted();
				}
			}
		}
	}

	/*
	* cleaning dirt lerping on color alpha value
	*/
	public void CleanDirt()
	{
		if(cleanBody)
		{
			// The lerp gives a frame-rate-scaled exponential fade. At alpha 1 and deltaTime 0.016,
			// t is about 0.0096, so alpha becomes about 0.990. Going from 1 to 0.1 takes roughly
			// ln(10)/0.6, about 3.8 seconds of rubbing.
			BodyDirtCleaner.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,Mathf.Lerp(BodyDirtCleaner.GetComponent<UnityEngine.UI.Image>().color.a , 0 ,Time.deltaTime * 0.6f));
			BodyDirt.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,Mathf.Lerp(BodyDirt.GetComponent<UnityEngine.UI.Image>().color.a , 0 ,Time.deltaTime * 0.6f));
		}
		
		if(cleanFace)
		{
			FaceDirtCleaner.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,Mathf.Lerp(FaceDirtCleaner.GetComponent<UnityEngine.UI.Image>().color.a , 0 ,Time.deltaTime * 0.6f));
			FaceDirt.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,Mathf.Lerp(FaceDirt.GetComponent<UnityEngine.UI.Image>().color.a , 0 ,Time.deltaTime * 0.6f));
		}
	}
	
	/*
	* Showing cleaner on touch to wash dirt on skin
	*/
	public void ShowCleaner()
	{
		if(cleanBody)
		{
			// The same lerp, but toward 1, so the cleaner overlay builds up gradually for as long
			// as spraying continues.
			BodyDirtCleaner.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,Mathf.Lerp(BodyDirtCleaner.GetComponent<UnityEngine.UI.Image>().color.a , 1 ,Time.deltaTime * 0.6f));
		}
		
		if(cleanFace)
		{
			FaceDirtCleaner.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,Mathf.Lerp(FaceDirtCleaner.GetComponent<UnityEngine.UI.Image>().color.a , 1 ,Time.deltaTime * 0.6f));
		}
	}
	
	/*
	* Scene complted resposible for making next button visible
	*/
	public void SceneCompleted()
	{
		PlaySparkle();

		// This clears the body dirt image even in face mode.
		BodyDirt.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 0);
		isSceneCompleted = true;
		NextButton.SetActive(true);
		voiceSounds.PlayVoiceSound();
		Towel.SetActive(false);
		TowelIcon.SetActive(true);
		sprayIcon.SetActive(true);
	}
	
	public void OnSprayIconClick()
	{
		if(step == 1)
		{
			sprayIcon.SetActive(false);
			ArrowIndicators[0].SetActive(false);
			Spray.SetActive(true);
			audioSource.PlayOneShot(ClickSound);
		}
	}



	public void OnTowelIconClick()
	{
		if(step == 2)
		{
			step++;
			TowelIcon.SetActive(false);
			ArrowIndicators[1].SetActive(false);
			HandIndicator.SetActive(true);
			Towel.SetActive(true);
			audioSource.PlayOneShot(ClickSound);
		}
	}

	
	public void OnSpray_TouchDown()
	{
		// Only starts the animation when none is playing, so holding down doesn't restart it.
		if(animation.isPlaying == false)
		{
			isSpraying = true;
			animation.Play("SprayAnimation");		
		}

		// Setting the speed to 1 resumes an animation that OnSpray_TouchUp froze at speed 0.
		animation["SprayAnimation"].speed = 1;

		if(SpraySound.audio.isPlaying == false)
		{
			SpraySound.audio.Play();
			Spray.animation.Stop();
		}
	}
	
	public void OnSpray_TouchUp()
	{
		// Pausing at speed 0 keeps the current frame, so the next touch-down continues from the
		// same point.
		animation["SprayAnimation"].speed = 0;
		SpraySound.audio.Stop();
		isSpraying = false;
		Spray.animation.Play();

	}
	
	public void OnSpray_Drag()
	{
		if(Input.GetMouseButton(0))
		{
			Vector3 point = Input.mousePosition;
			// The spray is placed 20 units above the pointer position.
			point = new Vector3(point.x ,point.y +20  ,point.z);
			Spray.transform.position = point;
		}
	}
	
	public void OnTowel_Drag()
	{
		Towel.animation.Stop();
		
		if(TowelSound.audio.isPlaying == false)
		{
			TowelSound.audio.Play();
		}

		isTowelDragging = true;

		if(Input.GetMouseButton(0))
		{
			// The towel follows the pointer directly, with no offset.
			Towel.transform.position = Input.mousePosition;		
		}
	}
	
	public void OnTowel_EndDrag()
	{
		Towel.animation.Play();
		isTowelDragging = false;
	}

	/// <summary>
	/// Ends the spray stage: it stops spray audio and state, moves step from 1 to 2, and shows the
	/// second arrow so the towel icon can be used.
	/// </summary>
	public void StartStep2()
	{
		PlaySparkle();
		sprayIcon.SetActive(true);

		isSpraying = false;

		if(SpraySound.audio.isPlaying)
		{
			SpraySound.audio.Stop();
		}

		step++;
		ArrowIndicators[1].SetActive(true);
		Spray.SetActive(false);
	}
	
	/*
	* Playing sparkle animation on smooth skin
	*/
	public void PlaySparkle()
	{
		Sparkle.GetComponent<Animation>().Play();
		audioSource.PlayOneShot(SparkleSound);
	}
}
