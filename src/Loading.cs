using UnityEngine;

public class Loading : MonoBehaviour {
	// The level that the loading scene goes on to.
	public static string levelName;
}
