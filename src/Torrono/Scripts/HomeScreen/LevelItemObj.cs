/*
 * One level button in the selection grid. SetLevel labels it and, for levels above the stored max,
 * disables its collider, hides the label and swaps the child icon. Clicking an unlocked button
 * stores the level, resets lives and loads a scene.
 */
using UnityEngine;

public class LevelItemObj : MonoBehaviour
{
	public int numLevel;
	public UILabel lNumLevel;

	void Start ()
	{
	}

	public void SetLevel (int num)
	{
		numLevel = num;
		lNumLevel.text = EncryptManager.getInstance ().decode (string.Empty) + num;
		// Locked levels lose their collider, so OnClick cannot fire; every 20th level gets its own
		// locked icon.
		if (num > CacheGame.GetMaxLevel ()) {
			gameObject.GetComponent <BoxCollider> ().enabled = false;
			lNumLevel.gameObject.SetActive (false);
			if (num % 20 != 0) {
				// The child icon depends on the parent's current sprite name, so the parent's
				// sprite must be set before SetLevel runs.
				if (gameObject.transform.parent.gameObject.GetComponent <UISprite> ().spriteName == EncryptManager.getInstance ().decode ("Bw83Lx8dFhgJIAw=")) {
					gameObject.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bw83Lx8dFhgJIAwdAQEbIgsuAA==");
				} else {
					gameObject.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bw83Lx8dCQcLKA==");
				}
			} else {
				gameObject.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bw83Lx8dBwcbMDYmDBsJIQUn");
			}
		} else {
			if (gameObject.transform.parent.gameObject.GetComponent <UISprite> ().spriteName == EncryptManager.getInstance ().decode ("Bw83Lx8dFhgJIAw=")) {
				gameObject.transform.GetChild (0).gameObject.GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bw83Lx8dFhgJIAw=");
			}
		}
	}

	void OnClick ()
	{
		TCore.SoundManager.PlayClickButton ();
		// Level and lives are saved before loading, because the next scene reads them back from
		// PlayerPrefs.
		CacheGame.SetCurrentLevel (numLevel);
		CacheGame.SetNumberLifePlayer (3);
		Application.LoadLevel (EncryptManager.getInstance ().decode ("KAkBLQ=="));
	}
}
