/*
 * Runs the subscription flow's PlayMaker actions against SubscriptionServer. Each test chains
 * actions into one FSM, runs it for a frame and compares the received events with an expected
 * string, with the isTrueEvent and isFalseEvent pair shortened to T and F. Server switches such as
 * Offline, Version, Location and MultipleLogin select outcomes, and the shared SubscriptionProfile
 * and DBManager hold what the actions store. The constructor gives each test fresh
 * SubscriptionSettings. Register puts a number through the code request and verification for tests
 * that need a registered profile.
 */
using System.Linq;
using com.ootii.Messages;
using HutongGames.PlayMaker;
using Lantevia.Games;
using Lantevia.Subscription;
using SIS;
using Subscription;
using Subscription.Internal;
using UnityEngine;
using Xunit;

namespace Games.Tests {
	public class SubscriptionTests : EngineTest {
		/// <summary>
		/// An 11-digit number starting with 09, which is the valid form named in the registration
		/// error message.
		/// </summary>
		const string N = "09171234567";
		const string Offline = "Cannot reach the server.";

		public SubscriptionTests() {
			SubscriptionSettings.Instance = new SubscriptionSettings();
		}

		static SubscriptionProfile Profile => SubscriptionProfileManager.instance.profile;

		// The actions as states "0", "1", ... of one FSM: each event field sends the event of its name, and every
		// event and FINISHED lead on to the next state ("End" after the last). Started and run for one frame.
		static PlayMakerFSM Chain(params FsmStateAction[] actions) {
			var go = new GameObject("FSM");
			// The object stays inactive during setup so the FSM cannot run before its states and
			// start state exist.
			go.SetActive(false);
			var fsm = go.AddComponent<PlayMakerFSM>();
			fsm.AddState("End");
			for (int i = 0; i < actions.Length; i++) {
				string next = i + 1 < actions.Length ? "" + (i + 1) : "End";
				fsm.AddState("" + i, actions[i]);
				fsm.AddTransition("" + i, "FINISHED", next);
				// Each public FsmEvent field gets an event named after the field, so
				// ReceivedEvents reads as names such as isSuccess.
				foreach (var f in actions[i].GetType().GetFields().Where(f => f.FieldType == typeof(FsmEvent))) {
					f.SetValue(actions[i], new FsmEvent(f.Name));
					fsm.AddTransition("" + i, f.Name, next);
				}
			}
			fsm.StartState = "0";
			go.SetActive(true);
			RunFrames(1);
			return fsm;
		}

		static string Events(PlayMakerFSM fsm) {
			return string.Join(" ", fsm.ReceivedEvents).Replace("isTrueEvent", "T").Replace("isFalseEvent", "F");
		}

		// The number verified on the server and set as the profile's.
		static void Register(string number) {
			SubscriptionClientAPI.GetVerificationCode(false, number, r => { }, e => { });
			// Submits the code the server sent for this number, so verification succeeds.
			SubscriptionClientAPI.VerifyNumber(SubscriptionServer.SentCode(number), number, r => { }, e => { });
			Profile.MobileNumber = number;
		}

		[Theory]
		[InlineData(2f, "JP", false, "isSuccess T F", null)]
		[InlineData(3f, "PH", false, "isSuccess F T", null)]
		[InlineData(2f, "PH", true, "isFailed F F", Offline)]
		public void LocationAndVersion_StoredThenBranchedOn(float version, string location, bool offline, string events, string error) {
			SubscriptionSettings.Instance.ServerVersion = 2f;
			SubscriptionServer.Version = version;
			SubscriptionServer.Location = location;
			SubscriptionServer.Offline = offline;
			FsmFloat v = 0f;
			var gate = new OpenLocationAndVersionGate { version = v };
			// A server version of 2 matches the settings and gives T, and PH gives T on
			// IsPHLocation. When offline, the gate fails with the Offline message, stores no
			// location, and both checks read F.
			var fsm = Chain(gate, new IsVersionCorrect { version = v }, new IsPHLocation());
			Assert.Equal(events, Events(fsm));
			Assert.Equal(offline ? null : location, SubscriptionProfileManager.instance.Location);
			Assert.Equal(error, gate.errorMessage.Value);
		}

		[Fact]
		public void Registration_CodeFromTheSubmittedField_RegistersTheNumber() {
			FsmString code = "";
			var fsm = Chain(new OpenRegisterGate { mobileNumber = N }, new ListenInputField { inputFieldName = "code", saveInputField = code },
				new OpenVerifyGate { mobileNumber = N, verificationCode = code }, new IsFreshRegistered(), new IsRegistered());
			// The FSM waits in state 1 for the code field to be submitted, and the number is
			// already cached.
			Assert.Equal("1", fsm.ActiveStateName);
			Assert.Equal(N, SubscriptionProfileManager.instance.CachedMobileNumber);

			string sent = SubscriptionServer.SentCode(N);
			MessageDispatcher.SendMessage("INPUTFIELD_SUBMIT_code", sent);
			RunFrames(1);
			Assert.Equal("isSuccess isSuccess T T", Events(fsm));
			Assert.Equal("End", fsm.ActiveStateName);
			Assert.Equal(N, Profile.MobileNumber);

			// Once the listener has finished, a later submission leaves code unchanged.
			MessageDispatcher.SendMessage("INPUTFIELD_SUBMIT_code", "999999");
			Assert.Equal(sent, code.Value);
		}

		[Theory]
		[InlineData("0917123", "isFailed isFailed F F", "Enter a mobile number of 11 digits starting with 09 or 12 starting with 639.")]
		[InlineData(N, "isSuccess isFailed F F", "The verification code is incorrect.")]
		public void Registration_BadNumberOrWrongCode_FailsWithMessage(string number, string events, string error) {
			FsmString message = "";
			// A short number fails both gates. A valid number passes registration, but the wrong
			// code fails verification. Neither case sets the profile number.
			var fsm = Chain(new OpenRegisterGate { mobileNumber = number, errorMessage = message },
				new OpenVerifyGate { mobileNumber = number, verificationCode = "wrong", errorMessage = message },
				new IsRegistered(), new IsFreshRegistered());
			Assert.Equal(events, Events(fsm));
			Assert.Equal(error, message.Value);
			// Only a number accepted by OpenRegisterGate is cached.
			Assert.Equal(number == N ? N : null, SubscriptionProfileManager.instance.CachedMobileNumber);
			Assert.Null(Profile.MobileNumber);
		}

		[Theory]
		[InlineData("09171234567", "isSuccess T isGlobeEvent", null)]
		[InlineData("639181234567", "isSuccess T isSmartEvent", null)]
		[InlineData("09221234567", "isSuccess T isSunEvent", null)]
		[InlineData("09001234567", "isFailed F isOthers", "No supported carrier serves 09001234567.")]
		public void Telco_LookedUpForTheProfileNumber_ThenBranchedOn(string number, string events, string error) {
			Profile.MobileNumber = number;
			var gate = new OpenTelcoCheckGate();
			// Each of the first three numbers gives its own carrier event. 0900 matches none,
			// which gives isOthers, F and an error naming the number.
			var fsm = Chain(gate, new IsTelcoSet(), new IsTelco());
			Assert.Equal(events, Events(fsm));
			Assert.Equal(error, gate.errorMessage.Value);
		}

		[Theory]
		[InlineData("", "isFailed isSuccessEvent F T F F F F isFailed")]
		[InlineData("trial", "isFailed isSuccessEvent T F T T F T isFailed")]
		[InlineData("trial again", "isFailed isSuccessEvent T F F T F F isFailed")]
		[InlineData("paid", "isFailed isSuccessEvent T F F F F T isFailed")]
		[InlineData("promo", "isSuccess isSuccessEvent T F F F T T isFailed")]
		public void SubscriptionStatus_ImportedThenBranchedOn_SubscribeStaysUnpaid(string setup, string events) {
			Register(N);
			if (setup.StartsWith("trial")) SubscriptionServer.StartTrial(N);
			// A second status fetch makes the running trial read as ongoing but no longer just
			// started, which flips IsTrialStarted and IsFreshSubscribe to F.
			if (setup == "trial again") SubscriptionClientAPI.GetSubscriptionStatus(null, r => { }, e => { });
			if (setup == "paid") SubscriptionServer.MarkSubscribed(N);
			if (setup == "promo") SubscriptionServer.AddPromoCode("P1");
			var promo = new OpenPromoCodeGate { promoCode = "P1" };
			var subscribe = new OpenSubscribeGate();
			// Subscribe always fails for lack of load, so every case ends in isFailed.
			var fsm = Chain(promo, new OpenSubCheckGate(), new IsSubscribed(), new IsInsufficientLoad(), new IsTrialStarted(),
				new IsTrialOnGoing(), new IsPromoCodeActive(), new IsFreshSubscribe(), subscribe);
			Assert.Equal(events, Events(fsm));
			Assert.Equal(setup == "promo" ? null : "This promo code is not valid.", promo.errorMessage.Value);
			Assert.Equal("Not enough load to subscribe.", subscribe.errorMessage.Value);
		}

		[Theory]
		[InlineData(true, false, "isMultipleLoginEvent", null)]
		[InlineData(false, true, "isFailedEvent", Offline)]
		public void SubscriptionCheck_Errors(bool multipleLogin, bool offline, string events, string error) {
			Register(N);
			SubscriptionServer.MultipleLogin = multipleLogin;
			SubscriptionServer.Offline = offline;
			var gate = new OpenSubCheckGate();
			// MultipleLogin and Offline each end the check in its own event without storing a
			// status code.
			var fsm = Chain(gate);
			Assert.Equal(events, Events(fsm));
			Assert.Equal(error, gate.errorMessage.Value);
			Assert.Null(Profile.StatusCode);
		}

		[Theory]
		[InlineData(true, SubscriptionFlow.DIRECT, SubscriptionAPKType.GENERAL, "T F F")]
		[InlineData(false, SubscriptionFlow.TRIAL_PERIOD, SubscriptionAPKType.WOOT, "F T T")]
		public void Settings_BranchedOn_AndApkUrlOpened(bool enabled, SubscriptionFlow flow, SubscriptionAPKType apk, string events) {
			var settings = SubscriptionSettings.Instance;
			settings.IsEnabled = enabled;
			settings.SubscriptionFlow = flow;
			settings.APK = apk;
			settings.APKUrl = "file:///apk/" + apk;
			// IsWoot is T only for the WOOT APK. OpenApkUrl opens the configured URL, and the test
			// reads it from Application.OpenedUrls.
			var fsm = Chain(new IsSubscriptionEnabled(), new IsTrialBased(), new IsWoot(), new OpenApkUrl());
			Assert.Equal(events, Events(fsm));
			Assert.Equal("End", fsm.ActiveStateName);
			Assert.Equal(settings.APKUrl, Application.OpenedUrls.Last());
		}

		[Theory]
		[InlineData(true, false, false, "isRealWorldEvent")]
		[InlineData(false, true, false, "isRealWorldEvent")]
		[InlineData(false, false, false, "isInGameEvent")]
		[InlineData(true, true, true, "isInGameEvent")]
		public void MysteryBox_RealWorldOnlyWhenServerSaysOrForced(bool realWorld, bool force, bool offline, string events) {
			SubscriptionServer.RealWorldReward = realWorld;
			SubscriptionServer.Offline = offline;
			// The real-world event needs the server's flag or forceRealWorld, and being offline
			// overrides both.
			var fsm = Chain(new OpenMysteryBoxGate { forceRealWorld = force });
			Assert.Equal(events, Events(fsm));
		}

		[Theory]
		[InlineData(true, "isSuccessEvent T F T F", 50)]
		[InlineData(false, "isSuccessEvent F F F F", 40)]
		public void SaveData_SentOnceSynced_DownloadedElsewhere_ThenDailyRewardClaimed(bool synced, string events, int gems) {
			Register(N);
			Profile.IsDataSynced = synced;
			Profile.DailyReward = 10;
			// The first device checks in, and its sync state decides whether its data and 10-gem
			// reward reach the next device.
			Chain(new OpenSubCheckGate());

			// The same number on another device.
			SubscriptionProfileManager.instance.profile = new SubscriptionProfile { MobileNumber = N };
			DBManager.SetFunds("gems", 40);
			// With synced data, the new device needs a sync, downloads it, finds the 10-gem reward
			// and claims it (40 to 50), after which none remains. Otherwise nothing arrives and
			// gems stay 40.
			var fsm = Chain(new OpenSubCheckGate(), new NeedDataSync(), new DownloadSaveData(), new NeedDataSync(),
				new HasDailyReward(), new ClaimDailyReward(), new HasDailyReward());
			Assert.Equal(events, Events(fsm));
			Assert.Equal(gems, DBManager.GetFunds("gems"));
			Assert.Equal(0, Profile.DailyReward);
		}

		[Theory]
		[InlineData(true, "T")]
		[InlineData(false, "F")]
		public void DailyReward_ZeroIsNone_UnlessForced(bool force, string events) {
			// A fresh profile has a zero reward, which reads as none unless isForce is set.
			var fsm = Chain(new HasDailyReward { isForce = force });
			Assert.Equal(events, Events(fsm));
			Assert.Equal("End", fsm.ActiveStateName);
		}

		[Theory]
		[InlineData(1, SubscriptionAPKType.GENERAL, "F F")]
		[InlineData(3, SubscriptionAPKType.GENERAL, "T F")]
		[InlineData(3, SubscriptionAPKType.WOOT, "F F")]
		public void RateUs_ShownAfterEnoughEvents_UntilRated(int logs, SubscriptionAPKType apk, string events) {
			SubscriptionSettings.Instance.APK = apk;
			UniRate.Instance.eventsUntilPrompt = 2;
			// Three logs pass the threshold of 2 and leave a count of 1, while one log leaves 1
			// without passing it.
			for (int i = 0; i < logs; i++) new UniRateLogEventAction().Execute(null);
			Assert.Equal(1, UniRate.Instance.eventCount);

			var fsm = Chain(new UniRateCanRate(), new UniRateDidRate(), new UniRateCanRate());
			// The three actions yield two T/F events. T appears only after three logs on the
			// GENERAL APK.
			Assert.Equal(events, Events(fsm));
			Assert.True(PlayerPrefs.HasKey("AlreadyRated"));
		}
	}
}
