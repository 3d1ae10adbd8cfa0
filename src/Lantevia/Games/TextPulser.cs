/*
 * Shows an integer through a TextMeshPro rich-text size template and can pulse it. PulseText grows
 * the size percentage from 100 to maxSize over modTime, and Update then shrinks it back to 100
 * over the same time. Each change fills the template's "sz" and "text" placeholders. Start must
 * run before SetTextTo(int), because Start builds baseText.
 */
using System.Globalization;
using UnityEngine;
using TMPro;

namespace Lantevia.Games
{
    public class TextPulser : MonoBehaviour
    {
        public float maxSize = 125;
        public string templateText = "<size=sz%>text</size>";
        public float modTime = .2f;

        private float timer = 0;
        /// <summary>
        /// 1 while growing, -1 while shrinking, 0 when idle.
        /// </summary>
        private int direction = 0;
        private float currentSize;
        [SerializeField] private TextMeshProUGUI textMeshPro;

        private string baseText;
        private int currentValue;

        public void SetTextTo(string text)
        {
            textMeshPro.text = text;
        }
        
        public void SetTextTo(int value)
        {
            currentValue = value;
            textMeshPro.text = baseText.Replace("text", currentValue + string.Empty);
        }

        // Start is called before the first frame update
        void Start()
        {
            // baseText keeps the "text" placeholder, so SetTextTo(int) and Update can insert the
            // current value into it.
            baseText = templateText.Replace("sz", "100");
            currentSize = 100;
        }

        public void PulseText()
        {
            direction = 1;
            // Starts the grow phase partway in to match the current size, so pulsing during a
            // pulse does not jump; e.g. maxSize 125, currentSize 112.5 and modTime 0.2 give timer
            // 0.1, half way.
            timer = modTime - (modTime * ((maxSize - currentSize)/(maxSize - 100)));
        }

        // Update is called once per frame
        void Update()
        {
            if (direction != 0)
            {
                if (direction > 0)
                {
                    timer += Time.deltaTime;
                    float timerAmess = timer / modTime;
                    float currentAmess = Mathf.Lerp(100, maxSize, timerAmess);
                    if (timerAmess >= 1)
                    {
                        direction = -1;
                        // Snaps to exactly maxSize and restarts the timer for the shrink phase.
                        currentAmess = maxSize;
                        timer = 0;
                    }
                    // InvariantCulture writes a dot as the decimal separator, so the size tag
                    // reads the same in every locale.
                    baseText = templateText.Replace("sz", currentAmess.ToString(CultureInfo.InvariantCulture));
                    textMeshPro.text = baseText.Replace("text", currentValue + string.Empty);
                    currentSize = currentAmess;
                }
                else
                {
                    timer += Time.deltaTime;
                    float timerAmess = timer / modTime;
                    float currentAmess = Mathf.Lerp(maxSize, 100, timerAmess);
                    if (timerAmess >= 1)
                    {
                        direction = 0;
                        // Ends at exactly 100, so the next PulseText starts from timer 0.
                        currentAmess = 100;
                        timer = 0;
                    }
                    baseText = templateText.Replace("sz", currentAmess.ToString(CultureInfo.InvariantCulture));
                    textMeshPro.text = baseText.Replace("text", currentValue + string.Empty);
                    currentSize = currentAmess;
                }
            }
        }
    }
}
