/*
 * Each frame sets the image fill to remaining time over maximum game time, so 15 of 60 gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lantevia.Games
{
    public class TimerFillDisplay : MonoBehaviour
    {
        [SerializeField]
        private GameTimer _gameTimer;

        [SerializeField]
        private Image _image;

        void Update()
        {
            _image.fillAmount = _gameTimer.RemainingTime / _gameTimer.MaxGameTime;
        }
    }
}
