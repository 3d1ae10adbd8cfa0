/*
 * On first start, when PlayerPrefs has no "SelectedMarblesData" key, writes default marble data.
 * The full list from MarbleSaveData.CreateMarbleSaveData goes to ObscuredPrefs under
 * "MarbleSaveData". A selected list with one rarity-0, level-1 entry per base marble goes to
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Subscription.Serialization.JsonFx;

namespace Lantevia.Games
{
    public class SoloRelicSelectManager : MonoBehaviour
    {
        List<MarbleSaveData> myMsdList;
        public Marbletype[] baseMarbles;

        private void Start()
        {
            // Only the selected-data key is checked: when it exists both writes are skipped, and
            // when it is missing the "MarbleSaveData" string is overwritten as well.
            if (!PlayerPrefs.HasKey("SelectedMarblesData"))
            {
                myMsdList = MarbleSaveData.CreateMarbleSaveData(baseMarbles);
                MarbleSaveDataList markDatList = new MarbleSaveDataList();
                markDatList.allData = myMsdList;
                string serializedData = JsonWriter.Serialize(markDatList);
                ObscuredPrefs.SetString("MarbleSaveData", serializedData);
                //No selected marble data is found
                MarbleSaveDataList selectedList = new MarbleSaveDataList();
                selectedList.allData = new List<MarbleSaveData>();
                foreach (Marbletype mT in baseMarbles)
                {
                    MarbleSaveData msd = new MarbleSaveData();
                    msd.matchId = mT.MatchID;
                    msd.matchValue = mT.MatchValue;
                    msd.rarity = 0;
                    msd.currentLevel = 1;
                    selectedList.allData.Add(msd);
                }
                //save selected data
                string selectedJson = JsonWriter.Serialize(selectedList);
                PlayerPrefs.SetString("SelectedMarblesData", selectedJson);
            }
        }
    }
}
