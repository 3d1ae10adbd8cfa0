using System.Collections;
using UnityEngine;

namespace Lantevia.Games.UI.Pages {
	/// <summary>
	/// Calls Init one frame after Start, once the other objects have started.
	/// </summary>
	public abstract class FrameDelayableInit : MonoBehaviour {
		protected virtual void Start() {
			StartCoroutine(CoInit());
		}

		private IEnumerator CoInit() {
			yield return null;
			Init();
		}

		protected abstract void Init();
	}
}
