/*
 * Represents a drawing colour that is either a true colour or a colour index, where an index can
 * also mean by-block, by-layer or white/black. FromColor, FromRgb and FromHSV store a colour with
 * the index set to Invalid, while FromIndex stores Color.Empty together with the index. AsColor
 * resolves either form to a Color, filling the special indexes from caller-given colours or from
 * white. Hue, saturation, brightness and interpolation work on that resolved colour, and equality
 * falls back on it.
 */
using System;
using System.Drawing;

namespace Solar.Standalone.GlobalTypes.Colors
{
    public class IndexableColor : IEquatable<IndexableColor>
    {
        /// <summary>
        /// Each of these builds a new instance on every access, so compare the results with Equals
        /// rather than ==.
        /// </summary>
        public static IndexableColor Empty => IndexableColor.FromColor(Color.Empty);
        public static IndexableColor ByBlock => IndexableColor.FromIndex(Aci.ByBlock);
        public static IndexableColor ByLayer => IndexableColor.FromIndex(Aci.ByLayer);

        public static IndexableColor WhiteBlack => IndexableColor.FromIndex(Aci.WhiteBlack);

        private Color _color;
        private Aci _index;

        private IndexableColor(Color color, Aci index)
        {
            _index = index;
            _color = color;
        }

        /// <summary>
        /// Hue is in degrees and comes from the resolved colour. For (255, 0, 128), red is the
        /// largest channel and delta is 255, so hue = 60 * (0 - 128) / 255 ≈ -30.1, which is then
        /// lifted to ≈ 329.9.
        /// </summary>
        public double Hue
        {
            get
            {
                var c = this.AsColor();
                byte lMin = Math.Min(c.R, Math.Min(c.G, c.B));
                byte lMax = Math.Max(c.R, Math.Max(c.G, c.B));

                // The channels are bytes, so these epsilon tests are plain equality checks, and a
                // grey with all channels equal has hue 0.
                if (Math.Abs(lMax - lMin) <= float.Epsilon)
                    return 0;

                double delta = lMax - lMin;

                double hue;
                if (Math.Abs(lMax - c.R) <= float.Epsilon)
                {
                    hue = 60 * (c.G - c.B) / delta;
                }
                else if (Math.Abs(lMax - c.G) <= float.Epsilon)
                {
                    hue = 60 * (c.B - c.R) / delta + 120;
                }
                else
                {
                    hue = 60 * (c.R - c.G) / delta + 240;
                }

                if (hue < 0)
                    hue += 360;

                return hue;
            }
        }
        public double Saturation
        {
            get
            {
                var c = this.AsColor();
                byte lMin = Math.Min(c.R, Math.Min(c.G, c.B));
                byte lMax = Math.Max(c.R, Math.Max(c.G, c.B));

                // Black, whose largest channel is 0, gets saturation 0 instead of a division by
                // zero.
                if (lMax <= 0)
                    return 0;

                return 1 - 1.0 * lMin / lMax;
            }
        }
        public double Brightness
        {
            get
            {
                var c = this.AsColor();
                return Math.Max(c.R, Math.Max(c.G, c.B)) / 255.0;
            }
        }

        protected virtual Color ColorValue => _color;
        public virtual Aci Index => _index;
        public virtual bool IsByBlock => Index == Aci.ByBlock;
        public virtual bool IsByIndex => Index != Aci.Invalid && !IsByBlock && !IsByLayer;
        public virtual bool IsByLayer => Index == Aci.ByLayer;
        public virtual bool IsEmpty => Index == Aci.Invalid ? ColorValue.IsEmpty : false;
        /// <summary>
        /// Green weighs most and blue least; pure green gives 0.7152 * 255 ≈ 182. This reads the
        /// stored colour, not the resolved one, so a colour made from an index, which stores
        /// Color.Empty with all channels 0, gives 0.
        /// </summary>
        public byte Luminance
        {
            get
            {
                var c = ColorValue;
                return (byte)((0.2126 * c.R) + (0.7152 * c.G) + (0.0722 * c.B));
            }
        }


        public static IndexableColor FromColor(Color color)
        {
            return new IndexableColor(color, Aci.Invalid);
        }
        public static IndexableColor FromRgb(byte R, byte G, byte B)
        {
            var color = Color.FromArgb(R, G, B);
            return new IndexableColor(color, Aci.Invalid);
        }
        /// <summary>
        /// Hue is in degrees, and saturation and value run from 0 to 1; hi picks a 60-degree sector
        /// and f the position inside it. For hue 90, s 1 and v 1: hi = 1, f = 0.5, v = 255, p = 0,
        /// and q = 127.5 rounds to even as 128, giving (128, 255, 0). A hue of 360 wraps to sector
        /// 0.
        /// </summary>
        public static IndexableColor FromHSV(double hue, double saturation, double value)
        {
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            value = value * 255;
            int v = Convert.ToInt32(value);
            int p = Convert.ToInt32(value * (1 - saturation));
            int q = Convert.ToInt32(value * (1 - f * saturation));
            int t = Convert.ToInt32(value * (1 - (1 - f) * saturation));

            if (hi == 0)
                return FromColor(Color.FromArgb(255, v, t, p));
            if (hi == 1)
                return FromColor(Color.FromArgb(255, q, v, p));
            if (hi == 2)
                return FromColor(Color.FromArgb(255, p, v, t));
            if (hi == 3)
                return FromColor(Color.FromArgb(255, p, q, v));
            if (hi == 4)
                return FromColor(Color.FromArgb(255, t, p, v));
            return FromColor(Color.FromArgb(255, v, p, q));

        }
        public static IndexableColor FromIndex(Aci index)
        {
            return new IndexableColor(Color.Empty, index);
        }

        /// <summary>
        /// Hue, saturation and brightness are each blended linearly, so the result is always a true
        /// colour; special indexes enter as white, and a p outside 0 to 1 throws. Red to green at p
        /// = 0.25 gives hue 30, an orange.
        /// </summary>
        public static IndexableColor GetInterpolated(IndexableColor start, IndexableColor end, double p)
        {
            if (p < 0)
                throw new ArgumentException(nameof(p));
            if (p > 1)
                throw new ArgumentException(nameof(p));

            var h = (1 - p) * start.Hue + p * end.Hue;
            var s = (1 - p) * start.Saturation + p * end.Saturation;
            var v = (1 - p) * start.Brightness + p * end.Brightness;

            return IndexableColor.FromHSV(h, s, v);
        }

        /// <summary>
        /// The checks run by-block, then by-layer, then any other index, where white/black takes
        /// its own substitute and every other index goes through Index.AsColor. Only a colour whose
        /// Index is Invalid returns its stored value.
        /// </summary>
        public Color AsColor(Color byLayerColor, Color byBlockColor, Color whiteBlackColor)
        {
            if (IsByBlock)
            {
                return byBlockColor;
            }
            if (IsByLayer)
            {
                return byLayerColor;
            }
            if (IsByIndex)
            {
                if (Index == Aci.WhiteBlack)
                {
                    return whiteBlackColor;
                }
                return Index.AsColor();
            }
            return ColorValue;
        }

        public Color AsColor(Color fallback)
        {
            return AsColor(fallback, fallback, fallback);
        }

        public Color AsColor()
        {
            return this.AsColor(System.Drawing.Color.White);
        }

        #region IEquatable<IndexableColor> overrides

        /// <summary>
        /// By-block equals only by-block, and by-layer only by-layer. Two other indexes compare by
        /// index, and any other pair, such as an index and a true colour, compares resolved ARGB.
        /// </summary>
        public bool Equals(IndexableColor other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.IsByBlock || other.IsByBlock)
            {
                return this.IsByBlock == other.IsByBlock;
            }

            if (this.IsByLayer || other.IsByLayer)
            {
                return this.IsByLayer == other.IsByLayer;
            }

            if (this.IsByIndex && other.IsByIndex)
            {
                return this.Index == other.Index;
            }

            return this.AsColor().ToArgb() == other.AsColor().ToArgb();
        }

        public override bool Equals(object obj)
        {
            if (obj is IndexableColor)
            {
                return Equals(obj as IndexableColor);
            }
            // A plain Color is wrapped as a true colour, so it can equal an index of the same
            // shade.
            if (obj is Color)
            {
                var c = (Color)obj;
                return Equals(IndexableColor.FromColor(c));
            }

            return false;
        }

        /// <summary>
        /// Equals compares resolved colours, so the resolved ARGB is hashed: an index and a true
        /// colour of the same shade hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -2029598584;
            // By-block and by-layer add 0 here instead of their resolved white, and the two flags
            // below keep them apart from each other and from true white.
            hashCode = hashCode * -1521134295 + (IsByBlock || IsByLayer ? 0 : AsColor().ToArgb());
            hashCode = hashCode * -1521134295 + IsByBlock.GetHashCode();
            hashCode = hashCode * -1521134295 + IsByLayer.GetHashCode();
            return hashCode;
        }

        #endregion

    }
}
