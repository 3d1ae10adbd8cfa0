using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Sets the bool variable named _variableName on _fsm.
	/// </summary>
	public class PlaymakerVariableSetter : MonoBehaviour {
		[SerializeField] private PlayMakerFSM _fsm;
		[SerializeField] private string _variableName;

		public void SetVariable(bool value) {
			_fsm.FsmVariables.GetFsmBool(_variableName).Value = value;
		}
	}
}
