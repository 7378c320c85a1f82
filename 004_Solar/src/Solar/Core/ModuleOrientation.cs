/*
 * Portrait or Landscape module orientation; Portrait is zero, so it is the default.
 */
using System.Windows;

namespace Solar.Core;

public enum ModuleOrientation
{
    Portrait,
    Landscape
}
