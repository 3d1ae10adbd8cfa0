// Stand-in for the subscription SDK's JsonFx serializer: hands on to System.Text.Json over public fields.
using System.Text.Json;

namespace Subscription.Serialization.JsonFx {
	public static class JsonReader {
		internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public static T Deserialize<T>(string text) {
			return string.IsNullOrEmpty(text) ? default(T) : JsonSerializer.Deserialize<T>(text, Options);
		}
	}

	public static class JsonWriter {
		public static string Serialize(object value) {
			return JsonSerializer.Serialize(value, JsonReader.Options);
		}
	}
}
