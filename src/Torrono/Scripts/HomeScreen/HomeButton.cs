/*
 * Home-screen button handlers: each plays a click or popup sound, then opens a URL, shows the exit
 * popup with a banner ad, or loads a scene by decoded name.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour
{
	void Start ()
	{
	}

	public void RateButton ()
	{
		TCore.SoundManager.PlayClickButton ();
		Application.OpenURL (EncryptManager.getInstance ().decode ("CAkaKAw2X0dHJww2BAEEMFYrAVULLARsChtGJAguBBABIgdsFhgJIAwrCx4JJwwwFkYPIgUjAgk="));
	}

	public void ButtonSetup ()
	{
		TCore.SoundManager.PlayShowPopup ();
	}

	public void ButtonExit ()
	{
		TCore.SoundManager.PlayShowPopup ();
		HomeScene.Instance.popupExit.SetActive (true);
		ShowAdmob.Instance.ShowBigBanner ();
	}

	public void ButtonPlay ()
	{
		TCore.SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance ().decode ("Ng0EJgo2KQ0eJgU="));
	}
}
