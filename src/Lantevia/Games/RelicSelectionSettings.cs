/*
 * Asset holding a name and description for each relic, indexed by the selected relic number.
 */
using UnityEngine;

namespace Lantevia.Games
{
    [CreateAssetMenu(menuName = "Config/Relic Selection")]
    public class RelicSelectionSettings : ScriptableObject
    {
        public RelicDescription[] relicDescriptions;
    }

    [System.Serializable]
    public class RelicDescription
    {
        [SerializeField] private string name;
        [SerializeField] private string description;
        /// <summary>
        /// Read-only access; the values come from the serialized fields set in the inspector.
        /// </summary>
        public string Name { get { return name; } }
        public string Description { get { return description; } }
    }

}
