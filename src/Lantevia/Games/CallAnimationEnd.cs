/*
 * Fires its animator's Start trigger whenever enabled; AnimationEnd hides this object and then
 * tells the linked shape relic to kill its covered marbles and unpause the timers.
 */
using UnityEngine;
using UnityEngine.Events;
using Lantevia.Games;

namespace Lantevia.Games {
    public class CallAnimationEnd : MonoBehaviour
    {
        public ShapeClearRelic _shapeRelic;
        public Animator _animator;

        private void OnEnable()
        {
            _animator.SetTrigger("Start");
        }

        public void AnimationEnd()
        {
            gameObject.SetActive(false);
            _shapeRelic.KillCoveredMarbles();
        }
    }
}
