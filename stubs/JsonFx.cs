// Stand-in for JsonFx.Json, which no registry serves: it hands on to Newtonsoft.Json, which reads and
// writes public fields as LevelData and EnemyItemData have them.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T> (string value)
		{
			return JsonConvert.DeserializeObject<T> (value);
		}
	}

	public static class JsonWriter
	{
		public static string Serialize (object data)
		{
			return JsonConvert.SerializeObject (data);
		}
	}
}
