/*
 * Animated relic meter: FillMeter raises a target fill, clamped to 1, and Update moves the image
 * fill toward it at incrementSpeed per second while the game timer runs, broadcasting
 * RelicMeterFull once the fill reaches 0.99. The ResetMeter global event empties it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XScripts.Events;

namespace Lantevia.Games {
    public class RelicMeter : MonoBehaviour
    {
        public Image meterFill;
        float targetValue = 0f;
        public float incrementSpeed = 100f;
        public GameTimer _gameTimer;
        int internalCounter = 0;
        float internalFillAmount = 0f;

        private void Update()
        {
            // Paused game time freezes the fill animation, so a pending target is reached only
            // after the timer resumes.
            if (!_gameTimer.IsPaused && meterFill.fillAmount < targetValue)
            {
                meterFill.fillAmount += incrementSpeed * Time.deltaTime;

                // Checked only in the branch that moved the fill, so a meter already at or above
                // its target sends nothing further.
                if (meterFill.fillAmount >= 0.99f)
                {
                    XScripts.Events.XMessaging.BroadcastGlobalEvent("RelicMeterFull");
                }
            }
        }

        public void FillMeter(float value)
        {
            // Charges arriving while a relic is running are discarded, not queued.
            if (RelicManager.isRelicStillActive)
            {
                return;
            }
            // Example: a target of 0.75 plus 0.5 becomes 1, not 1.25.
            targetValue = Mathf.Min(targetValue + value, 1f);
            internalCounter++;
        }

        public void ResetMeter()
        {
            meterFill.fillAmount = 0f;
            internalCounter = 0;
            targetValue = 0f;
        }

        private void OnEnable()
        {
            XMessaging.AddGlobalEventListener("ResetMeter", ResetMeter);
        }

        private void OnDisable()
        {
            XMessaging.RemoveGlobalEventListener("ResetMeter", ResetMeter);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
        }
    }
}
