/*
 * Static wrappers that store integer game state in PlayerPrefs under keys returned by
 * EncryptManager.decode. Each getter reads the same key its setter writes, and a key never set
 * reads as 0, the PlayerPrefs.GetInt default. Values persist across scenes and sessions.
 */
using UnityEngine;

public class CacheGame : MonoBehaviour
{
	public static void SetCoin (int coin)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("MQccIgUBCgEG"), coin);
	}

	public static int GetCoin ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("MQccIgUBCgEG"));
	}

	/// <summary>
	/// The level number is appended to the decoded key, so each level keeps its own entry; level 7
	/// uses the key followed by "7".
	/// </summary>
	public static void SetHighScore (int level, int score)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("LQEPKzohChoN") + level, score);
	}

	public static int GetHighScore (int level)
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("LQEPKzohChoN") + level);
	}

	public static void SetCurrentLevel (int curLevel)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("Jh0aJgc2KQ0eJgUSCQkR"), curLevel);
	}

	/// <summary>
	/// Read by BossController to set its bullet cap; returns 0 if no level has been stored yet.
	/// </summary>
	public static int GetCurrentLevel ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("Jh0aJgc2KQ0eJgUSCQkR"));
	}

	public static void SetMaxLevel (int max)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("KAkQDww0AAQ="), max);
	}

	public static int GetMaxLevel ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("KAkQDww0AAQ="));
	}

	/// <summary>
	/// HomeScene.Start writes 1 here on every visit to the home screen.
	/// </summary>
	public static void SetToSelectScene (int scene)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("MQc7JgUnBhw7IAwsADcuMQYv"), scene);
	}

	public static int GetToSelectScene ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("MQc7JgUnBhw7IAwsADcuMQYv"));
	}

	public static void SetUsedInapp (int inapp)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("MBsNJyAsBBgY"), inapp);
	}

	public static int GetUsedInapp ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("MBsNJyAsBBgY"));
	}

	public static void SetNumberBulletShoot (int number)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("Kx0FIQwwJx0ELww2NgAHLB0="), number);
	}

	public static int GetNumberBulletShoot ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("Kx0FIQwwJx0ELww2NgAHLB0="));
	}

	/// <summary>
	/// LevelItemObj.OnClick resets this to 3 before loading a level.
	/// </summary>
	public static void SetNumberLifePlayer (int number)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("NgclIgclJh0JDQ43CgErKwYr"), number);
	}

	public static int GetNumberLifePlayer ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("NgclIgclJh0JDQ43CgErKwYr"));
	}

	public static void SetTypeBullet (int type)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("MREYJis3CQQNNzoqCgcc"), type);
	}

	public static void SetNumChange (int numChange)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("Kx0FIQwwOgsAIgclAA=="), numChange);
	}

	public static int GetNumChange ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("Kx0FIQwwOgsAIgclAA=="));
	}

	public static int GetTypeBullet ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("MREYJis3CQQNNzoqCgcc"));
	}

	public static void SetShield (int type)
	{
		PlayerPrefs.SetInt (EncryptManager.getInstance ().decode ("NgABJgUmOjgEIhAnFw=="), type);
	}

	public static int GetShield ()
	{
		return PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("NgABJgUmOjgEIhAnFw=="));
	}
}
