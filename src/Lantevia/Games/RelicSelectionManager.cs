/*
 * Keeps the selected relic index in PlayerPrefs under RelicSelectedPrefKey and shows that relic's
 * description from RelicSelectionSettings. OnShowPages turns the page deck to the saved relic, or
 * stores 0 when nothing is saved, and then refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Lantevia.Games.UI.Pages;

namespace Lantevia.Games
{
    public class RelicSelectionManager : MonoBehaviour
    {
        public PageDeck controller;
        public RelicSelectionSettings settings;
        public TextMeshProUGUI descriptionText;
        public Image blocker;

        /// <summary>
        /// RelicDisplayUtility also writes this key, so both classes share one selection.
        /// </summary>
        public const string RelicSelectedPrefKey = "RelicSelected";

        private void Start()
        {
            
        }

        public void SetActiveRelic(int val)
        {
            PlayerPrefs.SetInt(RelicSelectedPrefKey, val);
            UpdateDescriptionText();
        }
        
        public void OnShowPages()
        {
            if(PlayerPrefs.HasKey(RelicSelectedPrefKey))
            {
                int activeRelic = PlayerPrefs.GetInt(RelicSelectedPrefKey);
                Debug.Log("has relic selected: " + activeRelic);
                controller.SetPage(activeRelic);
            }

            else
                PlayerPrefs.SetInt(RelicSelectedPrefKey, 0);

            UpdateDescriptionText();
        }

        public void UpdateDescriptionText()
        {
            int currentRelic = PlayerPrefs.GetInt(RelicSelectedPrefKey);
            // The stored index picks the description entry; literal backslash-n pairs in the asset
            // text become real line breaks.
            descriptionText.text = settings.relicDescriptions[currentRelic].Description.Replace("\\n", "\n");
        }

        public void HideBlocker()
        {
            blocker.enabled = false;
        }

        public void ShowBlocker()
        {
            blocker.enabled = true;
        }
    }
}
