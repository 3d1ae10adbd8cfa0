/*
 * Each frame, invokes OnBackButtonPressed on the frame the Escape key goes down, which is how
 * Unity reports the Android back button.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games
{
    public class AndroidBackButtonNotifier : MonoBehaviour
    {
        public UnityEvent OnBackButtonPressed;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && OnBackButtonPressed != null)
            {
                OnBackButtonPressed.Invoke();
            }
        }

    }
}
