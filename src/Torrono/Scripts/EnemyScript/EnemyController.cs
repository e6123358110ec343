/*
 * Tracks an enemy's hit points and pays out its score once when it dies.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public float power, hp;
	public int numScore;

	public void updateHP (float hpMinus)
	{
		// Hits after death are ignored, so the score is added only once even if more hits land
		// before Destroy takes effect.
		if (hp <= 0)
			return;
		hp -= hpMinus;
		if (hp <= 0) {
			MainScene.Instance.StartAddScore (numScore);
			Destroy (gameObject);
		}
	}
}
