/*
 * Represents one jewel entry in a selection list, identified by marbleType.MatchID plus rarity.
 * CheckBlocker reads the saved data for that pair to show or hide a blocker. The selection methods
 * pass the pair on to a manager, and the bar setters keep the base and light fill images in step.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Subscription.Serialization.JsonFx;

namespace Lantevia.Games
{
    public class JewelHolderUI : MonoBehaviour
    {
    	public Marbletype marbleType;
    	public int rarity;
    	public Image jewelImage;
    	public SpriteRenderer rarityImage;
        public Image rarityImageNew;

    	public TMP_InputField levelInput;
        TempJewelSelectionManager manager;
        public JewelSelectionManager selectionManager;
        public GameObject blocker;

        public Image baseFill;
        public Image lightFill;
        public TextMeshProUGUI nextUpgradeCountText;
        public Image glossImage;

        public void CheckBlocker()
        {
            // The key has the form "MatchID-rarity-data", the same form the shop and contents
            // screens use.
            var bedJson = SIS.DBManager.GetPlayerData(marbleType.MatchID + "-" + rarity + "-data").Value;
            var mSaveData = JsonReader.Deserialize<MarbleSaveData>(bedJson);
            // A negative currentLevel shows the blocker; a level of 0 or more, or no save data at
            // all, hides it.
            if (mSaveData != null)
            {
                if (mSaveData.currentLevel < 0)
                    blocker.SetActive(true);
                else
                    blocker.SetActive(false);
            }
            else
            {
                blocker.SetActive(false);
            }
        }

    	public void UpdateSelectedJewel()
    	{
            // The manager is found once on first use and then reused.
            if (manager == null)
                manager = FindObjectOfType<TempJewelSelectionManager>();

    		manager.SetSelectedJewel(marbleType.MatchID, rarity);
    	}

        public void SetChosenJewel()
        {
            selectionManager.SelectRune(marbleType.MatchID, rarity);
        }
        
        public void SetBarSprites(Sprite fillBar, Sprite lightBar)
        {
        	baseFill.sprite = fillBar;
        	lightFill.sprite = lightBar;
        }

        public void SetFillAmount(float amount)
        {

        	baseFill.fillAmount = amount;
        	lightFill.fillAmount = amount;
        }
    }
}
