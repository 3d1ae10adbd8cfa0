/*
 * Invokes OnLostFocus when the application loses focus.
 */
using UnityEngine.Events;
using UnityEngine;
using DarkTonic.MasterAudio;

namespace Lantevia.Games {
    public class OnApplicationLoseFocus : MonoBehaviour {
	    public UnityEvent OnLostFocus;
	    
	    private void OnApplicationFocus (bool focus) {
			if (!focus) {
	            // Time.deltaTime is zero while the time scale is zero, so a game already paused
	            // that way does not fire the event.
	            if (Time.deltaTime > 0) {
	                    OnLostFocus.Invoke();
	            }
	        }
	    }
    }
}
