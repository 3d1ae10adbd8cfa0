/*
 * Keeps the state open until a submit message for one named input field arrives, then copies that
 * message's text into saveInputField and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using com.ootii.Messages;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class ListenInputField : FsmStateAction
	{
		public FsmString inputFieldName;
        public FsmString saveInputField;

        public ListenInputField()
        {
        }

        public override void OnEnter()
		{
			// The message name is "INPUTFIELD_SUBMIT_" followed by inputFieldName, so a field
			// named "Code" is heard as "INPUTFIELD_SUBMIT_Code".
			MessageDispatcher.AddListener("INPUTFIELD_SUBMIT_" + inputFieldName.Value, OnInputFieldSubmit);
		}

        public override void OnExit()
		{
			// Removal rebuilds the same name, so inputFieldName must not change while the state is
			// active.
			MessageDispatcher.RemoveListener("INPUTFIELD_SUBMIT_" + inputFieldName.Value, OnInputFieldSubmit);
		}

        void OnInputFieldSubmit(IMessage message)
		{
			Debug.Log("OnInputFieldSubmit: " + (string)message.Data);
            if (saveInputField != null)
            {
                saveInputField.Value = (string)message.Data;
            }
            Finish();
		}

	}
}
