using System;
using UnityEngine;

namespace Lantevia.Games
{
    public class TribeIconSetter : MonoBehaviour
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
        /// Performs any code logic needed to be called, typically from an onStart().
        /// </summary>
        public void LoadTribeIcon()
        {
            // The checks short-circuit, so nothing fires when no tribe is saved or the saved id is
            // not in the collection.
            if (onLoad != null && tribalCollection != null && TribalSelector.GetTribe() != null && tribalCollection.GetTribalData(TribalSelector.GetTribe()) != null)
            {
                onLoad.Invoke(tribalCollection.GetTribalData(TribalSelector.GetTribe()).Icon);
            }
        }
    }

    /// <summary>
    /// Serializable so onLoad fields of this type appear in the inspector. It is shared by the
    /// icon, flair and leaderboard setters.
    /// </summary>
    [System.Serializable]
    internal class SpriteEvent : UnityEngine.Events.UnityEvent<Sprite>
    {
    }
}
