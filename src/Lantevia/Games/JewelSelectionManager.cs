/*
 * Drives the jewel detail panel. A selected match value and rarity index pick the saved jewel
 * record and its lookup data, which fill the name, rarity, score and sprites. SetUpgradeButtonText
 * works out the next level's coin price and required owned copies, then blocks the upgrade button
 * or marks it payable by coins alone or by converting gems. SwitchFlowForUpgrade raises the
 * matching UnityEvent, and UpgradeJewel spends the currencies through CoinsUtility, consumes
 * copies and raises the level. UseJewel flies a copy of the jewel to its equip slot, and
 * OnFinishFlyIn records the jewel as selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using DoozyUI;
using SIS;
using Subscription.Serialization.JsonFx;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Lantevia.Games
{
	public class JewelSelectionManager : MonoBehaviour 
	{
        public CoinsUtility coinsUtility;
		public TextMeshProUGUI runeNameText;
		public TextMeshProUGUI rarityText;
		public TextPulser pointsText;
		public TextMeshProUGUI levelText;
		public Image jewelBase;
		public Image gloss;
		public Image levelBar;
        public Image lightBar;
		public TextMeshProUGUI descriptionText;
        public TextMeshProUGUI upgradeText;
        public TextMeshProUGUI buttonText;
        public TextMeshProUGUI altButtonText;
        public MarbleLookup marbleReference;
        public MarbleUpgradeLookup upgradeReference;

        /// <summary>
        /// Together these form the player-data key match-rarity-data. The rarity index also picks
        /// the upgrade table, the label and the rarityColors entry.
        /// </summary>
        private int selectedMatch;
        private int selectedRarity;

        private MarbleSaveData savedData;
        private MarbleIconPointsData runeData;

        public string baseButtonText;
        /// <summary>
        /// Coin price and required owned copies for the next level; both are -1 once the jewel is
        /// at its maximum level.
        /// </summary>
        private int nextUpgradeCost;
        private int gemsUpgradeCost;
        public TempJewelSelectionManager mainSelectionManager;
        public UIButton upgradeButton;
        public UIButton dummyButton;

        public GameObject upgradeButtonBlocker;

        /// <summary>
        /// True when coins alone cover the upgrade, false when gems must be converted first; it is
        /// updated only when the button is enabled.
        /// </summary>
        private bool isAllCoinUpgrade;

        public UnityEvent OnAllCoinPurchase;
        public UnityEvent OnGemAndCoinPurchase;

        public TextMeshProUGUI gemConversionText;
        public string gemConversionBaseString = "Not enough coins. Convert [gem] <sprite=1> to [coin] <sprite=0> and upgrade?";
        /// <summary>
        /// Number of gems the last conversion prompt offered; UpgradeJewel spends exactly this
        /// many.
        /// </summary>
        private int gemsConverted;
        
        public JewelHolderUI flyInJewel;
        public ParticleSystem mainEquipSlotVfx;

        public FillBarMapping fillBarData;

        public Color[] rarityColors;

        public static event Action<int> OnGemsSpent;

        private Coroutine activeCoroutine;

        /// <summary>
        /// Expects text such as 2|1, meaning match value 2 and rarity 1; text without a bar or with
        /// non-numeric parts throws.
        /// </summary>
        public void SelectRune(string valueRarity)
        {
            var splitStr = valueRarity.Split('|');
            selectedMatch = int.Parse(splitStr[0]);
            selectedRarity = int.Parse(splitStr[1]);
            UpdateInformation();
        }

        public void SelectRune(int mValue, int rarity)
        {
            selectedMatch = mValue;
            selectedRarity = rarity;
            UpdateInformation();
        }

        public void UpdateInformation()
        {
            MarbleSaveDataList saved = JsonReader.Deserialize<MarbleSaveDataList>(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("MarbleSaveData"));
            var blah = saved.allData;
            
            // For match 3 and rarity 1, the record is read from the player data key 3-1-data.
            savedData = JsonReader.Deserialize<MarbleSaveData>(DBManager.GetPlayerData(selectedMatch + "-" + selectedRarity + "-data").Value);
            runeData = marbleReference.GetIconData(selectedMatch, selectedRarity);

            // If either record is missing, the panel keeps its previous contents and the upgrade
            // state is not recomputed.
            if (savedData == null || runeData == null)
            {
                return;
            }

            runeNameText.text = runeData.runeName.ToUpper();
            descriptionText.text = runeData.runeDescription;
            rarityText.text = "" + GetRarityLabel();
            rarityText.color = rarityColors[selectedRarity];
            pointsText.SetTextTo(ScoreUtility.GetComputedJewelScore(savedData.rarity, savedData.currentLevel, false));

            jewelBase.sprite = runeData.bigMarbleSprite;
            gloss.sprite = marbleReference.GetBigGlossImage(selectedMatch, selectedRarity);

            SetUpgradeButtonText();
        }

        public void SetUpgradeButtonText()
        {
            Debug.Log("SetUpgradeButtonText");

            var mupgrade = upgradeReference.GetUpgradeData(selectedRarity);

            // A negative level shows LOCKED and leaves the cost fields and button state from the
            // previous selection.
            if (savedData.currentLevel >= 0)
            {
                var upgradeTarget = savedData.currentLevel + 1;

                // coinMapping is indexed by target level, so with 5 entries a jewel at level 4
                // already shows MAX.
                if (upgradeTarget >= mupgrade.coinMapping.Length)
                {
                    buttonText.enabled = false;
                    altButtonText.enabled = true;
                    upgradeText.enabled = false;
                    levelText.text = "MAX";
                    levelBar.sprite = fillBarData.completeFillBar;
                    SetFillLevel(1);

                    nextUpgradeCost = -1;
                    gemsUpgradeCost = -1;
                    upgradeButton.DisableButton();
                    upgradeButtonBlocker.SetActive(true);
                }
                else
                {
                    levelText.text = savedData.GetNumberOwned() + "/" + mupgrade.coinMapping[upgradeTarget].gemsRequired;
                    // Progress is owned copies over required copies, so 3 owned of 5 gives 0.6. It
                    // exceeds 1 when more copies are owned than required.
                    float fillApprox = ((float)savedData.GetNumberOwned()) / (1f * mupgrade.coinMapping[upgradeTarget].gemsRequired);
                    SetFillLevel(fillApprox);
                    if (fillApprox >= 1f)
                    {
                        levelBar.sprite = fillBarData.completeFillBar;
                    }
                    else
                    {
                        levelBar.sprite = fillBarData.shortFillBar;
                    }

                    buttonText.enabled = true;
                    altButtonText.enabled = false;
                    upgradeText.enabled = true;
                    // In baseButtonText, num stands for the coin price and a literal backslash-n
                    // becomes a line break.
                    buttonText.text = baseButtonText.Replace("num", "" + mupgrade.coinMapping[upgradeTarget].amount).Replace("\\n", "\n");

                    nextUpgradeCost = mupgrade.coinMapping[upgradeTarget].amount;
                    gemsUpgradeCost = mupgrade.coinMapping[upgradeTarget].gemsRequired;

                    // Buying power counts each gem as gemToCoinValue coins, so 40 coins and 3 gems
                    // at 20 each give 100.
                    int coinsAndGems = DBManager.GetFunds("coins") + (DBManager.GetFunds("gems") * upgradeReference.gemToCoinValue);
                    if (nextUpgradeCost > coinsAndGems || gemsUpgradeCost > savedData.GetNumberOwned())
                    {
                        // not enough gems	
                        upgradeButton.DisableButton();
                        upgradeButtonBlocker.SetActive(true);
                    }
                    else if (nextUpgradeCost > DBManager.GetFunds("coins"))
                    {
                        // not enough coins but enough gems
                        upgradeButton.EnableButton();
                        upgradeButtonBlocker.SetActive(false);
                        isAllCoinUpgrade = false;
                    }
                    else
                    {
                        // enough coins
                        upgradeButton.EnableButton();
                        upgradeButtonBlocker.SetActive(false);
                        isAllCoinUpgrade = true;
                    }
                }
            }
            else
            {
                levelText.text = "LOCKED";
            }
        }

        public void SwitchFlowForUpgrade()
        {
            Debug.Log("switch flow for upgrade");

            if (isAllCoinUpgrade)
            {
                OnAllCoinPurchase.Invoke();
                
            }
            else
            {
               
                // Converts just enough gems to cover the shortfall, rounding up. Needing 130 with
                // 100 coins at 20 coins per gem gives ceil(30 / 20) = 2 gems, shown as 40 coins.
                gemsConverted = Mathf.CeilToInt((nextUpgradeCost - DBManager.GetFunds("coins")) / (1f * upgradeReference.gemToCoinValue));

                var gemsToCoins = gemsConverted * upgradeReference.gemToCoinValue;
                gemConversionText.text = gemConversionBaseString.Replace("[gem]", string.Empty + gemsConverted).Replace("[coin]", string.Empty + (gemsToCoins));
                Debug.Log("gem and coins flow");
                OnGemAndCoinPurchase.Invoke();
            }
        }

        /// <summary>
        /// Rarity 0, 1 and 2 get labels; any other index gives an empty label.
        /// </summary>
        private string GetRarityLabel()
        {
            switch (selectedRarity)
            {
                case 0:
                    return "Common";
                case 1:
                    return "Rare";
                case 2:
                    return "Legendary";
            }

            return string.Empty;
        }

        public void UseJewel()
        {
            flyInJewel.rarityImageNew.sprite = marbleReference.GetBigRarityImage(selectedMatch, selectedRarity);
            flyInJewel.glossImage.sprite = marbleReference.GetBigGlossImage(selectedMatch, selectedRarity);

            // The flying copy starts at the detail jewel's position, then curves to the holder for
            // this match value while its size curve replays from a reset scale.
            flyInJewel.transform.position = new Vector3(jewelBase.transform.position.x, jewelBase.transform.position.y, jewelBase.transform.position.z);

            mainEquipSlotVfx.Stop(true);

            UIPositionTargetCurve UIPos = flyInJewel.transform.GetComponent<UIPositionTargetCurve>();
            var foundHolder = mainSelectionManager.FindSelectedMarbleHolder(selectedMatch);
            Debug.Log("match holder: " + foundHolder.name);
            UIPos.Target = foundHolder.GetComponent<RectTransform>(); 
            UIPos.PlayCurve();

            SizeCurve SiCurve = flyInJewel.transform.GetComponent<SizeCurve>();
            SiCurve.ResetScale();
            SiCurve.PlayCurve();
        }

        public void OnFinishFlyIn()
        {
            mainSelectionManager.SetSelectedJewel(selectedMatch, selectedRarity);
            mainEquipSlotVfx.transform.position = new Vector3(flyInJewel.transform.position.x, flyInJewel.transform.position.y, flyInJewel.transform.position.z);
            mainEquipSlotVfx.Play(true);

            MasterAudio.PlaySound("sfx_button_equip_rune_02");
            // Moves the flying copy to a local position of 9000 on each axis once it has arrived.
            flyInJewel.transform.localPosition = new Vector3(9000, 9000, 9000);
        }

        public void UpgradeJewel()
        {
            // Gems are spent and coins granted before the coin spend, so the coin balance already
            // includes the converted amount when UseCoins checks it.
            if (isAllCoinUpgrade == false)
            {
                coinsUtility.UseGems(gemsConverted);
                coinsUtility.GrantCoins(gemsConverted * upgradeReference.gemToCoinValue);
                if (OnGemsSpent != null)
                {
                    OnGemsSpent(gemsConverted);
                }
                
            }
            coinsUtility.UseCoins(nextUpgradeCost);
            savedData.ConsumeInventory(gemsUpgradeCost);
            savedData.IncreaseLevel();

            // UpdateInformation reloads savedData from player data before it recomputes the
            // button.
            UpdateInformation();

            // The button state is computed once more after 0.02 seconds, through
            // WaitThenUpdateButton.
            activeCoroutine = StartCoroutine(WaitThenUpdateButton());
            mainSelectionManager.ReInitJewelSelection();
        }

        private void SetFillLevel(float amount)
        {
            levelBar.fillAmount = amount;
            lightBar.fillAmount = amount;
        }

        private IEnumerator WaitThenUpdateButton()
        {
            yield return new WaitForSeconds(0.02f);
            SetUpgradeButtonText();
            StopCoroutine(activeCoroutine);
        }
    }
}
