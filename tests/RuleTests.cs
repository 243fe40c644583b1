/*
 * Checks the rules under the jobs: a tool used out of turn changes nothing, a pulsing tool stops
 * once held, releasing the stethoscope halts the checkup, and a towel kept off the dirt cleans
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on, where a fault would slip past the job tests.
public class RuleTests
{
	[Fact]
	public void ToolUsedOutOfTurnDoesNothing()
	{
		BearedCuttingShavingScript cutting = (BearedCuttingShavingScript)Host.Build("BearedCuttingShavingScript");
		// The trimmer comes after the scissors, so this drag leaves its alpha at 1 and the
		// progress bar empty.
		JobTests.Play("OnTrimmerPointerDown 100 100", "OnTrimmerDrag 100 100 60");
		Assert.Equal(1f, cutting.BearedTrimmer.GetComponent<Image>().color.a);
		Assert.Equal(0f, cutting.ProgressBar.transform.localScale.y);

		BearedWashScript wash = (BearedWashScript)Host.Build("BearedWashScript");
		// Without the shampoo icon click, the rubbing leaves the shampoo at zero alpha.
		JobTests.Play("wait 90", "OnShampooBlobRubbing 0 0 80");
		Assert.Equal(0f, wash.BearedShampoo.GetComponent<Image>().color.a);

		BodyCheckupSceneScript checkup = (BodyCheckupSceneScript)Host.Build("BodyCheckupSceneScript");
		JobTests.Play("OnSthetoscopeIconClick");
		Assert.False(checkup.Sthetoscope.activeSelf);

		BodyCleanSceneScript clean = (BodyCleanSceneScript)Host.Build("BodyCleanSceneScript");
		JobTests.Play("OnTowelIconClick");
		Assert.False(clean.Towel.activeSelf);
	}

	[Fact]
	public void ToolPulsesUntilItIsHeld()
	{
		BearedCuttingShavingScript cutting = (BearedCuttingShavingScript)Host.Build("BearedCuttingShavingScript");
		JobTests.Play("wait 5");
		Assert.NotEqual(1f, cutting.Scissors.transform.localScale.x);
		// Once the scissors are held, the scale is back to exactly 1 after the same wait.
		JobTests.Play("OnSciccorsPointerDown", "wait 5");
		Assert.Equal(1f, cutting.Scissors.transform.localScale.x);
	}

	[Fact]
	public void LettingGoOfTheStethoscopePausesTheCheckup()
	{
		BodyCheckupSceneScript checkup = (BodyCheckupSceneScript)Host.Build("BodyCheckupSceneScript");
		JobTests.Play("OnThermometerIconClick", "OnSthetoscopeIconClick", "OnSthetoscope_TouchDown 300 300", "OnSthetoscope_Drag 300 300 40",
			"OnSthetoscope_TouchUp", "wait 100");
		// Released part way, the checkup neither finishes nor hides the sad face, even after a
		// long wait.
		Assert.False(checkup.NextButton.activeSelf);
		Assert.True(Object.FindObjectOfType<CharacterSettings>().SadFace.activeSelf);
	}

	[Fact]
	public void TowelKeptAwayFromTheDirtCleansNothing()
	{
		BodyCleanSceneScript clean = (BodyCleanSceneScript)Host.Build("BodyCleanSceneScript");
		JobTests.Play(JobTests.Spray);
		// The towel is dragged elsewhere than in the passing clean test, so the dirt keeps full
		// alpha and the job stays unfinished.
		JobTests.Play("OnTowelIconClick", "OnTowel_Drag 400 400 120");
		Assert.Equal(1f, clean.BodyDirt.GetComponent<Image>().color.a);
		Assert.False(clean.NextButton.activeSelf);
	}
}
