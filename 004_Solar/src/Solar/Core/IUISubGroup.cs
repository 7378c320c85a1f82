/*
 * A UI subgroup with a brush colour, a display name, its GroupConfigItem groups and access to the
 * first group.
 */
using Solar.Core.Classes;
using System.Collections.Generic;
using System.Windows.Media;

namespace Solar.Core;

public interface IUISubGroup
{
    Brush Color { get; }
    string DisplayName { get; }
    IEnumerable<GroupConfigItem> Groups { get; }
    GroupConfigItem GetFirstGroup();
}
