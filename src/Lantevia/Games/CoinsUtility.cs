/*
 * Wraps the SIS DBManager funds for two currencies, coins and gems, stored under configurable ids.
 * Spending happens only when the balance covers the amount and otherwise does nothing; granting
 * adds the amount. Each change, and each global UpdateCurrency message received while enabled,
 * republishes the balances through the two int UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;
using SIS;


namespace Lantevia.Games
{
	public class CoinsUtility : MonoBehaviour 
	{
		public OnCoinsUpdated _onCoinsUpdated;
		public OnCoinsUpdated _onGemsUpdated;
		public string coinId = "coins";
		public string gemId = "gems";

		public void UpdateCoinCount()
		{
			_onCoinsUpdated.Invoke(DBManager.GetFunds(coinId));
		}
		public void UpdateGemCount()
		{
			_onGemsUpdated.Invoke(DBManager.GetFunds(gemId));
		}

		/// <summary>
		/// An amount above the current balance is ignored without any signal to the caller.
		/// </summary>
		public void UseCoins(int amount)
		{
			if (amount <= DBManager.GetFunds(coinId))
			{
				DBManager.SetFunds(coinId, DBManager.GetFunds(coinId) - amount);
				UpdateCoinCount();
			}
		}

		public void GrantCoins(int amount)
		{
			DBManager.SetFunds(coinId, DBManager.GetFunds(coinId) + amount);
			UpdateCoinCount();
		}

		public void UseGems(int amount)
		{
			if (amount <= DBManager.GetFunds(gemId))
			{
				DBManager.SetFunds(gemId, DBManager.GetFunds(gemId) - amount);
				UpdateGemCount();
			}
		}

		public void GrantGems(int amount)
		{
			DBManager.SetFunds(gemId, DBManager.GetFunds(gemId) + amount);
			UpdateGemCount();
		}

		private void UpdateCurrency()
		{
			UpdateCoinCount();
			UpdateGemCount();
		}

		private void OnEnable()
		{
			XMessaging.AddGlobalEventListener("UpdateCurrency", UpdateCurrency);
		}

		private void OnDisable()
		{
			XMessaging.RemoveGlobalEventListener("UpdateCurrency", UpdateCurrency);
		}

	}

	[System.Serializable]
	public class OnCoinsUpdated : UnityEvent<int>
	{
		
	}
}
