using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Windows;
using Solar.Core;
using Solar.Core.Constants;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The tab of the string mapping commands: the strings of the drawing's system configuration,
    /// of which one is current, and the mapping buttons. A string is free while it is not wired on
    /// the drawing.
    /// </summary>
    internal static class RibbonMappingStringTab
    {
        private const string StringsComboId = "Strings";
        private static List<RibbonStringInfo> _strings = new List<RibbonStringInfo>();

        public static RibbonTab Tab { get; private set; }

        public static RibbonStringInfo CurrentString { get; private set; }

        public static void Init()
        {
            Recreate();
        }

        public static void Recreate()
        {
            var panel = new RibbonPanelSource { Title = "String Mapping" };
            panel.Items.Add(new RibbonCombo { Id = StringsComboId, Text = "String" });
            foreach (var command in new[] { CommandNames.MappingStringManual, CommandNames.MappingStringSemiAuto, CommandNames.MappingStringAuto, CommandNames.MappingStringReset, CommandNames.MappingStringLast, CommandNames.ChangeInterconnect })
            {
                panel.Items.Add(new RibbonButton { Id = command, Text = command.Replace("Prirador_", ""), CommandParameter = command });
            }

            Tab = new RibbonTab { Id = RibbonTabIds.StringMapping, Title = "String Mapping" };
            Tab.Panels.Add(new RibbonPanel { Source = panel });
        }

        /// <summary>
        /// Lists the drawing's strings anew; the current one stays current while it is listed,
        /// else the first free one becomes current.
        /// </summary>
        public static void FullUpdate()
        {
            var doc = AcadUtility.ActiveDocument;
            _strings = doc == null ? new List<RibbonStringInfo>() : RibbonStringInfo.GetAll(SystemConfig.Load(doc.Database));
            var current = _strings.FirstOrDefault(s => s.Id == CurrentString?.Id);
            if (current == null)
            {
                CurrentString = _strings.FirstOrDefault();
                MoveToNextAvailString();
            }
            else
            {
                CurrentString = current;
            }

            Show();
        }

        public static void MoveToFirstString()
        {
            CurrentString = _strings.FirstOrDefault();
            Show();
        }

        /// <summary>
        /// From the current string on, the first that is free; the current stays when none is.
        /// </summary>
        public static void MoveToNextAvailString()
        {
            var start = Math.Max(_strings.FindIndex(s => s.Id == CurrentString?.Id), 0);
            CurrentString = _strings.Skip(start).FirstOrDefault(IsFree) ?? CurrentString;
            Show();
        }

        public static void MoveToLastAvailString()
        {
            CurrentString = _strings.LastOrDefault(IsFree) ?? CurrentString;
            Show();
        }

        private static bool IsFree(RibbonStringInfo stringInfo)
        {
            return !StringPlacementSettings.GetIsUsedOnDrawing(stringInfo, true);
        }

        /// <summary>
        /// The tab's list shows the strings and the current one.
        /// </summary>
        private static void Show()
        {
            var combo = Tab?.Panels.SelectMany(p => p.Source.Items).OfType<RibbonCombo>().FirstOrDefault(c => c.Id == StringsComboId);
            if (combo == null)
            {
                return;
            }

            combo.Items.Clear();
            foreach (var stringInfo in _strings)
            {
                combo.Items.Add(stringInfo.Label);
            }

            combo.Current = CurrentString?.Label;
        }
    }
}
