/*
 * Holds one layer definition (source name, color, linetype, lineweight and an optional mapping
 * name) and creates that layer in a drawing database through LayerWorker. Non-blank names are
 * normalized with BlockRefNames.GetValidBlockName before storage. For XML serialization, the color
 * is exposed as a SerializableColor wrapper while the raw IndexableColor is ignored.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core.Extensions;
using Solar.Standalone;
using Solar.Standalone.GlobalTypes.Colors;
using Solar.Standalone.GlobalTypes.Data;
using System;
using System.Xml.Serialization;

namespace Solar.Core
{
	[Serializable]
	public class LayerInfoItem
	{
		private string _sourceName;
		private string _mappingName;
		private IndexableColor _sourceColor;

		/// <summary>
		/// Every public constructor chains here, so these defaults stay unless a longer overload
		/// overwrites them.
		/// </summary>
		private LayerInfoItem()
		{
			LineType = Constants.LineTypes.Continuous;
			_sourceColor = IndexableColor.WhiteBlack;
			LineWeight = LineWeight.LineWeight009;
		}

		public LayerInfoItem(string sourceName)
			: this()
		{
			SourceName = sourceName;
		}

		public LayerInfoItem(string sourceName, IndexableColor sourceColor)
			: this(sourceName)
		{
			_sourceColor = sourceColor;
		}

		public LayerInfoItem(string sourceName, IndexableColor sourceColor, string lineType)
			: this(sourceName, sourceColor)
		{
			LineType = lineType;
		}

		public LayerInfoItem(
			string sourceName,
			IndexableColor sourceColor,
			LineWeight lineWeight)
			: this(sourceName, sourceColor)
		{
			LineWeight = lineWeight;
		}

		/// <summary>
		/// Runs the lineweight overload first, then replaces the default linetype.
		/// </summary>
		public LayerInfoItem(
			string sourceName,
			IndexableColor sourceColor,
			LineWeight lineWeight,
			string lineType)
			: this(sourceName, sourceColor, lineWeight)
		{
			LineType = lineType;
		}

		public string SourceName
		{
			get { return _sourceName; }
			set
			{
				// Null or whitespace is stored as given, without normalization.
				if (string.IsNullOrWhiteSpace(value))
				{
					_sourceName = value;
					return;
				}

				_sourceName = BlockRefNames.GetValidBlockName(value);
			}
		}

		[XmlElement("SourceColor")]
		public SerializableColor SerializableSourceColor
		{
			// Each read builds a new wrapper from SourceColor; the setter unwraps it, so the two
			// properties always share _sourceColor.
			get { return new SerializableColor(SourceColor); }
			set { SourceColor = value.IndexableColor; }
		}

		[XmlIgnore]
		public IndexableColor SourceColor
		{
			get { return _sourceColor; }
			set { _sourceColor = value; }
		}

		public string LineType { get; set; }

		public LineWeight LineWeight { get; set; }

		public string MappingName
		{
			get { return _mappingName; }
			set
			{
				if (string.IsNullOrWhiteSpace(value))
				{
					_mappingName = value;
					return;
				}

				_mappingName = BlockRefNames.GetValidBlockName(value);
			}
		}

		[XmlIgnore]
		public string Name => !string.IsNullOrEmpty(MappingName) ? MappingName : SourceName;

		[XmlIgnore]
		public Color AcadColor => SourceColor.ToAcadColor();

		/// <summary>
		/// Uses the caller's database and transaction.
		/// </summary>
		public ObjectId Create(Database database, Transaction trans)
		{
			return LayerWorker.CreateLayer(this, database, trans);
		}
	}
}
