// Stand-in for ParadoxNotion (NodeCanvas's support library): comparison and arithmetic helpers and the editor attributes.
using System;

namespace ParadoxNotion {
	public enum CompareMethod {
		EqualTo,
		GreaterThan,
		LessThan,
		GreaterOrEqualTo,
		LessOrEqualTo
	}

	public enum OperationMethod {
		Set,
		Add,
		Subtract,
		Multiply,
		Divide
	}

	public static class OperationTools {
		public static bool Compare(int a, int b, CompareMethod method) {
			return Test(a.CompareTo(b), method);
		}

		// a and b count as equal when they differ by no more than tolerance.
		public static bool Compare(float a, float b, CompareMethod method, float tolerance) {
			return Test(Math.Abs(a - b) <= tolerance ? 0 : a.CompareTo(b), method);
		}

		static bool Test(int order, CompareMethod method) {
			switch (method) {
				case CompareMethod.EqualTo: return order == 0;
				case CompareMethod.GreaterThan: return order > 0;
				case CompareMethod.LessThan: return order < 0;
				case CompareMethod.GreaterOrEqualTo: return order >= 0;
				default: return order <= 0;
			}
		}

		public static int Operate(int a, int b, OperationMethod method) {
			switch (method) {
				case OperationMethod.Set: return b;
				case OperationMethod.Add: return a + b;
				case OperationMethod.Subtract: return a - b;
				case OperationMethod.Multiply: return a * b;
				default: return a / b;
			}
		}

		public static float Operate(float a, float b, OperationMethod method) {
			switch (method) {
				case OperationMethod.Set: return b;
				case OperationMethod.Add: return a + b;
				case OperationMethod.Subtract: return a - b;
				case OperationMethod.Multiply: return a * b;
				default: return a / b;
			}
		}

		public static string GetCompareString(CompareMethod method) {
			switch (method) {
				case CompareMethod.EqualTo: return " == ";
				case CompareMethod.GreaterThan: return " > ";
				case CompareMethod.LessThan: return " < ";
				case CompareMethod.GreaterOrEqualTo: return " >= ";
				default: return " <= ";
			}
		}

		public static string GetOperationString(OperationMethod method) {
			switch (method) {
				case OperationMethod.Set: return " = ";
				case OperationMethod.Add: return " += ";
				case OperationMethod.Subtract: return " -= ";
				case OperationMethod.Multiply: return " *= ";
				default: return " /= ";
			}
		}
	}
}

namespace ParadoxNotion.Design {
	/// <summary>
	/// These attributes discard their arguments, while ParadoxNotion's keep them as fields for its
	/// editor to read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CategoryAttribute : Attribute {
		public CategoryAttribute(string category) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class IconAttribute : Attribute {
		public IconAttribute(string iconName, bool fixedColor = false) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SliderFieldAttribute : Attribute {
		public SliderFieldAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class BlackboardOnlyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute { }
}
