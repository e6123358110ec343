/*
 * JSON helpers built on JsonFx, plus the plain data classes that level text assets are read into.
 */
using UnityEngine;
using System;
using JsonFx.Json;

public class LevelLoader : MonoBehaviour
{
	public static T ParserDataFromTxtFile<T> (string from_file_txt)
	{
		// Resources.Load takes a path relative to a Resources folder without the extension; if
		// nothing is found, txtAsset is null and reading .text throws.
		TextAsset txtAsset = Resources.Load (from_file_txt, typeof(TextAsset)) as TextAsset;
		return JsonFx.Json.JsonReader.Deserialize <T> (txtAsset.text);
	}

	//Export Data from Object to Text JSON
	public static string ExportDataString<T> (T inputDataObj)
	{
		return JsonFx.Json.JsonWriter.Serialize (inputDataObj);
	}
	//Parser Data from Text JSON to Object
	public static T ParserDataFromJsonString<T> (string json)
	{
		return JsonFx.Json.JsonReader.Deserialize <T> (json);
	}
}

//Class Data
public class LevelData
{
	public Enemy[] enemies;

	public class Enemy
	{
		public string enemy_name;
		public float time;
		public string pathStart;
		/// <summary>
		/// Stored as a string, not a number, so callers must parse it.
		/// </summary>
		public string number;
	}
}

public class EnemyItemData
{
	public EnemyItem[] listEnemyItem;

	public class EnemyItem
	{
		public string item_name;
		public int numEnemy;
	}
}
