using System.Collections;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Moves one named float of a material to a value over a duration, with the frames.
	/// </summary>
	public class FloatMaterialPropertyController : MonoBehaviour {
		[SerializeField] private Material _material;
		[SerializeField] private string _propertyName;

		private Coroutine _move;

		/// <summary>
		/// A duration of zero sets the value at once. A new call replaces a move still running.
		/// </summary>
		public void ModifyValue(float value, float duration) {
			if (_move != null) {
				StopCoroutine(_move);
				_move = null;
			}
			if (duration <= 0f) {
				_material.SetFloat(_propertyName, value);
				return;
			}
			_move = StartCoroutine(Move(value, duration));
		}

		private IEnumerator Move(float value, float duration) {
			float start = _material.GetFloat(_propertyName);
			float elapsed = 0f;
			while (elapsed < duration) {
				yield return null;
				elapsed += Time.deltaTime;
				_material.SetFloat(_propertyName, Mathf.Lerp(start, value, elapsed / duration));
			}
			_move = null;
		}
	}
}
