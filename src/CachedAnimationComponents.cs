/*
 * Caches this object's DOTweenAnimation and a child CoinDetails once at Awake, so spawning code
 * can read them without repeated lookups.
 */
using UnityEngine;
using DG.Tweening;
using Lantevia.Games;
public class CachedAnimationComponents : MonoBehaviour
{
    public DOTweenAnimation doTweenAnimation;
    public CoinDetails coinDetails;

    private void Awake()
    {
        doTweenAnimation = GetComponent<DOTweenAnimation>();
        coinDetails = GetComponentInChildren<CoinDetails>();
    }
}
