/*
 * Runs the chest shop. InitItems labels the items from ShopSettings, and UpdateDescription shows
 * the chosen chest's text and price. A purchase runs in order: PurchaseChest records chestSelected
 * and raises OnEnoughFunds or OnInsufficientFunds. ProcessPurchase charges the price, rolls the
 * contents and saves them as "Saved Items". ShowRuneResult hides the menu and, after half a
 * second, starts the ChestOpenController sequence. BoughtGroup and BoughtItem are the saved form
 * of one purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Subscription.Serialization.JsonFx;
using TMPro;
using System;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

namespace Lantevia.Games
{
    public class ShopScreenManager : MonoBehaviour
    {
    	public GachaRoller roller;
        public ShopDisplayGroup[] itemGroups;
        public ShopSettings _shopSettings;
        public UnityEngine.Events.UnityEvent OnInsufficientFunds;
        public UnityEngine.Events.UnityEvent OnEnoughFunds;
        public UnityEngine.Events.UnityEvent OnShowRunes;
        public UnityEngine.Events.UnityEvent OnChestOpened;
        public UnityEngine.Events.UnityEvent OnPurchaseComplete;

        /// <summary>
        /// Set by PurchaseChest and read by every later step, so those steps act on the last chest
        /// checked.
        /// </summary>
        private int chestSelected = 0;
        public RectTransform contentRect;
        public TextMeshProUGUI descriptionText;
        public Transform[] chestTransforms;
        public Animator[] chestAnimations;
        /// <summary>
        /// Chest whose description is showing; the parameterless PurchaseChest buys this one.
        /// </summary>
        private int activeChest;
        public TextMeshProUGUI purchaseButtonText;
        private Animator activeObject;
        Coroutine cHolder;
        public ChestOpenController chestOpener;
        
        public static event Action<ShopItemDetails> OnPurchase;
        public static event Action<int> OnGemsSpent;

        public void InitItems()
        {
        	// Item i fills itemGroups[i], so itemGroups needs at least as many entries as
        	// shopItems.
        	for(int i = 0; i < _shopSettings.shopItems.Length; i++)
        	{
        		var shopItem = _shopSettings.shopItems[i];
        		itemGroups[i].itemTitle.text = shopItem.name;
        		// Replaces the "num" placeholder in the label's current text; after the first call
        		// no placeholder is left, so a later call leaves the price text unchanged.
        		itemGroups[i].itemPrice.text = itemGroups[i].itemPrice.text.Replace("num", string.Empty+shopItem.price);
        	}
        }

        public void UpdateDescription(int chestIndex)
        {
            descriptionText.text = _shopSettings.shopItems[chestIndex].description.Replace("\\n", "\n"); ;
            activeChest = chestIndex;
            purchaseButtonText.text = "<sprite index=1> " + _shopSettings.shopItems[chestIndex].price;
        }

        public void PurchaseChest()
        {
            PurchaseChest(activeChest);
        }

        public void PurchaseChest(int chestIndex)
        {
            // get currency type and make sure enough
            ShopItemDetails chestDetails = _shopSettings.shopItems[chestIndex];
            int funds = SIS.DBManager.GetFunds(chestDetails.currency);
            chestSelected = chestIndex;
            // Funds equal to the price are enough; this only checks, and nothing is charged here.
            if(funds>=chestDetails.price)
            {
                OnEnoughFunds.Invoke();
            }
            else
            {
                OnInsufficientFunds.Invoke();
            }
        }

        public void ProcessPurchase()
        {
        	MasterAudio.PlaySound("Get Mystery Box");
            ShopItemDetails chestDetails = _shopSettings.shopItems[chestSelected];
            int funds = SIS.DBManager.GetFunds(chestDetails.currency);
            // Funds are read again here and reduced by the price of chestSelected.
            SIS.DBManager.SetFunds(chestDetails.currency, funds - chestDetails.price);
            // RollChestContent gives a count per item id; e.g. {"3-1": 2} loads the data under
            // "3-1-data", passes 2 to AddToInventory and records an item with count 2.
            var countList = roller.RollChestContent(chestSelected);
            // the chest contents are generated. they are added to a group to be saved.
            BoughtGroup myGroup = new BoughtGroup();
            myGroup.items = new List<BoughtItem>();
            foreach(string key in countList.Keys)
            {
            	var bItem = new BoughtItem();
            	bItem.id = key;
            	bItem.count = countList[key];
                var modifyData = JsonReader.Deserialize<MarbleSaveData>(SIS.DBManager.GetPlayerData(key+"-data").Value);
                modifyData.AddToInventory(countList[key]);
                myGroup.items.Add(bItem);
            }
            // this part implements the save operation
        	string gString = JsonWriter.Serialize(myGroup);
            // Replaces the previous purchase's record; ContentsDisplay.ShowJewels reads this key
            // to page through the results.
            SIS.DBManager.SetPlayerData("Saved Items", new SimpleJSON.JSONData(gString));
            OnShowRunes.Invoke();
            // The static events are null-checked because they may have no subscribers.
            OnPurchase?.Invoke(_shopSettings.shopItems[chestSelected]);
            OnGemsSpent?.Invoke(chestDetails.price);
        }

        public void ShowRuneResult()
        {
            activeObject = chestAnimations[chestSelected];
            // Moves the selected chest animator to its shop chest's position.
            activeObject.transform.position = new Vector3(chestTransforms[chestSelected].position.x, chestTransforms[chestSelected].position.y, chestTransforms[chestSelected].position.z);
            DoozyUI.UIManager.HideUiElement("All","Main Menu");
            // The handle is kept in cHolder, which WaitThenHandlePostPurchase also uses.
            cHolder = StartCoroutine("WaitThenOpenChest");
        }

        IEnumerator WaitThenOpenChest()
        {
            yield return new WaitForSeconds(.5f);
            // After the wait, the opener gets the chest index and position, its FSM is reset to
            // "Initial", and "Animate" starts the sequence.
            chestOpener.SetChestAssets(chestSelected, chestTransforms[chestSelected].position);
            chestOpener.RestartFSM();
            chestOpener.vfxSequencer.SendEvent("Animate");
            StopCoroutine(cHolder);
        }

        public void JettisonAnimatedChest()
        {
            OnChestOpened.Invoke();
        }
        
        public void CallPostPurchaseStuff()
        {
            OnPurchaseComplete.Invoke();
        }

        public void ShowUI()
        {
            DoozyUI.UIManager.ShowUiElement("All", "Main Menu");
            // The menu is shown first, and OnPurchaseComplete is raised half a second later.
            cHolder = StartCoroutine("WaitThenHandlePostPurchase");
        }

        IEnumerator WaitThenHandlePostPurchase()
        {
            yield return new WaitForSeconds(.5f);
            OnPurchaseComplete.Invoke();
            StopCoroutine(cHolder);
        }

    }

    [System.Serializable]
    public class ShopDisplayGroup
    {
    	public TextMeshProUGUI itemTitle;
    	public Image itemImage;
    	public TextMeshProUGUI itemPrice;
    }


    [System.Serializable]
    public class BoughtGroup
    {
    	public List<BoughtItem> items;
    }

    [System.Serializable]
    public class BoughtItem
    {
    	public string id;
    	public int count;
    }
}
