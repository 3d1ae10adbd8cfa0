/*
 * Shows a coin amount in a TextMeshPro label, prefixed by a sized sprite tag, and animates that
 * sprite's size when a coin arrives. PulseCoin starts a rise from the current size toward maxSize.
 * Update then grows the size over modTime seconds and shrinks it back to 100 over another modTime,
 * rewriting the label every frame. The label is the prefix built from baseText followed by the
 * last value passed to SetTextTo(int).
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Lantevia.Games
{
    public class CoinPulser : MonoBehaviour
    {
        private float timer;
        private int direction;

        public float maxSize = 125;
        /// <summary>
        /// sz is replaced by a numeric size, so the sprite is drawn at that percentage.
        /// </summary>
        public string baseText = "<size=sz%><sprite=0></size>";
        private float currentSize;
        public float modTime = 0.2f;

        [SerializeField]
        public string prefix = string.Empty;

        [SerializeField]
        private TextMeshProUGUI textMeshPro;
        private int currentValue;
        public Transform coinAnimTarget;
        public float[] coinAnimLocalXValue;

        public void SetTextTo(string text)
        {
            textMeshPro.text = text;
        }

        public void SetTextTo(int value)
        {
            currentValue = value;
            textMeshPro.text = prefix + value.ToString();
        }

        private void Start()
        {
            prefix = baseText.Replace("sz", 100+"");
            currentSize = 100f;
        }

        public void PulseCoin()
        {
            direction = 1;
            // Starts the timer part-way so growth resumes from the current size. With maxSize 125,
            // currentSize 112.5 and modTime 0.2, timer is 0.2 - 0.2 * 0.5 = 0.1, halfway through
            // the rise. A pulse during the shrink turns it back into a rise from the same size.
            timer = modTime - (modTime * ((maxSize - currentSize) / (maxSize - 100f)));
        }

        private void Update()
        {
            if (direction == 0)
                return;

            if (direction > 0)
            {
                timer += Time.deltaTime;
                float currentTime = (timer / modTime);

                float value = Mathf.Lerp(100f, maxSize, currentTime);
                if (currentTime >= 1)
                {
                    direction = -1;
                    value = maxSize;
                    timer = 0;
                }
                

                prefix = baseText.Replace("sz", string.Empty+value);
                textMeshPro.text = prefix + currentValue;
                currentSize = value;
            }
            else
            {
                timer += Time.deltaTime;
                float currentTime = (timer / modTime);

                float value = Mathf.Lerp( maxSize, 100f, currentTime);
                if (currentTime >= 1)
                {
                    direction = 0;
                    value = 100;
                    timer = 0;
                }


                prefix = baseText.Replace("sz", string.Empty + value);
                textMeshPro.text = prefix + currentValue;
                currentSize = value;
            }
        }
    }
}
