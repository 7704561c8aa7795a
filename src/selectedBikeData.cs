using UnityEngine;

// The bike selection screen.
public class selectedBikeData : MonoBehaviour {
	// The open screen; null when none is open.
	public static selectedBikeData mee;
	public static bool cameFromLevelCompeter;
	// The lock state of bikes 1 to 6; bike 1 is never locked.
	public static bool[] bikeUnlocked = { true, false, false, false, false, false };
	private static readonly string[] bikeKeys = { GameEnums.Bike2UnLocked, GameEnums.Bike3UnLocked, GameEnums.Bike4UnLocked, GameEnums.Bike5UnLocked, GameEnums.Bike6UnLocked };

	void Awake()
	{
		mee = this;
	}

	// Bike 2 is the one that a share unlocks.
	public static void unlockShareBike()
	{
		bikeUnlocked[1] = true;
	}

	public void checkBikesLockStatus()
	{
		for (int i = 0; i < bikeKeys.Length; i++)
		{
			bikeUnlocked[i + 1] = PlayerPrefs.GetString(bikeKeys[i]) == "true";
		}
	}
}
