// Stand-in for PagedRect (UI.Pagination): a paged view holding its pages, numbered from 1.
using System.Collections.Generic;
using UnityEngine;

namespace UI.Pagination {
	public class PagedRect : MonoBehaviour {
		public List<Page> Pages = new List<Page>();

		void Start() {
			for (int i = 0; i < Pages.Count; i++) Pages[i].PageNumber = i + 1;
		}
	}

	public class Page : MonoBehaviour {
		public int PageNumber;
	}
}
