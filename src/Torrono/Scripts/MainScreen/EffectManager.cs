/*
 * Hides its object 0.6 seconds of scaled game time after StartHide, so a pause stalls it.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour
{
	public void StartHide ()
	{
		StartCoroutine (Hide ());
	}

	IEnumerator Hide ()
	{
		yield return new WaitForSeconds (0.6f);
		gameObject.SetActive (false);
	}
}
