/*
 * Removes its own GameObject destroyTimer seconds after it starts, 3 by default.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
	public float destroyTimer = 3.0F;
	
	void Start () {
		Destroy(gameObject, destroyTimer);	
	}
}
