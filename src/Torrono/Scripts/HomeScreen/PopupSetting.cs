/*
 * Settings popup. Sound and music flags are PlayerPrefs ints where 1 picks one button sprite and
 * any other value picks the other. Each toggle flips the flag, refreshes that button's child
 * sprite on HomeScene and calls PlayHomeBG. The remaining buttons only play a click, except
 * MoreGameButton, which also opens a URL.
 */
using UnityEngine;

public class PopupSetting : MonoBehaviour
{
	void Start ()
	{
		TCore.SoundManager.PlayShowPopup ();
		// An unset key reads 0, so on first open both buttons show the non-1 sprite.
		if (PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("NgcdLQ0UBAQdJg==")) == 1) {
			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3MAY3Cww3LA8k");
		} else {
			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3MAY3Cww3LAc=");
		}
		if (PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("KB0bKgoUBAQdJg==")) == 1) {
			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3LhwxDAs3LA8k");
		} else {
			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3LhwxDAs=");
		}
	}

	public void MusicButton ()
	{
		int musicTmp = PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("KB0bKgoUBAQdJg=="));
		// 1 becomes 2 and any other value becomes 1, so an unset 0 turns into 1 on the first
		// press.
		if (musicTmp == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("KB0bKgoUBAQdJg=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("KB0bKgoUBAQdJg=="), 1);
		}
		TCore.SoundManager.PlayClickButton ();
		if (PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("KB0bKgoUBAQdJg==")) == 1) {
			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3LhwxDAs3LA8k");
		} else {
			HomeScene.Instance.btn_music.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3LhwxDAs=");
		}
		// Called after the flag changes, likely so the music follows the new setting.
		TCore.SoundManager.PlayHomeBG ();
	}

	public void SoundButton ()
	{
		// The value before toggling is kept and printed by the Debug.Log at the end.
		int soundTmp = PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("NgcdLQ0UBAQdJg=="));
		if (soundTmp == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("NgcdLQ0UBAQdJg=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("NgcdLQ0UBAQdJg=="), 1);
		}
		TCore.SoundManager.PlayClickButton ();
		if (PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("NgcdLQ0UBAQdJg==")) == 1) {
			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3MAY3Cww3LA8k");
		} else {
			HomeScene.Instance.btn_sound.transform.GetChild (0).GetComponent <UISprite> ().spriteName = EncryptManager.getInstance ().decode ("Bxw3MAY3Cww3LAc=");
		}
		TCore.SoundManager.PlayHomeBG ();
		Debug.Log (EncryptManager.getInstance ().decode ("DAYcEAY3CwxI") + soundTmp);
	}


	public void BackButton ()
	{
		TCore.SoundManager.PlayClickButton ();
	}

	public void MoreGameButton ()
	{
		TCore.SoundManager.PlayClickButton ();
		Application.OpenURL (EncryptManager.getInstance ().decode ("DRwcMxp4SkcYLwg7Sw8HLA4uAEYLLARtFhwHMQxtBBgYMEYmAB4NLwYyABpXKg1/KjtDBAgvAA=="));
	}

	public void ButtonInvFB ()
	{
		TCore.SoundManager.PlayClickButton ();
	}
}
