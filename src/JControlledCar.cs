using UnityEngine;

public class JControlledCar : MonoBehaviour {
	// What a finished level leaves for the level-complete screen.
	public static string levelName;
	public static int currentlevel, levelNumber, totalSeconds;
}
