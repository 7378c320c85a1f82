using System;
using System.Collections.Generic;
using Solar.Standalone.GlobalTypes.Colors;

namespace Solar.Core.SummaryTables
{
    /// <summary>
    /// Summary row for one string combiner box. The constructor rejects a null box, module list or
    /// colour, but the public setters do not, so these can become null later.
    /// </summary>
    public class SummaryStringCombinerBoxInfoItem : SummaryInfoItem
    {
        /// <summary>
        /// Данные по струнам прикрепленным к ГСЭ
        /// </summary>
        private List<SummaryModuleDesc> _modulesDesc;
        /// <summary>
        /// Имя массива, к которому относится ГСЭ. 
        /// </summary>
        private string _pvArrayName;
        /// <summary>
        /// Assigned only through StringCombinerBox; the constructor guarantees it is non-null at
        /// creation.
        /// </summary>
        private StringCombinerBox _stringCombinerBox;
        /// <summary>
        /// No range is enforced, so zero, negative or out-of-range counts are stored as given.
        /// </summary>
        private int _usedInputs;
        private IndexableColor _color;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SummaryStringCombinerBoxInfoItem"/>.
        /// </summary>
        /// <param name="combinerBox">ГСЭ, по которй собирается информация. Не может быть null.</param>
        /// <param name="modulesDesc">Список описаний модулей, закрепленных к ГСЭ. Не может быть null.</param>
        /// <param name="pvArrName">Имя питпледа. Может быть null.</param>
        /// <param name="color">Индексируемый цвет индикатора ГСЭ. Не может быть null.</param>
        /// <param name="usedInputs">Число использованных входов.</param>
        /// <exception cref="System.ArgumentNullException">
        /// StringCombinerBox
        /// or
        /// SummaryModulesDesc
        /// or
        /// IndexableColor
        /// </exception>
        public SummaryStringCombinerBoxInfoItem(StringCombinerBox combinerBox, List<SummaryModuleDesc> modulesDesc, string pvArrName, IndexableColor color, int usedInputs)
        {
            // Checks run in this order, so with several null arguments the box is reported first,
            // then the list, then the colour.
            if (combinerBox == null)
                throw new ArgumentNullException("StringCombinerBox");
            StringCombinerBox = combinerBox;

            if (modulesDesc == null)
                throw new ArgumentNullException("SummaryModulesDesc");
            // The caller's list is kept by reference, not copied, so later changes by the caller
            // show up in this item.
            ModulesDesc = modulesDesc;

            if (color == null)
                throw new ArgumentNullException("IndexableColor");
            Color = color;

            // Null is allowed here, so table code reading PVArrayName must handle a missing array
            // name.
            PVArrayName = pvArrName;

            UsedInputs = usedInputs;
        }

        #region Свойства
        /// <summary>
        /// Имя массива, к которому относится ГСЭ.
        /// </summary>
        /// <value>
        /// Имя массива.
        /// </value>
        public string PVArrayName
        {
            get { return _pvArrayName; }
            set { _pvArrayName = value; }
        }
        /// <summary>
        /// Gets or sets the string combiner box.
        /// </summary>
        /// <value>
        /// The string combiner box.
        /// </value>
        public StringCombinerBox StringCombinerBox
        {
            get { return _stringCombinerBox; }
            set { _stringCombinerBox = value; }
        }

        /// <summary>
        /// Gets or sets the used inputs.
        /// </summary>
        /// <value>
        /// The used inputs.
        /// </value>
        public int UsedInputs
        {
            get { return _usedInputs; }
            set { _usedInputs = value; }
        }

        /// <summary>
        /// Gets or sets the modules desc.
        /// </summary>
        /// <value>
        /// The modules desc.
        /// </value>
        public List<SummaryModuleDesc> ModulesDesc
        {
            get { return _modulesDesc; }
            // Unlike the constructor, this setter accepts null.
            set { _modulesDesc = value; }
        }
        /// <summary>
        /// Индексируемый цвет индикатора ГСЭ.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public IndexableColor Color
        {
            get { return _color; }
            // Unlike the constructor, this setter accepts null, so the non-null rule holds only at
            // construction.
            set { _color = value; }
        }
        #endregion Свойства
    }
}
