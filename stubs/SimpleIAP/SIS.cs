// Stand-in for Simple IAP System (SIS): in-memory funds and player data, and the item catalogue; it stores, it never bills.
using System.Collections.Generic;
using SimpleJSON;

namespace SIS {
	public static class DBManager {
		static readonly Dictionary<string, int> _funds = new Dictionary<string, int>();
		static readonly Dictionary<string, JSONNode> _playerData = new Dictionary<string, JSONNode>();

		public static int GetFunds(string currency) {
			return _funds.TryGetValue(currency, out int amount) ? amount : 0;
		}

		public static void SetFunds(string currency, int amount) {
			_funds[currency] = amount;
		}

		public static JSONNode GetPlayerData(string key) {
			return _playerData.TryGetValue(key, out JSONNode node) ? node : JSONNode.Missing;
		}

		public static void SetPlayerData(string key, JSONNode value) {
			_playerData[key] = value;
		}

		public static void IncrementPlayerData(string key, int amount) {
			_playerData[key] = new JSONData(GetPlayerData(key).AsInt + amount);
		}

		// Host/test: forget all funds and player data.
		public static void Clear() {
			_funds.Clear();
			_playerData.Clear();
		}
	}

	public class IAPManager {
		static IAPManager _instance;

		public List<IAPGroup> IAPs = new List<IAPGroup>();

		public static IAPManager GetInstance() {
			if (_instance == null) {
				_instance = new IAPManager();
			}
			return _instance;
		}
	}

	public class IAPGroup {
		public string id;
		public List<IAPObject> items = new List<IAPObject>();
	}

	public class IAPObject {
		public string id;
	}
}
