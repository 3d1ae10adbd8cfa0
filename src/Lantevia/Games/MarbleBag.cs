using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// The marble types one refill of the spawn queue holds.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/MarbleBag")]
	public class MarbleBag : ScriptableObject {
		[SerializeField] private List<Marbletype> _marbleList = new List<Marbletype>();

		public List<Marbletype> MarbleList { get { return _marbleList; } }
	}
}
