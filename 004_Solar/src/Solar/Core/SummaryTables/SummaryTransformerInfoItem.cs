using System;
using System.Collections.Generic;
using Solar.Standalone.GlobalTypes.Colors;

namespace Solar.Core.SummaryTables
{
    internal class SummaryTransformer
    {
        public SummaryTransformer()
        {

        }
    }
    /// <summary>
    /// Summary row for one transformer, with the same rules as the combiner box item but without an
    /// input count. The non-null rules apply only at construction, because the setters accept null.
    /// </summary>
    public class SummaryTransformerInfoItem : SummaryInfoItem
    {
        /// <summary>
        /// Данные по модулям, прикрепленным к трансформатору
        /// </summary>
        private List<SummaryModuleDesc> _modulesDesc;
        /// <summary>
        /// Имя массива, к которому относится трансформатор. 
        /// </summary>
        private string _pvArrName;
        private Transformer _transformer;
        private IndexableColor _color;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SummaryTransformerInfoItem"/>.
        /// </summary>
        /// <param name="transformer">Трансформатор, по которому собирается информация. Не может быть null.</param>
        /// <param name="modulesDesc">Список описаний модулей, закрепленных к трансформатору. Не может быть null.</param>
        /// <param name="pvArrName">Имя питпледа. Может быть null.</param>
        /// <param name="color">Индексируемый цвет индикатора трансформатора. Не может быть null.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Transformer
        /// or
        /// SummaryModulesDesc
        /// or
        /// IndexableColor
        /// </exception>
        public SummaryTransformerInfoItem(Transformer transformer, List<SummaryModuleDesc> modulesDesc, string pvArrName, IndexableColor color)
        {
            // Checks run in this order, so with several null arguments the transformer is reported
            // first, then the list, then the colour.
            if (transformer == null)
                throw new ArgumentNullException("Transformer");
            Transformer = transformer;

            if (modulesDesc == null)
                throw new ArgumentNullException("SummaryModulesDesc");
            // The caller's list is kept by reference, so edits made to it afterwards change this
            // item's module data.
            ModulesDesc = modulesDesc;

            if (color == null)
                throw new ArgumentNullException("IndexableColor");
            Color = color;

            // Null is allowed here, so consumers of PVArrayName must handle a missing array name.
            PVArrayName = pvArrName;
        }

        #region Свойства
        /// <summary>
        /// Имя массива, к которому относится трансформатор.
        /// </summary>
        /// <value>
        /// Имя массива.
        /// </value>
        public string PVArrayName
        {
            get { return _pvArrName; }
            set { _pvArrName = value; }
        }
        /// <summary>
        /// Gets or sets the transformer.
        /// </summary>
        /// <value>
        /// The transformer.
        /// </value>
        public Transformer Transformer
        {
            get { return _transformer; }
            // This setter skips the null check done in the constructor.
            set { _transformer = value; }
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
            // This setter skips the null check done in the constructor, so null can be assigned
            // later.
            set { _modulesDesc = value; }
        }
        /// <summary>
        /// Индексируемый цвет индикатора трансформатора.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public IndexableColor Color
        {
            get { return _color; }
            // This setter accepts null even though the constructor rejects a null colour.
            set { _color = value; }
        }
        #endregion Свойства
    }
}
