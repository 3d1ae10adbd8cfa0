// Stand-in for Core GameKit's world variables (DarkTonic.CoreGameKit): named int/float values changed by modifiers.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit {
	public class InGameWorldVariable {
		public readonly string Name;
		public readonly WorldVariableTracker.VariableType VariableType;
		double _value;

		internal InGameWorldVariable(string name, WorldVariableTracker.VariableType type, double value) {
			Name = name;
			VariableType = type;
			_value = value;
		}

		public int CurrentIntValue { get { return (int)_value; } set { _value = value; } }
		public float CurrentFloatValue { get { return (float)_value; } set { _value = value; } }
	}

	public class KillerVariable {
		public enum ModMode { Set, Add }
		public ModMode curModMode;
	}

	public class KillerInt : KillerVariable { public int Value; }
	public class KillerFloat : KillerVariable { public float Value; }

	public class WorldVariableModifier {
		public string _statName;
		public WorldVariableTracker.VariableType _varTypeToUse;
		public KillerInt _modValueIntAmt = new KillerInt();
		public KillerFloat _modValueFloatAmt = new KillerFloat();

		public WorldVariableModifier(string statName, WorldVariableTracker.VariableType vType) {
			_statName = statName;
			_varTypeToUse = vType;
		}
	}

	public class WorldVariableTracker : MonoBehaviour {
		public enum VariableType { Integer, Float }

		static WorldVariableTracker _instance;
		readonly Dictionary<string, InGameWorldVariable> _vars = new Dictionary<string, InGameWorldVariable>();

		static WorldVariableTracker Instance {
			get {
				if (_instance == null) _instance = new GameObject("[WorldVariableTracker]").AddComponent<WorldVariableTracker>();
				return _instance;
			}
		}

		// Host side: declares a world variable, as the scene's World Variables object would.
		public static InGameWorldVariable AddWorldVariable(string variableName, VariableType type, double value) {
			var v = new InGameWorldVariable(variableName, type, value);
			Instance._vars[variableName] = v;
			return v;
		}

		public static InGameWorldVariable GetWorldVariable(string variableName) {
			InGameWorldVariable v;
			if (!Instance._vars.TryGetValue(variableName, out v)) Debug.LogError("World Variable '" + variableName + "' not found.");
			return v;
		}

		/// <summary>
		/// Sets or adds with no bounds and ignores sourceTrans, where Core GameKit also holds the
		/// variable within its allow-negative and maximum settings.
		/// </summary>
		public static void ModifyPlayerStat(WorldVariableModifier modifier, Transform sourceTrans) {
			InGameWorldVariable v = GetWorldVariable(modifier._statName);
			if (v == null) return;
			if (v.VariableType == VariableType.Integer) {
				KillerInt m = modifier._modValueIntAmt;
				v.CurrentIntValue = m.curModMode == KillerVariable.ModMode.Set ? m.Value : v.CurrentIntValue + m.Value;
			} else {
				KillerFloat m = modifier._modValueFloatAmt;
				v.CurrentFloatValue = m.curModMode == KillerVariable.ModMode.Set ? m.Value : v.CurrentFloatValue + m.Value;
			}
		}
	}
}
