using UnityEngine;

public class Bomb : MonoBehaviour {

	public float radius = 2f;			//reach of the blast
	public float power = 500f;			//force of the blast

	public void ExplodeBomb(){			//called by PlayerController when the bomb is tapped
		// The bomb's own collider is found too; only its lack of a Rigidbody spares it a push.
		foreach (Collider hit in Physics.OverlapSphere(transform.position, radius)) {
			if (hit.attachedRigidbody != null) {
				hit.attachedRigidbody.AddExplosionForce(power, transform.position, radius);	//push the bodies away from the bomb
			}
		}
	}
}
