/*
 * Holds a new-player flag on the title screen and passes it to PlayMaker state machines through
 * two custom actions. CallNewPlayerTick sets the flag when no TutorialDone key exists, and
 * TitleLoadingSwitchFlow reads it to send NEW or OLD. CheckBloomSettings writes a default of 1 to
 * the bloom preference only if that key is absent.
 */
using UnityEngine;
using Data;
using HutongGames.PlayMaker;

namespace Lantevia.Games
{
    public class TitleLoadingHook : MonoBehaviour
    {
        /// <summary>
        /// Only ever set to true; nothing in this class clears it.
        /// </summary>
        private bool isNewPlayer = false;

        public StringVariable bloomPrefsKey;

        // Start is called before the first frame update
        void Start()
        {

        }

        public void CheckBloomSettings()
        {
            if (!PlayerPrefs.HasKey(bloomPrefsKey.Value))
            {
                PlayerPrefs.SetInt(bloomPrefsKey.Value, 1);
            }

        }

        public bool GetIsNewPlayer()
        {
            return isNewPlayer;
        }

        public void TickIsNewPlayer()
        {
            isNewPlayer = true;
        }

        public void SwitchFlow()
        {
            if (isNewPlayer)
            {

            }

        }

    }

    [ActionCategory("Lantevia - Scene Management")]
    public class TitleLoadingSwitchFlow : FsmStateAction
    {
        // Code that runs on entering the state.
        public FsmGameObject loadingHook;
        public override void OnEnter()
        {
            Debug.Log("attempt to enter switcheroo");
            // The loadingHook object needs a TitleLoadingHook component, otherwise GetComponent
            // returns null and this line throws.
            bool isNewPlayer = loadingHook.Value.GetComponent<TitleLoadingHook>().GetIsNewPlayer();

            if (isNewPlayer)
            {
                Fsm.Event("NEW");
            }
            else
            {
                Fsm.Event("OLD");
            }

            Finish();

        }

    }

    [ActionCategory("Lantevia - Scene Management")]
    public class CallNewPlayerTick : FsmStateAction
    {

        public override void OnEnter()
        {
            if (!PlayerPrefs.HasKey("TutorialDone"))
            {
                // Finds the first active TitleLoadingHook in the scene; for NEW to be sent, this
                // action has to run before TitleLoadingSwitchFlow.
                UnityEngine.Object.FindObjectOfType<TitleLoadingHook>().TickIsNewPlayer();
            }

            Finish();

        }

    }




}
