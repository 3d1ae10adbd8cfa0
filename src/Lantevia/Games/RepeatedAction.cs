/*
 * While activated, invokes OnActive every frame from Update or every physics step from
 * FixedUpdate, depending on the serialized update type; Activate turns the repetition on and off,
 * and the serialized start state lets it begin already running.
 */
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;

namespace Lantevia.Games {
    public class RepeatedAction : MonoBehaviour
    {
        private enum UpdateType {
            ON_UPDATE,
            ON_FIXED_UPDATE
        }

        [SerializeField] 
        private UpdateType _updateType;

        [SerializeField]
        private bool _isActivated = false;

        public UnityEvent OnActive;

        public bool IsActivated {
            get => _isActivated;
            private set => _isActivated = value;
        }

        public void Activate(bool active) {
            IsActivated = active;
        }

        public void Update() {
            if (!IsActivated)
                return;

            // Each callback checks its own type, so only one of Update and FixedUpdate invokes the
            // event.
            if (_updateType == UpdateType.ON_UPDATE && OnActive != null)
                OnActive.Invoke();
        }

        public void FixedUpdate() {
            if (!IsActivated)
                return;

            if (_updateType == UpdateType.ON_FIXED_UPDATE && OnActive != null)
                OnActive.Invoke();
        }
    }
}
