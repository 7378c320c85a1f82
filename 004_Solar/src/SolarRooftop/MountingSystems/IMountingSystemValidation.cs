/*
 * A per-brand validator that asynchronously checks build settings against a module and returns a
 * BuildValidator.Result.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using Solar.Core.MVVM.ViewModels;
using System.Threading.Tasks;

namespace SolarRooftop.MountingSystems {
	interface IMountingSystemValidation {
		string Brand { get; }

		Task<BuildValidator.Result> ValidateBuildAsync(ObservableRooftopBuildSettings settings, Module module);
	}
}
