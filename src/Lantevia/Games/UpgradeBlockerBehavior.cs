/*
 * Clicking the blocker recomputes the jewel panel's upgrade state, so an upgrade that has become
 * affordable gets enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Lantevia.Games
{
    public class UpgradeBlockerBehavior : MonoBehaviour, IPointerClickHandler
    {
        public JewelSelectionManager jsm;

        public void OnPointerClick(PointerEventData eventData)
        {
            jsm.SetUpgradeButtonText();
        }
    }
}
