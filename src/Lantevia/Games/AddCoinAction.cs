/*
 * A NodeCanvas action that adds the handler's collected coin count to the funds stored under
 * coinId, then ends at once.
 */
using NodeCanvas.Framework;
using SIS;

namespace Lantevia.Games
{
	public class AddCoinAction : ActionTask
	{
		public BBParameter<CoinHandler> cHandler;
		public BBParameter<string> coinId;

		protected override void OnExecute()
		{
			DBManager.SetFunds(coinId.value, DBManager.GetFunds(coinId.value) + cHandler.value.CoinCount);
			EndAction();
		}
	}
}
