/*
 * Indexes items by their bounding boxes in a QuadTree so Search can return the items stored with
 * boxes that the tree matches against a test box. Boxes and items are paired by position, so the
 * items sequence needs at least as many entries as there are boxes. When no boxes are given, no
 * tree is built and Search returns an empty list.
 */
using Geo.Geometry;
using Geo.Geometry.SpatialIndex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geo.Geometry.Spatial
{
    public class BoundingBoxQuery<T>
    {        
        public class QueryItem
        {
            public BoundingBox BoundingBox { get; private set; }
            public object Item { get; private set; }

            public QueryItem(BoundingBox box, object item)
            {
                BoundingBox = box;
                Item = item;
            }
        }

        private QuadTree _quadTree = null;
        private IEnumerable<BoundingBox> _boxes;

        private IEnumerable<T> _items;

        public BoundingBoxQuery(IEnumerable<BoundingBox> boxes, IEnumerable<T> items)
        {
            if(boxes == null) throw new ArgumentNullException("boxes");
            _boxes = boxes;
            if(items == null) throw new ArgumentNullException("items");
            _items = items;

            if(_boxes.Count() == 0) return;

            _quadTree = CreateSpatialIndex(boxes, items.ToList());
        }

        public IEnumerable<T> Search(BoundingBox testBox)
        {
            if(_quadTree == null) return new List<T>();
            return _quadTree.Search(testBox).Cast<T>();
        }

        private QuadTree CreateSpatialIndex(IEnumerable<BoundingBox> boxes, List<T> items)
        {
            var objs = new List<QuadTree.BoxObjects>();
            var i = 0;
            foreach(var f in boxes)
            {
                if (!Double.IsNaN(f.Left) && !Double.IsNaN(f.Right) && !Double.IsNaN(f.Bottom) && !Double.IsNaN(f.Top))
                {
                    QuadTree.BoxObjects box = default(QuadTree.BoxObjects);
                    box.box = f;
                    box.Feature = items[i];
                    objs.Add(box);
                }
                // Boxes skipped for NaN still advance the index, so later boxes stay paired with
                // their own items.
                i++;
            }
            Heuristic h;
            // Depth grows with the logarithm of the object count: 10 objects give ceil(log2 10) =
            // ceil(3.32) = 4.
            h.maxdepth = (int)Math.Ceiling(Math.Log(objs.Count, 2));
            h.minerror = 10;
            h.tartricnt = 5;
            h.mintricnt = 2;
            return new QuadTree(objs, 0u, h);
        }
    }
}
