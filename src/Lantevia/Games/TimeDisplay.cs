/*
 * Shows the remaining seconds passed to OnTick as plain text; since the value is already an int,
 * CeilToInt leaves it unchanged.
 */
using UnityEngine;
using TMPro;

namespace Lantevia.Games
{
    public class TimeDisplay : MonoBehaviour
    {
        [SerializeField]
        private GameTimer _gameTimer;

        [SerializeField]
        private TextMeshProUGUI _timetext;

        private const string timeFormat = "{0}";

        public void OnTick(int remainingTime)
        {
            _timetext.text = string.Format(timeFormat, Mathf.CeilToInt(remainingTime));
        }
    }
}
