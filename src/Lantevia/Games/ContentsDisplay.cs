/*
 * Pages through the items from the last chest purchase. ShowJewels reads the "Saved Items" player
 * data as a BoughtGroup, fills one GachaDisplayGroup per item with sprites, name, rarity styling,
 * count and an upgrade progress bar, then shows the first page's UI element. ChangePage hides the
 * current page and shows the next one. After the last page it hides the contents view and sends
 * "Show Finished" to the main menu state machine.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Subscription.Serialization.JsonFx;
using NodeCanvas.StateMachines;
using DoozyUI;

namespace Lantevia.Games
{
    public class ContentsDisplay : MonoBehaviour
    {
        public string defaultCategory = "Main Menu";
        public Image[] imageSlots;
        public Image[] raritySlots;
        public MarbleLookup _marbleLookup;
        public MarbleUpgradeLookup _upgradeLookup;
        public Transform exileTrans;
        public Transform showTrans;
        public GachaDisplayGroup[] displays;
        public GachaRarityReferences[] rarityDecors;
        public string[] elementNames;
        public FSMOwner mainMenuFsm;
        /// <summary>
        /// Set to the number of bought items by ShowJewels; ChangePage compares against it to find
        /// the last page.
        /// </summary>
        private int pageCount;
        private int currentPage;
        public FillBarMapping fillBarData;
        public ChestOpenController chestOpener;

        public void ShowJewels()
        {
            currentPage = 0;
            Debug.Log("show called");
            BoughtGroup myGroup = JsonReader.Deserialize<BoughtGroup>(SIS.DBManager.GetPlayerData("Saved Items").Value);
            {
                pageCount = myGroup.items.Count;
                for(int bC = 0; bC < myGroup.items.Count; bC++)
                {
                	var bItem = myGroup.items[bC];
                	// Item ids have the form "matchId-rarity", e.g. "3-1" gives matchId 3 and
                	// rarity 1; both parts must parse as integers.
                	var stringSpl = bItem.id.Split('-');
                	int matchId = int.Parse(stringSpl[0]);
                	int rarity = int.Parse(stringSpl[1]);
                	// Item i fills displays[i] and is shown through elementNames[i], so both
                	// arrays need at least as many entries as there are items.
                	var jewelDisplay = displays[bC];
                	jewelDisplay.rune.sprite = _marbleLookup.GetBigRarityImage(matchId, rarity);
                	jewelDisplay.gloss.sprite = _marbleLookup.GetBigGlossImage(matchId, rarity);
                	jewelDisplay.runeName.text = _marbleLookup.GetIconData(matchId, rarity).runeName;
                	// The rarity number indexes rarityDecors directly.
                	jewelDisplay.runeRarity.text = rarityDecors[rarity].rarityString;
                	jewelDisplay.runeRarity.color = rarityDecors[rarity].rarityColor;
                	jewelDisplay.countText.text = "x" + myGroup.items[bC].count;
                    // Per-item save data is stored under the key "matchId-rarity-data".
                    var mSaveData = JsonReader.Deserialize<MarbleSaveData>(SIS.DBManager.GetPlayerData(matchId + "-" + rarity + "-data").Value);
                    
                    // The bar shows progress toward the next level; a currentLevel of -1 gives 0
                    // here and is raised to 1, so the level-1 requirement is used.
                    var nextLevelIndex = mSaveData.currentLevel + 1;
                    var chestUpgradeData = _upgradeLookup.GetUpgradeData(rarity);
                    if(nextLevelIndex == 0)
                    	nextLevelIndex = 1;
                    // When coinMapping has no entry for the next level, the item is at its top
                    // level and the bar is shown full.
                    if(nextLevelIndex >= chestUpgradeData.coinMapping.Length)
                    {
                    	// Displays without a fillBarText skip the bar entirely.
                    	if(jewelDisplay.fillBarText != null)
                    	{
                    		jewelDisplay.fillBarText.text = $"LEVEL MAX";
                    		jewelDisplay.SetFillAmount(1);
                    		jewelDisplay.fillBar.sprite = fillBarData.completeFillBar;
                            jewelDisplay.fillLightBar.sprite = fillBarData.completeLightBar;
                    	}
                    }
                    else if (jewelDisplay.fillBarText != null)
                    {
                    	jewelDisplay.fillBarText.text = $"{mSaveData.GetNumberOwned()}/{chestUpgradeData.coinMapping[nextLevelIndex].gemsRequired}";
                        
                        // Float division gives the fill fraction; e.g. 3 owned of 5 required gives
                        // 0.6 and the short sprites, while 5 or more of 5 switches to the complete
                        // sprites.
                        float amount = ((float)mSaveData.GetNumberOwned())/((float)chestUpgradeData.coinMapping[nextLevelIndex].gemsRequired);
                        jewelDisplay.SetFillAmount(amount);
                        if(amount >= 1)
                        {
                    		jewelDisplay.fillBar.sprite = fillBarData.completeFillBar;
                            jewelDisplay.fillLightBar.sprite = fillBarData.completeLightBar;
                        }
                        else
                        {
                            jewelDisplay.fillBar.sprite = fillBarData.shortFillBar;
                            jewelDisplay.fillLightBar.sprite = fillBarData.shortLightBar;
                        }
                    }
                }
            }

            UIManager.ShowUiElement(elementNames[currentPage], defaultCategory);
        }

        public void ChangePage()
        {
            // On the last page currentPage + 1 equals pageCount, so the flow ends instead of
            // advancing.
            if (currentPage + 1 == pageCount)
            {
                UIManager.HideUiElement(elementNames[currentPage], defaultCategory);
                UIManager.HideUiElement("Chest Contents", "Main Menu");
                mainMenuFsm.SendEvent("Show Finished");
                return;
            }
            UIManager.HideUiElement(elementNames[currentPage], defaultCategory);
            currentPage++;
            UIManager.ShowUiElement(elementNames[currentPage], defaultCategory);
        }
    }

    [System.Serializable]
    public class GachaRarityReferences
    {
        public Sprite holderSprite;
        public string rarityString;
        public Color rarityColor;
        public Sprite fillBarBgSprite;
        public Sprite fillBarSprite;
        public Sprite fillLightBarSprite;
    }

    [System.Serializable]
    public class GachaDisplayGroup
	{
		public Image gachaHolder;
		public Image rune;
		public Image gloss;
		public TextMeshProUGUI runeName;
		public TextMeshProUGUI runeRarity;
		public Image fillBgBar;
		public Image fillBar;
		public Image fillLightBar;
		public TextMeshProUGUI countText;
		public TextMeshProUGUI fillBarText;

		/// <summary>
		/// Keeps the main and light bars at the same fill.
		/// </summary>
		public void SetFillAmount(float amt)
		{
			fillBar.fillAmount = amt;
			fillLightBar.fillAmount = amt;
		}
	}
}
