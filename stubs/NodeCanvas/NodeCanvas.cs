// Stand-in for NodeCanvas (NodeCanvas.Framework, NodeCanvas.StateMachines): tasks run on an agent and ticked with the frames.
// Host: actionTask.Execute(agent) runs OnInit (once) and OnExecute and returns the status; while Running, every later frame
// adds Time.deltaTime to elapsedTime and calls OnUpdate until EndAction. conditionTask.Check(agent) returns OnCheck().
// FSMOwner: AddState(name, tasks...), AddTransition(from, evt, to), StartState (entered on Start), TriggerState(name),
// SendEvent(evt), ActiveStateName, ReceivedEvents. An ActionTask<T> given another component gets the agent's T component.
using System;
using System.Collections.Generic;
using System.Reflection;
using NodeCanvas.Framework;
using UnityEngine;

namespace NodeCanvas.Framework {
	public enum Status {
		Failure,
		Success,
		Running,
		Resting
	}

	public class BBParameter<T> {
		public T value;

		public BBParameter() { }

		public BBParameter(T value) {
			this.value = value;
		}

		public bool isNull => value == null;

		public static implicit operator BBParameter<T>(T value) { return new BBParameter<T>(value); }

		public override string ToString() {
			return isNull ? "null" : value.ToString();
		}
	}

	public abstract class Task {
		bool _initialized;

		// Parameter fields left unset get an empty parameter, as a loaded graph gives them.
		protected Task() {
			foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				var type = field.FieldType;
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(BBParameter<>) && field.GetValue(this) == null) {
					field.SetValue(this, Activator.CreateInstance(type));
				}
			}
		}

		public Component agent { get; private set; }
		protected virtual string info => GetType().Name;
		protected virtual Type agentType => typeof(Component);

		// Returns an error message, or null when the task is set up right.
		protected virtual string OnInit() { return null; }

		internal bool Begin(Component owner) {
			agent = owner == null || agentType.IsInstanceOfType(owner) ? owner : owner.GetComponent(agentType);
			if (!_initialized) {
				string error = OnInit();
				if (error != null) {
					Debug.LogError(GetType().Name + ": " + error);
					return false;
				}
				_initialized = true;
			}
			return true;
		}
	}

	public abstract class ActionTask : Task {
		int _startFrame;

		public Status status { get; private set; } = Status.Resting;
		public float elapsedTime { get; private set; }
		public bool isRunning => status == Status.Running;

		public Status Execute(Component agent) {
			if (isRunning) {
				return status;
			}
			if (!Begin(agent)) {
				return status = Status.Failure;
			}
			elapsedTime = 0f;
			_startFrame = Time.frameCount;
			status = Status.Running;
			OnExecute();
			if (isRunning) {
				TaskRunner.Add(this);
			}
			return status;
		}

		// OnUpdate starts the frame after OnExecute.
		internal void Tick() {
			if (isRunning && Time.frameCount != _startFrame) {
				elapsedTime += Time.deltaTime;
				OnUpdate();
			}
		}

		public void EndAction() {
			EndAction(true);
		}

		public void EndAction(bool success) {
			if (isRunning) {
				status = success ? Status.Success : Status.Failure;
				OnStop();
			}
		}

		protected virtual void OnExecute() { }
		protected virtual void OnUpdate() { }
		protected virtual void OnStop() { }
	}

	public abstract class ActionTask<T> : ActionTask where T : class {
		public new T agent => base.agent as T;
		protected override Type agentType => typeof(T);
	}

	public abstract class ConditionTask : Task {
		public bool Check(Component agent) {
			return Begin(agent) && OnCheck();
		}

		protected abstract bool OnCheck();
	}

	public abstract class GraphOwner : MonoBehaviour {
		public abstract void SendEvent(string eventName);
	}

	// Ticks the running action tasks each frame, from a hidden object made on first need.
	class TaskRunner : MonoBehaviour {
		static TaskRunner _runner;
		readonly List<ActionTask> _tasks = new List<ActionTask>();

		internal static void Add(ActionTask task) {
			if (_runner == null) {
				var runnerObject = new GameObject("NodeCanvas Task Runner");
				DontDestroyOnLoad(runnerObject);
				_runner = runnerObject.AddComponent<TaskRunner>();
			}
			if (!_runner._tasks.Contains(task)) {
				_runner._tasks.Add(task);
			}
		}

		void Update() {
			foreach (var task in _tasks.ToArray()) {
				task.Tick();
			}
			_tasks.RemoveAll(task => !task.isRunning);
		}
	}
}

namespace NodeCanvas.StateMachines {
	// A scene helper the menus hold a reference to; nothing of it is called.
	public class FSMUtility : MonoBehaviour { }

	// A state runs its action tasks on entry; leaving it stops those still running (EndAction(false)).
	public class FSMOwner : GraphOwner {
		class State {
			public ActionTask[] Actions;
			public Dictionary<string, string> Transitions = new Dictionary<string, string>();
		}

		readonly Dictionary<string, State> _states = new Dictionary<string, State>();
		int _entries;

		public string StartState;
		public readonly List<string> ReceivedEvents = new List<string>();
		public string ActiveStateName { get; private set; }

		public void AddState(string name, params ActionTask[] actions) {
			_states[name] = new State { Actions = actions };
		}

		public void AddTransition(string fromState, string eventName, string toState) {
			_states[fromState].Transitions[eventName] = toState;
		}

		public override void SendEvent(string eventName) {
			if (eventName == null) {
				return;
			}
			ReceivedEvents.Add(eventName);
			string to;
			if (ActiveStateName != null && _states[ActiveStateName].Transitions.TryGetValue(eventName, out to)) {
				TriggerState(to);
			}
		}

		// A name with no state is reported and ignored.
		public void TriggerState(string stateName) {
			State state;
			if (!_states.TryGetValue(stateName, out state)) {
				Debug.LogWarning("No state named " + stateName + " in " + name);
				return;
			}
			if (ActiveStateName != null) {
				foreach (var action in _states[ActiveStateName].Actions) {
					action.EndAction(false);
				}
			}
			int entry = ++_entries;
			ActiveStateName = stateName;
			foreach (var action in state.Actions) {
				action.Execute(this);
				// A task that sent an event has already left this state.
				if (entry != _entries) {
					return;
				}
			}
		}

		void Start() {
			if (StartState != null && ActiveStateName == null) {
				TriggerState(StartState);
			}
		}
	}
}
