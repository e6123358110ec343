/*
 * Shows the current level number and offers three choices: return to the level list, restart with
 * three lives and default bullet count, type and shield, or resume by setting the time scale to 1
 * and hiding the pause camera root and the popup.
 */
using UnityEngine;
using PriraDor;

public class PopupPause : MonoBehaviour
{

	public UILabel lNumLevel;

	// Use this for initialization
	void Start ()
	{
		lNumLevel.text = EncryptManager.getInstance().decode("KQ0eJgViX0g=")+ CacheGame.GetCurrentLevel ();
	}

    #region OnClick

    public void BackListLevel ()
    {
		SoundManager.PlayClickButton();
		Application.LoadLevel (EncryptManager.getInstance().decode("Ng0EJgo2KQ0eJgU="));
    }

    public void Reset ()
    {
		SoundManager.PlayClickButton();
		CacheGame.SetNumberLifePlayer (3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetShield (2);
		Application.LoadLevel (EncryptManager.getInstance().decode("KAkBLQ=="));
    }

	public void Resume ()
	{
		Time.timeScale = 1;
		SoundManager.PlayClickButton ();
		MainScene.Instance.cameraRoot.SetActive (false);
		MainScene.Instance.popupPause.SetActive (false);
	}
	#endregion
}
