/*
 * Writes an int into a TextMeshPro label between a prefix and a suffix, so prefix "x" and 3 give
 * "x3".
 */
using UnityEngine;
using TMPro;

namespace Lantevia.Games
{
    public class TextMeshUtility : MonoBehaviour
    {
        public TextMeshProUGUI myText;
        public string prefix;
        public string suffix;

        public void SetText(int value)
        {
            myText.text = prefix + value + suffix;
        }

    }

}
