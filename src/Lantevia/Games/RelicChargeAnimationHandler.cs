/*
 * Plays a relic charge effect only when the spawning marble's type matches the active relic's
 * linked type; other marbles spawn nothing. The pooled root tweens toward the target while its
 * first child tweens to a random sideways offset, which bends the path. The root is despawned
 * after two seconds.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using Lantevia.Games;

namespace Lantevia.Games
{
    public class RelicChargeAnimationHandler : TargetedAnimationHandler
    {
        [SerializeField]
        private RelicManager relicManager;

        [SerializeField]
        private Data.FloatReference maxCurveDistanceModifier;
        
        private DOTweenAnimation tweenAnimationY;
        private DOTweenAnimation tweenAnimationX;
        private float curveDistanceX;
        private float curveDistanceY;
        private float maxCurveDistance;

        protected override void Spawn(Transform spawnPosition)
        {
            if (Cacheable<MarbletypeHolder>.Cached[spawnPosition.gameObject].Marbletype.
                                                                            Matches(relicManager.activeRelic.linkedMarbleType))
            {
                tweenAnimationY = spawnPool.Spawn(animationPrefab, spawnPosition.position, Quaternion.identity).GetComponent<DOTweenAnimation>();
                tweenAnimationY.endValueV3 = rectTarget.transform.position;
                tweenAnimationY.CreateTween();

                // The scale is the modifier times a random value in plus or minus the modifier, so
                // with a modifier of 0.5 it falls between -0.25 and 0.25.
                maxCurveDistance = maxCurveDistanceModifier * Random.Range(-maxCurveDistanceModifier, maxCurveDistanceModifier);
                // The axes are crossed: the X offset scales with the target's y and the Y offset
                // with its x.
                curveDistanceX = rectTarget.transform.position.y * maxCurveDistance;
                curveDistanceY = rectTarget.transform.position.x * maxCurveDistance;
                
                // The integer Random.Range excludes its max, so this returns -1 or 0, each about
                // half the time. That flips the sign of either the X or the Y offset, but never
                // both.
                if (Random.Range(-1, 1) == 0)
                {
                    curveDistanceX *= -1;
                }
                else
                {
                    curveDistanceY *= -1;
                }
                

                // The prefab's first child must carry its own DOTweenAnimation, and its end value
                // is the offset computed above.
                tweenAnimationX = tweenAnimationY.transform.GetChild(0).GetComponent<DOTweenAnimation>();
                tweenAnimationX.endValueV3 = new Vector3(curveDistanceX, curveDistanceY);
                tweenAnimationX.CreateTween();
                
                tweenAnimationY.DORestart(true);
                // The despawn time is fixed at two seconds, whatever the tweens' lengths.
                spawnPool.Despawn(tweenAnimationY.transform, 2.0f);
            }
        }
    }
}
