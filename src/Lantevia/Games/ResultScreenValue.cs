/*
 * Reads an integer from the world variable helper and passes it to onRefresh when it is non-zero;
 * returns false for zero and true otherwise, whether or not onRefresh is assigned.
 */
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;

namespace Lantevia.Games {
    public class ResultScreenValue : MonoBehaviour
    {
        [SerializeField] private UnityEvents.I onRefresh;
        [SerializeField] private WorldVariableHelper worldVariableHelper;

        public bool RefreshValue()
        {
            int value = worldVariableHelper.IntValue;
            if (value == 0)
            {
                return false;
            }

            if(onRefresh != null)
            {
                onRefresh.Invoke(worldVariableHelper.IntValue);
            }
            return true;
        }
    }
}
