// Stand-in for SimpleJSON: player-data nodes holding one text value, as the Simple IAP System stores them.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON {
	public class JSONNode {
		// What a key never set gives: compares equal to null, yet reads as an empty value.
		internal static readonly JSONNode Missing = new JSONNode();

		protected string _value = "";

		public string Value {
			get { return _value; }
		}

		public int AsInt {
			get {
				int.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
				return result;
			}
		}

		// The node read as a JSON object (its ToString gives the object's text), or null when it holds none.
		public JSONNode AsObject {
			get {
				try {
					using (JsonDocument doc = JsonDocument.Parse(_value ?? "")) {
						return doc.RootElement.ValueKind == JsonValueKind.Object ? this : null;
					}
				} catch (JsonException) {
					return null;
				}
			}
		}

		public override string ToString() {
			return _value;
		}

		public static implicit operator string(JSONNode node) {
			return node == null ? null : node._value;
		}

		public static bool operator ==(JSONNode a, object b) {
			return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b) {
			return !(a == b);
		}

		static bool IsNull(object node) {
			return node is null || ReferenceEquals(node, Missing);
		}
	}

	public class JSONData : JSONNode {
		public JSONData(string value) {
			_value = value;
		}

		public JSONData(int value) {
			_value = value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
