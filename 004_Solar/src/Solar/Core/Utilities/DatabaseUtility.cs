/*
 * Compares and diffs database device entries by a fixed set of properties chosen per device type.
 * Each supported type has one array of property selector expressions, and that same array builds
 * both its PropertiesComparer and its PropertyDiffBuilder, so equality and the reported
 * differences look at the same properties. Both public methods switch on the runtime type of the
 * first argument and hand the work to the matching static instance. An unsupported type, or a null
 * first argument, ends in NotImplementedException. All comparers and diff builders are built once,
 * during type initialization, and are shared by every caller.
 */
using Solar.Standalone.Classes;
using Solar.Standalone.Comparers;
using Solar.Standalone.Utilities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Solar.Core.Utilities
{
	/// <summary>
	/// Utility class for performing operations on PriradorDataBase
	/// </summary>
	public static class DatabaseUtility
	{
		/// <summary>
		/// Module properties that decide equality and are reported as differences; adding or
		/// removing a selector here changes both the comparer and the diff builder built from this
		/// array.
		/// </summary>
		private static readonly Expression<Func<Module, object>>[] moduleProps =
		{
				m => m.Brand,
				m => m.ModuleType,
				m => m.Width,
				m => m.Length,
				m => m.Thickness,
				m => m.Power,
				m => m.MaxSystemVoltage,
				m => m.Technology,
				m => m.CellsInSeries,
				m => m.CellsInParallel,
				m => m.MIsc,
				m => m.MPmpp,
				m => m.Weight,
				m => m.Voc,
				m => m.TVoc,
				m => m.Isc,
				m => m.Vmpp,
				m => m.Impp
					};

		/// <summary>
		/// Rack properties, including ModuleId, so two racks pointing at different module ids are
		/// never equal even when their geometry matches.
		/// </summary>
		private static readonly Expression<Func<Rack, object>>[] rackProps =
		{
				r => r.IsEastWest,
				r => r.IsSingleAxisTracker,
				r => r.AxisTilt,
				r => r.TrackerTilt,
				r => r.ModuleBetweenDistanceVert,

				r => r.PileType,
				r => r.PilesBetweenDistance,
				r => r.PilesTopDistance,
				r => r.PilesMiddleDistance,
				r => r.PilesBottomDistance,
				r => r.DepthParameter,

				r => r.Name,
				r => r.VerticalOffsetModules,
				r => r.HorizontalOffsetModules,
				r => r.Angle,
				r => r.NumberOfPile,
				r => r.ModuleOrient,
				r => r.ModuleVerticalCount,
				r => r.ModuleHorizontalCount,
				r => r.TextParameter,
				r => r.ModuleId,
				r => r.ModuleBetweenDistance
			};
		/// <summary>
		/// Transformer properties: brand, the three dimensions and AC power.
		/// </summary>
		private static readonly Expression<Func<Transformer, object>>[] transformerProps =
		{
				t => t.Brand,
				t => t.Height,
				t => t.Width,
				t => t.Depth,
				t => t.ACPower
			};
		/// <summary>
		/// Cabinet properties: brand and the three dimensions only.
		/// </summary>
		private static readonly Expression<Func<LVCabinet, object>>[] cabinetProps =
		{
			 o => o.Brand,
			 o => o.Height,
			 o => o.Width,
			 o => o.Depth,
		};

		/// <summary>
		/// Inverter properties, grouped as AC side, DC side, physical size and weight, then tracker
		/// and input counts.
		/// </summary>
		private static readonly Expression<Func<Inverter, object>>[] inverterProps =
		{
				i => i.Brand,
				i => i.Type,
				i => i.Power,
				i => i.PowerACMax,
				i => i.IMax,
				i => i.INom,
				i => i.OutputVoltage,
				i => i.ACType,
				i => i.Frequency,

				i => i.PowerDC,
				i => i.MinMPPVoltage,
				i => i.MaxMPPVoltage,
				i => i.NomVoltage,
				i => i.MaxVoltage,
				i => i.InputOperationMode,

				i => i.Height,
				i => i.Width,
				i => i.Depth,
				i => i.Weight,

				i => i.MPPTrackersCount,
				i => i.InputsCount
			};
		/// <summary>
		/// Combiner box properties: brand, dimensions, input count and DC power.
		/// </summary>
		private static readonly Expression<Func<StringCombinerBox, object>>[] combinerBoxProperties =
		{
			c => c.Brand,
			c => c.Height,
			c => c.Width,
			c => c.Depth,

			c => c.NumberOfInputs,
			c => c.DCPower
		};
		/// <summary>
		/// Y-connector properties: brand, dimensions and input count.
		/// </summary>
		private static readonly Expression<Func<YConnector, object>>[] yConnectorProperties =
		{
			y => y.Brand,
			y => y.Height,
			y => y.Width,
			y => y.Depth,

			y => y.NumberOfInputs,
		};
		/// <summary>
		/// Cable properties, including the imperial flag, so the same cable in imperial and metric
		/// units counts as different.
		/// </summary>
		private static readonly Expression<Func<Solar.Standalone.Classes.Cable, object>>[] cableProps =
		{
				c => c.Material,
				c => c.TempCoefficient,
				c => c.CrossSection,
				c => c.Resistance,
				c => c.Brand,
				c => c.IsImperial
			};
		/// <summary>
		/// Cable tray properties, including both colors.
		/// </summary>
		private static readonly Expression<Func<Solar.Standalone.Classes.CableTray, object>>[] cableTrayProps =
		{
				ct => ct.Name,
				ct => ct.Width,
				ct => ct.Height,
				ct => ct.Length,
				ct => ct.PrimaryColor,
				ct => ct.SecondaryColor
			};

		/// <summary>
		/// Static field initializers run in the order they are written, so every selector array
		/// must be declared above this line; moving an array below its comparer would pass null to
		/// the constructor.
		/// </summary>
		private static readonly PropertiesComparer<Module> moduleComparer = new PropertiesComparer<Module>(moduleProps);
		private static readonly PropertiesComparer<Rack> rackComparer = new PropertiesComparer<Rack>(rackProps);
		private static readonly PropertiesComparer<Transformer> transformerComparer = new PropertiesComparer<Transformer>(transformerProps);
		private static readonly PropertiesComparer<LVCabinet> cabinetComparer = new PropertiesComparer<LVCabinet>(cabinetProps);
		private static readonly PropertiesComparer<Inverter> inverterComparer = new PropertiesComparer<Inverter>(inverterProps);
		private static readonly PropertiesComparer<StringCombinerBox> combinerBoxComparer = new PropertiesComparer<StringCombinerBox>(combinerBoxProperties);
		private static readonly PropertiesComparer<YConnector> yConnectorComparer = new PropertiesComparer<YConnector>(yConnectorProperties);
		private static readonly PropertiesComparer<Solar.Standalone.Classes.Cable> cableComparer = new PropertiesComparer<Solar.Standalone.Classes.Cable>(cableProps);
		private static readonly PropertiesComparer<Solar.Standalone.Classes.CableTray> cableTrayComparer = new PropertiesComparer<Solar.Standalone.Classes.CableTray>(cableTrayProps);

		/// <summary>
		/// Diff builders share the selector arrays with the comparers above, and the same
		/// declaration-order rule applies to them.
		/// </summary>
		private static readonly PropertyDiffBuilder<Module> modulePropDiff = new PropertyDiffBuilder<Module>(moduleProps);
		private static readonly PropertyDiffBuilder<Rack> rackPropDiff = new PropertyDiffBuilder<Rack>(rackProps);
		private static readonly PropertyDiffBuilder<Transformer> transformerPropDiff = new PropertyDiffBuilder<Transformer>(transformerProps);
		private static readonly PropertyDiffBuilder<LVCabinet> cabinetPropDiff = new PropertyDiffBuilder<LVCabinet>(cabinetProps);
		private static readonly PropertyDiffBuilder<Inverter> inverterPropDiff = new PropertyDiffBuilder<Inverter>(inverterProps);
		private static readonly PropertyDiffBuilder<StringCombinerBox> combinerBoxPropDiff = new PropertyDiffBuilder<StringCombinerBox>(combinerBoxProperties);
		private static readonly PropertyDiffBuilder<YConnector> yConnectorPropDiff = new PropertyDiffBuilder<YConnector>(yConnectorProperties);
		private static readonly PropertyDiffBuilder<Solar.Standalone.Classes.Cable> cablePropDiff = new PropertyDiffBuilder<Solar.Standalone.Classes.Cable>(cableProps);
		private static readonly PropertyDiffBuilder<Solar.Standalone.Classes.CableTray> cableTrayPropDiff = new PropertyDiffBuilder<Solar.Standalone.Classes.CableTray>(cableTrayProps);

		/// <summary>
		/// Picks the comparer from the runtime type of the device, not from T, so a caller with T
		/// as the base interface still reaches this switch. Going through object lets a concrete
		/// comparer be returned as IEqualityComparer&lt;T&gt;, a conversion the compiler would not
		/// allow directly. That cast is checked only at run time.
		/// </summary>
		public static IEqualityComparer<T> GetComparer<T>(T device) where T : IPriradorDataBaseEntry
		{
			// A null device matches no type pattern, falls to the default branch and throws
			// NotImplementedException rather than an argument error.
			switch (device)
			{
				case Module _:
					return (IEqualityComparer<T>)(object)moduleComparer;
				case Rack _:
					return (IEqualityComparer<T>)(object)rackComparer;
				case Transformer _:
					return (IEqualityComparer<T>)(object)transformerComparer;
				case LVCabinet _:
					return (IEqualityComparer<T>)(object)cabinetComparer;
				case Inverter _:
					return (IEqualityComparer<T>)(object)inverterComparer;
				case StringCombinerBox _:
					return (IEqualityComparer<T>)(object)combinerBoxComparer;
				case YConnector _:
					return (IEqualityComparer<T>)(object)yConnectorComparer;
				case Solar.Standalone.Classes.Cable _:
					return (IEqualityComparer<T>)(object)cableComparer;
				case Solar.Standalone.Classes.CableTray _:
					return (IEqualityComparer<T>)(object)cableTrayComparer;

				// Reached by any entry type without a selector array and comparer above;
				// supporting a new type means adding all three.
				default:
					throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Returns the properties whose values differ between two entries, judged by the same
		/// selector list that the comparer uses for that type.
		/// </summary>
		public static IEnumerable<PropertyInfo> GetDifferingProperties(IPriradorDataBaseEntry device, IPriradorDataBaseEntry otherDevice)
		{
			// Only the first argument's type chooses the diff builder. The second argument is
			// converted with as, so a mismatched or null other entry reaches the builder as null
			// instead of throwing here. Example: a Module compared with an Inverter calls
			// modulePropDiff with the module and null.
			switch (device)
			{
				case Module mod:
					return modulePropDiff.GetDifferingProperties(mod, otherDevice as Module);
				case Rack r:
					return rackPropDiff.GetDifferingProperties(r, otherDevice as Rack);
				case Transformer t:
					return transformerPropDiff.GetDifferingProperties(t, otherDevice as Transformer);
				case LVCabinet c:
					return cabinetPropDiff.GetDifferingProperties(c, otherDevice as LVCabinet);
				case Inverter i:
					return inverterPropDiff.GetDifferingProperties(i, otherDevice as Inverter);
				case StringCombinerBox c:
					return combinerBoxPropDiff.GetDifferingProperties(c, otherDevice as StringCombinerBox);
				case YConnector c:
					return yConnectorPropDiff.GetDifferingProperties(c, otherDevice as YConnector);
				case Solar.Standalone.Classes.Cable c:
					return cablePropDiff.GetDifferingProperties(c, otherDevice as Solar.Standalone.Classes.Cable);
				case Solar.Standalone.Classes.CableTray c:
					return cableTrayPropDiff.GetDifferingProperties(c, otherDevice as Solar.Standalone.Classes.CableTray);
				// A null first argument or an unsupported type ends here, as in GetComparer.
				default:
					throw new NotImplementedException();
			}
		}
	}
}
