using UnityEngine;

namespace Lantevia.Games
{
    public class TribalFlairSetter : MonoBehaviour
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
        public void LoadTribeFlair()
        {
            // The checks short-circuit, so nothing fires when no tribe is saved or the saved id is
            // not in the collection.
            if (onLoad != null && tribalCollection != null && TribalSelector.GetTribe() != null && tribalCollection.GetTribalData(TribalSelector.GetTribe()) != null)
            {
                onLoad.Invoke(tribalCollection.GetTribalData(TribalSelector.GetTribe()).MemberFlair);
            }
        }
    }
}
