// Stands in for the engine's virtual pad: the key masks.
namespace mySystem.ui
{
	public static class VPad
	{
		public const int A = 1 << 16;	// LEFT
		public const int BL = 1 << 17;	// UP
		public const int BR = 1 << 18;	// RIGHT
		public const int BU = 1 << 19;	// DOWN
		public const int BD = 1 << 20;	// SELECT (confirm)
		public const int BC = 1 << 21;	// SOFT1
		public const int VC = 1 << 22;	// SOFT2
	}
}
