using System.Collections.Generic;

namespace Geo.Geometry.SpatialIndex
{
    /// <summary>
    /// Splits space into quarters around the centre of its objects' box. An object goes down into
    /// the quarter that holds its whole box; one that crosses a dividing line stays in the node.
    /// </summary>
    public class QuadTree
    {
        public struct BoxObjects
        {
            public BoundingBox box;
            public object Feature;
        }

        private BoundingBox _box;
        private List<BoxObjects> _objects;
        private List<QuadTree> _children = new List<QuadTree>();

        public QuadTree(List<BoxObjects> objList, uint depth, Heuristic heurdata)
        {
            _objects = objList;
            if (objList.Count == 0)
            {
                return;
            }

            _box = objList[0].box;
            foreach (var obj in objList)
            {
                _box = _box.Add(obj.box);
            }

            // Splitting stops at the maximum depth, with few enough objects, or once the box is
            // smaller than the minimum error.
            if (depth >= heurdata.maxdepth || objList.Count <= heurdata.tartricnt ||
                (_box.Width < heurdata.minerror && _box.Height < heurdata.minerror))
            {
                return;
            }

            var centre = _box.GetCentroid();
            var quarters = new[]
            {
                new BoundingBox(_box.Left, _box.Bottom, centre.X, centre.Y),
                new BoundingBox(centre.X, _box.Bottom, _box.Right, centre.Y),
                new BoundingBox(_box.Left, centre.Y, centre.X, _box.Top),
                new BoundingBox(centre.X, centre.Y, _box.Right, _box.Top)
            };

            var kept = new List<BoxObjects>();
            var quarterObjects = new List<BoxObjects>[quarters.Length];
            for (var q = 0; q < quarters.Length; q++)
            {
                quarterObjects[q] = new List<BoxObjects>();
            }

            foreach (var obj in objList)
            {
                var q = System.Array.FindIndex(quarters, quarter => quarter.Contains(obj.box));
                if (q < 0)
                {
                    kept.Add(obj);
                }
                else
                {
                    quarterObjects[q].Add(obj);
                }
            }

            for (var q = 0; q < quarters.Length; q++)
            {
                // A quarter with fewer than mintricnt objects is not worth a node of its own.
                if (quarterObjects[q].Count < heurdata.mintricnt)
                {
                    kept.AddRange(quarterObjects[q]);
                }
                else
                {
                    _children.Add(new QuadTree(quarterObjects[q], depth + 1, heurdata));
                }
            }

            _objects = kept;
        }

        /// <summary>
        /// The features whose boxes meet the query box; touching counts.
        /// </summary>
        public List<object> Search(BoundingBox query)
        {
            var result = new List<object>();
            Search(query, result);
            return result;
        }

        private void Search(BoundingBox query, List<object> result)
        {
            if (_box == null || !_box.Intersects(query))
            {
                return;
            }

            foreach (var obj in _objects)
            {
                if (obj.box.Intersects(query))
                {
                    result.Add(obj.Feature);
                }
            }

            foreach (var child in _children)
            {
                child.Search(query, result);
            }
        }
    }
}
