using System.Collections.Generic;

namespace Solar.Core.Selectors
{
    using System;

    /// <summary>
    /// Delegate to pass events to Layout
    /// </summary>
    public delegate void SelectionChangedRackModulesEventHandler(List<RackModule> currentSelectedModules, bool isModulesSelectionRequired);
}
