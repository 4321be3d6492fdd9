/*
 * Declares shared value types for the board code in OBSATIA.app_code and has no methods: a
 * uint-based BITS enum of single-bit masks, enums naming board messages, clock-out options, memory
 * pages, board revisions and monitor selections, byte enums labelling module identifier,
 * connector, device-technology and encoding codes, and structs for SFP lane and module
 * configuration and BER mask points. The lane types come in pairs, one holding a BITS mask per
 * flag and one holding bool or int values under largely the same field names. Many enums here
 * repeat names also declared in the enclosing OBSATIA namespace; inside OBSATIA.app_code a bare
 * name resolves to the declaration here first, and the copies do not always agree.
 */
using System;
using System.Linq;


namespace OBSATIA.app_code
{
    /// <summary>
    /// Data type used for BIT position definition, Maximum allowed position is with BIT31.
    /// Negative bit position are not supported.
    /// </summary>
    public enum BITS : uint
    {
        /// <summary>
        /// Each member is 1 &lt;&lt; n for its number n, for example BIT4 = 0x10 = 16 = 1 &lt;&lt;
        /// 4; masks combine with | and a flag is set when &amp; with its mask is nonzero.
        /// </summary>
        BIT0 = 1,
        BIT1 = 2,
        BIT2 = 4,
        BIT3 = 8,
        BIT4 = 0x10,
        BIT5 = 0x20,
        BIT6 = 0x40,
        BIT7 = 0x80,
        BIT8 = 0x100,
        BIT9 = 0x200,
        BIT10 = 0x400,
        BIT11 = 0x800,
        BIT12 = 0x1000,
        BIT13 = 0x2000,
        BIT14 = 0x4000,
        BIT15 = 0x8000,
        BIT16 = 0x10000,
        BIT17 = 0x20000,
        BIT18 = 0x40000,
        BIT19 = 0x80000,
        BIT20 = 0x100000,
        BIT21 = 0x200000,
        BIT22 = 0x400000,
        BIT23 = 0x800000,
        BIT24 = 0x1000000,
        BIT25 = 0x2000000,
        BIT26 = 0x4000000,
        BIT27 = 0x8000000,
        BIT28 = 0x10000000,
        BIT29 = 0x20000000,
        BIT30 = 0x40000000,
        /// <summary>
        /// 0x80000000 is larger than int.MaxValue, so this member only fits because the enum is
        /// based on uint.
        /// </summary>
        BIT31 = 0x80000000,
    };

    /// <summary>
    /// GUI monitor messages
    /// </summary>
    public enum BoardMessages
    {
        /// <summary>
        /// No explicit values: Connected is 0 and each following member is one higher, so inserting
        /// a member renumbers every member after it.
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
        SaveConfiguration,
        LoadConfiguration,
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
    /// Single lane SFP cable monitor data type
    /// </summary>
    public struct Channel_ConfigurationBits
    {
        /// <summary>
        /// A BITS field left unset in a struct is 0, which is not a BITS member and makes any &amp;
        /// test against it come out 0.
        /// </summary>
        public BITS TxDis;
        public BITS TxSqDis;
        public BITS TxSqForce;
        public BITS TxSqFlag;
        public BITS TxCDR;
        public BITS TxAdaptEq;
        public BITS TxPolFlip;

        public BITS RxOutDis;
        public BITS RxSqDis;
        public BITS RxSqForce;
        public BITS RxSqFlag;
        public BITS RxCDR;
        public BITS RxPolFlip;

        /// <summary>
        /// These four masks pair with the int fields TX_Input_Equalization, RX_Output_EqPre,
        /// RX_Output_EqPost and RX_Output_Amplitude of the status struct rather than with bools.
        /// </summary>
        public BITS TXInputEqu_StartingBits;
        public BITS RXOutputEqPre_StartingBits;
        public BITS RXOutputEqPost_StartingBits;
        public BITS RXOutputAmp_StartingBits;
    }
    
    /// <summary>
    /// Lane status of SFP transceiver
    /// </summary>
    public struct Channel_ConfigurationBits_status
    {
        public bool TxDis;
        public bool TxSqDis;
        public bool TxSqForce;
        public bool TxSqFlag;
        public bool TxCDR;
        public bool TxAdaptEq;
        /// <summary>
        /// TxPowDown, and RxPowDown below, have no mask in Channel_ConfigurationBits.
        /// </summary>
        public bool TxPowDown;
        public bool TxPolFlip;


        public bool RxOutDis;
        public bool RxSqDis;
        public bool RxSqForce;
        public bool RxSqFlag;
        public bool RxCDR;
        public bool RxPowDown;
        public bool RxPolFlip;


        //Retimer
        public int TX_Input_Equalization;
        /// <summary>
        /// RX_Output_Emphasis also has no counterpart mask.
        /// </summary>
        public int RX_Output_Emphasis;
        public int RX_Output_EqPre;
        public int RX_Output_EqPost;
        public int RX_Output_Amplitude;
    }
    
    /// <summary>
    /// Flags of SFP module 
    /// </summary>
    public struct Module_Configuration_status
    {
        /// <summary>
        /// QSFPPowerRate is declared with the module status types in this same namespace.
        /// </summary>
        public QSFPPowerRate powerRate;
		public bool cb_LPMode;
        public bool cb_ModRstL;
        public bool cb_ModSelL;
    };
    
    /// <summary>
    /// to identify cable lane
    /// </summary>
    public enum ClockOut_CDRChannels
    {
        /// <summary>
        /// Implicit values 0 to 7 match the digit in each name, so
        /// (int)ClockOut_CDRChannels.Channel5 is 5.
        /// </summary>
        Channel0,
        Channel1,
        Channel2,
        Channel3,
        Channel4,
        Channel5,
        Channel6,
        Channel7
    };
    
    /// <summary>
    /// clockout selection
    /// </summary>
    public enum ClockOut_Type
    {
        Clock_A,
        Clock_B
    };

    /// <summary>
    /// select line rate output vs Data_Rate_Over_8
    /// </summary>
    public enum ClockOut_CDRRate
    {
        /// <summary>
        /// The divisor in the names doubles at each step: member value v goes with 8 &lt;&lt; v,
        /// for example Data_Rate_Over_64 has value 3 and 8 &lt;&lt; 3 is 64.
        /// </summary>
        Data_Rate_Over_8,
        Data_Rate_Over_16,
        Data_Rate_Over_32,
        Data_Rate_Over_64,
        Data_Rate_Over_128,
        Data_Rate_Over_256
    };
    
    /// <summary>
    /// select clock monitor signal
    /// </summary>
    public enum ClockOut_MonitorSetting
    {
        LPCDR_Ref,
        TXPLL,
        CDR
    };

    /// <summary>
    /// SFP and QSFP module memory pages
    /// </summary>
    public enum QSFPI2cPage
    {
        /// <summary>
        /// Values are explicit, so a cast gives the page number directly; Page80 is 0x80, which is
        /// 128 in decimal, not 80.
        /// </summary>
        LowMemory = 0x00,
        Page1 = 0x01,
        Page2 = 0x02,
        Page3 = 0x03,
        Page80 = 0x80,
    }
    
    /// <summary>
    /// Which module memory page to read from
    /// </summary>
    public enum Identifier : byte
    {
        /// <summary>
        /// Based on byte, so a raw byte casts straight in; a value with no member, such as 0x0F,
        /// still casts but ToString returns the number instead of a name.
        /// </summary>
        UNKOWN = 0x00,
        GBIC = 0x01,
        MODULE_SOLDERED = 0x02,
        SFP = 0x03,
        XB1_300 = 0x04,
        XENPAK = 0x05,
        XFP = 0x06,
        XFF = 0x07,
        XFP_E = 0x08,
        XPAK = 0x09,
        X2 = 0x0A,
        DWDM_SFP = 0x0B,
        QSFP = 0x0C,
        QSFP_Plus = 0x0D,
        RESERVED = 0x0E,
        VENDOR_SPECIFIC = 0x80
    };
    
    /// <summary>
    /// identify the Type of serial connector used to optical port
    /// </summary>
    public enum Connector : byte
    {
        /// <summary>
        /// Values jump from 0x0D to 0x20, so bytes from 0x0E to 0x1F cast to unnamed Connector
        /// values.
        /// </summary>
        Unknown = 0x00,
        SC = 0x01,
        FC_Style_1 = 0x02,
        FC_Style_2 = 0x03,
        BNC_TNC = 0x04,
        FC_coax_headers = 0x05,
        Fiberjack = 0x06,
        LC = 0x07,
        MT_RJ = 0x08,
        MU = 0x09,
        SG = 0x0A,
        Optical_Pigtail = 0x0B,
        MPO = 0x0C,
        Reserved = 0x0D,
        HSSDC_II = 0x20,
        Copper_pigtail = 0x21,
        RJ45 = 0x22,
        No_separable_connector = 0x23,
        Vendor_specific = 0x80
    };
    
    /// <summary>
    /// transmitter and transmission media types supported by Serial Module
    /// </summary>
    public enum DeviceTechnology : byte
    {
        /// <summary>
        /// Only the upper four bits vary between members: a byte such as 0x41 matches no member,
        /// while 0x41 &amp; 0xF0 is 0x40, which is DFB_1310nm.
        /// </summary>
        VCSEL_850nm = 0x00,
        VCSEL_1310nm = 0x10,
        VCSEL_1550nm = 0x20,
        FP_1310nm = 0x30,
        DFB_1310nm = 0x40,
        DFB_1550nm = 0x50,
        EML_1310nm = 0x60,
        EML_1550nm = 0x70,
        Copper_or_others = 0x80,
        DFB_1490nm = 0x90,
        Copper_Cable_Unequalized = 0xA0,
        Copper_Cable_Passive_Equalized = 0xB0,
        Copper_Cable_near_and_far_end_equalizers = 0xC0,
        Copper_Cable_far_end_equalizers = 0xD0,
        Copper_Cables_near_end_equalizer = 0xE0,
        Reserved = 0xF0
    };

    /// <summary>
    /// serial data coding schemes supported by Serial Modules
    /// </summary>
    public enum EncodingValues : byte
    {
        /// <summary>
        /// Leading underscores are needed because a C# identifier cannot begin with a digit; the
        /// same holds for FECMode and the _3b enums below.
        /// </summary>
        Unspecified = 0x00,
        _8B10B = 0x01,
        _4B5B = 0x02,
        NRZ = 0x03,
        SONET_Scrambled = 0x04,
        _64B66B = 0x05,
        Manchester = 0x06,
        Reserved = 0x07
    };

    /// <summary>
    /// Module ML9A seriese vendors versions
    /// </summary>
    public enum ML09A_Revision
    {
        noHV_jit,
        HV,
        Jit,
        HV_Jit
    };

    /// <summary>
    /// Module ML9A seriese hardware revisions
    /// </summary>
    public enum ML09A_BoardRevision
    {
        revA,
        revB,
    };

    /// <summary>
    /// Module ML4039 seriese hardware revisions
    /// </summary>
    public enum ML4039EVBRev_Revision
    {
        /// <summary>
        /// Only two members here, while the OBSATIA namespace version also has EVBrevC and EVBrevD;
        /// code in this namespace that names the type gets this one.
        /// </summary>
        EVBrevA,
        EVBrevB,
    }

    /// <summary>
    /// Module ML4139 seriese hardware revisions
    /// </summary>
    public enum ML4139_Revision
    {
        OldRev,
        revC
    };

    /// <summary>
    /// Module ML4319 seriese hardware revisions
    /// </summary>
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

    public enum ML39B_EQLRevision
    {
        noHV,
        HV,
        NoEQl
    }

    public enum ML39B_NoEQLRevision
    {
        clean,
        Jit,
    }

    public enum EQLRevision
    {
        revA,
        revB
    }

    public enum _3bLineRateREvision
    {
        /// <summary>
        /// Numbering starts at 1, so default(_3bLineRateREvision) and an unassigned field of this
        /// type are 0, which names no member.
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
    /// Monitor function selection
    /// </summary>
    public enum MonitorEnum
    {
        /// <summary>
        /// Same members in the same order as OBSATIA.MonitorEnum, so a cast through int maps each
        /// member to its namesake; M_MainTap, for example, is 49 in both.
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
        /// <summary>
        /// Values follow declaration order, not the number in the name: M_is120Calibrated is 66 and
        /// M_is60Calibrated comes after it as 67.
        /// </summary>
        M_is60Calibrated,
        M_DSPMode,
        M_isLowVoltageCalibrated,
        M_isHighVoltageCalibrated
    };

    public enum EyeMode_ML4004
    {
        Pam4,
        NRZ
    };

    /// <summary>
    /// Ps and UI have the same values 0 and 1 as the first two members of Xscale, which adds Mv as
    /// 2.
    /// </summary>
    public enum JitterUnit
    {
        Ps,
        UI
    };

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

    public enum Xscale
    {
        Ps,
        UI,
        Mv
    }

    /// <summary>
    /// Horizontal points of the BER mask
    /// </summary>
    public struct XMask
    {
        /// <summary>
        /// Six X points here and seven Y points in YMask (Y0 to Y6); the OBSATIA Mask struct
        /// carries all thirteen in one struct.
        /// </summary>
        public double X1;
        public double X2;
        public double X3;
        public double X4;
        public double X5;
        public double X6;
    }

    /// <summary>
    /// Vertical points of the BER mask
    /// </summary>
    public struct YMask
    {
        public double Y0;
        public double Y1;
        public double Y2;
        public double Y3;
        public double Y4;
        public double Y5;
        public double Y6;
    }
    
    /// <summary>
    /// GUI Upper panel
    /// </summary>
    public enum MonitorSelection
    {
        MainMonitor,
        Configuration,
        Advanced,
    };
    
    /// <summary>
    /// Demo selected module
    /// </summary>
    public enum AdvancedSelection
    {
        /// <summary>
        /// Module_0 is 0 and Module_1 is 1, matching the digit in each name.
        /// </summary>
        Module_0,
        Module_1,
    };
    
    /// <summary>
    /// define which architecture used for FEC
    /// </summary>
    public enum FECMode
    {
        _802_3bj,
        KP4
    }
}
