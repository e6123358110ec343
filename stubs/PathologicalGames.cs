// Stand-in for PathologicalGames' PoolManager: named pools that hand out instances of named prefabs,
// reusing an inactive one before a new copy is made. The host registers the pools and their prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> ();
	}

	public class SpawnPool
	{
		public readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		readonly List<KeyValuePair<GameObject, Transform>> spawned = new List<KeyValuePair<GameObject, Transform>> ();

		public Transform Spawn (string prefabName)
		{
			return Spawn (prefabName, Vector3.zero, Quaternion.identity);
		}

		public Transform Spawn (string prefabName, Vector3 pos, Quaternion rot)
		{
			GameObject prefab;
			if (!prefabs.TryGetValue (prefabName, out prefab)) {
				Debug.Log ("SpawnPool has no prefab " + prefabName);
				return null;
			}
			Transform instance = spawned.Find (s => s.Key == prefab && s.Value != null && !s.Value.gameObject.activeSelf).Value;
			if (instance == null) {
				instance = ((GameObject)Object.Instantiate (prefab, pos, rot)).transform;
				spawned.Add (new KeyValuePair<GameObject, Transform> (prefab, instance));
			}
			instance.gameObject.SetActive (true);
			instance.localPosition = pos;
			instance.rotation = rot;
			return instance;
		}
	}
}
