/*
 * Validates Talnotia builds by adjusting the model's thermal expansion overrides, and reports the
 * result as an already completed task. One shared instance is exposed through Instance. Builds
 * named COMPACT get overrides and are marked Valid; any other build has its overrides reset and
 * stays Unvalidated.
 */
using Solar.Core.MVVM.ViewModels;

namespace SolarRooftop.MountingSystems.Talnotia
{
  internal class TalnotiaValidation : IMountingSystemValidation
  {
    private static readonly TalnotiaValidation instance = new TalnotiaValidation();
    private TalnotiaValidation() { }
    public static TalnotiaValidation Instance { get { return instance; } }

    public string Brand => "Talnotia";

    public System.Threading.Tasks.Task<BuildValidator.Result> ValidateBuildAsync(ObservableRooftopBuildSettings model, Solar.Core.Module moduleVO)
    {
      if (model == null)
        throw new System.ArgumentNullException(nameof(model));

      // string.Contains is case-sensitive, so "compact" in lower case takes the reset branch.
      if (model.Name.Contains("COMPACT"))
      {
        // 50 is passed through ConvertMMUnrounded and added as a nullable sum, so a null
        // GapBetweenBottom stays null.
        double? gapBetweenBottom = model.GapBetweenBottom + Solar.Standalone.VSUnitsconverter.ConvertMMUnrounded(50);
        double? offsetBetweenModules = model.OffsetBetweenModules;
        model.ThermalExpansionSetting.SetMountingSystemOverrides(null, null, null, null,
                                                                  gapBetweenBottom, offsetBetweenModules);
        return System.Threading.Tasks.Task.FromResult(BuildValidator.Result.Valid);
      }
      else
      {
        model.ThermalExpansionSetting.ResetMountingSystemOverrides();
        return System.Threading.Tasks.Task.FromResult(BuildValidator.Result.Unvalidated);
      }
    }
  }
}
