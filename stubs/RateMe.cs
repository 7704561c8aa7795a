// Replacement for the RateMe plug-in, whose rate dialog is the device's: askToRate prints the
// prompt with its two buttons, and the host sends the answer (OnRateClicked or OnRemindMeClicked)
// to the gameConfigs object.
using UnityEngine;

public class RateMe
{
	// -1: never ask again.
	public static long futureAskDate;

	public static void askToRate(string appId, string title, string message, string rateButton, string laterButton, object listener)
	{
		if (futureAskDate != -1)
		{
			Engine.Emit("RateMe: " + title + " / " + message + " [" + rateButton + "] [" + laterButton + "]");
		}
	}
}
