/*
 * Plays the page's DOTween animation forward on focus and backward on unfocus.
 */
using DG.Tweening;
using UnityEngine;


namespace Lantevia.Games.Tutorial
{
	public class TutorialPage : MonoBehaviour 
	{
		[SerializeField]
		private DOTweenAnimation tweenAnimation;

		public void FocusPage()
		{
			tweenAnimation.DOPlayForward();
		}

		public void UnfocusPage()
		{
			tweenAnimation.DOPlayBackwards();
		}
	}
}
