using DarkTonic.CoreGameKit;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Reads one named Core GameKit world variable.
	/// </summary>
	public class WorldVariableHelper : MonoBehaviour {
		[SerializeField] private string _variableName;

		public int IntValue { get { return WorldVariableTracker.GetWorldVariable(_variableName).CurrentIntValue; } }
	}
}
