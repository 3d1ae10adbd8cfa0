using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games
{
    public class TribeLeaderboardIconSetter : MonoBehaviour
    {
        /// <summary>
        /// The tribal asset to be linked to.
        /// </summary>
        [SerializeField]
        private TribalCollection tribalCollection;

        /// <summary>
        /// Hook into this event to perform your logic.
        /// </summary>
        [SerializeField]
        private SpriteEvent onLoad;

        /// <summary>
        /// Hook into this event to perform your logic if the logged in player does not have a tribe yet.
        /// </summary>
        [SerializeField]
        private SpriteEvent onTribeNotFound;

        /// <summary>
        /// Performs any code logic needed to be called, typically from an onStart().
        /// </summary>
        public void LoadLeaderboardIcon()
        {
            // When onLoad is unassigned nothing happens at all, not even the not-found event.
            if (onLoad != null)
            {
                if (TribalSelector.GetTribe() == null)
                {
                    // Receives a null sprite when the player has no saved tribe.
                    onTribeNotFound.Invoke(null);
                    return;
                }
                    
                // If the saved id is not in the collection, neither event fires.
                if (tribalCollection != null && tribalCollection.GetTribalData(TribalSelector.GetTribe()) != null)
                {
                    onLoad.Invoke(tribalCollection.GetTribalData(TribalSelector.GetTribe()).LeaderboardIcon);
                }
            }
        }
    }
}
