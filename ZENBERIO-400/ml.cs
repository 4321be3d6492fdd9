using System.Runtime.InteropServices;

namespace OBSATIA
{
    /// <summary>
    /// Monitor enum is used to select specefic monitor function to be send within its value.
    /// </summary>
    public enum MonitorEnum
    {
        /// <summary>
        /// Member positions fix the values, M_ClockIn = 0 to M_isHighVoltageCalibrated = 70, and
        /// match OBSATIA.app_code.MonitorEnum one for one; reordering breaks that match.
        /// </summary>
        M_ClockIn,
        M_LineRate,
        M_ClockOut,
        M_TX_enable,
        M_RX_enable,
        M_TXpattern,
        M_CustomPattern,
        M_TXPattern_length,
        M_TXinvert,
        M_OutputLevel,
        M_RXpattern,
        M_RXinvert,
        M_RXPatternLength,
        M_PatternLock,
        M_PreEmphasis,
        M_PostEmphasis,
        M_ErrorIns,
        M_RXDFEValue,
        M_BERTimer,
        M_BERPhase,
        M_BERVerticalOffset,
        M_PhaseSkew,
        M_PMFreq,
        M_PMAmp,
        M_PMRJ,
        M_AMRJ,
        M_HWTXInvert,
        M_HWRXInvert,
        M_CustomPatternMSB,
        M_InternalLoopBackStatus,
        M_ReferenceClockoutValue,
        M_InnerAmplitude,
        M_PRE_Coding,
        M_GrayMapping,
        M_FEC,
        M_TXMode,
        M_Amplitude,
        M_FECOperationMode,
        M_FM_Amplitude,
        M_FM_Frequency,
        M_CTLELowRateCalibration,
        M_CTLEHightRateCalibration,
        M_BUJAmplitude,
        M_BUJFrequency,
        M_HostSide,
        M_HostLine,
        M_HostLineDebug,
        M_VGAtracking,
        M_ClockType,
        M_MainTap,
        M_OutterEye,
        M_VPEAK,
        M_IEEE,
        M_Alltaps,
        M_Tap0,
        M_Tap1,
        M_Tap2,
        M_Tap3,
        M_Tap4,
        M_Tap5,
        M_Tap6,
        M_is70Calibrated,
        M_is80Calibrated,
        M_is90Calibrated,
        M_is100Calibrated,
        M_is110Calibrated,
        M_is120Calibrated,
        M_is60Calibrated,
        M_DSPMode,
        M_isLowVoltageCalibrated,
        M_isHighVoltageCalibrated
    };
    public enum Operation
    {
        Read,
        Write
    };
    public enum BoardType
    {
        /// <summary>
        /// Values follow position with ML4009 = 0, so an unset BoardType reads as ML4009; adding
        /// new boards at the end keeps existing values unchanged.
        /// </summary>
        ML4009,
        ML4109,
        ML4209,
        ML4309,
        ML4039,
        ML4139,
        ML4339,
        ML4004,
        ML4319,
        ML4439,
        ML4320,
        ZENBERIO,
        ML4839,
        ML4024,
        ML4044,
        ML4539,
        ML4144,
        ML4244,
        ML4344,
        OBSATIA,
    }
    /// <summary>
    /// In order to get the drivers revision to know the apis need to be used this enum is required.
    /// </summary>
    public enum Revision
    {
        revA,
        revB
    }
    /// <summary>
    /// ML-40X9 has different hardware versions.
    /// </summary>
    public enum ML09A_Revision
    {
        /// <summary>
        /// Separate type from OBSATIA.app_code.ML09A_Revision with the same members; values cast
        /// between them keep their meaning only while the order matches.
        /// </summary>
        noHV_jit,
        HV,
        Jit,
        HV_Jit
    };
    /// <summary>
    /// In order to support RevA of ml-40x9 board series this enumeration needs to be used.
    /// </summary>
    public enum ML09A_BoardRevision
    {
        revA,
        revB,
    };
    public enum ML4039EVBRev_Revision
    {
        /// <summary>
        /// Two more members than the OBSATIA.app_code copy; EVBrevC (2) and EVBrevD (3) have no
        /// name there.
        /// </summary>
        EVBrevA,
        EVBrevB,
        EVBrevC,
        EVBrevD
    }
    /// <summary>
    /// ML4139 possesses 2 hardware versions, new and old.
    /// </summary>
    public enum ML4139_Revision
    {
        OldRev,
        revC
    };
    public enum ML4319_Revision
    {
        clean,
        jit,
        cleanANDJit
    }
    public enum ML39Brv2Revision
    {
        clean,
        Jit,
        EQL_NoHV,
        EQL_HV
    }
    public enum EQLRevision
    {
        revA,
        revB
    }
    public enum ML39B_EQLRevision
    {
        noHV,
        HV,
        NoEQl
    }
    public enum _3bLineRateREvision
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a named member.
        /// </summary>
        LowBert = 1,
        HighBert = 2
    };
    public enum _3bHVREvision
    {
        withoutHV,
        WithHV
    }
    public enum _3bSFPREvision
    {
        withoutSFP,
        WithSFP
    };
    public enum _3bXFPREvision
    {
        withoutXFP,
        WithXFP
    };
    public enum SerialNumberVersion
    {
        old,
        New
    };

    /// <summary>
    /// Equalizer taps and gain settings.
    /// </summary>
    public struct EQLTab
    {
        /// <summary>
        /// Nine taps, tap0 to tap8, while MLConfiguration carries only M_Tap0 to M_Tap6.
        /// </summary>
        public int tap0;
        public int tap1;
        public int tap2;
        public int tap3;
        public int tap4;
        public int tap5;
        public int tap6;
        public int tap7;
        public int tap8;
        public int PreDriverGain;
        public int ManualOffset;
        public int internalAGCAmplitude;
        public bool AutomaticOffsetEnable;
    }

    /// <summary>
    /// This Structer is used to get or set when apply buttons is pressed to configure the board.
    /// </summary>
    public struct MLConfiguration
    {
        /// <summary>
        /// Board type.
        /// </summary>
        public BoardType type;
        public int Channelnumbers;
        /// <summary>
        /// Array fields are null in a default MLConfiguration, and copying the struct copies only
        /// the array references, so both copies share and change the same elements.
        /// </summary>
        public double[] M_TXpattern;
        public double[] M_CustomPattern;
        public double[] M_TXinvert;
        public double[] M_RXpattern;
        public double[] M_RXinvert;
        public double[] M_OutputLevel;
        public double[] M_PreEmphasis;
        public double[] M_PostEmphasis;
        public double[] M_MainTap;
        public double[] M_ErrorIns;
        public double[] M_RXDFEValue;
        public double[] M_PhaseSkew;
        public double[] M_PMFreq;
        public double[] M_PMAmp;
        public double[] M_PMRJ;
        public double[] M_AMRJ;
        public double[] M_CustomPatternMSB;
        public double[] M_InternalLoopBackStatus;
        public double[] M_InnerAmplitude;
        public double[] M_OutterAmplitude;
        public double[] M_CMLAmplitude;
        public double[] M_Vpeak;
        //EQL ORDER
        public double[] M_Tap0;
        public double[] M_Tap1;
        public double[] M_Tap2;
        public double[] M_Tap3;
        public double[] M_Tap4;
        public double[] M_Tap5;
        public double[] M_Tap6;
        public double[] M_DSPMode;
    };
/// <summary>
    /// This structure contains each pin value in BER mask to be saved or loaded.
    /// </summary>
    public struct Mask
    {
        /// <summary>
        /// Holds the XMask points X1 to X6 and the YMask points Y0 to Y6 in one record.
        /// </summary>
        public double X1;
        public double X2;
        public double X3;
        public double X4;
        public double X5;
        public double X6;
        public double Y0;
        public double Y1;
        public double Y2;
        public double Y3;
        public double Y4;
        public double Y5;
        public double Y6;
    };
    /// <summary>
    /// Demo Application has a feature to save log of output or input of board From/To(Excel)
    /// </summary>
    public enum LogType
    {
        bathtub,
        eye
    }
    public enum SkewCalibrationMode
    {
        Steps_to_UI,
        UI_To_Steps
    };
    /// <summary>
    /// DemoApplication Has a Feature to read and write definition file.
    /// </summary>
    public enum UserDefinedFileFormat
    {
        Binary,
        PAM,
        HEX
    };
    /// <summary>
    /// ml4004 New Addition has 2 eye mode but only is Pam4 is available for others binded to false.
    /// </summary>
    public enum EyeMode_ML4004
    {
        Pam4,
        NRZ
    };
    /// <summary>
    /// FEC state sent with the line rate: the FEC check box checked gives PostFEC.
    /// </summary>
    public enum FECEnable
    {
        /// <summary>
        /// Disabled is 0, so a default FECEnable means no FEC.
        /// </summary>
        Disabled,
        PostFEC
    };
    /// <summary>
    /// EyePoint is used for Eye diagram to recursively display.
    /// </summary>
    public  struct EyePoint
    {
        public bool explord;
        public bool IsOne;
        public int areaNumber;
        public double x;
        public double y;
        public double BER;
        public bool up;
        public bool down;
        public bool left;
        public bool right;
        /// <summary>
        /// A reference field: a copied EyePoint shares the same list, and a default EyePoint holds
        /// null here.
        /// </summary>
        public ZedGraph.PointPairList RealPoints;
        public int xResolution;
        public int yResolution;
    }
    public  struct EyeboundLevel
    {
        public double xSart;
        public double ySart;
        public double xEnd;
        public double yEnd;
    }
    public  struct EyeboundPoint
    {
        public int areaNumber ;
        public bool IsOne;
        public double BER;
        public double x ;
        public double y;
        public double Density ;
        public double YaffectedByDensity;
    }
    public enum EyeVerticalOffset
    {
        /// <summary>
        /// left is 0, so an uninitialized EyeVerticalOffset reads as left, not NotValid; NotValid
        /// has to be assigned explicitly.
        /// </summary>
        left,
        Right,
        Centerleft,
        CenterRight,
        Center,
        NotValid
    }
    public enum AccuracyMode
    {
        accurate,
        inaccurate
    }
    /// <summary>
    /// specifies the message to show on the Status text box.
    /// </summary>
    public enum BoardMessages
        {
        /// <summary>
        /// Positions match OBSATIA.app_code.BoardMessages, Connected = 0 through MainTap = 68.
        /// </summary>
        Connected,
		Connecting,
		Loading,
		Disconnected,
		Disconnecting,
		ErrorConnection,
		UnexpectedError,
		HwSync,
		ErrorInput,
		BoardRestting,
		BoardReset,
		ErrorInBoardConfig,
		ConnectionLost,
        ClockInput,
        BitRateNotApplied,
        BitRate,
        PatternGenerator,
        UserPattern,
        UserPatterNotApplied,
        TXInvert,
        PatternChecker,
        TryingToLock,
        AmpModulation,
        PreEmphasis,
        PostEmphasis,
        AligningSkew,
        AlignmentDone,
        PM,
        PMError,
        PMRJ,
        AM,
        AMRJ,
        StartBER,
        BERTest,
        BERTestDone,
        BERSuccess,
        BERFailed,
        PatternSyncProblem,
        PhaseSkew,
        RxSignalSkew,
        CheckerNotSet,        
        FullSweepError,
        FullSweepStart,
        FullSweepEnd,
        InsertErrorContinuous,
        InsertOneBitError,
        InsertErrorOnce,
        InsertOneBitErrorOnce,
        BathtubScan,
        BathtubScanDone,
        BathtubError,
        EyeScan,
        EyeScanDone,
        DualDiracError,
        TXOFF,
        LostConnection,
        /// <summary>
        /// Two members share this line; SaveConfiguration is 56 and LoadConfiguration 57, as in the
        /// other copy, and InterpolatorStep follows at 58.
        /// </summary>
        SaveConfiguration,LoadConfiguration,
        InterpolatorStep,
        HistogramScan,
        HistogramScanDone,
        SignalToNoiseRatioScan,
        SignalToNoiseRatioScanDone,
        ApplyLineRate,
        LineRateApplied,
        SJcalibrationRequired,
        UserPatterInvalid,
        InvalidLineRate,
        MainTap,
    };
    /// <summary>
    /// these are applied in SignalToNoiseRatio, JitterTolerence, Bathtub, Eye
    /// and so on to display according to this structure after getting the ber 
    /// mask of the board.
    /// </summary>
    public enum graphLayout
    {
        /// <summary>
        /// Single and Multi alternate, so every Single member has an even value and every Multi an
        /// odd one, as in EyeSingle = 4 and EyeMulti = 5; keeping pairs adjacent keeps that
        /// pattern.
        /// </summary>
        BERSingle,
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
        SignalToNoiseRatioMulti,
        JitterToleranceSingle,
        JitterToleranceMulti
    }
    /// <summary>
    /// this is used to specify x or y axis of SignalToNoiseRatio-ber or 
    /// JitterTolerance-Ber.
    /// </summary>
    public enum Xscale
    {
        Ps,
        UI,
        Mv
    }
    public enum JitterUnit
    {
        Ps,
        UI
    };

    /// <summary>
    /// form factor of the transceiver under test
    /// </summary>
    public enum TransceiverType
    {
        /// <summary>
        /// NA is 0 and is what a default TransceiverType reads as.
        /// </summary>
        NA,
        QDD,
        OSFP,
        QSFP,
        SFP,
        CFP2,
        SFPDD
    }

    public enum FECMode
    {
        /// <summary>
        /// The leading underscore is needed because an identifier cannot start with a digit; the
        /// same pair exists in OBSATIA.app_code as a separate type.
        /// </summary>
        _802_3bj,
        KP4
    }
}
