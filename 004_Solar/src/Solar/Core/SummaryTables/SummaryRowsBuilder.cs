/*
 * Turns PV array summary data into display rows for three summary tables (racks, modules and AC
 * inverters), each with an optional total row appended last. Each table has a Build method that
 * groups the array's info items and formats every value as an invariant-culture string. A matching
 * GetUniqueRows method then merges or drops rows that would look the same under the visible
 * columns. For racks and modules the text key compared includes the row colour through
 * AddColorText. The AC path differs: BuildACData fills a SummaryACRowStructure that
 * GetUniqueRowsAC then reads per inverter.
 */
using Solar.Core.Extensions;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core.Settings;
using Solar.Standalone;
using Solar.Standalone.GlobalTypes.Colors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Solar.Core.SummaryTables
{
    public static class SummaryRowsBuilder
    {
        #region Racks

        /// <summary>
        /// Items are cloned before grouping, so merging them into rack-instance items never touches
        /// the info items held by the caller's arrays. When colorize is set the transaction is used
        /// to read the layer table, so it must be active.
        /// </summary>
        public static List<SummaryRackRow> BuildRacksRows(List<SummaryPVArray> arrayItems, bool needTotal, bool colorize, Database database, Transaction trans)
        {
            var rows = new System.Collections.Generic.List<SummaryRackRow>();
            int totalCount = 0;
            double totalPVGroundCoverage = 0;
            var totalModulesOmitted = 0;
            foreach (var summaryPvArray in arrayItems)
            {
                var rackInfoItems = new List<SummaryModulesInfoItem>();
                // Only module items attached to a rack take part; arrays with none are skipped
                // entirely and add nothing to the totals.
                foreach (var item in summaryPvArray.Items.Where(a => a is SummaryModulesInfoItem).Cast<SummaryModulesInfoItem>().Where(a => a.Rack != null).ToList())
                {
                    rackInfoItems.Add(item.Clone());
                }
                if (rackInfoItems.Count == 0) continue;
                var rowGroups = new List<List<SummaryModulesInfoItem>>();
                // Items sharing one InstanceId belong to the same physical rack, so each group is
                // merged into a single info item; after this, one item means one rack.
                var groupedByRackId = rackInfoItems.GroupBy(a => a.RackInstance.InstanceId);
                var newInfoItems = new List<SummaryModulesInfoItem>();
                foreach (var byRackId in groupedByRackId)
                {
                    newInfoItems.Add(new SummaryModulesInfoItem(byRackId.ToList()));
                }
                // Nested grouping by name, omitted-module count, vertical and horizontal module
                // counts makes each leaf one table row. For example, five instances of rack "A"
                // where three omit 0 modules and two omit 1 give two rows with quantities 3 and 2.
                var rackGroups = newInfoItems.GroupBy(a => a.Rack.Name);
                foreach (var byRackName in rackGroups)
                {
                    foreach (var byOmitted in byRackName.GroupBy(a => a.OmittedModulesCount))
                    {
                        foreach (var byVerticalCount in byOmitted.GroupBy(a => a.Rack.ModuleVerticalCount))
                        {
                            foreach (var byHorizontalCount in byVerticalCount.GroupBy(a => a.Rack.ModuleHorizontalCount))
                            {
                                rowGroups.Add(byHorizontalCount.ToList());
                            }
                        }
                    }
                }
                foreach (var infoItemsForRow in rowGroups)
                {
                    var firstItem = infoItemsForRow.FirstOrDefault();
                    if (firstItem == null) continue;
                    // Each item in the leaf is one rack instance, so the item count is the rack
                    // quantity for the row.
                    var rackCount = infoItemsForRow.Count;
                    var rack = firstItem.Rack;
                    double projectedArea = rack.RackProjectedArea;
                    // The rack's projected area is converted from drawing units to civil units and
                    // rounded before it is multiplied by the count, so totals use the converted
                    // value.
                    DrawingUnits civilUnit = DrawingUnitsManager.Instance.CurrentUnitsNonStatic.GetCivilUnit();
                    projectedArea = VSUnitsconverter.ConvertAreaRounded(projectedArea, DrawingUnitsManager.CurrentUnits, civilUnit);
                    // Summed over the instances in the row, e.g. two racks omitting 1 module each
                    // give 2.
                    var omittedModules =
                        infoItemsForRow.Sum(a => a.OmittedModulesCount);
                    totalCount += rackCount;

                    // Coverage is one rack's area times the quantity, e.g. 12.5 × 3 = 37.5; the
                    // total keeps the unrounded sum and rounds only once at the end.
                    totalPVGroundCoverage += projectedArea * rackCount;
                    totalModulesOmitted += omittedModules;
                    var row = new SummaryRackRow() { IsTotal = false };

                    if (colorize)
                    {
                        // The row takes the colour of the rack's outline layer when that layer
                        // exists; it is opened even if erased or on a locked layer. Otherwise the
                        // rack's own base colour is used.
                        var layerTable = trans.GetObject(database.LayerTableId, OpenMode.ForRead) as LayerTable;
                        if (layerTable != null && layerTable.Has(rack.GetOutlineLayerName()))
                        {
                            var id = layerTable[rack.GetOutlineLayerName()];
                            var layer = (LayerTableRecord)trans.GetObject(id, OpenMode.ForWrite, openErased: true, forceOpenOnLockedLayer: true);
                            row.Color = layer.Color.ToIndexableColor();
                        }
                        else
                        {
                            row.Color = rack.ColorBase.ToAcadColor().ToIndexableColor();
                        }
                    }
                    else
                    {
                        row.Color = IndexableColor.WhiteBlack;
                    }
                    row.RackName = rack.Name;
                    row.SetRackModuleAmount(rack.ModuleHorizontalCount, rack.ModuleVerticalCount);
                    row.Piles = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", rack.NumberOfPile);
                    row.Length = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", rack.Length);
                    row.BottomHeight = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", rack.HeightBottomSide);
                    row.TopHeight = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", rack.HeightTopSide);
                    // Both tilt columns are filled from the same rack angle.
                    row.Tilt = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", rack.Angle);
                    row.TiltExact = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", rack.Angle);
                    row.PVGroundCoverage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", Math.Round(projectedArea * rackCount, 2));
                    row.PVArrayName = summaryPvArray.PVArrayName;
                    row.RackQuantity = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", rackCount);
                    row.OmittedModules = omittedModules;

                    rows.Add(row);
                }
            }
            // The total row carries only aggregate columns; the per-rack descriptive fields stay
            // unset.
            if (needTotal)
            {
                var totalRow = new SummaryRackRow
                {
                    IsTotal = true,
                    Color = IndexableColor.WhiteBlack,
                    TotalCount = totalCount,
                    PVGroundCoverage = Math.Round(totalPVGroundCoverage, 2)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture),
                    OmittedModules = totalModulesOmitted,
                    PVArrayName = "Total",
                    RackQuantity = totalCount.ToString(System.Globalization.CultureInfo.InvariantCulture)
                };
                rows.Add(totalRow);
            }

            return rows;
        }

        /// <summary>
        /// Removes rows whose text over the visible columns and colour matches a row seen earlier,
        /// keeping the first. Null or empty input is returned as is; otherwise a new list is
        /// returned and the source list is left unchanged.
        /// </summary>
        public static List<SummaryRackRow> GetUniqueRowsRacks(List<SummaryRackRow> sourceRows, PalleteColumnsSettings columns)
        {
            if (sourceRows == null || sourceRows.Count == 0) return sourceRows;

            var result = new List<SummaryRackRow>(sourceRows);

            // The suffix grows by one space per row, so whenever the quantity, coverage or
            // omitted-modules column is visible each row's text is distinct and no row is removed;
            // matching can only happen when all three are hidden.
            string uniqueSuffix = string.Empty;

            var rowsSet = new List<string>();

            // Iterates over a copy because rows are removed from result inside the loop.
            foreach (var row in new List<SummaryRackRow>(result))
            {
                uniqueSuffix += " ";
                var rowText = new StringBuilder();
                if (columns[nameof(SummaryRackRow.RackName)]) rowText.AppendLine(row.RackName);
                if (columns[nameof(SummaryRackRow.Piles)]) rowText.AppendLine(row.Piles);
                if (columns[nameof(SummaryRackRow.Length)]) rowText.AppendLine(row.Length);
                if (columns[nameof(SummaryRackRow.BottomHeight)]) rowText.AppendLine(row.BottomHeight);
                if (columns[nameof(SummaryRackRow.TopHeight)]) rowText.AppendLine(row.TopHeight);
                if (columns[nameof(SummaryRackRow.Tilt)]) rowText.AppendLine(row.Tilt);
                if (columns[nameof(SummaryRackRow.PVArrayName)]) rowText.AppendLine(row.PVArrayName);
                if (columns[nameof(SummaryRackRow.RackQuantity)]) rowText.AppendLine(row.RackQuantity + uniqueSuffix);
                if (columns[nameof(SummaryRackRow.PVGroundCoverage)]) rowText.AppendLine(row.PVGroundCoverage + uniqueSuffix);
                if (columns[nameof(SummaryRackRow.OmittedModules)]) rowText.AppendLine(row.OmittedModules + uniqueSuffix);
                AddColorText(row.Color, rowText);

                var text = rowText.ToString();
                if (rowsSet.Contains(text))
                {
                    result.Remove(row);
                }

                // The text is recorded even for removed rows; later matches are caught either way.
                rowsSet.Add(text);
            }

            return result;
        }

        #endregion Racks

        #region Module

        /// <summary>
        /// One row is produced per group of module items that SummaryModulesInfoItemComparer treats
        /// as equal within the given tolerance, per PV array. Racked and unracked items are both
        /// included, unlike the rack table.
        /// </summary>
        public static List<SummaryModuleRow> BuildModuleRows(List<SummaryPVArray> arrayItems, bool needTotal,
            bool colorize,
            double tolerance)
        {
            var rows = new System.Collections.Generic.List<SummaryModuleRow>();

            int totalCount = 0;
            double totalPVPower = 0;
            foreach (var summaryPvArray in arrayItems)
            {
                var moduleInfoItems = new List<SummaryModulesInfoItem>();
                // Items are cloned because the group key below is one of these objects and gets
                // its counts overwritten.
                var subItems = summaryPvArray.Items.Where(a => a is SummaryModulesInfoItem).Cast<SummaryModulesInfoItem>().ToList();
                foreach (var item in subItems)
                {
                    moduleInfoItems.Add(item.Clone());
                }

                if (moduleInfoItems.Count == 0) continue;
                var comparer = new SummaryModulesInfoItemComparer(tolerance);
                // GroupBy keeps the first item of each group as its key, so that clone becomes the
                // merged row: counts are summed and exact azimuth and tilt are replaced by the
                // circular mean of the group's angles.
                foreach (var row in moduleInfoItems.GroupBy(a => a, comparer).Select(a =>
                {
                    var result = a.Key;
                    result.ModuleCount = a.Sum(c => c.ModuleCount);
                    result.OmittedModulesCount = a.Sum(c => c.OmittedModulesCount);
                    result.AzimuthExact = AngleUtilities.GetCircularMeanOfAngles(a.Select(c => c.AzimuthExact));
                    result.TiltExact = AngleUtilities.GetCircularMeanOfAngles(a.Select(d => d.TiltExact));
                    return result;
                }))
                {
                    var color = row.ModuleColor;
                    var tilt = row.NominalTilt;
                    var tiltExact = row.TiltExact;
                    var azimuth = row.NominalAzimuth;
                    var module = row.Module;
                    // Power is in thousands of the module's power unit, rounded to 3 places, e.g.
                    // 27 modules × 415 / 1000 = 11.205. The total adds these rounded values.
                    double power = Math.Round((row.ModuleCount * module.Power / 1000d), 3);
                    totalCount += row.ModuleCount;
                    totalPVPower += power;
                    // Orientation comes from the array unless the item belongs to a rack, in which
                    // case the rack's module orientation wins.
                    var moduleOrientation = summaryPvArray.ModuleOrientation;
                    if (row.Rack != null)
                    {
                        moduleOrientation = row.Rack.ModuleOrient;
                    }

                    // The averaged exact azimuth is re-expressed in the compass convention stored
                    // on the item before formatting with a degree sign.
                    var azimuthExact = Compass.ConvertAngleToCompassType(row.AzimuthExact, row.AzimuthType);

                    var moduleRow = new SummaryModuleRow() { IsTotal = false, Brand = module.Brand, ModuleType = module.ModuleType, Power = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", module.Power), LayerName = row.LayerNameModule };
                    // A missing module colour falls back to the neutral colour even when colorize
                    // is requested.
                    if (colorize && color != null)
                    {
                        moduleRow.Color = color.ToIndexableColor();
                    }
                    else
                    {
                        moduleRow.Color = IndexableColor.WhiteBlack;
                    }

                    moduleRow.Dimensions = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "{0}x{1}x{2}", module.Length, module.Width, module.Thickness);
                    moduleRow.Weight = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", module.Weight);
                    moduleRow.Orientation = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", moduleOrientation);
                    moduleRow.NominalTilt = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", tilt);
                    moduleRow.TiltExact = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", Math.Round(tiltExact, 1));
                    moduleRow.NominalAzimuth = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", azimuth);
                    moduleRow.AzimuthExact = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}°", azimuthExact);
                    moduleRow.PVArrayName = summaryPvArray.PVArrayName;
                    moduleRow.ModuleQuantity = row.ModuleCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    moduleRow.PVPower = power.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    rows.Add(moduleRow);
                }
            }

            if (needTotal)
            {
                var moduleTotalRow = new SummaryModuleRow
                {
                    IsTotal = true,
                    Color = IndexableColor.WhiteBlack,
                    PVArrayName = "Total",
                    ModuleQuantity = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", totalCount),
                    PVPower = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", Math.Round(totalPVPower, 3))
                };

                rows.Add(moduleTotalRow);
            }

            return rows;
        }

        /// <summary>
        /// Merges rows whose visible descriptive columns and colour give the same text key, adding
        /// up quantity and power where those columns are shown. Null rows are dropped; null or
        /// empty input or missing column settings give an empty list.
        /// </summary>
        public static List<SummaryModuleRow> GetUniqueRowsModule(List<SummaryModuleRow> sourceRows, PalleteColumnsSettings modulesColumns)
        {
            if (sourceRows == null || sourceRows.Count == 0 || modulesColumns == null) return new List<SummaryModuleRow>();

            sourceRows = sourceRows.Where(a => a != null).ToList();
            var dictionary = new Dictionary<string, SummaryModuleRow>();

            foreach (var row in sourceRows)
            {
                var rowText = new StringBuilder();
                if (modulesColumns[nameof(SummaryModuleRow.Brand)]) rowText.AppendLine(row.Brand);
                if (modulesColumns[nameof(SummaryModuleRow.ModuleType)]) rowText.AppendLine(row.ModuleType);
                if (modulesColumns[nameof(SummaryModuleRow.Power)]) rowText.AppendLine(row.Power);
                if (modulesColumns[nameof(SummaryModuleRow.Dimensions)]) rowText.AppendLine(row.Dimensions);
                if (modulesColumns[nameof(SummaryModuleRow.Weight)]) rowText.AppendLine(row.Weight);
                if (modulesColumns[nameof(SummaryModuleRow.Orientation)]) rowText.AppendLine(row.Orientation);
                if (modulesColumns[nameof(SummaryModuleRow.NominalTilt)]) rowText.AppendLine(row.NominalTilt);
                if (modulesColumns[nameof(SummaryModuleRow.TiltExact)]) rowText.AppendLine(row.TiltExact);
                if (modulesColumns[nameof(SummaryModuleRow.NominalAzimuth)]) rowText.AppendLine(row.NominalAzimuth);
                if (modulesColumns[nameof(SummaryModuleRow.AzimuthExact)]) rowText.AppendLine(row.AzimuthExact);
                // The lookup uses SummaryACFirstRow's PVArrayName name, which is the same string
                // key as the module row's property.
                if (modulesColumns[nameof(SummaryACFirstRow.PVArrayName)]) rowText.AppendLine(row.PVArrayName);
                if (modulesColumns[nameof(SummaryModuleRow.LayerName)]) rowText.AppendLine(row.LayerName);
                AddColorText(row.Color, rowText);
                string rowKey = rowText.ToString();

                if (dictionary.ContainsKey(rowKey))
                {
                    // The stored row is cloned before summing so that a row object from sourceRows
                    // is never modified; the clone replaces it in the dictionary.
                    var originalRow = dictionary[rowKey];
                    originalRow = originalRow.Clone();
                    dictionary[rowKey] = originalRow;

                    // When the quantity column is hidden the merged row keeps the first row's
                    // quantity. Example: "120" and "80" become "200". Both strings must parse as
                    // invariant integers or this throws.
                    if (modulesColumns[nameof(SummaryModuleRow.ModuleQuantity)])
                    {
                        int originalCount = int.Parse(originalRow.ModuleQuantity, System.Globalization.CultureInfo.InvariantCulture);
                        int rowCount = int.Parse(row.ModuleQuantity, System.Globalization.CultureInfo.InvariantCulture);

                        originalRow.ModuleQuantity = (originalCount + rowCount).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (modulesColumns[nameof(SummaryModuleRow.PVPower)])
                    {
                        // Powers are re-added as doubles, e.g. "8" + "11.205" gives "19.205"; no
                        // rounding is applied after adding.
                        double originalPower = double.Parse(originalRow.PVPower, System.Globalization.CultureInfo.InvariantCulture);
                        double rowPower = double.Parse(row.PVPower, System.Globalization.CultureInfo.InvariantCulture);

                        originalRow.PVPower = (originalPower + rowPower).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                }

                else
                {
                    dictionary[rowKey] = row;
                }
            }

            return dictionary.Values.ToList();
        }

        #endregion Module

        #region AC

        /// <summary>
        /// Collects AC rows per PV array, one block per inverter: a first row built from all of the
        /// inverter's items, then one extra MPPT row for each further item. The totals always end
        /// up in TotalRow, even when no inverter qualified.
        /// </summary>
        public static SummaryACRowStructure BuildACData(List<SummaryPVArray> arrayItems, List<Transformer> transformerItems, double temperatureInput)
        {
            var res = new SummaryACRowStructure();
            int inverterCount = 0;
            int branchCount = 0;
            double totalAC = 0;
            double totalDC = 0;
            foreach (var summaryPvArray in arrayItems)
            {
                var rows = new List<SummaryACRow>();
                var pvArrayItems = summaryPvArray.Items.OfType<SummaryACInfoItem>().ToList();
                if (pvArrayItems.Count == 0)
                {
                    continue;
                }
                foreach (var byInverter in pvArrayItems.GroupBy(a => a.InverterNumber))
                {
                    // A null transformer list applies no filter, since the comparison is then null
                    // rather than false; otherwise an inverter is skipped unless its first item's
                    // transformer is in the list.
                    if (transformerItems?.Contains(byInverter.First().Transformer) == false)
                        continue;
                    var firstInvRow = new SummaryACFirstRow(byInverter.ToList()) { TemperatureInput = temperatureInput };
                    rows.Add(firstInvRow);
                    var rest = byInverter.Skip(1);

                    foreach (var infoItem in rest)
                    {
                        var otherInvRow = new SummaryACExtraMPPTRow(infoItem) { TemperatureInput = temperatureInput };
                        rows.Add(otherInvRow);
                    }
                    inverterCount++;
                    // Counts modules across all strings of the inverter, e.g. MPPTs of 20 × 3 and
                    // 20 × 2 strings give 100.
                    branchCount += byInverter.Sum(a => a.ModulesPerString * a.StringAmount);
                    totalDC += firstInvRow.TotalDC;
                    // AC output is taken once per inverter from its first item, not summed across
                    // MPPT items.
                    totalAC += byInverter.First().AC;
                }
                // The list is added even when every inverter of the array was filtered out, so it
                // can be empty.
                res.Add(rows);
            }

            res.TotalRow = new SummaryACTotalRow(totalDC, totalAC, inverterCount, branchCount);
            return res;
        }
        /// <summary>
        /// Folds inverters with matching row layouts into shared combined rows and flattens them in
        /// order, optionally followed by the total row. With the array-name column shown, only
        /// consecutive matching inverters merge; with it hidden, an inverter merges with the newest
        /// earlier matching group anywhere in the list.
        /// </summary>
        public static List<SummaryACRow> GetUniqueRowsAC(SummaryACRowStructure data, PalleteColumnsSettings columns, bool needTotal)
        {
            if (data.IsEmpty) return new List<SummaryACRow>();

            bool joinRows = columns[nameof(SummaryACFirstRow.PVArrayName)];
            var compareOrientation = columns[nameof(SummaryModuleRow.Orientation)];

            bool CheckIfRowsAreIdentical(IEnumerable<SummaryACRow> first, IEnumerable<SummaryACRow> second)
            {
                // A null first list yields a null count, which never equals an integer, so the
                // first inverter never matches and starts a group.
                if (first?.Count() != second.Count())
                {
                    return false;
                }
                // Rows are compared position by position; orientation is compared only when the
                // orientation column is visible.
                foreach (var (f, s) in first.Zip(second, (f, s) => (f, s)))
                {
                    if (f.Inverter != s.Inverter || f.MPPT != s.MPPT
                        || f.StringAmount != s.StringAmount || f.ModulesPerString != s.ModulesPerString)
                    {
                        return false;
                    }
                    if (compareOrientation)
                    {
                        if (f.MPPTOrientation != s.MPPTOrientation)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }


            var allRows = new List<List<SummaryACCombinedRow>>();
            List<SummaryACCombinedRow> lastAddedRows = null;
            foreach (var inverterRows in data.GetRowsPerInverter())
            {
                List<SummaryACCombinedRow> sameRows;
                if (joinRows)
                    sameRows = CheckIfRowsAreIdentical(lastAddedRows, inverterRows) ? lastAddedRows : null;
                else
                    sameRows = allRows.AsEnumerable().Reverse().FirstOrDefault(a => CheckIfRowsAreIdentical(a, inverterRows));
                if (sameRows == null)
                {
                    var newRows = new List<SummaryACCombinedRow>();
                    foreach (var row in inverterRows)
                    {
                        newRows.Add(new SummaryACCombinedRow(row));
                    }
                    allRows.Add(newRows);
                    lastAddedRows = newRows;
                }
                else
                {
                    // The identity check guaranteed equal row counts, so each index maps to a
                    // combined row at the same position.
                    int index = 0;
                    foreach (var row in inverterRows)
                    {
                        sameRows[index].Add(row);
                        index++;
                    }
                }
            }
            var allRowsList = allRows.SelectMany(a => a).OfType<SummaryACRow>().ToList();
            if (needTotal)
            {
                allRowsList.Add(data.TotalRow);
            }
            return allRowsList;
        }
        #endregion AC

        /// <summary>
        /// Appends a colour marker to a row key so rows that differ only in colour stay distinct.
        /// Null adds nothing. ByBlock and ByLayer each add a fixed text, an indexed colour adds its
        /// index, and any other colour adds its RGB components without a trailing line break.
        /// </summary>
        private static void AddColorText(IndexableColor color, StringBuilder builder)
        {
            if (color == null) return;
            if (color.IsByBlock)
            {
                builder.AppendLine("ПсоБлоку");
            }
            else if (color.IsByLayer)
            {
                builder.AppendLine("ПоСлою");
            }
            else if (color.IsByIndex)
            {
                builder.AppendLine(((short)color.Index).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                var solarColor = color.AsColor();
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "R{0}, G{1}, B{2}", solarColor.R, solarColor.G, solarColor.B);
            }
        }


    }
}
