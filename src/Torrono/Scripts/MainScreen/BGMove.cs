/*
 * Scrolls a background down at 1.26 units per second; once its local y reaches 0 it jumps back to
 * (0, 19.2, 10).
 */
using UnityEngine;

public class BGMove : MonoBehaviour
{
	private Transform tranform_Cache;

	void Awake ()
	{
		tranform_Cache = gameObject.transform;
	}

	void Start ()
	{
	}

	void Update ()
	{
		// Translate defaults to the object's own axes, so the motion follows any rotation of the
		// object.
		tranform_Cache.Translate (Vector3.down * 1.26f * Time.deltaTime);
		if (tranform_Cache.localPosition.y <= 0) {
			tranform_Cache.localPosition = new Vector3 (0f, 19.2f, 10f);
		}
	}
}
