using System;
using ZedGraph;

namespace OBSATIA
{
    // Placeholder: filled by the issue "Graphs: the ZedGraph stand-in and GraphManager draw the BER, SNR and histogram graphs".
    public class GraphManager
    {
        public GraphManager(ref ZedGraphControl graph, int numberOfChannels)
        {
            throw Todo();
        }

        public ZedGraphControl graph { get { throw Todo(); } }
        public void SetSharedVariables(ref SharedVariables sharedVariables) { throw Todo(); }
        public void SetChannelsNumber() { throw Todo(); }
        public void RefreshGraph() { throw Todo(); }
        public void InitBERGraphSingle() { throw Todo(); }
        public void AddBER(int channel, double seconds, double ber) { throw Todo(); }
        public void InitSignalToNoiseRatioSingle() { throw Todo(); }
        public void AddSignalToNoiseRatio(int channel, double count, double snr) { throw Todo(); }
        public void InitHistogramSingle() { throw Todo(); }
        public void DrawHistogram(int channel, PointPairList points) { throw Todo(); }

        private static Exception Todo()
        {
            return new NotImplementedException("Graphs: the ZedGraph stand-in and GraphManager draw the BER, SNR and histogram graphs");
        }
    }
}
