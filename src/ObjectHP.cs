/*
 * Publishes the target's health to DataCenter.updateHP each frame. Once health falls to zero or
 * below, it replaces the target with a ragdoll, places a short-lived explosion collider at the
 * last hit point, and flags the round as won.
 */
using UnityEngine;

public class ObjectHP : MonoBehaviour {
	public GameObject ragdoll;
	public GameObject explosionCollider;
	public GameObject deadFX;
	public float currentHealth = 100.0F;

	private float maxHP;

	void Start () {
		maxHP = currentHealth;
		animation.wrapMode = WrapMode.Once;
		animation.Stop();
	}
	
	void Update () {
		DataCenter.updateHP = currentHealth;
		if(currentHealth <= 0){
			Instantiate(ragdoll, transform.position, transform.rotation);
			GameObject explosionColliderInstance = Instantiate(explosionCollider, DataCenter.hitFinalPt, transform.rotation);
			Destroy(gameObject);
			
			Destroy(explosionColliderInstance, 0.05F);

			DataCenter.allDestroyed = true;

		}
	}
}
