/*
 * On Start, numbers the level items from 1 upward in array order.
 */
using UnityEngine;

public class LevelList : MonoBehaviour
{
	public LevelItemObj[] levelItems;

	void Start ()
	{
		for (int i = 0; i < levelItems.Length; i++) {
			levelItems [i].SetLevel (i + 1);
		}
	}
}
