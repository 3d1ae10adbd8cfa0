/*
 * Advances the per-game mystery box counter in player data and resets the spawned flag to 0 for
 * the new game.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using SimpleJSON;

namespace Lantevia.Games {
	[Category("HaloHalo")]
	public class IncrementMysteryBoxCounterAction : ActionTask
    {
        public BBParameter<MysteryBoxSettings> boxSettings;  

        protected override void OnExecute()
        {
           if(!string.IsNullOrEmpty(SIS.DBManager.GetPlayerData("mbox_game_ct")))
           {
               int count = SIS.DBManager.GetPlayerData("mbox_game_ct").AsInt;
               count++;
               // The counter wraps back to 1 once it goes above completeGameCountPerBox, so a
               // setting of 3 runs 1, 2, 3, 1. A missing or empty entry starts the counter at 1.
               if(count > boxSettings.value.completeGameCountPerBox)
               {
                   count = 1;
               }
               SIS.DBManager.SetPlayerData("mbox_game_ct", new JSONData(count+string.Empty));   
               SIS.DBManager.SetPlayerData("mbox_spawned", new JSONData(0+string.Empty));   
           }
           else
           {
               SIS.DBManager.SetPlayerData("mbox_game_ct", new JSONData(1+string.Empty));   
                SIS.DBManager.SetPlayerData("mbox_spawned", new JSONData(0+string.Empty));   
           }
           EndAction();
        }
    }
}
