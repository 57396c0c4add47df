/*
 * Turns a mouse or touch press into a raycast. A breakable hit plays the target's animation, and
 * if enough time has passed since the last accepted hit, Smash deducts damage, adds score and
 * spawns effects.
 */
using UnityEngine;

public class TapToBreak : MonoBehaviour {
	public GameObject hitFX;
	public GameObject scoreVFX;

	private float lastSpawnTime;
	private float currentTime;
	private Vector3 hitPt;
	private Vector3 hitPtVFX;

	private RaycastHit hit;

	private int hitCounter;

	private float randomNumber;

	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, Mathf.Infinity))
		{
			randomNumber = Random.Range(-0.9F, 0.30F);
			hitPt = hit.point;
			// The score effect is shifted sideways by a random amount between -0.9 and 0.3 and
			// drawn at z -2.
			hitPtVFX = new Vector3(hitPt.x + randomNumber, hitPt.y , -2.0F);
			if(hit.collider.tag == "breakable" && DataCenter.enableBreak == true)
			{
				hit.collider.animation.Play();

				currentTime = Time.time;

				if(currentTime - lastSpawnTime > DataCenter.hitIntervalTime)
				{
					hitCounter = hitCounter + 1;
					Smash();

					Instantiate(scoreVFX, hitPtVFX, transform.rotation);

					lastSpawnTime = currentTime;

				}
			}
		}
	}

	void Smash () {
		// Smash reads the hit field set in Update just before, so it must be called after a
		// raycast.
		ObjectHP objectHP = (ObjectHP)hit.collider.GetComponent("ObjectHP");

		if(objectHP == null){
			return;
		}

		if(objectHP.currentHealth > 0){
			Instantiate(hitFX, hit.point, transform.rotation);
			objectHP.currentHealth = objectHP.currentHealth - DataCenter.damagePoint;
			DataCenter.score = DataCenter.score + DataCenter.hitScore;
			DataCenter.hitCounter = hitCounter;
		}
		if(objectHP.currentHealth < 0 || objectHP.currentHealth == 0)
			DataCenter.hitFinalPt = hitPt;

	}
}
