using UnityEngine;
using PathologicalGames;

namespace Lantevia.Games
{
    /// <summary>
    /// Base for effects that send a pooled prefab from a marble toward rectTarget. Spawn runs for
    /// every TargetedAnimation.OnAnimate and NormalChainMethod.OnConvertedToBomb raised while
    /// enabled.
    /// </summary>
    public abstract class TargetedAnimationHandler : MonoBehaviour
    {
        #region serial fields
        [SerializeField]
        protected RectTransform rectTarget;

        /// <summary>
        /// The the visual element of the animation (i.e. the moving coin or card). 
        /// This object should contain a DOTweenAnimation component.
        /// </summary>
        [SerializeField]
        protected Transform animationPrefab;

        /// <summary>
        /// The spawn pool that we will be using.
        /// </summary>
        [SerializeField]
        protected SpawnPool spawnPool;
        #endregion

        protected abstract void Spawn(Transform spawnPosition);

        private void OnEnable()
        {
            TargetedAnimation.OnAnimate += Spawn;
            NormalChainMethod.OnConvertedToBomb += Spawn;
        }

        /// <summary>
        /// Unsubscribing keeps the static events from calling a disabled or destroyed handler.
        /// </summary>
        private void OnDisable()
        {
            TargetedAnimation.OnAnimate -= Spawn;
            NormalChainMethod.OnConvertedToBomb -= Spawn;
        }
    }
}
