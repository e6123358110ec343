/*
 * Respawns the player 1.5 seconds after StartRealoadPlayer by cloning playerPrefab at the prefab's
 * own local position, then clears playerDied.
 */
using UnityEngine;
using System.Collections;

public class ReloadPlayer : MonoBehaviour
{
	public bool playerDied;
	public GameObject playerPrefab;

	public void StartRealoadPlayer ()
	{
		StartCoroutine (Reload ());
	}

	IEnumerator Reload ()
	{
		yield return new WaitForSeconds (1.5f);
		Object.Instantiate (playerPrefab, playerPrefab.transform.localPosition, Quaternion.identity);
		playerDied = false;
	}
}
