using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Solar.Standalone.GlobalTypes.Colors;

namespace Solar.Core.SummaryTables
{
    /// <summary>
    /// A row of the racks table; its values are texts as the table shows them.
    /// </summary>
    public class SummaryRackRow
    {
        public bool IsTotal { get; set; }

        public IndexableColor Color { get; set; }

        public string RackName { get; set; }

        /// <summary>
        /// Modules along by modules up, as 10x2.
        /// </summary>
        public string ModuleAmount { get; private set; }

        public string Piles { get; set; }

        public string Length { get; set; }

        public string BottomHeight { get; set; }

        public string TopHeight { get; set; }

        public string Tilt { get; set; }

        public string TiltExact { get; set; }

        public string PVGroundCoverage { get; set; }

        public string PVArrayName { get; set; }

        public string RackQuantity { get; set; }

        public int OmittedModules { get; set; }

        public int TotalCount { get; set; }

        public void SetRackModuleAmount(int horizontal, int vertical)
        {
            ModuleAmount = horizontal.ToString(CultureInfo.InvariantCulture) + "x" + vertical.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A row of the modules table.
    /// </summary>
    public class SummaryModuleRow
    {
        public bool IsTotal { get; set; }

        public IndexableColor Color { get; set; }

        public string Brand { get; set; }

        public string ModuleType { get; set; }

        public string Power { get; set; }

        public string LayerName { get; set; }

        public string Dimensions { get; set; }

        public string Weight { get; set; }

        public string Orientation { get; set; }

        public string NominalTilt { get; set; }

        public string TiltExact { get; set; }

        public string NominalAzimuth { get; set; }

        public string AzimuthExact { get; set; }

        public string PVArrayName { get; set; }

        public string ModuleQuantity { get; set; }

        public string PVPower { get; set; }

        public SummaryModuleRow Clone()
        {
            return (SummaryModuleRow)MemberwiseClone();
        }
    }

    /// <summary>
    /// A row of the AC table: an MPP tracker of an inverter, or the totals. Quantity counts the
    /// inverters a combined row stands for.
    /// </summary>
    public class SummaryACRow
    {
        public string PVArrayName { get; set; }

        public string Inverter { get; set; }

        public int MPPT { get; set; }

        public int StringAmount { get; set; }

        public int ModulesPerString { get; set; }

        public string MPPTOrientation { get; set; }

        public double TemperatureInput { get; set; }

        public double TotalDC { get; set; }

        public double AC { get; set; }

        public int Quantity { get; set; } = 1;

        protected void CopyFrom(SummaryACInfoItem item)
        {
            PVArrayName = item.PVArrayName;
            MPPT = item.MPPT;
            StringAmount = item.StringAmount;
            ModulesPerString = item.ModulesPerString;
            MPPTOrientation = item.MPPTOrientation;
        }
    }

    /// <summary>
    /// An inverter's first row: the inverter, its first tracker, and the DC of all its trackers.
    /// </summary>
    public class SummaryACFirstRow : SummaryACRow
    {
        public SummaryACFirstRow(List<SummaryACInfoItem> items)
        {
            CopyFrom(items[0]);
            Inverter = items[0].Inverter;
            AC = items[0].AC;
            TotalDC = items.Sum(i => i.DC);
        }
    }

    /// <summary>
    /// A further tracker of the inverter of the row before.
    /// </summary>
    public class SummaryACExtraMPPTRow : SummaryACRow
    {
        public SummaryACExtraMPPTRow(SummaryACInfoItem item)
        {
            CopyFrom(item);
        }
    }

    /// <summary>
    /// The totals: DC power, AC power, inverters and modules wired.
    /// </summary>
    public class SummaryACTotalRow : SummaryACRow
    {
        public SummaryACTotalRow(double totalDC, double ac, int inverterCount, int branchCount)
        {
            PVArrayName = "Total";
            TotalDC = totalDC;
            AC = ac;
            Quantity = inverterCount;
            BranchCount = branchCount;
        }

        public int BranchCount { get; }
    }

    /// <summary>
    /// Rows of alike inverters shown once, with their count.
    /// </summary>
    public class SummaryACCombinedRow : SummaryACRow
    {
        public SummaryACCombinedRow(SummaryACRow row)
        {
            PVArrayName = row.PVArrayName;
            Inverter = row.Inverter;
            MPPT = row.MPPT;
            StringAmount = row.StringAmount;
            ModulesPerString = row.ModulesPerString;
            MPPTOrientation = row.MPPTOrientation;
            TemperatureInput = row.TemperatureInput;
            TotalDC = row.TotalDC;
            AC = row.AC;
        }

        public void Add(SummaryACRow row)
        {
            Quantity++;
            TotalDC += row.TotalDC;
            AC += row.AC;
        }
    }

    /// <summary>
    /// The AC rows of each PV array, and the totals.
    /// </summary>
    public class SummaryACRowStructure
    {
        private readonly List<List<SummaryACRow>> _arrays = new List<List<SummaryACRow>>();

        public SummaryACTotalRow TotalRow { get; set; }

        public bool IsEmpty => _arrays.All(a => a.Count == 0);

        public void Add(List<SummaryACRow> rows)
        {
            _arrays.Add(rows);
        }

        /// <summary>
        /// Each inverter's rows: its first row and the rows of its further trackers.
        /// </summary>
        public IEnumerable<List<SummaryACRow>> GetRowsPerInverter()
        {
            foreach (var rows in _arrays)
            {
                List<SummaryACRow> inverterRows = null;
                foreach (var row in rows)
                {
                    if (row is SummaryACFirstRow)
                    {
                        if (inverterRows != null)
                        {
                            yield return inverterRows;
                        }

                        inverterRows = new List<SummaryACRow>();
                    }

                    inverterRows?.Add(row);
                }

                if (inverterRows != null)
                {
                    yield return inverterRows;
                }
            }
        }
    }

    /// <summary>
    /// Which columns a summary table shows, by the names of the rows' properties; all are shown
    /// until hidden.
    /// </summary>
    public class PalleteColumnsSettings
    {
        private readonly HashSet<string> _hidden = new HashSet<string>();

        public bool this[string column]
        {
            get => !_hidden.Contains(column);
            set
            {
                if (value)
                {
                    _hidden.Remove(column);
                }
                else
                {
                    _hidden.Add(column);
                }
            }
        }
    }
}
