/*
 * Axis-aligned box stored as two corner Vertex objects, _Min and _Max, which every query and edit
 * reads directly. The coordinate constructors run UpdateMinMax, so corners given in any order end
 * with each Min coordinate no larger than its Max. The Min and Max setters, Offset and RotateXYBy
 * do not re-sort. The overlap, containment, equality and area tests look only at X and Y, while
 * Add, Join and Clone carry Z along. Some members change this box in place, and the rest return a
 * box and leave this one unchanged.
 */
using System;
using System.Linq;

namespace Geo.Geometry
{
    /// <summary>
    /// 包围盒
    /// </summary>
    public class BoundingBox
    {
        /// <summary>
        /// Together with _Min this is the whole state; the Min and Max properties hand out these
        /// same objects, so a caller that edits Max.X edits this box.
        /// </summary>
        Vertex _Max;
        Vertex _Min;

        /// <summary>
        /// 包围盒
        /// </summary>
        /// <param name="minX">左下角X</param>
        /// <param name="minY">左下角Y</param>
        /// <param name="maxX">右上角X</param>
        /// <param name="maxY">右上角Y</param>
        public BoundingBox(double minX, double minY, double maxX, double maxY)
        {
            _Min = new Vertex(minX, minY);
            _Max = new Vertex(maxX, maxY);
            // Each axis is sorted so reversed input still gives a valid box: BoundingBox(5, 0, 1,
            // 3) ends with Min (1, 0) and Max (5, 3).
            UpdateMinMax();
        }


        /// <summary>
        /// 包围盒
        /// </summary>
        /// <param name="minX">左下角X</param>
        /// <param name="minY">左下角Y</param>
        /// <param name="minZ">左下角Z</param>
        /// <param name="maxX">右上角X</param>
        /// <param name="maxY">右上角Y</param>
        /// <param name="maxZ">右上角Z</param>
        public BoundingBox(
            double minX, double minY, double minZ,
            double maxX, double maxY, double maxZ
            )
        {
            _Min = new Vertex(minX, minY, minZ);
            _Max = new Vertex(maxX, maxY, maxZ);
            UpdateMinMax();
        }

        /// <summary>
        /// 包围盒
        /// </summary>
        /// <param name="vert">点</param>
        public BoundingBox(Vertex vert)
        {
            // A single point gives a zero-size box whose corners are two separate objects, so
            // Add(Vertex) can later push each one outward on its own.
            _Min = new Vertex(vert.X, vert.Y, vert.Z);
            _Max = new Vertex(vert.X, vert.Y, vert.Z);
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="lowerLeft">最小点</param>
        /// <param name="upperRight">最大点</param>
        public BoundingBox(Vertex lowerLeft, Vertex upperRight) :
            this(
                lowerLeft.X, lowerLeft.Y, lowerLeft.Z,
                upperRight.X, upperRight.Y, upperRight.Z
                )
        { }

        /// <summary>
        /// 左下角坐标
        /// </summary>
        public Vertex Min
        {
            get { return _Min; }
            // Storing a new corner does not call UpdateMinMax, so a Min set above Max leaves the
            // box reversed until UpdateMinMax runs.
            set { _Min = value; }
        }

        /// <summary>
        /// 右上角坐标
        /// </summary>
        public Vertex Max
        {
            get { return _Max; }
            set { _Max = value; }
        }

        /// <summary>
        /// 最左侧X坐标（最小X坐标）
        /// </summary>
        public double Left
        {
            get { return _Min.X; }
        }

        /// <summary>
        /// 最右侧X坐标（最大X坐标）
        /// </summary>
        public double Right
        {
            get { return _Max.X; }
        }

        /// <summary>
        /// 最上侧Y坐标（最大Y坐标）
        /// </summary>
        public double Top
        {
            get { return _Max.Y; }
        }

        /// <summary>
        /// 最下侧Y坐标（最小Y坐标）
        /// </summary>
        public double Bottom
        {
            get { return _Min.Y; }
        }

        /// <summary>
        /// 左上角坐标
        /// </summary>
        public Vertex TopLeft
        {
            // Each corner helper builds a new Vertex on every call, so editing the returned point
            // leaves the box unchanged.
            get { return new Vertex(Left, Top); }
        }

        /// <summary>
        /// 右上角坐标
        /// </summary>
        public Vertex TopRight
        {
            get { return new Vertex(Right, Top); }
        }

        /// <summary>
        /// 左下角坐标
        /// </summary>
        public Vertex BottomLeft
        {
            get { return new Vertex(Left, Bottom); }
        }

        /// <summary>
        /// 右下角坐标
        /// </summary>
        public Vertex BottomRight
        {
            get { return new Vertex(Right, Bottom); }
        }

        /// <summary>
        /// 宽度 X方向
        /// </summary>
        public double Width
        {
            // Math.Abs keeps Width non-negative even when Min and Max were reversed through the
            // setters: Min.X 5 with Max.X 1 gives 4.
            get { return Math.Abs(_Max.X - _Min.X); }
        }

        /// <summary>
        /// 高度 Y方向
        /// </summary>
        public double Height
        {
            get { return Math.Abs(_Max.Y - _Min.Y); }
        }

        /// <summary>
        /// 深度 Z方向
        /// </summary>
        public double Depth
        {
            // GetSize and GetArea do not use Depth and treat the box as flat.
            get { return Math.Abs(_Max.Z - _Min.Z); }
        }

    

        /// <summary>
        /// 重载方法
        /// </summary>
        /// <param name="other">对象</param>
        /// <returns></returns>
        public bool Equals(BoundingBox other)
        {
            if (other == null)
            {
                return false;
            }

            // Exact floating-point comparison of the four XY edges, so two boxes that differ only
            // in Z count as equal here.
            return this.Left == other.Left
                && this.Right == other.Right
                && this.Top == other.Top
                && this.Bottom == other.Bottom;
        }

        /// <summary>
        /// 偏移操作
        /// </summary>
        /// <param name="vector">向量</param>
        public void Offset(Vertex vector)
        {
            // Both corners move by the same vector, so their order cannot flip and no re-sort is
            // done here.
            _Min += vector;
            _Max += vector;
        }

        /// <summary>
        /// 更新 最大 最小
        /// </summary>
        public void UpdateMinMax()
        {
            // Each axis is handled on its own, so a box reversed only in X keeps its Y and Z as
            // they were.
            if (_Min.X > _Max.X)
            {
                var tempX = _Min.X;
                _Min.X = _Max.X;
                _Max.X = tempX;
            }

            if (_Min.Y > _Max.Y)
            {
                var tempY = _Min.Y;
                _Min.Y = _Max.Y;
                _Max.Y = tempY;
            }

            if (_Min.Z > _Max.Z)
            {
                var tempZ = _Min.Z;
                _Min.Z = _Max.Z;
                _Max.Z = tempZ;
            }

        }

        /// <summary>
        /// 包围盒相交 
        /// </summary>
        /// <param name="box">另一个包围盒</param>
        /// <returns></returns>
        public bool Intersects(BoundingBox box)
        {
            // Separating-axis test in X and Y only: the boxes miss only when one lies wholly past
            // the other on some axis. The comparisons are strict, so boxes that share just an edge
            // or a corner count as intersecting: X ranges [0,1] and [1,2] with equal Y ranges
            // return true.
            return
                            !(box._Min.X > _Max.X) && !(box._Max.X < _Min.X) &&
                            !(box._Min.Y > _Max.Y) && !(box._Max.Y < _Min.Y);
        }

        /// <summary>
        /// 包围盒包含 判断指定包围盒是否包含于自身
        /// </summary>
        /// <param name="r">指定包围盒</param>
        /// <returns></returns>
        public bool Contains(BoundingBox r)
        {
            // Inclusive and XY only: r may touch this box's edges and still be contained, and
            // every box contains itself.
            if (this._Min.X > r._Min.X || this._Max.X < r._Max.X)
                return false;
            if (this._Min.Y > r._Min.Y || this._Max.Y < r._Max.Y)
                return false;
            return true; // otherwise we are required to be fully contained
        }

        /// <summary>
        /// 获取大小
        /// </summary>
        /// <returns></returns>
        public Size GetSize()
        {
            // Depth is passed as 0 even when the box has extent in Z.
            return new Size(Width, Height, 0);
        }

        /// <summary>
        /// 获取包围盒面积
        /// </summary>
        /// <returns></returns>
        public double GetArea()
        {
            return Width * Height;
        }

        /// <summary>
        /// 获取相交面积
        /// </summary>
        /// <param name="r">包围盒</param>
        /// <returns></returns>
        public double GetIntersectingArea(BoundingBox r)
        {
            // Axes 0 and 1 of the Vertex indexer are checked first; a gap on either axis means
            // there is no overlap, and the area is 0.
            for (uint axis = 0; axis < 2; ++axis)
            {
                if (Min[axis] > r.Max[axis] ||
                    Max[axis] < r.Min[axis])
                {
                    return 0.0;
                }
            }

            // On each axis the overlap is the smaller Max minus the larger Min, and the two
            // lengths are multiplied: [0,2]x[0,2] against [1,3]x[1,3] gives (2-1)*(2-1) = 1. Boxes
            // that only touch pass the test above and give 0 here.
            double area = 1.0;
            for (uint axis = 0; axis < 2; ++axis)
            {
                double maximumOfMinValue = Math.Max(Min[axis], r.Min[axis]);
                double minimumOfMaxValue = Math.Min(Max[axis], r.Max[axis]);
                area *= minimumOfMaxValue - maximumOfMinValue;
            }
            return area;
        }

        /// <summary>
        /// 向包围盒中添加点
        /// </summary>
        /// <param name="point">坐标点</param>
        public void Add(Vertex point)
        {
            // Grows this box in place on all three axes so it just covers the point; a point
            // already inside changes nothing.
            this.Min.X = Math.Min(this.Min.X, point.X);
            this.Min.Y = Math.Min(this.Min.Y, point.Y);
            this.Min.Z = Math.Min(this.Min.Z, point.Z);

            this.Max.X = Math.Max(this.Max.X, point.X);
            this.Max.Y = Math.Max(this.Max.Y, point.Y);
            this.Max.Z = Math.Max(this.Max.Z, point.Z);
        }

        /// <summary>
        /// 求并集
        /// </summary>
        /// <param name="box">包围盒</param>
        /// <returns></returns>
        public BoundingBox Add(BoundingBox box)
        {

            // A null box adds nothing, but the result is still a new box, so callers never get
            // this instance back.
            if (box == null)
            {
                return Clone();
            }

            // Per-axis minimum of the lows and maximum of the highs: X ranges [0,1] and [3,4] give
            // [0,4], covering the gap between them.
            return new BoundingBox(
                Math.Min(Min.X, box.Min.X),
                Math.Min(Min.Y, box.Min.Y),
                Math.Min(Min.Z, box.Min.Z),
                Math.Max(Max.X, box.Max.X),
                Math.Max(Max.Y, box.Max.Y),
                Math.Max(Max.Z, box.Max.Z)
                );
        }

        /// <summary>
        /// 求两个包围盒的并集
        /// </summary>
        /// <param name="box1"></param>
        /// <param name="box2"></param>
        /// <returns></returns>
        public static BoundingBox Join(BoundingBox box1, BoundingBox box2)
        {
            // Both null gives null, and one null gives a copy of the other, because Add clones
            // when box2 is null; the result is never an input instance.
            if (box1 == null && box2 == null)
            {
                return null;
            }
            if (box1 == null)
            {
                return box2.Clone();
            }
            return box1.Add(box2);
        }

        /// <summary>
        /// 求包围盒数组的并集
        /// </summary>
        /// <param name="boxes">包围盒集合</param>
        /// <returns></returns>
        public static BoundingBox Join(BoundingBox[] boxes)
        {
            if (boxes == null || boxes.Length == 0)
            {
                return null;
            }
            // A single element is returned as the same instance, not a copy, so editing the result
            // edits the array's box. Longer arrays produce a new box.
            if (boxes.Length == 1)
            {
                return boxes[0];
            }
            // The fold starts from a copy of the first box, so no caller's box is changed. Null
            // entries after the first add nothing, through Add.
            BoundingBox result = boxes[0].Clone();
            for (int i = 1; i < boxes.Length; ++i)
            {
                result = result.Add(boxes[i]);
            }
            return result;
        }

        /// <summary>
        /// 放大包围盒
        /// </summary>
        /// <param name="amount">四周放大的量</param>
        /// <returns>返回放大后的包围盒，原包围盒未改变</returns>
        public BoundingBox Grow(double amount)
        {
            // Works on a copy, so this box is unchanged, and Z is not grown. A negative amount
            // shrinks the box; past half the width the edges cross and UpdateMinMax re-sorts them,
            // so X from 0 to 2 grown by -3 becomes -1 to 3.
            var result = this.Clone();

            result.Min.X -= amount;
            result.Min.Y -= amount;

            result.Max.X += amount;
            result.Max.Y += amount;

            result.UpdateMinMax();
            return result;
        }

        /// <summary>
        /// 放大包围盒
        /// </summary>
        /// <param name="amountInX">x方向放大的量</param>
        /// <param name="amountInY">y方向放大的量</param>
        public void Grow(double amountInX, double amountInY)
        {
            // Unlike Grow(amount), this overload changes this box in place and returns nothing; Z
            // is left as it was.
            this.Min.X -= amountInX;
            this.Min.Y -= amountInY;

            this.Max.X += amountInX;
            this.Max.Y += amountInY;

            this.UpdateMinMax();
        }

        /// <summary>
        /// 点是否在包围盒内
        /// </summary>
        /// <param name="p">坐标点</param>
        /// <returns></returns>
        public bool Contains(Vertex p)
        {
            // Edges are inclusive and Z is ignored: a point on the boundary, or at any height,
            // counts as inside.
            if (Max.X < p.X)
            {
                return false;
            }
            if (Min.X > p.X)
            {
                return false;
            }
            if (Max.Y < p.Y)
            {
                return false;
            }
            if (Min.Y > p.Y)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 点是否在包围盒内
        /// </summary>
        /// <param name="x">x坐标</param>
        /// <param name="y">y坐标</param>
        /// <returns>true表示点在盒内</returns>
        public bool Contains(double x, double y)
        {
            // Same inclusive XY test as Contains(Vertex), taking raw coordinates so no Vertex has
            // to be built.
            if (Max.X < x)
            {
                return false;
            }
            if (Min.X > x)
            {
                return false;
            }
            if (Max.Y < y)
            {
                return false;
            }
            if (Min.Y > y)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取包围盒中心点
        /// </summary>
        /// <returns></returns>
        public Vertex GetCentroid()
        {
            // Midpoint of the corners on all three axes: Min (0,0,0) and Max (4,2,0) give (2,1,0).
            return (_Min + _Max) * 0.5;
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public BoundingBox Clone()
        {
            // Rebuilds the box from raw coordinates, so the copy gets its own new corner objects,
            // and UpdateMinMax runs on them again.
            return new BoundingBox(_Min.X, _Min.Y, _Min.Z, _Max.X, _Max.Y, _Max.Z);
        }

        /// <summary>
        /// 重载方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only X and Y are written, as "minX,minY maxX,maxY".
            return
                           string.Format("{0},{1} {2},{3}", Min.X, Min.Y, Max.X, Max.Y);
        }

        /// <summary>
        /// 重载方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // An obj that is not a BoundingBox makes box null, which Equals(BoundingBox) turns
            // into false.
            BoundingBox box = obj as BoundingBox;
            if (obj == null)
            {
                return false;
            }
            return Equals(box);
        }

        /// <summary>
        /// 重载方法
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Min.GetHashCode() ^ Max.GetHashCode();
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only the four XY values are checked; Z has no effect on IsEmpty.
                return Min.X == 0 && Min.Y == 0 && Max.X == 0 && Max.Y == 0;
            }
        }

        /// <summary>
        /// 相交求交集
        /// </summary>
        /// <param name="testBox">那一个包围盒</param>
        /// <returns></returns>
        public BoundingBox Intersection(BoundingBox testBox)
        {
            // The overlap region in XY, built with the four-argument constructor: [0,2]x[0,2] with
            // [1,3]x[1,3] gives [1,2]x[1,2]. Boxes that only touch give a box of zero width or
            // height, and boxes that do not meet give null.
            if (Intersects(testBox))
            {
                return new BoundingBox(
                    Math.Max(testBox.Min.X, this.Min.X),
                    Math.Max(testBox.Min.Y, this.Min.Y),
                    Math.Min(testBox.Max.X, this.Max.X),
                    Math.Min(testBox.Max.Y, this.Max.Y)
                );
            }

            return null;
        }

        /// <summary> 
        /// 绕给定点在XY平面内旋转包围盒
        /// </summary>
        /// <param name="degrees">角度</param>
        /// <param name="origin">旋转中心</param>
        public void RotateXYBy(double degrees, Vertex origin)
        {
            // All four corners are rotated and the box is taken around them, so for a 45° turn it
            // still holds the whole rotated rectangle.
            var corners = new[] { new Vertex(Min), new Vertex(Max.X, Min.Y, Min.Z), new Vertex(Max), new Vertex(Min.X, Max.Y, Max.Z) };
            foreach (var corner in corners)
            {
                corner.RotateXYBy(degrees, origin);
            }
            // All four corners are read from Min and Max before any of them turns, and the stored
            // values are overwritten only afterwards. Only X and Y are replaced; Z keeps its old
            // values.
            Min.X = corners.Min(c => c.X);
            Min.Y = corners.Min(c => c.Y);
            Max.X = corners.Max(c => c.X);
            Max.Y = corners.Max(c => c.Y);
        }

        /// <summary>
        /// 按向量平移
        /// </summary>
        /// <param name="translate">向量</param>
        public void Translate(Vertex translate)
        {
            this.Min += translate;
            this.Max += translate;
            // Moves both corners and then re-sorts them with UpdateMinMax.
            UpdateMinMax();
        }

    }
}
