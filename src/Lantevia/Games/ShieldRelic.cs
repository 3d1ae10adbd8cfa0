/*
 * Shield power that adds game time. RealActivatePower makes the shield sprites opaque, darkens the
 * overlay, shows the bonus seconds and sends START to the shield state machine; the remaining
 * steps are public methods: AddTime extends the timer without passing its maximum, FinishUp raises
 * OnActivationOver, and FadeOutImage fades the visuals out over fadeTime seconds.
 * RealActivatePower does not call the base, so AddTime and FinishUp each start the base RevertLock
 * instead.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using NodeCanvas.StateMachines;
using TMPro;

namespace Lantevia.Games {
    public class ShieldRelic : Relic
    {
        public bool isActive;
        public GameTimer timer;
        public SpriteRenderer[] staticShieldImages;
        public SpriteRenderer overlayImage;
        public FSMOwner shieldFsm;
        public float fadeTime = 0.5f;
        float fadeTimer = 0f;
        public TextMeshProUGUI shieldInfo;
        public TimeDisplay _timeDisplay;

        public UnityEvent OnActivationOver;
        private void Start()
        {
            isActive = true;
        }


        public override void RealActivatePower()
        {
            if (isActive)
            {
                foreach (var image in staticShieldImages)
                {
                    // Only alpha changes here, keeping each sprite's tint; the fade later sets
                    // them to white.
                    image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
                }

                overlayImage.color = new Color(0, 0, 0, 0.9f);
                shieldFsm.SendEvent("START");
                // Example: a shieldAdditionalTime of 10 shows "+10 seconds".
                shieldInfo.text = "+" + manager._relicSettings.shieldAdditionalTime + " seconds";
            }
        }

        public void AddTime()
        {
            base.RealActivatePower();
            if (isActive)
            {
                float addedTime = manager._relicSettings.shieldAdditionalTime;
                float newTimeValue = timer.RemainingTime + addedTime;
                // Clamps to the maximum: with max 60, remaining 55 and bonus 10, the total of 65
                // exceeds 60, so only 5 seconds are added.
                if (newTimeValue > timer.MaxGameTime)
                {
                    addedTime = timer.MaxGameTime - timer.RemainingTime;
                }

                Debug.Log("added time: " + addedTime);
                timer.AddTime(addedTime);
                // The display is refreshed at once with the rounded-up remaining time, so 54.2
                // shows as 55.
                _timeDisplay.OnTick(Mathf.CeilToInt(timer.RemainingTime));
            }
        }


        public void FinishUp()
        {
            base.RealActivatePower();
            if (isActive)
            {
                Debug.Log("shield power actually activated");
                isActive = false;
                isActive = true;
                if (OnActivationOver != null)
                {
                    OnActivationOver.Invoke();
                }
            }
        }

        public override int GetFullMeterCount()
        {
            return manager._relicSettings.shieldFullMeterCount;
        }

        public void FadeOutImage()
        {
            fadeTimer = 0f;
            StartCoroutine("FadeImage");
        }

        IEnumerator FadeImage()
        {
            // t runs from 0 to 1 over fadeTime seconds: with fadeTime 0.5 at 60 fps each frame
            // adds about 0.033, so the fade takes roughly 30 frames.
            for (float t = 0f; t < 1f; t += Time.deltaTime / fadeTime)
            {
                Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0, t));
                foreach (var image in staticShieldImages)
                {
                    image.color = newColor;
                }
                Color overlayColor = new Color(0, 0, 0, Mathf.Lerp(0.9f, 0f, t));
                overlayImage.color = overlayColor;
                yield return null;
            }
            // Final values are set explicitly because the loop exits before t reaches exactly 1,
            // which would leave alpha slightly above 0.
            foreach (var image in staticShieldImages)
            {
                image.color = new Color(1f, 1f, 1f, 0f);
            }
            overlayImage.color = new Color(0, 0, 0, 0f);
        }
    }
}
