using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Lantevia.Games
{
    /// <summary>
    /// Lists the tribes and looks them up by list position or by Id.
    /// </summary>
    [CreateAssetMenu(menuName = "Config/TribalCollection")]
    public class TribalCollection : ScriptableObject
    {
        /// <summary>
        /// TribalSelector loads this asset with Resources.Load from this path.
        /// </summary>
        public const string path = "Tribes";

        [SerializeField]
        private List<TribalData> _tribes;

        public TribalData GetTribalData(int index)
        {
            // An index outside the list throws ArgumentOutOfRangeException.
            return _tribes[index];
        }

        public TribalData GetTribalData(string id)
        {
            // Ids are compared exactly and case-sensitively; the first match is returned, or null
            // when there is none.
            return _tribes.Find(tribalData => string.Equals(tribalData.Id, id));
        }

        public bool IsValidTribe(string tribeName)
        {
            return _tribes.Any(tribalData => tribalData.Id == tribeName);
        }
    }
}
