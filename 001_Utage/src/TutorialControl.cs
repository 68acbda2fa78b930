using UnityEngine;

/// <summary>
/// The player's tutorial step, as the server keeps it (UserData.tutorialStatus). Login sets it,
/// each tutorial battle moves it on by one, and from COMPLETE_STEP on the tutorial is done.
/// </summary>
public class TutorialControl : MonoBehaviour
{
	public const int COMPLETE_STEP = 99;

	private static int step = 0;

	public static void setStep(int step_)
	{
		step = step_;
	}

	public static void setNextStep()
	{
		step++;
	}

	public static bool isCompleteTutorial()
	{
		return step >= COMPLETE_STEP;
	}
}
