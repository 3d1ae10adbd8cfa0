/*
 * Gives UI buttons two entry points: one plays a MasterAudio sound by clip name, the other
 * broadcasts the global UseActiveRelic event.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using XScripts.Events;

namespace Lantevia.Games {
	public class ActivateRelicButtonHook : MonoBehaviour {

		public void CallPlaySound (string clipName) {
            MasterAudio.PlaySound(clipName);
        }

		public void CallUseRelic () {
			XMessaging.BroadcastGlobalEvent("UseActiveRelic");
		}
	}
} // namespace Lantevia.Games
