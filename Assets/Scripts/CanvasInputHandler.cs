/*
 * Handles UI buttons: scene navigation, replay, feedback and menu. Most handlers play a click
 * through the ClickSoundHandler that Start looks up, so one must exist in the scene. Several of
 * them save the main camera's music position in `Constants.backgroungMusicTime` before loading the
 * next scene.
 */
using UnityEngine;


public class CanvasInputHandler : MonoBehaviour
{
	ClickSoundHandler clickSoundHandler;
		
	void Start ()
	{
		clickSoundHandler = FindObjectOfType<ClickSoundHandler>();
	}
	
	void Update ()
	{
	}
	
	public void GoTo_MainMenu()
	{
		clickSoundHandler.PlayClickSound();
		Application.LoadLevel("MainMenu");
	}
	
	public void GoTo_ChracterSelection()
	{
		// Unlike the other loaders, this one plays no click sound.
		Constants.backgroungMusicTime = Camera.main.audio.time;
		Application.LoadLevel("CharacterSelection");
	}

	public void Goto_AdonScene()
	{
		clickSoundHandler.PlayClickSound();
		// Saving the playback time before loading lets the next scene pick it up from Constants.
		Constants.backgroungMusicTime = Camera.main.audio.time;
		Application.LoadLevel("Adon");
	}

	public void Goto_BearedCuttingScene()
	{
		clickSoundHandler.PlayClickSound();
		Constants.backgroungMusicTime = Camera.main.audio.time;
		Application.LoadLevel("BearedCutting");
	}
	
	public void OnFeedbackButtonClick()
	{
		clickSoundHandler.PlayClickSound();
		// Opens an external store page in the platform's browser.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.vellazo.beardsalon");
	}

	public void OnReplayButtonClick()
	{
		clickSoundHandler.PlayClickSound();
		Application.LoadLevel("CharacterSelection");
	}
	
	
	public void OnMenuButtonPressed()
	{
		clickSoundHandler.PlayClickSound();
		Debug.Log("Menu Button Pressed");
		FindObjectOfType<TopMenuHandler>().OnMenuButtonPressed();
	}
	
	public void PlayClickSound()
	{
		clickSoundHandler.PlayClickSound();
	}
	
	public void Goto_Scene4()
	{
		clickSoundHandler.PlayClickSound();
		Constants.backgroungMusicTime = Camera.main.audio.time;
		Application.LoadLevel("Scene4");
		
	}

	public void GameOver()
	{

	}
	
}
