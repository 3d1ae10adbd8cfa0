using System;
using UnityEngine;
using TMPro;

namespace Lantevia.Games
{
    /// <summary>
    /// Edits the text once at Start. Text assigned later is left as is.
    /// </summary>
    public class TMPReplacer : MonoBehaviour
    {
        /// <summary>
        /// A reference to the TextMeshProUGUI component to alter.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI _text;

        /// <summary>
        /// The target string to look for in the text component.
        /// </summary>
        [SerializeField]
        private string _target;

        /// <summary>
        /// The replacement string to be used.
        /// </summary>
        [SerializeField]
        private string _replacement;

        private void Start()
        {
            // Replaces every occurrence. An empty _target makes string.Replace throw.
            _text.text = _text.text.Replace(_target, _replacement);
        }
    }
}
