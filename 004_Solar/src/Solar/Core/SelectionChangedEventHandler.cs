/*
 * Handler signature that takes a list of AutoCAD ObjectIds for the current selection.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core;

public delegate void SelectionChangedEventHandler(List<ObjectId> currentSelectedIds);
