using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Through the scripts as the host joins them. Under the hidden-string placeholder every CacheGame key but the
// high score's is one key, so each assertion is written to hold with distinct keys too.
public class GameTests
{
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Application.loadedLevelName = null;
	}

	static string Decode (string hidden)
	{
		return EncryptManager.getInstance ().decode (hidden);
	}

	static T Get<T> (string name) where T : Component
	{
		return Host.Find (name).GetComponent<T> ();
	}

	[Fact]
	public void HomeStartsANewInstallAtLevelOneAndEscapeOpensTheExitPopup ()
	{
		Host.Load ("Home");
		Assert.Equal (1, CacheGame.GetMaxLevel ());
		Assert.False (Host.Find ("popupExit").activeSelf);
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter ();
		System.Console.SetOut (output);
		Host.Run ("key Escape");
		Host.Run ("key Escape");
		System.Console.SetOut (console);
		Assert.True (Host.Find ("popupExit").activeSelf);
		Assert.Single (System.Text.RegularExpressions.Regex.Matches (output.ToString (), "big banner"));
	}

	[Fact]
	public void HomeButtonsLoadTheGameAndOpenTheExitPopup ()
	{
		Host.Load ("Home");
		Host.Run ("playButton ButtonPlay");
		Assert.Equal (Decode ("Ng0EJgo2KQ0eJgU="), Application.loadedLevelName);
		Host.Run ("exitButton ButtonExit");
		Assert.True (Host.Find ("popupExit").activeSelf);
	}

	[Fact]
	public void SettingsFlipMusicAndSoundBetweenOneAndTwo ()
	{
		Host.Load ("Home");
		Host.Run ("show popupSetting");
		foreach (string[] setting in new[] { new[] { "MusicButton", "KB0bKgoUBAQdJg==" }, new[] { "SoundButton", "NgcdLQ0UBAQdJg==" } }) {
			for (int i = 0; i < 2; i++) {
				int before = PlayerPrefs.GetInt (Decode (setting [1]));
				Host.Run ("popupSetting " + setting [0]);
				Assert.Equal (before == 1 ? 2 : 1, PlayerPrefs.GetInt (Decode (setting [1])));
			}
		}
	}

	[Fact]
	public void LevelListNumbersItsItemsLocksThoseAboveTheMaxAndOpensTheGame ()
	{
		CacheGame.SetMaxLevel (3);
		Host.Load ("Levels");
		for (int i = 1; i <= 20; i++) {
			Assert.Equal (i, Get<LevelItemObj> ("level" + i).numLevel);
		}
		LevelItemObj open = Get<LevelItemObj> ("level3"), locked = Get<LevelItemObj> ("level4");
		Assert.True (open.GetComponent<BoxCollider> ().enabled);
		Assert.True (open.lNumLevel.gameObject.activeSelf);
		Assert.Equal (Decode ("") + 3, open.lNumLevel.text);
		Assert.False (locked.GetComponent<BoxCollider> ().enabled);
		Assert.False (locked.lNumLevel.gameObject.activeSelf);

		Host.Run ("level3 OnClick");
		Assert.Equal (3, CacheGame.GetCurrentLevel ());
		Assert.Equal (3, CacheGame.GetNumberLifePlayer ());
		Assert.Equal (Decode ("KAkBLQ=="), Application.loadedLevelName);
	}

	[Fact]
	public void LevelDataReadsFromResourcesAndRoundTripsThroughJson ()
	{
		LevelData data = LevelLoader.ParserDataFromTxtFile<LevelData> ("level1");
		Assert.Equal (2, data.enemies.Length);
		Assert.Equal ("boss", data.enemies [1].enemy_name);
		Assert.Equal (1.5f, data.enemies [0].time);
		string json = LevelLoader.ExportDataString (data);
		Assert.Equal (json, LevelLoader.ExportDataString (LevelLoader.ParserDataFromJsonString<LevelData> (json)));
	}

	[Fact]
	public void PlayerShipTakesAnItemLosesHpAndComesBackAfterDying ()
	{
		Host.Load ("Main");
		MainScene main = MainScene.Instance;
		PlayerController player = Get<PlayerController> ("player");
		player.shieldStart.SetActive (false);
		Host.Run ("hit player item");
		Assert.Equal (1, CacheGame.GetShield ());
		Assert.True (player.shieldStart.activeSelf);
		Assert.Null (Host.Find ("item"));

		player.UpdateHpPlayer (30);
		Assert.Equal (70, player.hp);
		Assert.Equal (-0.3f, main.tk2dClippedHpPlayer.ClipRect.x, 4);
		Assert.Equal (70 + Decode ("QA=="), main.lHpPlayer.text);

		CacheGame.SetNumberLifePlayer (2);
		player.UpdateHpPlayer (100);
		player.UpdateHpPlayer (100);
		Assert.Equal (-1f, main.tk2dClippedHpPlayer.ClipRect.x);
		Assert.Equal (1, CacheGame.GetNumberLifePlayer ());
		Assert.True (player == null);
		Assert.True (main.reloadPlayer.playerDied);
		Host.Wait (2);
		Assert.False (main.reloadPlayer.playerDied);
		Assert.Single (Engine.Objects, o => o.activeInHierarchy && o.GetComponent<PlayerController> () != null);
		Assert.False (Host.Find ("popupLose").activeSelf);
	}

	[Fact]
	public void ItemsGiveTheirBulletsAndTheShipFiresThem ()
	{
		Host.Load ("Main");
		ItemInEnemyManager item = new GameObject ("typeItem").AddComponent<ItemInEnemyManager> ();
		item.typeBullet = 4;
		item.SetItemToPlayer ();
		Assert.Equal (4, CacheGame.GetTypeBullet ());
		Assert.True (item == null);

		item = new GameObject ("countItem").AddComponent<ItemInEnemyManager> ();
		item.numberBullet = 2;
		item.SetItemToPlayer ();
		Assert.Equal (2, CacheGame.GetNumberBulletShoot ());
		PlayerController player = Get<PlayerController> ("player");
		player.ChangeTypeBullet ();
		player.ChangeNumberBullet ();
		Assert.Equal (2, MainScene.Instance.numBulletPlayerUse);
	}

	[Fact]
	public void BossTakesBulletsAndAtZeroHpScoresDropsAnItemAndShowsTheWinPopup ()
	{
		Host.Load ("Main");
		MainScene main = MainScene.Instance;
		BossController boss = Get<BossController> ("boss");
		Host.Run ("hit bullet boss");
		Assert.Equal (290, boss.hp);
		Assert.Equal (-10f / 300, boss.tk2dClippedHpBoss.ClipRect.x, 4);
		Assert.False (Host.Find ("bullet").activeSelf);

		Host.Run ("boss updateHP 290");
		boss.updateHP (10);
		Assert.Equal (boss.numScore, main.numScore);
		Assert.NotNull (Host.Find ("itemPrefab(Clone)"));
		Assert.False (main.enemyParentLvBoss.activeSelf);
		Assert.True (boss == null);
		Host.Wait (1);
		Assert.True (Host.Find ("popupWin").activeSelf);
	}

	[Fact]
	public void BulletDamagesAnEnemyAndKillsItForItsScore ()
	{
		Host.Load ("Main");
		EnemyController enemy = new GameObject ("enemy").AddComponent<EnemyController> ();
		enemy.gameObject.AddComponent<Collider2D> ();
		enemy.hp = 15;
		enemy.numScore = 50;
		Host.Run ("hit bullet item");
		Assert.True (Host.Find ("bullet").activeSelf);
		Host.Run ("hit bullet enemy");
		Assert.Equal (5, enemy.hp);
		Assert.False (Host.Find ("bullet").activeSelf);
		Assert.Equal (0, MainScene.Instance.numScore);

		Host.Run ("show bullet");
		Host.Run ("hit bullet enemy");
		enemy.updateHP (10);
		Assert.True (enemy == null);
		Assert.Equal (50, MainScene.Instance.numScore);
	}

	[Fact]
	public void WinPopupAddsTheBonusKeepsTheHighScoreAndUnlocksTheNextLevel ()
	{
		Host.Load ("Main");
		MainScene main = MainScene.Instance;
		CacheGame.SetCurrentLevel (5);
		CacheGame.SetMaxLevel (5);
		main.timePlay = 20;
		main.numBulletPlayerUse = 100;
		main.numScore = 700;
		Host.Run ("show popupWin");
		PopupGameWin win = Get<PopupGameWin> ("popupWin");
		Assert.True (main.isFinishLevel);
		Assert.Equal (6, CacheGame.GetMaxLevel ());
		Assert.Equal (1268 - 12 * 20 + 2168 - 5 * 100 + 10 * CacheGame.GetCurrentLevel (), win.scoreBonus);
		Assert.Equal (win.scoreBonus + 700, win.totalScore);
		Assert.Equal (win.totalScore, CacheGame.GetHighScore (CacheGame.GetCurrentLevel ()));

		CacheGame.SetCurrentLevel (110);
		Host.Run ("popupWin NextLevel");
		Assert.Equal (1, CacheGame.GetCurrentLevel ());
		Assert.Equal (Decode ("KAkBLQ=="), Application.loadedLevelName);
	}

	[Fact]
	public void WinBonusHasItsFloorsAndTheLastLevelUnlocksNothing ()
	{
		Host.Load ("Main");
		CacheGame.SetCurrentLevel (110);
		CacheGame.SetMaxLevel (110);
		MainScene.Instance.timePlay = 200;
		MainScene.Instance.numBulletPlayerUse = 1000;
		Host.Run ("show popupWin");
		Assert.Equal (110, CacheGame.GetMaxLevel ());
		Assert.InRange (Get<PopupGameWin> ("popupWin").scoreBonus - 1100, 30 + 25, 49 + 49);
	}

	[Fact]
	public void LosePopupKeepsTheHigherScoreAndRetryReloadsTheGame ()
	{
		foreach (int[] scores in new[] { new[] { 100, 500, 500 }, new[] { 900, 500, 900 } }) {
			Host.Load ("Main");
			CacheGame.SetCurrentLevel (4);
			CacheGame.SetHighScore (4, scores [0]);
			MainScene.Instance.numScore = scores [1];
			Host.Run ("show popupLose");
			Assert.True (MainScene.Instance.isFinishLevel);
			Assert.Equal (scores [2], CacheGame.GetHighScore (4));
		}
		Host.Run ("popupLose ButtonRetry");
		Assert.Equal (3, CacheGame.GetNumberLifePlayer ());
		Assert.Equal (Decode ("KAkBLQ=="), Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeAndTheClockAndResumeUndoesIt ()
	{
		Host.Load ("Main");
		Host.Wait (3);
		Assert.Equal (3, MainScene.Instance.timePlay);
		Host.Run ("mainScene ButtonPause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Host.Find ("popupPause").activeSelf);
		Assert.True (Host.Find ("cameraRoot").activeSelf);
		Host.Wait (2);
		Assert.Equal (3, MainScene.Instance.timePlay);

		Host.Run ("popupPause Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Host.Find ("popupPause").activeSelf);
		Assert.False (Host.Find ("cameraRoot").activeSelf);
	}

	[Fact]
	public void BackgroundMovesDownAndWrapsBackToTheTop ()
	{
		Host.Load ("Main");
		Transform background = Host.Find ("background").transform;
		float y = background.localPosition.y;
		Host.Wait (1);
		Assert.Equal (y - 1.26f, background.localPosition.y, 3);
		background.localPosition = new Vector3 (0, 0.01f, 10);
		Engine.Frame (0.1f);
		Assert.Equal (19.2f, background.localPosition.y);
	}

	[Fact]
	public void HighScoreIsKeptForEachLevelApart ()
	{
		CacheGame.SetHighScore (1, 10);
		CacheGame.SetHighScore (2, 20);
		Assert.Equal (10, CacheGame.GetHighScore (1));
		Assert.Equal (20, CacheGame.GetHighScore (2));
	}
}
