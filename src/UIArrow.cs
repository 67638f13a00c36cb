using UnityEngine;

public class UIArrow : MonoBehaviour
{
	public Transform target;
	private float distanceToTarget;
	public float speed = 10;

	private bool move = true;

	void Start ()
	{
		// The starting distance is the reference for the pitch ratio, so target must be set before
		// Start.
		distanceToTarget = Vector3.Distance (transform.position, target.transform.position);
	}

	void FixedUpdate ()
	{
		if (move) {
			transform.LookAt (target.position);
			// we're proportionally close to the target, pitch the arrow to make it fall a bit
			float accurate = Mathf.Min (1.0f, Vector3.Distance (transform.position, target.position) / distanceToTarget); 
			transform.rotation = transform.rotation * Quaternion.Euler (Mathf.Clamp (-accurate * 45, -42, 42), 0, 0);
			
			// use a transform so we can keep going in a straight line
			float currentDistance = Vector3.Distance (transform.position, target.transform.position);
			// Stops within 0.5 units; the step is capped at the remaining distance so the arrow
			// never overshoots.
			if (currentDistance < 0.5f) {
				move = false;
			}
			transform.Translate (Vector3.forward * Mathf.Min (speed * Time.deltaTime, currentDistance));
		}
	}
}
