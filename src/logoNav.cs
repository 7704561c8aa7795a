using UnityEngine;

public class logoNav : MonoBehaviour {
	private void Start(){
	}
	private void OnMouseDown () {
		// Clicking this object's collider runs JavaScript in the hosting page, opening a window.
		Application.ExternalEval("window.open('http://portal.example/')");
	}
}
