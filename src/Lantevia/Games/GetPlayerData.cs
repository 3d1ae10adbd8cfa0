/*
 * Reads the player-data entry stored under the key in dbKey, converts it to an int and writes it
 * to the saveAs blackboard variable.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;
using Data;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class GetPlayerData : ActionTask
    {
        public StringVariable dbKey;
        public BBParameter<int> saveAs;

        protected override void OnExecute()
        {   
            saveAs.value = SIS.DBManager.GetPlayerData(dbKey.Value).AsInt;
            EndAction();
        }
    }
}
