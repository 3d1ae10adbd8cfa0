/*
 * Puts a mystery box jewel at the front of the marble queue at most once per game, when stored
 * counters make this game eligible and the timer drops below a threshold. Eligibility is fixed in
 * Start from player data. Queueing waits until the StartMysteryBoxListen global event sets
 * isActive. The handler also listens to match attempts and queues the big variant of the matched
 * type, when it has one, at the front.
 */
using UnityEngine;
using XScripts.Events;
using SimpleJSON;

namespace Lantevia.Games
{
    public class MysteryBoxSpawnHandler : MonoBehaviour
    {
        [SerializeField] private MarbleSpawner _marbleSpawner;
        private bool hasSpawnedMysteryJewel = false;
        private bool isEligibleForBox = false;
        public GameTimer _gameTimer;
        public MarbletypeHolder mysteryBoxJewelBase;
        bool isActive = false;
        public MysteryBoxSettings settings;
        string mboxCounterKey = "mbox_game_ct";
        string mboxSpawnedKey = "mbox_spawned";

        void Start()
        {
            if(!string.IsNullOrEmpty(SIS.DBManager.GetPlayerData(mboxCounterKey)) && !string.IsNullOrEmpty(SIS.DBManager.GetPlayerData(mboxSpawnedKey)))
            {
                int playCount = SIS.DBManager.GetPlayerData(mboxCounterKey).AsInt;
                int spawnCount = SIS.DBManager.GetPlayerData(mboxSpawnedKey).AsInt;
                // Eligible only in the last game before a box and only if no box has spawned yet.
                // With 5 games per box, that means a stored count of 4 and a spawned flag of 0.
                if(playCount == settings.completeGameCountPerBox-1 && spawnCount == 0)
                {
                    isEligibleForBox = true;
                }
            }
        }

        void Update()
        {
            if(isActive && isEligibleForBox && !hasSpawnedMysteryJewel)
            {
                if(_gameTimer.RemainingTime < settings.remainingTimeForBoxQueue)
                {
                     //add box to the queue at the 0th index
                     _marbleSpawner.InsertMarble(0, mysteryBoxJewelBase.Marbletype);
                     hasSpawnedMysteryJewel = true;
                     // Storing 1 here also makes Start reject eligibility if the scene is loaded
                     // again before the counter advances.
                     SIS.DBManager.SetPlayerData(mboxSpawnedKey, new JSONData(1));
                }
               
            }
        }

        public void Handler(Marbletype marbleType)
        {
            if(marbleType.BigMarbletype == null)
            {
                return;
            }
            _marbleSpawner.InsertMarble(0, marbleType.BigMarbletype);
        }

        private void StartListen()
        {
            isActive = true;
        }

        void OnEnable() {
            XMessaging.AddGlobalEventListener("StartMysteryBoxListen", StartListen);
            ChainMethod.OnMatchAttempt += Handler;
        }
        void OnDisable() {
            XMessaging.RemoveGlobalEventListener("StartMysteryBoxListen", StartListen);
            ChainMethod.OnMatchAttempt -= Handler;
        }        
    }

}
