/*
 * Waits three seconds, then loads the home scene. OnGUI only sets the scaling matrix.
 */
using UnityEngine;
using System.Collections;

public class GUIControl_Logo : MonoBehaviour {
	public GUIStyle logo;
		
	void Start () {
		StartCoroutine(WaitSec());
	}

	void OnGUI () {
		GUIControl.AutoResize(800,1280);
	}

	IEnumerator WaitSec () {
		yield return new WaitForSeconds(3);	
		Application.LoadLevel("home");
	}
}
