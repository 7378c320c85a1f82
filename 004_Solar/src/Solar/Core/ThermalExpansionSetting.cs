/*
 * Holds the serializable thermal expansion gap settings for rows and columns. Gap sizes are kept
 * internally in millimetres and converted through UnitsSettings on every get and set; both
 * directions start disabled with frequency 1 and no maximum.
 */
using System;

namespace Solar.Core
{
	[Serializable]
	public class ThermalExpansionSetting : IUnitsSupport
	{
		public const double DefaultGapSizeRow = 300.0;
		public const double DefaultGapSizeColumn = 300.0;
		/// <summary>
		/// The backing fields hold millimetres, so the 300.0 defaults are millimetre values
		/// whatever units are active.
		/// </summary>
		private double _gapSizeRow = DefaultGapSizeRow;
		private double _gapSizeColumn = DefaultGapSizeColumn;

		/// <summary>
		/// Not written to XML, so a deserialized instance starts with a new UnitsSettings.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public UnitsSettings UnitsSettings { get; }= new UnitsSettings();
		

		public ThermalExpansionSetting()
		{
			IsRowEnabled = false;
			IsColumnEnabled = false;
			FrequenceRow = 1;
			FrequenceColumn = 1;
			FrequenceRowMaximum = null;
			FrequenceColumnMaximum = null;
        }

        public bool IsRowEnabled { get; set; }
        public bool IsColumnEnabled { get; set; }
        public int FrequenceRow { get; set; }
        public int FrequenceColumn { get; set; }
        public int? FrequenceRowMaximum { get; set; }
        public int? FrequenceColumnMaximum { get; set; }

        public double GapSizeRow
		{
			// Converts stored millimetres to the current units without rounding; the setter
			// converts back the same way.
			get => UnitsSettings.ConvertMMUnrounded(_gapSizeRow);
			set => _gapSizeRow = UnitsSettings.ConvertToMMUnrounded(value);
		}

        public double GapSizeColumn
		{
			get => UnitsSettings.ConvertMMUnrounded(_gapSizeColumn);
			set => _gapSizeColumn = UnitsSettings.ConvertToMMUnrounded(value);
		}
	}
}
