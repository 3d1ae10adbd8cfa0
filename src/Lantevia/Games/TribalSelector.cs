using System;
using UnityEngine;
using UnityEngine.Events;
using SimpleJSON;
using SIS;

namespace Lantevia.Games
{
    /// <summary>
    /// Tribal selector class that handles tribe registration
    /// </summary>
    public class TribalSelector : MonoBehaviour
    {
        [SerializeField]
        private TribalCollection _tribalCollection;

        /// <summary>
        /// Which tribe/color we chose
        /// </summary>
        public int TribeIndex { get; private set; }
        /// <summary>
        /// Player-data key under which the chosen tribe's id is saved.
        /// </summary>
        public const string dbId = "TRIBE_SELECTED";

        /// <summary>
        /// Raised only by the instance RegisterTribe, not by the static overload.
        /// </summary>
        public static event Action<TribalData> OnTribeJoined;

        /// <summary>
        /// set tribe using the currently selected tribe index.
        /// </summary>
        public void RegisterTribe()
        {
            // TribeIndex is 0 until SetTribeIndex runs, so the first tribe is registered by
            // default.
            TribalData tribalData = _tribalCollection.GetTribalData(TribeIndex);
            
            JSONData jsonData = new JSONData(tribalData.Id);
            DBManager.SetPlayerData(dbId, jsonData);

            OnTribeJoined?.Invoke(tribalData);
        }

        /// <summary>
        /// Registers a tribe based on tribe Id string. Can be chained from a UI Button.
        /// </summary>
        /// <param name="tribeId"></param>
        public static void RegisterTribe(string tribeId)
        {
            // Unknown ids log an error and save nothing.
            var tribalData = Resources.Load<TribalCollection>(TribalCollection.path);

            if (tribalData.IsValidTribe(tribeId))
            {
                JSONData jsonData = new JSONData(tribeId);
                SIS.DBManager.SetPlayerData(dbId, jsonData);
            }
            else
            {
                Debug.LogError("Tribe not valid!");
            }
            
        }

        public void SetTribeIndex(int value)
        {
            TribeIndex = value;
        }

        public static string GetTribe()
        {
            // Returns null when the player has no saved tribe.
            if (!HasTribe())
            {
                return null;
            }
            
            string tribeJsonData = (string)SIS.DBManager.GetPlayerData(dbId);

            return tribeJsonData;
        }

        public static bool HasTribe()
        {
            return SIS.DBManager.GetPlayerData(dbId) != null;
        }
    }
}
