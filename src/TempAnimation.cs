/*
 * PlayAnimation shows the animator's object and restarts its Activate trigger; EndAnimation
 * notifies listeners first, then hides the object.
 */
using UnityEngine;
using UnityEngine.Events;

public class TempAnimation : MonoBehaviour
{
    public Animator ownAnimator;
    public OnAnimationEnd _onAnimationEnd;

    private void Start()
    {
    }
    public void PlayAnimation()
    {
        Debug.Log("playing temp animation");
        ownAnimator.gameObject.SetActive(true);
        ownAnimator.playbackTime = 0f;
        // Resetting before setting clears any pending Activate trigger, so one call queues exactly
        // one play.
        ownAnimator.ResetTrigger("Activate");
        ownAnimator.SetTrigger("Activate");
    }

    public void EndAnimation()
    {
        _onAnimationEnd.Invoke();
        ownAnimator.gameObject.SetActive(false);
    }
}
