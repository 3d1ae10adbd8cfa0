/*
 * On Escape or a direct call, sends LATER and then CONTINUE to the PlayMaker FSM on the object
 * named RateUsFSM-Test, then hides the rate-us notification.
 */
using UnityEngine;
using DoozyUI;

namespace Lantevia.Games
{
    public class RateUsBackButtonHook : MonoBehaviour
    {
        public UINotification rateUsNotification;
        
        public void CallBackButton()
        {
            GameObject.Find("RateUsFSM-Test").GetComponent<PlayMakerFSM>().SendEvent("LATER");
            GameObject.Find("RateUsFSM-Test").GetComponent<PlayMakerFSM>().SendEvent("CONTINUE");
            rateUsNotification.HideNotification(true);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CallBackButton();
            }
        }
    }
}
