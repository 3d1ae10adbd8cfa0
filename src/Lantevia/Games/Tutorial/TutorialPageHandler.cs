/*
 * Sets a PlayMaker variable to true when the next page's number equals the pagination's page
 * count, and loads the Gameplay scene on TempPlay.
 */
using UI.Pagination;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Lantevia.Games.Tutorial
{
	public class TutorialPageHandler : MonoBehaviour 
	{
		[SerializeField]
		private PlaymakerVariableSetter fsmVariableSetter;

		[SerializeField]
		private PagedRect pagedRect;

		public void TempPlay()
		{
			SceneManager.LoadScene("Gameplay");
			
		}

		public void CheckPage(Page next, Page prev)
		{
			if (next.PageNumber == pagedRect.Pages.Count)
			{
				fsmVariableSetter.SetVariable(true);
			}
		}

	}
}
