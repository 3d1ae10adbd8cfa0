/*
 * Test screen that rolls a chest through GachaRoller and shows each rolled jewel in successive
 * slots of rolledJewels, clearing every slot before each roll.
 */
using UnityEngine;
using TMPro;

namespace Lantevia.Games
{
    public class TestGachaRollManager : MonoBehaviour
    {
        public GachaRoller roller;

        public JewelHolderUI[] rolledJewels;

        public TMP_Dropdown dropDown;

        public MarbleLookup marbleReference;

        /// <summary>
        /// Chest type passed to the roller by Roll; RollChest sets it, and it stays 0 until then.
        /// </summary>
        int chestSelected = 0;
        void Start()
        {
            ResetJewels();
        }

        void ResetJewels()
        {

            foreach (JewelHolderUI og in rolledJewels)
            {
                og.jewelImage.sprite = null;
                og.rarityImageNew.sprite = null;
            }

        }

        public void RollChest(int chestType)
        {
            chestSelected = chestType;
            Roll();

        }

        public void Roll()
        {


            ResetJewels();

            var RolledResults = roller.RollChestContent(chestSelected);

            int iterationCounter = 0;
            // Each key is split on '-' into a match id and a rarity, and its value is the count to
            // show. The slot counter carries across keys, so {"3-1": 2, "5-0": 1} fills slots 0
            // and 1 with id 3 at rarity 1 and slot 2 with id 5 at rarity 0. More rolled items than
            // slots throws IndexOutOfRangeException.
            foreach (string key in RolledResults.Keys)
            {
                Debug.Log("rolled: " + key + " -> " + RolledResults[key]);

                string[] ids = key.Split('-');

                for (int i = 0; i < RolledResults[key]; i++)
                {
                    rolledJewels[iterationCounter].jewelImage.sprite = marbleReference.GetIconData(int.Parse(ids[0])).marbleType.Sprite;
                    rolledJewels[iterationCounter].rarityImageNew.sprite = marbleReference.GetRarityImage(int.Parse(ids[0]), int.Parse(ids[1]));
                    iterationCounter++;
                }


            }


        }



    }

}
