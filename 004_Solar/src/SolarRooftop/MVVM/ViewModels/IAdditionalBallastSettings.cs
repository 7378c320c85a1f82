/*
 * Loads from and saves to a shared settings object, and reports its errors as a single string.
 */
using Solar.Core.Settings;

namespace SolarRooftop.MVVM.ViewModels {
	public interface IAdditionalBallastSettings {
		void LoadSettings(MountingSystemsBaseSettings settings);
		void SaveSettings(MountingSystemsBaseSettings settings);

		string GetFullError();
	}
}
