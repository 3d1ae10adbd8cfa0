using UnityEngine;

namespace Data {
	/// <summary>
	/// A value kept in an asset so several objects can share it.
	/// </summary>
	public class Variable<T> : ScriptableObject {
		public T Value;
	}
}
