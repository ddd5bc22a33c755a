/*
 * Destroys its own GameObject once lifeTime seconds have passed after Start.
 */
using System.Collections;
using UnityEngine;

public class DecalDestroyer : MonoBehaviour
{
	public float lifeTime = 5F;

	IEnumerator Start () {
		yield return new WaitForSeconds(lifeTime);
		Destroy(this.gameObject);
	}
}
