/*
 * Sends a Back event to the main menu state machine when Escape is pressed. It stays silent while
 * any DoozyUI notification exists in the scene, or after SetDisabled until SetEnabled is called.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
using DoozyUI;

namespace Lantevia.Games
{

    public class BackButtonHandler : MonoBehaviour
    {
        public FSMUtility util;
        public FSMOwner mainMenuFsm;

        private bool isDisabled = false;

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Any UINotification found in the scene suppresses the Back event for this press.
                UINotification notification = FindObjectOfType<UINotification>();
                if (notification == null && isDisabled == false)
                {
                    Debug.Log("back event called");
                    mainMenuFsm.SendEvent("Back");
                }
            }
        }

        public void SetDisabled()
        {
            isDisabled = true;
        }

        public void SetEnabled()
        {
            isDisabled = false;
        }
    }
}
