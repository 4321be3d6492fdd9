namespace OBSATIA.app_code
{
    /// <summary>
    /// Graph Layout defines the profile of the result graph. 
    /// </summary>
    public enum graphLayout
    { 
        /// <summary>
        /// Values count up from zero, so each Single is even and its Multi follows.
        /// </summary>
        BERSingle = 0,
        BERMulti,
        BathtubSingle,
        BathtubMulti,
        EyeSingle,
        EyeMulti,
        VBathtubSingle,
        VBathtubMulti,
        HistogramSingle,
        HistogramMulti,
        SignalToNoiseRatioSingle,
        SignalToNoiseRatioMulti
    }
}
