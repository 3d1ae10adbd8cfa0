/*
 * Spawns a pooled coin at a matched object's position, gives it that object's coin value, tweens
 * it toward the target and returns it to the pool two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PathologicalGames;

namespace Lantevia.Games
{
    public class CoinAnimationHandler : TargetedAnimationHandler
    {
        public CoinHandler _coinHandler;
        private DOTweenAnimation tweenAnimation;
        private CachedAnimationComponents cachedAnimComp;

        protected override void Spawn(Transform spawnPosition)
        {
            cachedAnimComp = spawnPool.Spawn(animationPrefab, spawnPosition.position, Quaternion.identity).GetComponent<CachedAnimationComponents>();
            tweenAnimation = cachedAnimComp.doTweenAnimation;
            CoinDetails coinDetails = cachedAnimComp.coinDetails;
            // The coin value comes from the marble type cached for the spawning object, not from
            // the prefab.
            coinDetails.coinValue = Cacheable<MarbletypeHolder>.Cached[spawnPosition.gameObject].Marbletype.coinValue;
            // The end value has to be set before CreateTween so that the tween is built toward the
            // current target position.
            tweenAnimation.endValueV3 = rectTarget.transform.position;
            tweenAnimation.CreateTween();
            tweenAnimation.DOPlay();
            spawnPool.Despawn(tweenAnimation.transform, 2.0f);
        }
    }
}
