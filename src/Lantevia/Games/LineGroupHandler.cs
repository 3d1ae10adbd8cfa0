/*
 * Switches one line between its plain and highlighted image; both arrays share the same index, and
 * each call shows one image of the pair and hides the other.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lantevia.Games
{
    public class LineGroupHandler : MonoBehaviour
    {
        public Image[] baseLines;

        public Image[] highlightLines;

        public void SetHighlight(int index)
        {
            baseLines[index].enabled = false;
            highlightLines[index].enabled = true;
        }

        public void SetBaseLine(int index)
        {
            baseLines[index].enabled = true;
            highlightLines[index].enabled = false;
        }
    }
}
