/*
 * Byte-backed enum with two values: Unmask is 0, Mask is 1.
 */
namespace WebSocketSharp {
	internal enum Mask : byte {
		Unmask,
		Mask
	}
}
