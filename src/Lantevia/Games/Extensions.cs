/*
 * Small helpers for lists and transforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	public static class Extensions {
		/// <summary>
		/// Fisher-Yates shuffle in place.
		/// </summary>
		public static void Shuffle<T>(this List<T> list) {
			for (int i = list.Count - 1; i > 0; i--) {
				// Unity's int Random.Range leaves out its max, so j runs from 0 to i inclusive and
				// an element can stay where it is.
				int j = Random.Range(0, i + 1);
				T swap = list[i];
				list[i] = list[j];
				list[j] = swap;
			}
		}

		public static RectTransform rectTransform(this Transform transform) {
			return transform.GetComponent<RectTransform>();
		}
	}
}
