// Stand-in for ZedGraph's MasterPane, GraphPane, Axis and LineItem (ZedGraph is not served):
// the panes of a ZedGraphControl, their titles and axes, and the curves (label, colour, points) they draw.
using System.Collections.Generic;
using System.Drawing;

namespace ZedGraph
{
    public class MasterPane
    {
        public List<GraphPane> PaneList = new List<GraphPane>();
    }

    public class GraphPane
    {
        public string Title = "";
        public Axis XAxis = new Axis();
        public Axis YAxis = new Axis();
        public List<LineItem> CurveList = new List<LineItem>();
    }

    public class Axis
    {
        public string Title = "";

        // Logarithmic scale: points with a value <= 0 cannot be drawn on it.
        public bool IsLog;
    }

    public class LineItem
    {
        public string Label;
        public Color Color;
        public PointPairList Points = new PointPairList();

        public LineItem(string label, Color color)
        {
            Label = label;
            Color = color;
        }
    }
}
