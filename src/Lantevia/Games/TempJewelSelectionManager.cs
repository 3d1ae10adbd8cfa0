/*
 * Drives a jewel selection screen. On start it either restores saved marble data and the player's
 * chosen rarity per marble, or, when nothing is saved yet, builds default data from baseMarbles
 * and writes it to ObscuredPrefs and PlayerPrefs. It then refreshes every holder in
 * allJewelHolders, checking its blocker and filling its progress bar from per-jewel player data
 * against the upgrade table. Two holder arrays are used: allJewelHolders is searched by marble id
 * and rarity and carries level inputs, while selectedJewels is searched by marble id alone and
 * shows the chosen rarity. UpdateSavedLevels copies the typed levels back into myMsdList and
 * rewrites both saved strings; SetSelectedJewel and OnBackPressed both end by calling it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SIS;
using Subscription.Serialization.JsonFx;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Lantevia.Games
{
    public class TempJewelSelectionManager : MonoBehaviour
    {
        /// <summary>
        /// Source of the rarity and gloss sprites, looked up by match id and rarity.
        /// </summary>
        public MarbleLookup marbleReference;
        /// <summary>
        /// Records searched by FindMatchingMarbleData and rewritten by UpdateSavedLevels; Start
        /// replaces the whole list on every run, either from player data or from baseMarbles.
        /// </summary>
        public List<MarbleSaveData> myMsdList;
        /// <summary>
        /// Set from the MarbleSaveData ObscuredPrefs key when Start restores; it is a separate
        /// object from myMsdList, so changes to one do not reach the other.
        /// </summary>
        public MarbleSaveDataList myMsdl;

        /// <summary>
        /// Marbles used to build the default myMsdList when no SelectedMarblesData key exists yet.
        /// </summary>
        public Marbletype[] baseMarbles;

        /// <summary>
        /// Holders matched on both id and rarity; each one's level input text is parsed as an int
        /// whenever levels are saved.
        /// </summary>
        public JewelHolderUI[] allJewelHolders;
        /// <summary>
        /// Holders matched on id alone, so only the first holder with a given id is ever found;
        /// each holder's rarity field is the value saved as the chosen rarity.
        /// </summary>
        public JewelHolderUI[] selectedJewels;

        /// <summary>
        /// Per-rarity upgrade tables whose coinMapping array is indexed by target level.
        /// </summary>
        public MarbleUpgradeLookup upgradeReference;

        /// <summary>
        /// Sprites swapped on each bar: the short pair while the owned count is below the next
        /// requirement, the complete pair at or above it or at max level.
        /// </summary>
        public FillBarMapping fillBarData;
        // Start is called before the first frame update
        void Start()
        {

            // A SelectedMarblesData key means setup has already saved data once; without it
            // control goes to the default-building branch.
            if (PlayerPrefs.HasKey("SelectedMarblesData"))
            {
                //pull from IAP manager instead

                IAPGroup jewelGroup = null;

                myMsdList = new List<MarbleSaveData>();

                // If several groups carry the id Jewels, the loop keeps the last one.
                foreach (IAPGroup iapg in IAPManager.GetInstance().IAPs)
                {
                    if (iapg.id == "Jewels")
                    {
                        jewelGroup = iapg;
                    }
                }

                // Without a Jewels group myMsdList stays empty, so FindMatchingMarbleData finds
                // nothing and UpdateSavedLevels changes no levels.
                if(jewelGroup != null)
                {
                    foreach (IAPObject iapo in jewelGroup.items)
                    {
                        // Each item id is a player-data key; its object is turned back into JSON
                        // text and parsed into a MarbleSaveData.
                        MarbleSaveData tempMarbleData = JsonReader.Deserialize<MarbleSaveData>( DBManager.GetPlayerData(iapo.id).AsObject.ToString() );

                        myMsdList.Add(tempMarbleData);

                    }

                }

                MarbleSaveDataList tempMsdl = JsonReader.Deserialize<MarbleSaveDataList>(ObscuredPrefs.GetString("MarbleSaveData"));
                myMsdl = tempMsdl;

                MarbleSaveDataList selectedMarbles = JsonReader.Deserialize<MarbleSaveDataList>(PlayerPrefs.GetString("SelectedMarblesData"));

                // Reapplies each saved choice to the selected holder with the same id; saved
                // entries with no such holder are skipped.
                foreach (MarbleSaveData mSave in selectedMarbles.allData)
                {
                    JewelHolderUI tempHolder = FindSelectedMarbleHolder(mSave.matchId);       
                    if (tempHolder != null)
                    {
                        tempHolder.rarity = mSave.rarity;
                        if (tempHolder.rarityImage != null)
                        {
                            tempHolder.rarityImage.sprite = marbleReference.GetRarityImage(mSave.matchId, mSave.rarity);
                        }

                        if (tempHolder.rarityImageNew != null)
                        {
                            tempHolder.rarityImageNew.sprite = marbleReference.GetRarityImage(mSave.matchId, mSave.rarity);
                        }

                        if (tempHolder.glossImage != null)
                        {
                            tempHolder.glossImage.sprite = marbleReference.GetIconData(mSave.matchId, mSave.rarity).gloss;
                        }
                    }
                }

            }
            else
            {
                // First run: defaults from baseMarbles go to the obscured key before the selected
                // data is built.
                myMsdList = MarbleSaveData.CreateMarbleSaveData(baseMarbles);

                MarbleSaveDataList msdl = new MarbleSaveDataList();
                msdl.allData = myMsdList;

                string jsonStr = JsonWriter.Serialize(msdl);

                ObscuredPrefs.SetString("MarbleSaveData", jsonStr);

                //check and insert jewels

                foreach (JewelHolderUI jh in selectedJewels)
                {
                    // Images show rarity 0 here while jh.rarity itself keeps its scene value, and
                    // that scene value is what gets saved below.
                    if (jh.rarityImage != null)
                    {
                        jh.rarityImage.sprite = marbleReference.GetRarityImage(jh.marbleType.MatchID, 0);
                    }
                    if (jh.rarityImageNew != null)
                    {
                        jh.rarityImageNew.sprite = marbleReference.GetRarityImage(jh.marbleType.MatchID, 0);
                    }

                }

                //Set Selected Jewel Data
                MarbleSaveDataList selectedData = new MarbleSaveDataList();
                selectedData.allData = new List<MarbleSaveData>();

                foreach (JewelHolderUI jh in selectedJewels)
                {
                    // One record per selected holder at its current rarity; the level comes from
                    // the matching holder's input, or 1 when allJewelHolders has no holder with
                    // that id and rarity.
                    MarbleSaveData tempData = new MarbleSaveData();
                    tempData.matchId = jh.marbleType.MatchID;
                    tempData.matchValue = jh.marbleType.MatchValue;
                    tempData.rarity = jh.rarity;
                    JewelHolderUI jhui = FindMatchingHolder(tempData.matchId, tempData.rarity);

                    if(jhui != null)
                    {
                        // int.Parse throws on text that is not a whole number, such as an empty
                        // field, which would stop Start before SelectedMarblesData is written.
                        tempData.currentLevel = int.Parse(jhui.levelInput.text.Trim());
                    }
                    else
                    {
                        tempData.currentLevel = 1;
                    }

                    selectedData.allData.Add(tempData);

                }


                //Save Temp Stuffs
                string seleStr = JsonWriter.Serialize(selectedData);

                // Once this key is written, later Starts take the restoring branch.
                PlayerPrefs.SetString("SelectedMarblesData", seleStr);

            }

            //Check gem blocker for each holder

            foreach (JewelHolderUI jh in allJewelHolders)
            {
                //blocker
                jh.CheckBlocker();

                //load bar

                MarbleSaveData tempData = JsonReader.Deserialize<MarbleSaveData>(DBManager.GetPlayerData(jh.marbleType.MatchID.ToString() + "-" + jh.rarity + "-data").Value);

                // tempData comes from player data under the key "<matchId>-<rarity>-data". The
                // target level is one above the stored level, so a stored -1 would give 0, which
                // is raised to 1.
                int tempNextLevel = tempData.currentLevel + 1;
                MarbleUpgradeData curData = upgradeReference.GetUpgradeData(jh.rarity);

                if (tempNextLevel == 0)
                {
                    tempNextLevel = 1;
                }

                // Example: stored level 4 gives target 5; with a coinMapping of length 5 there is
                // no index 5, so the bar shows LEVEL MAX and full.
                if (tempNextLevel >= curData.coinMapping.Length)
                {
                    // Text and bar are updated only on holders that have a count text.
                    if (jh.nextUpgradeCountText != null)
                    {
                        jh.nextUpgradeCountText.text = "LEVEL MAX";

                        jh.SetBarSprites(fillBarData.completeFillBar, fillBarData.completeLightBar);
                        jh.SetFillAmount(1f);
                    }

                }
                else
                {

                    if (jh.nextUpgradeCountText != null)
                    {
                        jh.nextUpgradeCountText.text = tempData.GetNumberOwned() + "/" + curData.coinMapping[tempNextLevel].gemsRequired;

                        // Multiplying by 1.0f forces float division: 3 owned against 5 required
                        // gives 0.6, not the 0 that integer division would give.
                        float fillPerc = tempData.GetNumberOwned() / (curData.coinMapping[tempNextLevel].gemsRequired * 1.0f);

                        jh.SetFillAmount(fillPerc);


                        // The ratio is passed on as computed, so 7 of 5 sends 1.4; anything at or
                        // above 1 uses the complete sprites.
                        if (fillPerc >= 1.0f)
                        {
                            jh.SetBarSprites(fillBarData.completeFillBar, fillBarData.completeLightBar);
                        }
                        else
                        {
                            jh.SetBarSprites(fillBarData.shortFillBar, fillBarData.shortLightBar);
                        }
                    }

                }

            }

        }

        //Use this to re-init as part of the scene flow
        public void ReInitJewelSelection()
        {
            // Runs the whole of Start again, so saved data is reloaded and every bar is redrawn.
            Start();
        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Returns the first holder that matches both id and rarity, or null.
        /// </summary>
        public JewelHolderUI FindMatchingHolder(int matchId, int rarity)
        {
            foreach (JewelHolderUI msd in allJewelHolders)
            {
                if (msd.marbleType.MatchID == matchId && msd.rarity == rarity)
                {
                    return msd;
                }
            }

            return null;

        }

        /// <summary>
        /// Returns the record object itself, so callers such as UpdateSavedLevels change it in
        /// place inside myMsdList.
        /// </summary>
        public MarbleSaveData FindMatchingMarbleData(int matchId, int rarity)
        {
            foreach (MarbleSaveData msd in myMsdList)
            {
                if (msd.matchId == matchId && msd.rarity == rarity)
                {
                    return msd;
                }
            }

            return null;

        }

        public JewelHolderUI FindSelectedMarbleHolder(int matchId)
        {
            foreach (JewelHolderUI msd in selectedJewels)
            {
                if (msd.marbleType.MatchID == matchId)
                {
                    return msd;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies every level input into its record in myMsdList, saves the whole list under
        /// MarbleSaveData, then rebuilds SelectedMarblesData the same way the first-run branch of
        /// Start does.
        /// </summary>
        public void UpdateSavedLevels()
        {
            //Transfer input values to marble data
            foreach (JewelHolderUI jwh in allJewelHolders)
            {
                MarbleSaveData tempMarble = FindMatchingMarbleData(jwh.marbleType.MatchID, jwh.rarity);

                // A holder with no matching record keeps its typed level unsaved in
                // MarbleSaveData.
                if (tempMarble != null)
                {
                    tempMarble.currentLevel = int.Parse(jwh.levelInput.text.Trim());
                }

            }

            //Re-save as json
            MarbleSaveDataList msdl = new MarbleSaveDataList();
            msdl.allData = myMsdList;

            string jsonStr = JsonWriter.Serialize(msdl);

            ObscuredPrefs.SetString("MarbleSaveData", jsonStr);

            //Set Selected Jewel Data
            MarbleSaveDataList selectedData = new MarbleSaveDataList();
            selectedData.allData = new List<MarbleSaveData>();

            foreach (JewelHolderUI jh in selectedJewels)
            {
                MarbleSaveData tempData = new MarbleSaveData();
                tempData.matchId = jh.marbleType.MatchID;
                tempData.matchValue = jh.marbleType.MatchValue;
                tempData.rarity = jh.rarity;

                JewelHolderUI jhui = FindMatchingHolder(tempData.matchId, tempData.rarity);

                if (jhui != null)
                {
                    tempData.currentLevel = int.Parse(jhui.levelInput.text.Trim());
                }
                else
                {
                    tempData.currentLevel = 1;
                }

                selectedData.allData.Add(tempData);

            }

            //Save Temp Stuffs
            string seleStr = JsonWriter.Serialize(selectedData);

            PlayerPrefs.SetString("SelectedMarblesData", seleStr);
            
        }

        /// <summary>
        /// Sets the chosen rarity on the selected holder for this id and refreshes its images;
        /// UpdateSavedLevels then saves that rarity along with all levels.
        /// </summary>
        public void SetSelectedJewel(int matchId, int rarity)
        {
            JewelHolderUI tempHolder = FindSelectedMarbleHolder(matchId);
            JewelHolderUI tempNewHolder = FindMatchingHolder(matchId, rarity);

            if (tempHolder != null)
            {
                tempHolder.rarity = rarity;

                if (tempHolder.rarityImage != null)
                {
                    tempHolder.rarityImage.sprite = marbleReference.GetRarityImage(matchId, rarity);
                }

                if (tempHolder.rarityImageNew != null)
                {
                    tempHolder.rarityImageNew.sprite = marbleReference.GetRarityImage(matchId, rarity);
                }

                if (tempHolder.glossImage != null)
                {
                    tempHolder.glossImage.sprite = marbleReference.GetIconData(matchId, rarity).gloss;
                }

            }

            // Saving runs even when no selected holder has this id.
            UpdateSavedLevels();

        }

        public void OnBackPressed()
        {
            UpdateSavedLevels();
            // UpdateSavedLevels runs first, so the level inputs are written before the scene is
            // replaced.
            SceneManager.LoadScene("TempMainMenu");
        }

    }

    /// <summary>
    /// Serializable so that all four sprites can be set in the inspector through the fillBarData
    /// field.
    /// </summary>
    [System.Serializable]
    public class FillBarMapping
    {
        public Sprite shortFillBar;
        public Sprite shortLightBar;
        public Sprite completeFillBar;
        public Sprite completeLightBar;
    }
}
