/*
 * Holds minimum and maximum bounds for three module dimensions, L, W and T.
 */
namespace SolarRooftop {
    internal struct ModuleSizeDiapason {
		public double minL;
		public double maxL;
		public double minW;
		public double maxW;
		public double minT;
		public double maxT;
	}
}
