/*
 * Two static flags that outlive any scene; the tests set both true and expect the level-complete
 * screen to clear them.
 */
using UnityEngine;

public class camer : MonoBehaviour {
	public static bool savePoint1, savePoint2;
}
