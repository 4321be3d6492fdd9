// Stand-in for ZedGraph's PointPairList (ZedGraph is not served): the (x, y) points of one curve.
using System.Collections.Generic;

namespace ZedGraph
{
    public class PointPair
    {
        public double X;
        public double Y;

        public PointPair(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class PointPairList : List<PointPair>
    {
        public void Add(double x, double y)
        {
            Add(new PointPair(x, y));
        }
    }
}
