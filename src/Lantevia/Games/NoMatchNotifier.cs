/*
 * While enabled, listens for match attempts and fires the Error trigger on the animator when an
 * attempt yields Marbletype.Null and the supermix meter has some fill, except while a supermix is
 * active.
 */
using UnityEngine;

namespace Lantevia.Games
{
    public class NoMatchNotifier : MonoBehaviour
    {
        public SupermixManager _supermixManager;
        public Animator errorAnimator;


        private void OnEnable()
        {
            ChainMethod.OnMatchAttempt += HandleMatch;
        }

        private void OnDisable()
        {
            ChainMethod.OnMatchAttempt -= HandleMatch;
        }

        public void HandleMatch(Marbletype marbletype)
        {
            if (_supermixManager.IsSupermix)
            {
                //Skip this since it is a supermix
                return;
            }

            if (_supermixManager.FillRatio > 0 && marbletype == Marbletype.Null)
            {
                // Resetting first drops any Error trigger that has not yet been consumed before
                // setting it again.
                errorAnimator.ResetTrigger("Error");
                errorAnimator.SetTrigger("Error");
            }
        }
    }
}
