/*
 * Fills the format string held in _text with string arguments through string.Format and raises
 * OnFormatText with the result, doing nothing when no event is assigned.
 */
using UnityEngine;
using Data;
using UnityEvents;

namespace Lantevia.Games
{
    public class TextFormatter : MonoBehaviour
    {
        [SerializeField]
        private StringReference _text;

        public S OnFormatText;

        /// <summary>
        /// Example: a text of "{0} left" with "3" sends "3 left"; a placeholder index that has no
        /// argument makes string.Format throw.
        /// </summary>
        public void FormatText(string in1)
        {
            if (OnFormatText != null)
                OnFormatText.Invoke(string.Format(_text.Value, in1));
        }

        public void FormatText(string in1, string in2)
        {
            if (OnFormatText != null)
                OnFormatText.Invoke(string.Format(_text.Value, in1, in2));
        }

        public void FormatText(string in1, string in2, string in3)
        {
            if (OnFormatText != null)
                OnFormatText.Invoke(string.Format(_text.Value, in1, in2, in3));
        }

        public void FormatText(params string[] param)
        {
            if (OnFormatText != null)
                OnFormatText.Invoke(string.Format(_text.Value, param));
        }

    }

}
