/*
 * Invokes onNormalMatch whenever ChainMethod reports a match attempt for a marble type other than
 * Marbletype.Null. It subscribes in OnEnable and unsubscribes in OnDisable, so a disabled object
 * stops receiving the static event.
 */
using UnityEngine.Events;
using UnityEngine;
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;

namespace Lantevia.Games {
    public class NormalMatchEvent : MonoBehaviour {
	    [SerializeField]
	    private UnityEvent onNormalMatch;

	    void HandleMatch (Marbletype marbleType) {
		    if (marbleType != Marbletype.Null && onNormalMatch != null) {
			    onNormalMatch.Invoke();
		    }
	    }
	    
	    private void OnEnable () {
	        ChainMethod.OnMatchAttempt += HandleMatch;
        }

	    private void OnDisable () {
	        ChainMethod.OnMatchAttempt -= HandleMatch;
        }
    } // NormalMatchEvent class
} // namespace Lantevia.Games
