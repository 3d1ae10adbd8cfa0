/*
 * On each enable, sends the "Blocker Active" event to the assigned NodeCanvas state machine owner.
 */
using UnityEngine;
using UnityEngine.Events;
using NodeCanvas.StateMachines;
using TMPro;

namespace Lantevia.Games {
    public class BlockerActive : MonoBehaviour
    {
        public FSMOwner fsmDude;

        private void OnEnable()
        {
            fsmDude.SendEvent("Blocker Active");
        }
    }
}
