/*
 * Lets a field hold either its own constant or a shared Variable asset, and read it as the plain
 * value. The subclasses fix T to int, float and string.
 */
using System;

namespace Data {
	/// <summary>
	/// Either a constant or a shared variable, read as the plain value.
	/// </summary>
	[Serializable]
	public class Reference<T, TVariable> where TVariable : Variable<T> {
		/// <summary>
		/// The constant is the default, so a reference built from a value needs no Variable.
		/// </summary>
		public bool UseConstant = true;
		public T ConstantValue;
		public TVariable Variable;

		public Reference() { }

		public Reference(T value) {
			ConstantValue = value;
		}

		public T Value => UseConstant ? ConstantValue : Variable.Value;

		public static implicit operator T(Reference<T, TVariable> reference) {
			return reference.Value;
		}
	}

	[Serializable]
	public class IntReference : Reference<int, IntVariable> {
		public IntReference() { }
		public IntReference(int value) : base(value) { }
	}

	[Serializable]
	public class FloatReference : Reference<float, FloatVariable> {
		public FloatReference() { }
		public FloatReference(float value) : base(value) { }
	}

	[Serializable]
	public class StringReference : Reference<string, StringVariable> {
		public StringReference() { }
		public StringReference(string value) : base(value) { }
	}
}
