/*
 * Coordinates the selected relic with the meter and the input blocker through global XMessaging
 * events. On start it reads the saved relic index from PlayerPrefs, picks that relic's sound name,
 * and after a short delay switches to that relic, disables the activate button and moves the shape
 * clearers to the reference position. IncrementRelicMeter events become fill fractions,
 * RelicMeterFull enables the button, and UseActiveRelic starts the relic, resets the meter and
 * raises the blocker until the relic's RevertLock clears the static flag and sends
 * DeactivateBlocker.
 */
using System.Collections;
using Data;
using DoozyUI;
using NodeCanvas.StateMachines;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XScripts.Events;

namespace Lantevia.Games {
    public class RelicManager : MonoBehaviour
    {
        public Relic activeRelic;
        int currentMeterValue = 0;
        public OnMeterValueUpdated _onMeterValueUpdated;
        public OnMeterComplete _onMeterComplete;
        public OnRelicActivate _onRelicActivate;
        public UIButton activateRelicButton;
        public Graphic[] allButtonGraphics;
        public Relic[] allRelics;
        public GameObject blocker;
        public Image relicFullImage, relicBgImage;
        /// <summary>
        /// Static so RelicMeter and Relic can read and clear it without a reference; while true,
        /// RelicMeter drops new fill requests.
        /// </summary>
        public static bool isRelicStillActive = false;
        /// <summary>
        /// Incremented once per UseActiveRelic call.
        /// </summary>
        public int TimesActivated { get; protected set; }
        public RelicSettings _relicSettings;
        public SupermixManager _supermixManager;
        public SupermixManagerConfig _supermixConfig;
        public string ActiveRelicName { get; protected set; }

        /// <summary>
        /// Set by the SignalGameEnd event and cleared nowhere in this class; once true, UndoBlocker
        /// leaves the blocker shown and Relic skips sending DeactivateBlocker.
        /// </summary>
        bool isGameEnd = false;
        public bool IsGameEnd() {
            return isGameEnd;
        }

        private void OnEnable()
        {
            // These subscriptions mirror OnDisable one for one, so the listeners are removed while
            // disabled and added again on re-enable.
            ChainHandler.OnChain += HandleClearedMarbles;
            XMessaging.AddGlobalEventListener("IncrementRelicMeter", IncrementRelicMeter);
            XMessaging.AddGlobalEventListener("RelicMeterFull", OnRelicMeterFull);
            XMessaging.AddGlobalEventListener("ActivateBlocker", DoBlocker);
            XMessaging.AddGlobalEventListener("DeactivateBlocker", UndoBlocker);
            XMessaging.AddGlobalEventListener("SignalGameEnd", GameEnd);
            XMessaging.AddGlobalEventListener("UseActiveRelic", UseActiveRelic);
        }

        private void OnDisable()
        {
            ChainHandler.OnChain -= HandleClearedMarbles;
            XMessaging.RemoveGlobalEventListener("IncrementRelicMeter", IncrementRelicMeter);
            XMessaging.RemoveGlobalEventListener("RelicMeterFull", OnRelicMeterFull);
            XMessaging.RemoveGlobalEventListener("ActivateBlocker", DoBlocker);
            XMessaging.RemoveGlobalEventListener("DeactivateBlocker", UndoBlocker);
            XMessaging.RemoveGlobalEventListener("SignalGameEnd", GameEnd);
            XMessaging.RemoveGlobalEventListener("UseActiveRelic", UseActiveRelic);
        }

        private void GameEnd() {
            isGameEnd = true;
        }


        private void Start()
        {
            currentMeterValue = 0;
            // A missing key gives index 0; the saved index must be valid for relicSfxList here and
            // for allRelics and the description list once the coroutine runs.
            int selectedIdx = PlayerPrefs.GetInt(relicKey, 0);
            ActiveRelicSfx = relicSfxList[selectedIdx];
            StartCoroutine("WaitThenEnableButton");
        }
        IEnumerator WaitThenEnableButton()
        {
            // The relic switch and clearer placement run 0.05 seconds after Start rather than
            // inside it.
            yield return new WaitForSeconds(0.05f);
            int selectedIdx = PlayerPrefs.GetInt(relicKey, 0);
            SwitchActiveRelic(selectedIdx);

            // The button starts disabled and stays so until a RelicMeterFull event enables it.
            EnableButton(false);

            // Each shape clearer group is moved to the reference transform's world position.
            foreach (var shapeClearGroup in shapeClearerGroups) {
                shapeClearGroup.transform.position = new Vector3(relicPositionReference.position.x, relicPositionReference.position.y, relicPositionReference.position.z);
            }
            StopCoroutine("WaitThenEnableButton");
            yield break;
        }


        public Transform relicPositionReference;
        public Transform[] shapeClearerGroups;

        public Data.StringReference relicKey;
        public Transform relicBase;
        public string[] relicSfxList;
        public RelicSelectionSettings relicSelectionSettings;

        public void UseActiveRelic()
        {
            relicBase.localPosition = Vector3.zero;
            EnableButton(false);
            // For the relics shown, this stage only pauses timers; the relic's actual effect comes
            // later through RelicAnimationEnd and RealActivatePower.
            activeRelic.ActivatePower();

            // The meter is reset before isRelicStillActive is set, in the same call, so once the
            // flag is up every FillMeter call is dropped until Relic.RevertLock clears it.
            currentMeterValue = 0;
            // RelicMeter handles this event by zeroing its fill, counter and target.
            XMessaging.BroadcastGlobalEvent("ResetMeter");
            _onRelicActivate.Invoke();

            isRelicStillActive = true;
            DoBlocker();
            TimesActivated += 1;
        }

        /// <summary>
        /// Sound name for the saved relic, set in Start from relicSfxList and shared through the
        /// class.
        /// </summary>
        public static string ActiveRelicSfx; 

        void DoBlocker()
        {
            blocker.SetActive(true);
        }
        void UndoBlocker()
        {
            if (!isGameEnd)
            {
                blocker.SetActive(false);
            }
        }

        public void HandleClearedMarbles(System.Collections.Generic.IEnumerable<MarbletypeHolder> clearedMarbles)
        {
        }


        public void EnableButton(bool shouldEnable)
        {
            if (shouldEnable)
            {
                activateRelicButton.EnableButton();
                foreach (var graphic in allButtonGraphics)
                {
                    graphic.enabled = true;
                }
            }
            else
            {
                activateRelicButton.DisableButton();
                foreach (var graphic in allButtonGraphics)
                {
                    graphic.enabled = false;
                }
            }
        }

        void SwitchActiveRelic(int selected)
        {
            // Swaps the button's filler and background sprites for the chosen relic's and records
            // its display name from the selection settings at the same index.
            activeRelic = allRelics[selected];
            relicFullImage.sprite = activeRelic.buttonFiller;
            relicBgImage.sprite = activeRelic.buttonBg;
            FetchRelicDescription(selected);
        }

        public void RelicAnimationEnd() {
            // Second stage of a relic use, following ActivatePower from UseActiveRelic.
            activeRelic.RealActivatePower();
        }

        void OnRelicMeterFull()
        {
            // _onMeterComplete fires only while the button is still non-interactable, so
            // RelicMeterFull broadcasts arriving on later frames, after the button is enabled, do
            // not raise it again.
            if (activateRelicButton.Interactable == false)
            {
                _onMeterComplete.Invoke();
            }
            EnableButton(true);
        }

        void IncrementRelicMeter()
        {
            // Each charge adds 1 divided by the full count in floats: with a count of 4 every
            // event sends 0.25, so four charges reach 1. A count of 0 yields positive infinity,
            // which RelicMeter clamps to 1.
            _onMeterValueUpdated.Invoke((1f/((activeRelic.GetFullMeterCount()) * 1f)));
        }

        public void FetchRelicDescription(int index) {
            var activeRelicIndex = index;
            ActiveRelicName = relicSelectionSettings.relicDescriptions[activeRelicIndex].Name;
        }
    }

}
