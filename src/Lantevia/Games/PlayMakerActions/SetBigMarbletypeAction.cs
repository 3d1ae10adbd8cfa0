using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
	public class SetBigMarbletypeAction : HutongGames.PlayMaker.FsmStateAction
	{

		public MarbletypeHolder _marbletypeHolder;
		public HutongGames.PlayMaker.FsmGameObject _gameObject;

		public bool _sendEvent;
		public HutongGames.PlayMaker.FsmString _eventName;


		public override void OnEnter()
		{
			// Swaps the target's marble type for the big variant of the holder's type.
			Cacheable<MarbletypeHolder>.Cached[_gameObject.Value].Marbletype = _marbletypeHolder.Marbletype.BigMarbletype;
			// Sends the event to the first PlayMakerFSM among the target and its children.
			if (_sendEvent)
			{
				_gameObject.Value.GetComponentInChildren<PlayMakerFSM>().SendEvent(_eventName.Value);
			}
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
