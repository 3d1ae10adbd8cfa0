// Stand-in for UniRate (app-store rating prompt): counts the logged events; there is no store.
using UnityEngine;

public class UniRate : MonoBehaviour {
	static UniRate _instance;
	public int eventCount;
	public int eventsUntilPrompt = 3;

	public static UniRate Instance {
		get {
			if (_instance == null) _instance = new GameObject("[UniRate]").AddComponent<UniRate>();
			return _instance;
		}
	}

	public void LogEvent(bool canPromptForRating) { eventCount++; }
}
