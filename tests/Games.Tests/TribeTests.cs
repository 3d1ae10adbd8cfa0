/*
 * Tests the tribe feature against a two-tribe collection that the constructor registers under
 * TribalCollection.path, with agila at index 0 and buwaya at index 1, and every sprite named after
 * its tribe and field. Joining a tribe stores its id, which the PlayMaker checks, the sprite
 * setters and the menu image actions then read; unknown or missing tribes leave the images
 * unchanged. Scores are uploaded to the subscription leaderboard for the current tribe, then
 * fetched back as JSON and parsed in score order. Saved snapshots are checked for age and for
 * whether the player's tribe leads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Example;
using HutongGames.PlayMaker;
using Lantevia.Games;
using Lantevia.Games.PlayMakerActions;
using NodeCanvas.StateMachines;
using Subscription;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using State = Lantevia.Games.PlayMakerActions.FetchLeaderboardAction.LeaderboardState;

namespace Games.Tests {
	public class TribeTests : EngineTest {
		/// <summary>
		/// Built fresh for each test, because xUnit creates a new instance of the class per test.
		/// </summary>
		readonly TribalCollection _tribes;
		/// <summary>
		/// Records each raised event, as "event:sprite" or as plain text, in the order raised so
		/// that tests can compare the whole sequence.
		/// </summary>
		readonly List<string> _raised = new List<string>();

		public TribeTests() {
			_tribes = ScriptableObject.CreateInstance<TribalCollection>();
			var list = new List<TribalData>();
			foreach (var id in new[] { "agila", "buwaya" }) {
				var data = ScriptableObject.CreateInstance<TribalData>();
				Host.SetField(data, "_id", id);
				Host.SetField(data, "_name", id + " name");
				Host.SetField(data, "_description", id + " story");
				Host.SetField(data, "_color", id == "agila" ? Color.red : Color.blue);
				foreach (var field in new[] { "_icon", "_mainMenuImage", "_leaderboardIcon", "_memberFlair", "_image", "_logoRing" }) {
					// Sprite names join the id and the field, so "buwaya" and "_icon" give
					// "buwaya_icon", the name the asserts look for.
					Host.SetField(data, field, new Sprite { name = id + field });
				}
				list.Add(data);
			}
			Host.SetField(_tribes, "_tribes", list);
			Resources.Add(TribalCollection.path, _tribes);
		}

		/// <summary>
		/// Runs the action inside a one-state FSM for a single frame. Tests read the FSM's received
		/// events to see which branch the action took.
		/// </summary>
		static PlayMakerFSM Fsm(FsmStateAction action) {
			var go = new GameObject("Fsm");
			go.SetActive(false);
			var fsm = go.AddComponent<PlayMakerFSM>();
			fsm.AddState("S", action);
			fsm.StartState = "S";
			go.SetActive(true);
			Host.RunFrame(1f / 60f);
			return fsm;
		}

		static Image Image() {
			var image = new GameObject("Image").AddComponent<Image>();
			// A sprite named "old" marks an image that an action left untouched.
			image.sprite = new Sprite { name = "old" };
			return image;
		}

		void LoadSetters() {
			// Each setter is built inactive so its collection and events are in place before it
			// activates.
			T Setter<T>(params string[] events) where T : MonoBehaviour {
				var go = new GameObject(typeof(T).Name);
				go.SetActive(false);
				var setter = go.AddComponent<T>();
				Host.SetField(setter, "tribalCollection", _tribes);
				foreach (var name in events) {
					// SpriteEvent is looked up by name in the setters' assembly and cast to
					// UnityEvent<Sprite>; a null sprite is recorded as "null".
					var e = (UnityEvent<Sprite>)Activator.CreateInstance(typeof(TribeIconSetter).Assembly.GetType("Lantevia.Games.SpriteEvent"));
					e.AddListener(s => _raised.Add(name + ":" + (s == null ? "null" : s.name)));
					Host.SetField(setter, name, e);
				}
				go.SetActive(true);
				return setter;
			}
			// The call order fixes the order of the _raised entries: icon, then flair, then
			// leaderboard icon.
			Setter<TribeIconSetter>("onLoad").LoadTribeIcon();
			Setter<TribalFlairSetter>("onLoad").LoadTribeFlair();
			Setter<TribeLeaderboardIconSetter>("onLoad", "onTribeNotFound").LoadLeaderboardIcon();
		}

		/// <summary>
		/// Returns the sprite names that the three menu actions leave on their images; "old" means
		/// the action made no change.
		/// </summary>
		string[] SetImages() {
			var owner = new GameObject("Menu").AddComponent<FSMOwner>();
			var images = new[] { Image(), Image(), Image() };
			new SetTribeIconAction { _image = images[0], _tribalCollection = _tribes }.Execute(owner);
			new SetTribeMainMenuIcon { _image = images[1], _tribalCollection = _tribes }.Execute(owner);
			new SetTribeMainMenuIndicator { _image = images[2], _tribalCollection = _tribes }.Execute(owner);
			return images.Select(i => i.sprite.name).ToArray();
		}

		static string Board(params string[] entries) {
			return "{\"leaderboardEntries\":[" + string.Join(",", entries) + "]}";
		}

		static string Entry(string id, int score, int daysAgo) {
			// The date is the day only, in invariant culture, daysAgo days before now; the
			// snapshot age checks compare these dates.
			string date = DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			return "{\"id\":\"" + id + "\",\"score\":" + score + ",\"date\":\"" + date + "\"}";
		}

		static FetchLeaderboardAction Fetch(State state, FsmString text) {
			return new FetchLeaderboardAction { _leaderboardState = state, _ToSave = text, _onFetchSuccesful = new FsmEvent("fetched"), _onFetchError = new FsmEvent("error") };
		}

		static FSMOwner Upload(ScoreHandler score) {
			var graph = new GameObject("Results").AddComponent<FSMOwner>();
			new UploadScoreToLeaderboardAction { scoreHandler = score, onSaveSuccesful = "saved", onSaveError = "failed" }.Execute(graph);
			return graph;
		}

		[Fact]
		public void JoiningTheSelectedTribeStoresItAndTheMenusShowIt() {
			var go = new GameObject("TribeSelect");
			go.SetActive(false);
			var selector = go.AddComponent<TribalSelector>();
			Host.SetField(selector, "_tribalCollection", _tribes);
			go.SetActive(true);
			var check = new CheckIfHasTribeAction { _hasTribeEvent = new FsmEvent("yes"), _hasNoTribeEvent = new FsmEvent("no") };
			// With no tribe stored, the check raises only "no".
			Assert.Equal("no", Fsm(check).ReceivedEvents.Single());
			TribalData joined = null;
			Action<TribalData> onJoined = data => joined = data;
			// OnTribeJoined is static, so the handler is removed again to keep it from firing in
			// later tests.
			TribalSelector.OnTribeJoined += onJoined;
			selector.SetTribeIndex(1);
			selector.RegisterTribe();
			TribalSelector.OnTribeJoined -= onJoined;

			Assert.Same(_tribes.GetTribalData(1), joined);
			Assert.Equal("buwaya", TribalSelector.GetTribe());
			Assert.Equal("yes", Fsm(check).ReceivedEvents.Single());
			var name = new FsmString();
			// The name comes from the selector's index 1, which gives "buwaya name".
			Fsm(new GetTribeSelectorIndexedName { tribalSelector = selector, tribalCollection = _tribes, result = name });
			Assert.Equal("buwaya name", name.Value);
			LoadSetters();
			Assert.Equal(new[] { "onLoad:buwaya_icon", "onLoad:buwaya_memberFlair", "onLoad:buwaya_leaderboardIcon" }, _raised);
			Assert.Equal(new[] { "buwaya_icon", "buwaya_mainMenuImage", "buwaya_logoRing" }, SetImages());
		}

		[Fact]
		public void TheSelectionScreenShowsEachTribeByIndex() {
			var go = new GameObject("Tribes");
			go.SetActive(false);
			var getter = go.AddComponent<TribalDataGetter>();
			Host.SetField(getter, "_tribes", _tribes);
			// One S event instance serves the id, name and description events, so _raised shows
			// the calls in order.
			var texts = new UnityEvents.S();
			texts.AddListener(_raised.Add);
			getter.OnTribeIdRetrieved = getter.OnTribeNameRetrieved = getter.OnTribeDescriptionRetrieved = texts;
			var sprites = new TribalDataGetter.SpriteEvent();
			sprites.AddListener(sprite => _raised.Add(sprite.name));
			getter.OnTribeIconRetrieved = getter.OnTribeImageRetrieved = sprites;
			getter.OnTribeColorRetrieved = new TribalDataGetter.ColorEvent();
			getter.OnTribeColorRetrieved.AddListener(color => _raised.Add(color == Color.blue ? "blue" : "red"));
			go.SetActive(true);
			getter.GetTribeId(1);
			getter.GetTribeName(1);
			getter.GetTribeDescription(1);
			getter.GetTribeIcon(1);
			getter.GetTribeImage(1);
			getter.GetTribalColor(1);
			Assert.Equal(new[] { "buwaya", "buwaya name", "buwaya story", "buwaya_icon", "buwaya_image", "blue" }, _raised);

			var images = new[] { Image(), Image() };
			// Each image gets the icon of the tribe at its own index.
			Fsm(new InitializeTribeSelectionIconsAction { _imageComponents = images, _tribalCollection = _tribes });
			Assert.Equal(new[] { "agila_icon", "buwaya_icon" }, images.Select(i => i.sprite.name));
		}

		[Theory]
		[InlineData("agila", "agila")]
		[InlineData("Agila", null)]
		public void JoiningByIdStoresOnlyATribeOfTheCollection(string id, string stored) {
			// The id must match a collection id exactly, including case. "Agila" is refused with
			// an error log and nothing is stored.
			TribalSelector.RegisterTribe(id);
			Assert.Equal(stored, TribalSelector.GetTribe());
			Assert.Equal(stored == null, Debug.Messages.Contains("Error: Tribe not valid!"));
		}

		[Theory]
		[InlineData(null, "onTribeNotFound:null")]
		[InlineData("ghost", null)]
		public void WithoutAKnownTribeTheMenusKeepWhatTheyShow(string stored, string raised) {
			// With no stored tribe, only the leaderboard icon setter reports, through
			// onTribeNotFound with a null sprite. An id missing from the collection raises nothing
			// at all. In both cases the menu images keep "old".
			if (stored != null) SIS.DBManager.SetPlayerData(TribalSelector.dbId, new SimpleJSON.JSONData(stored));
			LoadSetters();
			Assert.Equal(raised == null ? new string[0] : new[] { raised }, _raised);
			Assert.Equal(new[] { "old", "old", "old" }, SetImages());
		}

		[Fact]
		public void TribeScoresAreUploadedAndTheLeaderComesFirst() {
			var round = Round.Build();
			round.Start();
			// One chain of three type-1 tiles; the totals below show that each upload of this
			// round's score credits 30.
			round.Chain(1, 1, 1);
			round.RunFrames(1);
			var events = new List<string>();
			// Each upload credits the tribe registered at that moment, so buwaya collects 60 and
			// agila 30.
			foreach (var id in new[] { "agila", "buwaya", "buwaya" }) {
				TribalSelector.RegisterTribe(id);
				events.AddRange(Upload(round.Score).ReceivedEvents);
			}
			Assert.Equal(new[] { "saved", "saved", "saved" }, events);
			// Ending the period moves these totals to the previous board, which the PREVIOUS fetch
			// reads.
			SubscriptionServer.EndLeaderboardPeriod();
			var text = new FsmString();
			Assert.Equal("fetched", Fsm(Fetch(State.PREVIOUS, text)).ReceivedEvents.Single());
			// Parsing orders the entries by score, highest first.
			Assert.Equal(new[] { "buwaya 60", "agila 30" }, Leaderboard.ParseToSortedLeaderboard(text.Value).Select(e => e.id + " " + e.score));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void UploadReportsAFailedRequestAndNeedsATribe(bool hasTribe) {
			if (hasTribe) TribalSelector.RegisterTribe("agila");
			// The request fails and "failed" is sent only when a tribe is stored and the server is
			// offline. Without a tribe the action sends no event at all.
			SubscriptionServer.Offline = hasTribe;
			var graph = Upload(new GameObject("Score").AddComponent<ScoreHandler>());
			Assert.Equal(hasTribe ? new[] { "failed" } : new string[0], graph.ReceivedEvents);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AFailedFetchOrAnEmptyBoardSendsTheError(bool offline) {
			// Saves agila's 30 to the current board and then ends the period. Offline, the
			// PREVIOUS fetch fails; online, the CURRENT board is empty. Both cases send "error"
			// and leave the text untouched.
			SubscriptionClientAPI.SaveLeaderboardStatus("agila", "30", result => { }, error => { });
			SubscriptionServer.EndLeaderboardPeriod();
			SubscriptionServer.Offline = offline;
			var text = new FsmString { Value = "kept" };
			Assert.Equal("error", Fsm(Fetch(offline ? State.PREVIOUS : State.CURRENT, text)).ReceivedEvents.Single());
			Assert.Equal("kept", text.Value);
		}

		[Fact]
		public void ASavedSnapshotIsFoundAndLoadsBack() {
			var check = new CheckIfHasSavedSnapshotAction { _onTrue = new FsmEvent("saved"), _onFalse = new FsmEvent("none") };
			Assert.Equal("none", Fsm(check).ReceivedEvents.Single());
			string text = Board(Entry("agila", 30, 0));
			// Saving and loading go through the same action, switched by state, and the loaded
			// text equals the saved text exactly.
			Fsm(new SaveLoadSnapshotAction { state = SaveLoadSnapshotAction.State.SAVE, _snapshot = text });
			Assert.Equal("saved", Fsm(check).ReceivedEvents.Single());
			var loaded = new FsmString();
			Fsm(new SaveLoadSnapshotAction { state = SaveLoadSnapshotAction.State.LOAD, _snapshot = loaded });
			Assert.Equal(text, loaded.Value);
		}

		[Theory]
		[InlineData(7, "old")]
		[InlineData(6, "fresh")]
		public void TheFetchedBoardIsOldFromTheDayThreshold(int daysAgo, string expected) {
			// The fetched current board is compared with a stored snapshot whose buwaya entry is
			// daysAgo days old. Seven days meets the 7-day threshold and counts as old; six days
			// does not.
			SubscriptionClientAPI.SaveLeaderboardStatus("agila", "30", result => { }, error => { });
			var fetched = new FsmString();
			Fsm(Fetch(State.CURRENT, fetched));
			var check = new CheckIfSnapshotIsOldAction {
				_dayThreshold = 7, _fetchedSnapshot = fetched, _storedSnapshot = Board(Entry("buwaya", 9, daysAgo), Entry("agila", 90, 0)),
				_OnTrue = new FsmEvent("old"), _OnFalse = new FsmEvent("fresh")
			};
			Assert.Equal(expected, Fsm(check).ReceivedEvents.Single());
		}

		[Theory]
		[InlineData("buwaya", "won")]
		[InlineData("agila", "lost")]
		public void ThePlayerTribeWinsWhenItLeadsTheSnapshot(string tribe, string expected) {
			TribalSelector.RegisterTribe(tribe);
			// buwaya wins with 60 over 30 even though it is listed second, so the winner is found
			// by score, not by entry order.
			var check = new CheckIfPlayerTribeWonAction {
				_snapshot = Board(Entry("agila", 30, 0), Entry("buwaya", 60, 0)), _onTrue = new FsmEvent("won"), _onFalse = new FsmEvent("lost")
			};
			Assert.Equal(expected, Fsm(check).ReceivedEvents.Single());
		}
	}
}
