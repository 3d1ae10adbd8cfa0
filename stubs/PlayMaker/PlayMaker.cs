// Stand-in for PlayMaker (HutongGames.PlayMaker, PlayMakerFSM): actions run by a small state machine the host fills.
// Host: fsm.AddState(name, actions...), fsm.AddTransition(from, evt, to), fsm.AddGlobalTransition(evt, to), fsm.StartState
// (entered on Start), fsm.SendEvent(evt), fsm.ActiveStateName, fsm.ReceivedEvents, fsm.FsmVariables.GetFsmBool(name).
// A state whose actions have all called Finish() follows its "FINISHED" transition (on entry, or on the next Update).
using System;
using System.Collections.Generic;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour {
	[Serializable]
	class State {
		public FsmStateAction[] Actions;
		public Dictionary<string, string> Transitions = new Dictionary<string, string>();
	}

	// Serialized, so a copy of the object (a pooled marble) gets its own copy of the states and actions.
	[SerializeField] Dictionary<string, State> _states = new Dictionary<string, State>();
	[SerializeField] Dictionary<string, string> _globalTransitions = new Dictionary<string, string>();
	int _entries;
	bool _finishedSent;

	public string StartState;
	public readonly List<string> ReceivedEvents = new List<string>();
	public readonly FsmVariables FsmVariables = new FsmVariables();
	public string ActiveStateName { get; private set; }
	public Fsm Fsm { get; }

	public PlayMakerFSM() {
		Fsm = new Fsm(this);
	}

	public void AddState(string name, params FsmStateAction[] actions) {
		foreach (var action in actions) {
			action.Fsm = Fsm;
		}
		_states[name] = new State { Actions = actions };
	}

	public void AddTransition(string fromState, string eventName, string toState) {
		_states[fromState].Transitions[eventName] = toState;
	}

	public void AddGlobalTransition(string eventName, string toState) {
		_globalTransitions[eventName] = toState;
	}

	// Follows the global transition for the event, else the active state's own; an event with neither is dropped.
	public void SendEvent(string eventName) {
		if (eventName != null) {
			ReceivedEvents.Add(eventName);
			Follow(eventName);
		}
	}

	void Follow(string eventName) {
		string to;
		if (!_globalTransitions.TryGetValue(eventName, out to)
			&& (ActiveStateName == null || !_states[ActiveStateName].Transitions.TryGetValue(eventName, out to))) {
			return;
		}
		if (ActiveStateName != null) {
			foreach (var action in _states[ActiveStateName].Actions) {
				action.OnExit();
			}
		}
		Enter(to);
	}

	void Enter(string name) {
		int entry = ++_entries;
		ActiveStateName = name;
		_finishedSent = false;
		var actions = _states[name].Actions;
		foreach (var action in actions) {
			action.Finished = false;
		}
		foreach (var action in actions) {
			action.OnEnter();
			// An event sent from the action has left this state: the remaining actions do not run.
			if (entry != _entries) {
				return;
			}
		}
		CheckFinished();
	}

	void CheckFinished() {
		if (ActiveStateName == null || _finishedSent) {
			return;
		}
		foreach (var action in _states[ActiveStateName].Actions) {
			if (!action.Finished) {
				return;
			}
		}
		_finishedSent = true;
		Follow("FINISHED");
	}

	void Awake() {
		foreach (var state in _states.Values) {
			foreach (var action in state.Actions) {
				action.Fsm = Fsm;
			}
		}
	}

	void Start() {
		if (StartState != null && ActiveStateName == null) {
			Enter(StartState);
		}
	}

	void Update() {
		CheckFinished();
	}
}

namespace HutongGames.PlayMaker {
	[AttributeUsage(AttributeTargets.Class)]
	public class ActionCategoryAttribute : Attribute {
		public ActionCategoryAttribute(string category) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute { }

	// The FSM as its actions see it.
	public class Fsm {
		readonly PlayMakerFSM _owner;

		internal Fsm(PlayMakerFSM owner) {
			_owner = owner;
		}

		// An unassigned (null) event sends nothing.
		public void Event(FsmEvent fsmEvent) {
			if (fsmEvent != null) {
				_owner.SendEvent(fsmEvent.Name);
			}
		}

		public void Event(string eventName) {
			_owner.SendEvent(eventName);
		}
	}

	public class FsmEvent {
		public string Name { get; }

		public FsmEvent(string name) {
			Name = name;
		}
	}

	[Serializable]
	public abstract class FsmVariable {
	}

	public abstract class FsmVariable<T> : FsmVariable {
		public T Value;
	}

	public class FsmInt : FsmVariable<int> {
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	public class FsmFloat : FsmVariable<float> {
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	public class FsmBool : FsmVariable<bool> {
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmString : FsmVariable<string> {
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmGameObject : FsmVariable<GameObject> {
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	// The FSM's named variables; asking for a name not yet there creates it (false).
	public class FsmVariables {
		readonly Dictionary<string, FsmBool> _bools = new Dictionary<string, FsmBool>();

		public FsmBool GetFsmBool(string name) {
			FsmBool variable;
			if (!_bools.TryGetValue(name, out variable)) {
				_bools[name] = variable = new FsmBool();
			}
			return variable;
		}
	}

	[Serializable]
	public abstract class FsmStateAction {
		public Fsm Fsm { get; internal set; }
		public bool Finished { get; internal set; }

		// Variable fields left unset get an empty variable, as a loaded scene gives them.
		protected FsmStateAction() {
			foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (typeof(FsmVariable).IsAssignableFrom(field.FieldType) && field.GetValue(this) == null) {
					field.SetValue(this, Activator.CreateInstance(field.FieldType));
				}
			}
		}

		public void Finish() {
			Finished = true;
		}

		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnExit() { }
	}
}
