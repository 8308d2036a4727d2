/*
 * Builds the Tinnitus action strategy; every noahVersion maps to the format 500 strategy.
 */
using SoltaRia.Data.Converters;

namespace SoltaRia.Data.Converters.Tinnitus {
	using SoltaRia;

	internal class TinnitusActionFormatStrategyFactory {
		public static IActionFormatStrategy Create(int noahVersion) {
			return new TinnitusActionFormat500Strategy(noahVersion);
		}
	}
}
