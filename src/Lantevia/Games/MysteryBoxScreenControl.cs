/*
 * Exposes three public methods that forward mystery box screen moments (shown, unlocked, opened)
 * to UnityEvents wired in the Inspector. Each call skips its event when that field is null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games
{
    public class MysteryBoxScreenControl : MonoBehaviour
    {
        [SerializeField] UnityEvent onBoxShown;
        [SerializeField] UnityEvent onBoxUnlocked;
        [SerializeField] UnityEvent onBoxOpened;

        public void OnBoxShown()
        {
            if(onBoxShown != null)
            {
                onBoxShown.Invoke();
            }
        }

        public void OnBoxUnlocked()
        {
            if(onBoxUnlocked != null)
            {
                onBoxUnlocked.Invoke();
            }
        }

        public void OnBoxOpened()
        {
            if(onBoxOpened != null)
            {
                onBoxOpened.Invoke();
            }
        }
    }
}
