// Stand-in for the subscription SDK's player profile and its singleton manager component.
using Subscription;
using Subscription.ClientModels;
using Subscription.Internal;
using Subscription.Serialization.JsonFx;
using UnityEngine;

namespace Subscription.Internal {
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
		static T _instance;

		// The one in the scene, or a new one on its own GameObject.
		public static T instance {
			get {
				if (_instance == null) {
					_instance = FindObjectOfType<T>();
					if (_instance == null) {
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return _instance;
			}
		}
	}

	public class SubscriptionProfile {
		public string MobileNumber;
		public string Telco;
		public string StatusCode;
		public bool IsSubscribed;
		public bool IsFreshSubscription;
		public bool IsDataSynced;
		public bool IsShowRateUs;
		public int DailyReward;

		public bool IsRegistered {
			get { return !string.IsNullOrEmpty(MobileNumber); }
		}

		public bool IsTelcoSet {
			get { return !string.IsNullOrEmpty(Telco); }
		}
	}
}

public class SubscriptionProfileManager : SingletonMonoBehaviour<SubscriptionProfileManager> {
	public SubscriptionProfile profile = new SubscriptionProfile();

	public bool IsFreshRegistered { get; set; }
	public string CachedMobileNumber { get; set; }
	public string Location { get; set; }

	public bool IsNonPH {
		get { return Location != "PH"; }
	}

	// The server holds save data for the profile's number.
	public bool HasServerSaveData {
		get { return ServerSaveData() != null; }
	}

	// Replaces the profile with the one saved on the server; it is then in sync.
	public void LoadProfile() {
		string saveData = ServerSaveData();
		if (saveData != null) {
			profile = JsonReader.Deserialize<SubscriptionProfile>(saveData);
			profile.IsDataSynced = true;
		}
	}

	public string ExportSaveData() {
		return JsonWriter.Serialize(profile);
	}

	// Takes the server's status; with nothing saved on the server the local profile is the synced one.
	public void Import(GetSubscriptionStatusResult result) {
		profile.StatusCode = result.Status;
		profile.IsSubscribed = result.IsSubscribed;
		profile.IsFreshSubscription = result.IsFreshSubscription;
		if (!HasServerSaveData) {
			profile.IsDataSynced = true;
		}
	}

	string ServerSaveData() {
		string number = SubscriptionServer.Normalize(profile.MobileNumber);
		return number != null && SubscriptionServer.Accounts.TryGetValue(number, out SubscriptionServer.Account account) ? account.SaveData : null;
	}
}
