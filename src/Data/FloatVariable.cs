/*
 * Shared float value kept in an asset, read through FloatReference.
 */
namespace Data {
	public class FloatVariable : Variable<float> { }
}
