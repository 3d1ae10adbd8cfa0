/*
 * Shared int value kept in an asset, read through IntReference.
 */
namespace Data {
	public class IntVariable : Variable<int> { }
}
