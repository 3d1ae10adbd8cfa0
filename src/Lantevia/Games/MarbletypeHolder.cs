/*
 * Gives a marble its Marbletype and registers it in the per-GameObject cache.
 */
using UnityEngine;

namespace Lantevia.Games {
	public class MarbletypeHolder : Cacheable<MarbletypeHolder> {
		[SerializeField] private Marbletype _marbletype;

		public Marbletype Marbletype { get { return _marbletype; } set { _marbletype = value; } }
	}
}
