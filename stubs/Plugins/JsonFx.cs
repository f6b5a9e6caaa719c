// Stand-in for JsonFx's JsonReader, handing on to LitJson.
using LitJson;

namespace JsonFx.Json {
	public class JsonReader {
		/// <summary>Maps the JSON text onto a new T's public fields and properties by name.</summary>
		public static T Deserialize<T>(string value) {
			return JsonMapper.ToObject<T>(value);
		}
	}
}
