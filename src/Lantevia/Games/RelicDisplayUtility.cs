/*
 * Turns 2D trigger contacts into relic selection. After ActivateRelicUtility runs, each collider
 * that enters selects the relic whose number is that collider's GameObject name. The choice goes
 * through TempMainMenuManager when one is set, otherwise straight into PlayerPrefs, and then the
 * description text is refreshed.
 */
using UnityEngine;

namespace Lantevia.Games
{
    public class RelicDisplayUtility : MonoBehaviour
    {
        public TempMainMenuManager manager;
        public RelicSelectionManager relicSelectManager;
        public Collider2D triggerCollider;

        private bool isActive = false;

        private void OnEnable()
        {
            if(manager != null)
            {
                manager.SetRelicShown();
            }
        }

        public void ActivateRelicUtility()
        {
            isActive = true;
        }
        
        private void OnTriggerEnter2D(Collider2D other)
        {
            // Contacts before activation are ignored.
            if (!isActive)
                return;
            
            if(manager!=null)
                manager.OnRelicSelect(int.Parse(other.name.Trim()));
            else
                PlayerPrefs.SetInt(RelicSelectionManager.RelicSelectedPrefKey, int.Parse(other.name.Trim()));

            relicSelectManager.UpdateDescriptionText();
        }

        public void EnableTrigger()
        {
            triggerCollider.enabled = true;
        }

        public void DisableTrigger()
        {
            triggerCollider.enabled = false;
        }
    }
}
