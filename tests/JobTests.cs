/*
 * Plays each job end to end: a test builds one scene with Host.Build, feeds input lines to
 * Host.Touch through Play, checks the finish with AssertCompleted, then sends Escape and checks
 * which level loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static, as Unity's is: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played through the scene that the example builds, line by line as on the example's input.
public class JobTests
{
	/// <summary>
	/// The towel does nothing until the dirt is sprayed, so these steps are shared with RuleTests.
	/// </summary>
	internal static readonly string[] Spray = { "OnSprayIconClick", "OnSpray_TouchDown 200 300", "OnSpray_Drag 200 300 92", "OnSpray_TouchUp" };

	internal static void Play(params string[] lines)
	{
		foreach (string line in lines) Host.Touch(line);
	}

	static void AssertCompleted(GameObject nextButton, VoiceSounds voiceSounds)
	{
		Assert.True(nextButton.activeSelf);
		// This passes if any played sound has the name of any of the scene's voice clips,
		// whichever one the random pick chose.
		Assert.Contains(AudioSource.played, played => voiceSounds.voiceClips.Any(clip => clip.name == played));
	}

	[Fact]
	public void BeardWashRunsFromShowerToComb()
	{
		BearedWashScript wash = (BearedWashScript)Host.Build("BearedWashScript");
		Play("wait 90", "OnShampooIconClick", "OnShampooBlobRubbing 0 0 80", "wait 95");
		Assert.Equal(2, wash.step);
		Play("OnTowelPointerDown 100 100", "OnTowelDrag 120 90 65", "OnTowelPointerUp", "OnDryerPointerDown", "OnDryerDrag 100 100 155",
			"OnDryerPointerUp", "OnCombPointerDown", "OnCombDrag 100 120 105", "OnCombPointerUp");
		AssertCompleted(wash.NextButton, wash.voiceSounds);
		Play("key Escape");
		Assert.Equal("CharacterSelection", Application.loadedLevelName);
	}

	[Fact]
	public void BeardCuttingRunsFromScissorsToRazor()
	{
		BearedCuttingShavingScript cutting = (BearedCuttingShavingScript)Host.Build("BearedCuttingShavingScript");
		Play("OnSciccorsPointerDown 100 100", "OnScissorsDrag 100 100 105", "OnScissorsPointerUp", "OnTrimmerPointerDown", "OnTrimmerDrag 100 100 105",
			"OnTrimmerPointerUp", "OnShavingBrushPointerDown", "OnShavingBrushDrag 100 100 105", "OnShavingBrushPointerUp",
			"OnRazorPointerDown", "OnRazorDrag 100 100 105", "OnRazorPointerUp");
		AssertCompleted(cutting.NextButton, cutting.voiceSounds);
		Play("key Escape");
		Assert.Equal("BearedWash", Application.loadedLevelName);
	}

	[Fact]
	public void CheckupEndsWhileTheStethoscopeIsHeld()
	{
		BodyCheckupSceneScript checkup = (BodyCheckupSceneScript)Host.Build("BodyCheckupSceneScript");
		Play("OnThermometerIconClick", "OnSthetoscopeIconClick", "OnSthetoscope_TouchDown 300 300", "OnSthetoscope_Drag 300 300 95");
		AssertCompleted(checkup.NextButton, checkup.voiceSounds);
		// Finishing hides the sad face even while the stethoscope is still held.
		Assert.False(Object.FindObjectOfType<CharacterSettings>().SadFace.activeSelf);
		Play("OnSthetoscope_TouchUp", "key Escape");
		Assert.Equal("Scene3", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("cleanBody=true", "CharacterSelection")]
	[InlineData("cleanBody=false cleanFace=true", "Scene1")]
	public void TowelRubbedOverTheSprayedDirtCleansIt(string fields, string backLevel)
	{
		// The words after the script name set fields, so one test covers both body and face dirt.
		BodyCleanSceneScript clean = (BodyCleanSceneScript)Host.Build(("BodyCleanSceneScript " + fields).Split(' '));
		Play(Spray);
		Play("OnTowelIconClick", "OnTowel_Drag 10 20 120", "OnTowel_EndDrag");
		// The choice between FaceDirt and BodyDirt follows cleanFace, as in TowelScript, and that
		// dirt must fade below 0.1 alpha.
		Assert.True((clean.cleanFace ? clean.FaceDirt : clean.BodyDirt).GetComponent<Image>().color.a < 0.1f);
		AssertCompleted(clean.NextButton, clean.voiceSounds);
		Play("key Escape");
		Assert.Equal(backLevel, Application.loadedLevelName);
	}

	[Theory]
	[InlineData("GoTo_MainMenu", "MainMenu", true, false)]
	[InlineData("GoTo_ChracterSelection", "CharacterSelection", false, true)]
	[InlineData("Goto_AdonScene", "Adon", true, true)]
	[InlineData("Goto_BearedCuttingScene", "BearedCutting", true, true)]
	[InlineData("Goto_Scene4", "Scene4", true, true)]
	[InlineData("OnReplayButtonClick", "CharacterSelection", true, false)]
	public void SceneButtonLoadsItsLevel(string button, string level, bool clicks, bool keepsMusic)
	{
		Host.Build("BodyCheckupSceneScript");
		// This field is static and would otherwise keep a value from an earlier test.
		Constants.backgroungMusicTime = 0;
		Play("wait 20", button);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(clicks, AudioSource.played.Contains("ClickSound"));
		// Buttons that keep the music expect 21/30 to three decimals; the others expect zero.
		Assert.Equal(keepsMusic ? 21 / 30f : 0, Constants.backgroungMusicTime, 3);
	}

	[Fact]
	public void FeedbackOpensTheStorePageAndMenuTogglesTheTopMenu()
	{
		Host.Build("BodyCleanSceneScript");
		GameObject menu = Object.FindObjectOfType<TopMenuHandler>().MenuPanel;
		Play("OnFeedbackButtonClick", "OnMenuButtonPressed");
		// Two presses on the same panel open it and then close it again.
		Assert.Equal("https://play.google.com/store/apps/details?id=com.vellazo.beardsalon", Application.openedURL);
		Assert.True(menu.activeSelf);
		Play("OnMenuButtonPressed");
		Assert.False(menu.activeSelf);
	}
}
