using System.Drawing;
using System.Xml.Serialization;
using Solar.Standalone.GlobalTypes.Colors;

namespace Solar.Standalone.GlobalTypes.Data
{
    /// <summary>
    /// An IndexableColor as XML: its colour index, or its ARGB value when it has no index.
    /// </summary>
    public class SerializableColor
    {
        public SerializableColor()
        {
        }

        public SerializableColor(IndexableColor color)
        {
            Index = (short)color.Index;
            Argb = color.AsColor().ToArgb();
        }

        [XmlAttribute]
        public short Index { get; set; } = (short)Aci.Invalid;

        [XmlAttribute]
        public int Argb { get; set; }

        [XmlIgnore]
        public IndexableColor IndexableColor => Index != (short)Aci.Invalid
            ? IndexableColor.FromIndex((Aci)Index)
            : IndexableColor.FromColor(Color.FromArgb(Argb));
    }
}
