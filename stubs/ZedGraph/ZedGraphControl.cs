// Stand-in for ZedGraph's ZedGraphControl (ZedGraph is not served).
// Placeholder: filled by the issue "Graphs: the ZedGraph stand-in and GraphManager draw the BER, SNR and histogram graphs".
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZedGraph
{
    public class ZedGraphControl : Control
    {
        public MasterPane MasterPane
        {
            get { throw new NotImplementedException("Graphs: the ZedGraph stand-in and GraphManager draw the BER, SNR and histogram graphs"); }
        }
    }

    public class MasterPane
    {
        public List<GraphPane> PaneList
        {
            get { throw new NotImplementedException("Graphs: the ZedGraph stand-in and GraphManager draw the BER, SNR and histogram graphs"); }
        }
    }

    public class GraphPane
    {
        public List<object> CurveList
        {
            get { throw new NotImplementedException("Graphs: the ZedGraph stand-in and GraphManager draw the BER, SNR and histogram graphs"); }
        }
    }
}
