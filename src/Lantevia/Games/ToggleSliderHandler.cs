/*
 * Raises OnSliderToggle with false when the slider sits at 0 and true when it sits at 1. Values in
 * between raise nothing, and the slider's own value is read instead of the argument.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEvents;

namespace Lantevia.Games
{
    public class ToggleSliderHandler : MonoBehaviour
    {
        [SerializeField]
        private Slider _slider;
        
        public B OnSliderToggle;

        public void HandleToggleSlider(float value)
        {
            if (Mathf.Approximately(_slider.value, 0))
            {
                OnSliderToggle?.Invoke(false);
            }
            else if (Mathf.Approximately(_slider.value, 1))
            {
                OnSliderToggle?.Invoke(true);
            }
        }
    }
}
