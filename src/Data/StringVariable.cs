/*
 * Shared string value kept in an asset, read through StringReference.
 */
namespace Data {
	public class StringVariable : Variable<string> { }
}
