/*
 * Declares the managed entry points into the native MLBert_API library. Each static extern method
 * is bound by DllImport to the export named prefix plus an API... string, and a call hands its
 * arguments to that export through the runtime's platform-invoke marshaler. Every declaration
 * except api_GetAPIRev takes a byte instance first: the same byte is given to api_Connect together
 * with an IP string and then to each later call. Results come back in three ways: as the return
 * value (a bool, int, double or nothing), through ref parameters the native code writes, or
 * through caller-allocated arrays that are pinned and filled in place. The methods are static and
 * keep no managed state. The library is loaded on the first call to any of them, and a missing
 * library or export surfaces as an exception at that call.
 */
using System;
using System.Runtime.InteropServices;

namespace OBSATIA.app_code
{
    public partial class Wrapper
    {
        /// <summary>
        /// This is a const because attribute arguments must be compile-time constants. The runtime
        /// resolves this file name through its normal DLL search when the first extern method here
        /// is invoked, not when the class loads, so a missing file only shows up as
        /// DllNotFoundException at that first call.
        /// </summary>
        public const string dllPath = "MLBert_API.dll";
        /// <summary>
        /// Concatenated in front of every EntryPoint string below, so changing it renames at once
        /// the export that every declaration binds to. The C# method names take no part in binding;
        /// only the EntryPoint string does.
        /// </summary>
        public const string prefix = "";

        private byte classInstance;
        
        /// <summary>
        /// Takes no instance, so it can be called before any api_Connect. No CallingConvention is
        /// given here or below, so every declaration uses the platform default, Winapi, which the
        /// native exports must match.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetAPIRev")]
        public static extern double api_GetAPIRev();

        /// <summary>
        /// The ip string is marshaled with the C# DllImport default character set, ANSI, as a
        /// null-terminated char pointer that is only valid for the duration of the call. The I1
        /// return attribute makes the runtime read a single byte as the bool result; without it,
        /// bool returns are read as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIConnect")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Connect(byte instance, String ip);

        /// <summary>
        /// Takes the same instance byte that was passed to api_Connect and reports success as a
        /// one-byte bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIDisconnect")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Disconnect(byte instance);

        /// <summary>
        /// Returns the value directly as an int, with no separate success flag, so the caller
        /// cannot tell a failure apart from a value except by the native function's own convention.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadBoardID")]
        public static extern int api_ReadBoardID(byte instance);

        [DllImport(dllPath, EntryPoint = prefix + "APIReadBoardSN")]
        public static extern int api_ReadBoardSN(byte instance);

        /// <summary>
        /// SN and SNVersion are passed by reference, which gives the native code pointers to the
        /// caller's variables. The 64-bit serial and its version come back through them, and the
        /// int return is whatever the native function reports.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadSerialNumber")]
        public static extern int api_ReadSerialNumber(byte instance, ref ulong SN, ref int SNVersion);

        /// <summary>
        /// The board number goes in by value as an int; the int result is passed back unchanged.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIWriteBoardSN")]
        public static extern int api_WriteBoardSN(byte instance, int boardSN);   

        /// <summary>
        /// The revision is returned directly as a double, with no success flag alongside it.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadFirmwareRevision")]
        public static extern Double api_ReadFirmwareRevision(byte instance);

        /// <summary>
        /// Each of the three strings is marshaled as a separate ANSI buffer that is freed after the
        /// call returns, so the native side must copy anything it needs to keep. The two trailing
        /// ints come after all three strings, and they are positional just like the strings.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIConfigureApplication")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ConfigureApplication(byte instance, String saveConfig, String saveBathtub, String saveEye, int saveBathtubEnable, int saveEyeEnable);

        /// <summary>
        /// One export serves both directions, selected by the Read_Write byte. Data is passed by
        /// reference, so the same UInt16 variable carries the value in for a write and receives it
        /// for a read. Index and Reg are both UInt16, so swapping them at a call site still
        /// compiles.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIAccessBoardRegister")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_AccessBoardRegister(byte instance, byte Read_Write, UInt16 Index, UInt16 Reg, ref UInt16 Data);

        /// <summary>
        /// Takes only the instance and returns a one-byte success flag.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIRestoreAllConfig")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_RestoreAllConfig(byte instance);

        /// <summary>
        /// Channel and clockIndex are both plain ints, so argument order is the only thing telling
        /// them apart.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIClockOut")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ClockOut(byte instance, int channel, int clockIndex);

        /// <summary>
        /// Takes three positional ints (trigger output, CDR channel, CDR rate, by name) in place of
        /// the channel and clock index of api_ClockOut.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIClockOut39A")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ClockOut39A(byte instance, int TriggerOut, int CDRchannel, int CDRRate);

        /// <summary>
        /// Unlike most entries here, this returns an int rather than a bool, computed from the
        /// channel and the double line rate.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadAvogoDividerCalibration")]
        public static extern int api_ReadAvogoDividerCalibration(byte instance,int Channel,double LineRate);

        /// <summary>
        /// Line rate is a double and ClockSource an int. This and the 39EVB variant below share an
        /// identical signature and differ only in the export they bind.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfiguration")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_LineRateConfiguration(byte instance, double lineRate, int ClockSource);

        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfiguration39EVB")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_LineRateConfiguration39EVB(byte instance, double lineRate, int ClockSource);

        /// <summary>
        /// Ten positional arguments follow the instance, and eight of them are ints, so a
        /// misordered argument compiles and is only caught by the hardware's behaviour. There is no
        /// result other than the one-byte bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfiguration_04")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_LineRateConfiguration_04(byte instance, double lineRate, int EyeMode, int GrayMapping, int PRECoding, int BER_FECMode, int ClockSource, int FECOperationMode, int HostSide, int HostAndLine);

        /// <summary>
        /// Returns an int rather than a bool and has no I1 attribute, because the return type is
        /// not bool. EyeMode is typed rather than a bare int, and the remaining nine settings are
        /// ints in fixed order.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfiguration_Polarise")]
        public static extern int api_LineRateConfiguration_Polarise(byte instance, double linerate, EyeMode_ML4004 EyeMode, int GrayMapping, int PRECoding, int VGAtracking, int clockSource, int ClockType, int divider, int FEC, int FECmode, int IEEEmode);


        /// <summary>
        /// Declared with the Boolean alias and an uppercase API_ prefix, but it marshals exactly
        /// like the other bool entries. It carries two line rates and two Avago multipliers in one
        /// call, for the selected channelIndex.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfigurationBert39B")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_LineRateConfigurationBert39B(byte instance, int channelIndex, double linerate1, double linerate2, int clockSource, int AvagoMultilplier_Ch1, int AvagoMultilplier_Ch2);

        /// <summary>
        /// Has the same channel, rate and clock arguments as API_LineRateConfigurationBert39B, but
        /// a clock-source config index takes the place of the two multipliers.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfigurationBert39Brv2")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_LineRateConfigurationBert39Brv2(byte instance, int channelIndex, double linerate1, double linerate2, int clockSource, int clockSource_ConfigIndex);

        /// <summary>
        /// Transmit and receive patterns and inversion flags are set together in one call for one
        /// channel, all as ints.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetPRBSPattern")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetPRBSPattern(byte instance, int channel, int txPattern, int rxPattern, int txInvert, int rxInvert);

        /// <summary>
        /// The user pattern is carried as one unsigned 64-bit value passed by value.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetTxUserPattern")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetTxUserPattern(byte instance, int channel, ulong UserDefinedPattern);
        /// <summary>
        /// The pattern is split across two 64-bit arguments, with the MSB-named word passed first.
        /// A caller building it from one wider value must put the high 64 bits in the first
        /// argument and the low 64 bits in the second.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetTxUserPattern39B")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetTxUserPattern39B(byte instance, int channel, ulong UserDefinedPatternMSB, ulong UserDefinedPatternLSB);


        /// <summary>
        /// Three 64-bit words are passed in the order Lo, Mid, Hi, which is the reverse of the
        /// MSB-first order used by api_SetTxUserPattern39B.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetTxUserPatternPAM")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetTxUserPatternPAM(byte instance, int channel, ulong UserDefinedPatternLo, ulong UserDefinedPatternMid, ulong UserDefinedPatternHi);

        /// <summary>
        /// Two 64-bit pattern words in Lo, Mid order are followed by two int repetition counts.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetTxUserPatternPolaris")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetTxUserPatternPolaris(byte instance, int channel, ulong UserDefinedPatternLo, ulong UserDefinedPatternMid,int repetition1,int repetition2);


        /// <summary>
        /// The level is a double, while the inner and outer eye level entries below take ints.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIOutputLevel")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_OutputLevel(byte instance, int channel, double value);

        [DllImport(dllPath, EntryPoint = prefix + "APICML_OutputDriver")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CML_OutputDriver(byte instance, int channel, double value);

        /// <summary>
        /// Sets the level from an int value per channel; api_OuterEyeLevel has the same shape.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIInnerEyeLevel")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_InnerEyeLevel(byte instance, int channel, int value);

        [DllImport(dllPath, EntryPoint = prefix + "APIOuterEyeLevel")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_OuterEyeLevel(byte instance, int channel, int value);

        /// <summary>
        /// The count is a ushort, so it is limited to 0 to 65535. Casting a larger int with
        /// (ushort) wraps it silently: for example, 70000 becomes 70000 minus 65536, which is 4464.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIErrorInserationMode")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ErrorInserationMode(byte instance, int channel, ushort errorCountToInject);

        /// <summary>
        /// Returns an int and takes enable, gap, mode and duration as four positional ints for the
        /// channel.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIErrorInsertionPolarise")]
        public static extern int api_ErrorInsertionPolarise(byte instance, int channel,int enable, int gap,int mode,int duration);

        /// <summary>
        /// Both arrays are pinned and passed as bare pointers with no length, so the caller must
        /// allocate them at least as long as the native code writes. The values it writes are
        /// visible in them after the call.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadErrorCorrectionPolaris")]
        public static extern int api_ReadErrorCorrectionPolaris(byte instance,int channelIdx,uint[] errorCorrected,int[] Blockcount);

        /// <summary>
        /// Six caller-allocated arrays are filled in a single call. Four are ulong and two are int,
        /// so passing an array of the wrong element type will not compile, but passing one that is
        /// too short is not detected.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadErrorCorrectionPolarisAll")]
        public static extern int api_ReadErrorCorrectionPolarisAll(byte instance,ulong[] BERValue,ulong[] Corrected,ulong[] Codewords,ulong[] Uncorrected, int[] FEC_aligned, int[] FEC_symbol_hist_on);

        /// <summary>
        /// StatusID selects which quantity the native code writes into Data for the given channel.
        /// Data is passed by reference, so it must be a writable variable.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIMonitor")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Monitor(byte instance, int Channel, byte StatusID, ref double Data);

        /// <summary>
        /// Returns the reading directly as a double, with no success flag.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APITempRead")]
        public static extern double api_TempRead(byte instance, int index);

        [DllImport(dllPath, EntryPoint = prefix + "APIPRBSVerfication")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PRBSVerfication(byte instance, int channel);

        /// <summary>
        /// The period is a UInt32 count of milliseconds, so its maximum is 4294967295 ms. Dividing
        /// by 86400000 ms per day gives about 49.7 days.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetBERCounter")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetBERCounter(byte instance, UInt32 timeinms);

        /// <summary>
        /// Phase and VerticalOffset are bytes, so each is limited to 0 to 255.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIChangeBERPhase")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ChangeBERPhase(byte instance, int channel, byte Phase, byte VerticalOffset);

        /// <summary>
        /// berValues is filled in place. Its length is not passed, so the caller sizes it for every
        /// value the native code writes.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIDoInstantBER")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_DoInstantBER(byte instance, double[] berValues);

        /// <summary>
        /// Enable is passed as an int rather than a bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIRealTimeBEREnable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_RealTimeBEREnable(byte instance, int enable);

        /// <summary>
        /// Binds to APIReadRealTimeBER. The extra R in the C# name has no effect on binding, so
        /// renaming the method is harmless while changing the EntryPoint string is not. Counts fill
        /// the UInt64 array and the elapsed time comes back through the ref UInt32.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadRealTimeBER")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ReadRealTimeBERR(byte instance, UInt64[] errorCount, ref UInt32 TimeSpendIns);

        /// <summary>
        /// Unlike api_ReadRealTimeBERR, the elapsed time comes back in a UInt32 array rather than a
        /// ref. All three arrays must be allocated by the caller before the call.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadRealTimeBER_FEC")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ReadRealTimeBER_FEC(byte instance, UInt64[] errorCount,ulong[] fecNoiseFloor, UInt32[] TimeSpendIns);


        /// <summary>
        /// The offset is a byte from 0 to 255. A separate entry further down,
        /// api_BathTubVerticalOffset_mv, takes the offset in another form under its own export.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIBathTubVerticalOffset")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_BathTubVerticalOffset(byte instance, int channel, byte VerticalOffset);

        /// <summary>
        /// xValues and berValues are filled as parallel arrays, with each index pairing an x
        /// position with its BER. Both must be allocated, with no length argument, before the call.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetBathTub")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetBathTub(byte instance, int channel, double[] xValues, double[] berValues);

        /// <summary>
        /// Same in-place filling as api_GetBathTub, with the second array holding y values.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetPam4Histogram")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetPam4Histogram(byte instance, int channel, double[] xValues, double[] yValues);
        /// <summary>
        /// The single result comes back through the ref double, and the bool reports success.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetPam4SignalToNoiseRatio")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetPam4SignalToNoiseRatio(byte instance, int channel, ref double Value);

        /// <summary>
        /// The channel argument here is an int array, so one call covers several channels. How
        /// results for the several channels are laid out in the two output arrays is decided by the
        /// native code.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetBathTubparallel")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetBathTubparallel(byte instance,int[] channel, double[] xValues, double[] berValues);

        /// <summary>
        /// Adds a byte horizontal offset, from 0 to 255, ahead of the two output arrays.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetVBathTub")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetVBathTub(byte instance, int channel,byte HorizontalOffest, double[] xValues, double[] BERValues);

        /// <summary>
        /// CharSet.Auto only affects string parameters, and there are none here. SetLastError=true
        /// makes the runtime save the thread's last native error right after the call returns, so
        /// Marshal.GetLastWin32Error can read it afterwards. This and the vertical variant below
        /// are the only declarations that set either option.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICalculateBathtubDualDirac", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CalculateBathtubDualDirac(byte instance, int channel, double[] xValues, double[] BERValues);

        /// <summary>
        /// Has the same marshaling options and array shape as api_CalculateBathtubDualDirac.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICalculateVerticalBathtubDualDirac", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CalculateVerticalBathtubDualDirac(byte instance, int channel, double[] xValues, double[] BERValues);

        /// <summary>
        /// packetWaitCount is a 64-bit unsigned value. Start and Stop are bytes from 0 to 255 that
        /// bound the sweep, ahead of the two output arrays.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetFullSweepBathTub")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetFullSweepBathTub(byte instance, int channel, ulong packetWaitCount, byte Start, byte Stop, double[] xValues, double[] BERValues);

        /// <summary>
        /// dj and rj are both ref double, so swapping them at a call site compiles and silently
        /// exchanges the two results. The horizontal and vertical versions take identical
        /// arguments.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadRJDJ")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ReadRJDJ(byte instance, int channel, ref double dj, ref double rj);

        [DllImport(dllPath, EntryPoint = prefix + "APIReadVerticalRJDJ")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ReadVerticalRJDJ(byte instance, int channel, ref double dj, ref double rj);

        /// <summary>
        /// targetBER goes in by value and the computed result comes back through the ref double.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICalculateJitter")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CalculateJitter(byte instance, int channel, double targetBER, ref double jitterMeasurements);

        [DllImport(dllPath, EntryPoint = prefix + "APICalculateVerticalJitter")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CalculateVerticalJitter(byte instance, int channel, double targetBER, ref double jitterMeasurements);
        
        /// <summary>
        /// Three parallel arrays (x, y, BER) are filled in place for one channel.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetEye")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetEye(byte instance, int Channel, double[] xValues, double[] yValues, double[] berValues);

        /// <summary>
        /// Takes an int array of channels and a packet count, then fills the same three arrays as
        /// api_GetEye.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetEyeparallel")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetEyeparallel(byte instance, int[] Channel,int PacketNumber, double[] xValues, double[] yValues, double[] berValues);

        /// <summary>
        /// Takes only the instance and answers with a one-byte bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICheckBertJitisATE")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CheckBertJitisATE(byte instance);
      
        /// <summary>
        /// Four ref doubles come back in the fixed order width start, width end, height start,
        /// height end. Because they share one type, a misordered call compiles and mislabels the
        /// results.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetEyeMeasurements")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_GetEyeMeasurements(byte instance, int channel, double targetBER, ref double eyeWidthStart, ref double eyeWidthEnd, ref double eyeHeightStart, ref double eyeHeightEnd);


        /// <summary>
        /// Returns an int and writes the eye width and height through the two ref doubles.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIFastDiamond")]
        public static extern int api_FastDiamond(byte instance, int Channel, ref double EyeWidth, ref double EyeHeight);
        
        /// <summary>
        /// Takes thirteen positional doubles: six x values, x1 to x6, then seven y values, y0 to
        /// y6. The result is an int; nothing is written back.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICalculateMaskMeasurements")]
        public static extern int api_CalculateMaskMeasurements(byte instance, int channel, double x1, double x2, double x3, double x4, double x5, double x6, double y0, double y1, double y2, double y3, double y4, double y5, double y6);

        /// <summary>
        /// Pre- and post-emphasis each take one int value per channel.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIPreEmphasis")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PreEmphasis(byte instance, int channel, int value);

        [DllImport(dllPath, EntryPoint = prefix + "APIPostEmphasis")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PostEmphasis(byte instance, int channel, int value);

        /// <summary>
        /// Adds a mode int after the value. The tap value is plain int, unlike the bool-typed
        /// status flags on other entries.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIMainTap")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_MainTap(byte instance, int channel, int value, int mode);

        /// <summary>
        /// Status goes in as an int rather than a bool, which keeps its size fixed at four bytes.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIDSPMode")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_DSPMode(byte instance, int Channel, int Status);

        [DllImport(dllPath, EntryPoint = prefix + "APICTLESetValue")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CTLESetValue(byte instance, int Channel, int Amplitude);

        /// <summary>
        /// The skew value is a double, while api_CTLESetValue just above takes an int.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIPhaseSkew")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PhaseSkew(byte instance, int Channel, double Amplitude);

        /// <summary>
        /// The PM, RJ and AM entries from here down pair an int Status enable with a separate
        /// double amplitude setter for the same channel.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIPMEnable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PMEnable(byte instance, int Channel, int Status);

        /// <summary>
        /// Returns an int, where its neighbouring enables return a one-byte bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIEnableSJRJBUJ")]
        public static extern int api_EnableSJRJBUJ(byte instance,int Channel, int Status);


        /// <summary>
        /// The frequency is passed as a double with no unit in the signature.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetPMFrequency")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetPMFrequency(byte instance, int Channel, double Frequency);

        [DllImport(dllPath, EntryPoint = prefix + "APIPMSJAmplitude")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PMSJAmplitude(byte instance, int Channel, double Amplitude);

        [DllImport(dllPath, EntryPoint = prefix + "APIPMRJEnable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PMRJEnable(byte instance, int Channel, int Status);
        [DllImport(dllPath, EntryPoint = prefix + "APIPMRJAmplitude")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_PMRJAmplitude(byte instance, int Channel, double Amplitude);


        [DllImport(dllPath, EntryPoint = prefix + "APIAMEnable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_AMEnable(byte instance, int Channel, int Status);

        [DllImport(dllPath, EntryPoint = prefix + "APIAMRJAmplitude")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_AMRJAmplitude(byte instance, int Channel, double Amplitude);

        /// <summary>
        /// Takes only the instance. The two calls that follow move calibration values through a
        /// double array.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILoadDefaultCalibration")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_LoadDefaultCalibration(byte instance);

        /// <summary>
        /// values is filled in place and must be allocated, large enough for what the native code
        /// writes, beforehand.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadCalibrationValues")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ReadCalibrationValues(byte instance, double[] values);

        /// <summary>
        /// Index and mode select where the double array is stored. The array is passed pinned, so
        /// the native code reads the caller's buffer directly.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISaveCalibrationValues")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SaveCalibrationValues(byte instance, int Index,int mode, double[] values);
        
        /// <summary>
        /// Address is a 32-bit unsigned value and Data a 16-bit word. The read counterpart below
        /// returns the word through a ref.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIWriteEEPROMAddress")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_WriteEEPROMAddress(byte Instance, UInt32 Address, UInt16 Data);

        [DllImport(dllPath, EntryPoint = prefix + "APIReadEEPROMAddress")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ReadEEPROMAddress(byte Instance, UInt32 Address, ref UInt16 Data);

        /// <summary>
        /// Status is a bool parameter with no MarshalAs, so it is sent as a four-byte Win32 BOOL: 1
        /// for true and 0 for false.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIRXEnable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_RXEnable(byte Instance, int channel, bool Status);

        [DllImport(dllPath, EntryPoint = prefix + "APITXEnable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_TXEnable(byte Instance, int channel, bool Status);      

        /// <summary>
        /// The int array goes in as a pinned pointer with no length, so how many elements are read
        /// is decided by the native code.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILoadDynamicStressers")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_LoadDynamicStressers(byte Instance, int[] Data);

        /// <summary>
        /// Timer, interpolator step and enable are positional ints for one channel.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIEnableDynamicStressers")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_EnableDynamicStressers(byte Instance,int channel, int timer, int Interpolator_Step, int enable);

        /// <summary>
        /// The revision comes back through the ref int. The bool only reports whether the call
        /// succeeded.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICheckEQLRevision")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CheckEQLRevision(byte Instance, ref int Revision);

        /// <summary>
        /// Four revisions are returned through four ref ints in one call, in the order Revision,
        /// SFP, HV, XFP.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICheck3BRevision")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Check3BRevision(byte instance, ref int Revision, ref int SFPRevision, ref int HVRevision, ref int XFPRevision);

        /// <summary>
        /// Three doubles are set together: amplitude, rise-time amplitude and fall-time amplitude.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIML403bHVAmpltiude")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ML403bHVAmpltiude(byte instance, Double AmplitudeValue, Double RiseTimeAmplitude, Double FallTimeAmplitude);


        /// <summary>
        /// Returns an int rather than a bool, with the revision written to the ref int.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICheck4039PolariseRev")]
        public static extern int api_Check4039PolariseRev(byte instance, ref int PolariseRevision);

        [DllImport(dllPath, EntryPoint = prefix + "APICheck39B_EQLHVRevision")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Check39B_EQLHVRevision(byte Instance, ref int Revision);

        [DllImport(dllPath, EntryPoint = prefix + "APICheck39Brv2_CleanJitRevision")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Check39Brv2_CleanJitRevision(byte instance, ref int Revision);
        
        /// <summary>
        /// IsPortable and Is407 come back as ints rather than bools, so a caller tests them against
        /// zero.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICheckTDA_Revision")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CheckTDA_Revision(byte Instance, ref int Revision, ref int BoardRv, ref int IsPortable, ref int Is407);
        
        [DllImport(dllPath, EntryPoint = prefix + "APICheck39A_CleanJitRevision")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Check39A_CleanJitRevision(byte instance, ref int Revision);
        
        /// <summary>
        /// WithBUJ is an int flag returned alongside the revision.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICheck4039Jit_Revision")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Check4039Jit_Revision(byte instance, ref int Revision, ref int WithBUJ);

        /// <summary>
        /// The misspelling is part of the export name in the EntryPoint string, so the string must
        /// stay as it is even if the C# method is renamed.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIEnableInternalLoopbcak")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_EnableInternalLoopbcak(byte Instance, int enable);

        [DllImport(dllPath, EntryPoint = prefix + "APIClockOut39B")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ClockOut39B(byte Instance, int channel);

        /// <summary>
        /// RateOver is an int passed alongside the channel.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIClockOut4439")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ClockOut4439(byte Instance, int channel, int RateOver);

        [DllImport(dllPath, EntryPoint = prefix + "APICheck4039EVBRev")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Check4039EVBRev(byte Instance, ref int EVBRevision);


        /// <summary>
        /// Register and Data are both ushort, so their order at a call site is not checked by the
        /// compiler. Reads return the word through the ref in the counterpart below.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIWriteEqualizerRegister")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_WriteEqualizerRegister(byte Instance,int Channel, ushort Register, ushort Data);
        [DllImport(dllPath, EntryPoint = prefix + "APIReadEqualizerRegister")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ReadEqualizerRegister(byte Instance,int Channel, ushort Register, ref ushort Data);

        /// <summary>
        /// Returns the result directly as a double, with Mode and the double Steps selecting the
        /// calibration.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISkewCalibration")]
        public static extern double api_SkewCalibration(byte Instance, int Channel, int Mode, double Steps);

        /// <summary>
        /// The four conversion entries form two pairs, with and without HV in the name. Each takes
        /// an int in one unit plus the line rate and returns a double. When feeding a result back
        /// as an int, rounding matters: a result of 12.6 becomes 12 with an (int) cast but 13 with
        /// Math.Round.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIML4039BEQLAmplitudeCalibration_Step_T0_MV")]
        public static extern double api_ML4039BEQLAmplitudeCalibration_Step_T0_MV(byte Instance, int Channel, int Step, double LineRate);
        [DllImport(dllPath, EntryPoint = prefix + "APIML4039BEQLAmplitudeCalibration_MV_T0_Step")]
        public static extern double api_ML4039BEQLAmplitudeCalibration_MV_T0_Step(byte Instance, int Channel, int MV, double LineRate);

        [DllImport(dllPath, EntryPoint = prefix + "APIML4039BEQLAmplitudeHVCalibration_Step_T0_MV")]
        public static extern double api_ML4039BEQLAmplitudeHVCalibration_Step_T0_MV(byte Instance, int Channel, int Step, double LineRate);

        [DllImport(dllPath, EntryPoint = prefix + "APIML4039BEQLAmplitudeHVCalibration_MV_T0_Step")]
        public static extern double api_ML4039BEQLAmplitudeHVCalibration_MV_T0_Step(byte Instance, int Channel, int MV, double LineRate);

        /// <summary>
        /// targetBER is passed by value and the width comes back by ref. The deep eye-height entry
        /// below has the same shape.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICalculateDeep_EyeWidth")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CalculateDeep_EyeWidth(byte instance, int Channel, double targetBER, ref double EyeWidth);

        [DllImport(dllPath, EntryPoint = prefix + "APICalculateDeep_eyeHeight")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CalculateDeep_eyeHeight(byte instance, int Channel, double targetBER, ref double EyeHeight);

        /// <summary>
        /// Has the same byte-range offset as api_BathTubVerticalOffset, but binds its own _mv
        /// export.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIBathTubVerticalOffset_mv")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_BathTubVerticalOffset_mv(byte instance, int Channel, byte VerticalOffset);

        /// <summary>
        /// Phase and Amplitude are ints whose units, per the export name, are picoseconds and
        /// millivolts.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIChangeBERPhaseAndOffset_pS_mV")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ChangeBERPhaseAndOffset_pS_mV(byte instance,int Channel, int phase, int Amplitude);

        /// <summary>
        /// Version is a double, and Data is a pinned array read by the native code. The SJ, PMRJ
        /// and BUJ groups each follow the same save, unoptimize and optimize pattern.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISaveSJCalibrationValues")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SaveSJCalibrationValues(byte instance, int Channel, double Version, double[] Data);
        [DllImport(dllPath, EntryPoint = prefix + "APIUnOptimizedSJ")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_UnOptimizedSJ(byte instance,int Channel);

        /// <summary>
        /// Returns an int. MinMax is passed pinned, so whatever the native code writes into it is
        /// visible to the caller afterwards.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIOptimizedSJ")]
        public static extern int api_OptimizedSJ(byte instance,int Channel, double[] MinMax);


        [DllImport(dllPath, EntryPoint = prefix + "APISavePMRJCalibrationValues")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SavePMRJCalibrationValues(byte instance, int Channel, double Version, double[] Data);

        [DllImport(dllPath, EntryPoint = prefix + "APIUnOptimizedPMRJ")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_UnOptimizedPMRJ(byte instance,int Channel);

        [DllImport(dllPath, EntryPoint = prefix + "APIOptimizedPMRJ")]
        public static extern int api_OptimizedPMRJ(byte instance,int Channel, double[] MinMax);

        /// <summary>
        /// Takes only the instance and returns an int.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APITXClockOut_RateOverEight")]
        public static extern int api_TXClockOut_RateOverEight(byte instance);
        
        #region Elderix_IKL support
        #region GB1+GB2
        #region _4054
        /// <summary>
        /// Two line rates are configured in one call, and the result is an int.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfiguration_4054")]
        public static extern int api_LineRateConfiguration_4054(byte instance, double LineRate1, double LineRate2);

        /// <summary>
        /// TriggerOut, MonitorSetting, CDR channel and CDR rate are four positional ints.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIClockOut4054")]
        public static extern int api_ClockOut4054(byte instance, int TriggerOut, int MonitorSetting, int CDRchannel, int CDRRate);
        #endregion _4054
        #region 4003C
        #region CON1
        /// <summary>
        /// Rate is a double and clock source an int, with a one-byte bool result.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfigurationBert3B")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_LineRateConfigurationBert3B(byte instance, double linerate, int clockSource);
        [DllImport(dllPath, EntryPoint = prefix + "APIClockOut3b")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ClockOut3b(byte instance, int clockIndex, int ReferenceClockOutRate);

        /// <summary>
        /// Clock input source, clock output source and output dividers are three ints in that
        /// order.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIClockOutTDArevB")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_ClockOutTDArevB(byte instance, int ClockInSource, int ClockOutSource, int ClockOutDividers);       

        #endregion CON1

        #region CON2
        /// <summary>
        /// Returns an int status rather than a bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetVCOFrequency")]
        public static extern int api_SetVCOFrequency(byte instance, double VCOFrequency);

        [DllImport(dllPath, EntryPoint = prefix + "APIEnable_DisableFM")]
        public static extern int api_Enable_DisableFM(byte instance, int FM_Status);

        [DllImport(dllPath, EntryPoint = prefix + "APISetFMFrequency")]
        public static extern int api_SetFMFrequency(byte instance, double FM_Frequency);

        /// <summary>
        /// The C# name is misspelled but binds to APISetFMAmplitude through the EntryPoint string.
        /// The amplitude is an int, while the FM frequency above is a double.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetFMAmplitude")]
        public static extern int api_SetFMAmplitdue(byte instance, int FM_Amplitdue);

        [DllImport(dllPath, EntryPoint = prefix + "APIClockSource_LoadDefaultCalibration")]
        public static extern int api_ClockSource_LoadDefaultCalibration(byte instance);

        /// <summary>
        /// Writes FM calibration Data from a pinned double array, tagged with a double Version.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISaveFMCalibrationValues")]
        public static extern int api_SaveFMCalibrationValues(byte instance, double Version, double[] Data);

        /// <summary>
        /// MinMax is a pinned double array that the native code can read and write in place. The
        /// matching disable call takes only the instance.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIEnableFMFrequencyCalibration")]
        public static extern int api_EnableFMFrequencyCalibration(byte instance, double[] MinMax);

        [DllImport(dllPath, EntryPoint = prefix + "APIDisableFMFrequencyCalibration")]
        public static extern int api_DisableFMFrequencyCalibration(byte instance);

        /// <summary>
        /// Returns void, so the ref Margin is the only output and no success flag is available.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetEyeScale")]
        public static extern void api_GetEyeScale(byte instance, int Channel, ref double Margin);    
        #endregion CON2


        #region CON3    
        /// <summary>
        /// This and the BUJ, Avago and tuning entries below return void, so a caller has no return
        /// value to detect failure from.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetAttenuator")]
        public static extern void api_SetAttenuator(byte instance,int Channel,double Attenuator_dB);
      
        [DllImport(dllPath, EntryPoint = prefix + "APIEnableBUJ")]
        public static extern void api_EnableBUJ(byte instance,int channel,int status);

        [DllImport(dllPath, EntryPoint = prefix + "APISetBUJfreq")]
        public static extern void api_SetBUJfreq(byte instance,int channel,int frequency);

        /// <summary>
        /// The amplitude and an index are passed as two ints after the channel.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetBUJamplitude")]
        public static extern void api_SetBUJamplitude(byte instance, int channel,int amplitude,int index);

        /// <summary>
        /// Has the same MinMax in-place array convention as api_OptimizedSJ.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIOptimizedBUJ")]
        public static extern int api_OptimizedBUJ(byte instance,int Channel, double[] MinMax);


        [DllImport(dllPath, EntryPoint = prefix + "APIUnOptimizedBUJ")]
        public static extern int api_UnOptimizedBUJ(byte instance,int Channel);

        [DllImport(dllPath, EntryPoint = prefix + "APISaveBUJCalibrationValues")]
        public static extern int api_SaveBUJCalibrationValues(byte instance,int Channel, double Version, double[] Data);

        /// <summary>
        /// Returns the value directly as a double.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIGetSkewOptimizedValue")]
        public static extern double api_GetSkewOptimizedValue(byte instance, int channel);

        /// <summary>
        /// RxSingleEnded is a bool with no MarshalAs, so it is sent as a four-byte BOOL.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetAvagoRxConnectionStatus")]
        public static extern void api_SetAvagoRxConnectionStatus(byte instance, int channel, Boolean RxSingleEnded);

        [DllImport(dllPath, EntryPoint = prefix + "APISetAvagoCTLEvalue")]
        public static extern void api_SetAvagoCTLEvalue(byte instance, int channel, double linerate);

        /// <summary>
        /// The coarse, halt, fine and continuous tuning entries all share the instance plus channel
        /// signature and return nothing.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICoarseTuning")]
        public static extern void api_CoarseTuning(byte instance, int channel);

        [DllImport(dllPath, EntryPoint = prefix + "APIHaltTuning")]
        public static extern void api_HaltTuning(byte instance, int channel);

        [DllImport(dllPath, EntryPoint = prefix + "APIFineTuning")]
        public static extern void api_FineTuning(byte instance, int channel);

        [DllImport(dllPath, EntryPoint = prefix + "APIContinuousTuning")]
        public static extern void api_ContinuousTuning(byte instance, int channel);       

        /// <summary>
        /// The write returns void while the read below returns an int, with the length written to
        /// the ref UInt16.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIFPGA_Write_PatternLength")]
        public static extern void api_FPGA_Write_PatternLength(byte instance, int channel, UInt16 Data);
        [DllImport(dllPath, EntryPoint = prefix + "APIFPGA_Read_PatternLength")]
        public static extern int api_FPGA_Read_PatternLength(byte instance, int channel, ref UInt16 Data);


        /// <summary>
        /// The mode int selects the operation, and Pattern is a ref ulong, so the same 64-bit
        /// variable can carry data in either direction.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIFPGA_Pattern_Data")]
        public static extern int api_FPGA_Pattern_Data(byte instance, int channel, int mode, ref ulong Pattern);

        /// <summary>
        /// Same mode-plus-ref shape as api_FPGA_Pattern_Data, but for a 16-bit value.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIFPGA_Clk_Output_Divider")]
        public static extern int api_FPGA_Clk_Output_Divider(byte instance, int channel, int mode, ref ushort Data);

        #endregion CON3
        #endregion 4003C
        #region 4054B
        /// <summary>
        /// Enable and disable take only the instance and return nothing.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIEnable_Deep_System_Loopback_GB2")]
        public static extern void api_Enable_Deep_System_Loopback_GB2(byte instance);

        [DllImport(dllPath, EntryPoint = prefix + "APIDisable_Deep_System_Loopback_GB2")]
        public static extern void api_Disable_Deep_System_Loopback_GB2(byte instance);
        #endregion
        #endregion GB1+GB2

        
        /// <summary>
        /// The pattern string is marshaled as an ANSI buffer for the duration of the call, and the
        /// format value follows it.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetPAM4UserDefinedPattern")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SetPAM4UserDefinedPattern(Byte instance, int channel, String pattern, UserDefinedFileFormat fileFormat);

        /// <summary>
        /// Status is an int, and the result is an int.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIVPeakEnable")]
        public static extern int api_VPeakEnable(byte instance, int channel, int status);

        #region GB7
        /// <summary>
        /// The slave address comes back through the ref int; the setter below passes it by value.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_ReadSlaveAddress")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_ReadSlaveAddress(byte instance, ref int SlaveAddress);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_SetSlaveAddress")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_SetSlaveAddress(byte instance,int SlaveAddress);

        /// <summary>
        /// Register and Value are both UInt16. The getter returns Value through a ref, whereas the
        /// XFP getter further down uses an array.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_SetRegister")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_SetRegister(byte instance, UInt16 Register, UInt16 Value);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_GetRegister")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_GetRegister(byte instance, UInt16 Register, ref UInt16 Value);
        
        /// <summary>
        /// These status entries take only the instance and answer through the one-byte bool return
        /// itself, so there is no way to tell a failed call from a false status.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_TXFaultStatus")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_TXFaultStatus(byte instance);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_RXLOSStatus")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_RXLOSStatus(byte instance);

        /// <summary>
        /// Mode is an int, as it is for the two rate-select entries that follow.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_TXDisable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_TXDisable(byte instance, int Mode);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_ModulePresent")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_ModulePresent(byte instance);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_RS0RateSelect")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_RS0RateSelect(byte instance, int mode);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_RS1RateSelect")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_RS1RateSelect(byte instance, int mode);

        /// <summary>
        /// Temperature, voltage and current each come back through a ref double, with the bool
        /// reporting success.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_GetTemperature")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_GetTemperature(byte instance, ref double Temperature);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_GetVolt_sens")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_GetVolt_sens(byte instance, ref double Voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_GetCurrent_sens")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_SFP_GetCurrent_sens(byte instance,ref double Current);


        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_SetRegister")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_XFP_SetRegister(byte instance, UInt16 Register, UInt16 Value);

        /// <summary>
        /// Value is a UInt16 array filled in place, unlike the ref UInt16 of api_SFP_GetRegister,
        /// so the caller allocates it first.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_GetRegister")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_XFP_GetRegister(byte instance, UInt16 Register, UInt16[] Value);

        /// <summary>
        /// Passes a 16-bit data word and returns a one-byte bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_Interrupt")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_XFP_Interrupt(byte instance, UInt16 data);

        /// <summary>
        /// Unlike the SFP status entries, these XFP status reads return an int rather than a bool.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_RXLOSStatus")]
        public static extern int api_XFP_RXLOSStatus(byte instance);

        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_TXFaultStatus")]
        public static extern int api_XFP_TXFaultStatus(byte instance);

        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_ModulePresent")]
        public static extern int api_XFP_ModulePresent(byte instance);

        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_TXDisable")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_XFP_TXDisable(byte instance,int Mode);

        /// <summary>
        /// Mode selects the module, and the result is an int; api_XFP_PowerDown has the same shape.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_ModuleSelection")]
        public static extern int api_XFP_ModuleSelection(byte instance,int Mode);

        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_PowerDown")]
        public static extern int api_XFP_PowerDown(byte instance, int Mode);

        /// <summary>
        /// Voltage readings fill the double array in place according to mode.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIXFP_GetVolt_sens")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_XFP_GetVolt_sens(byte instance,int mode, double[] Voltage);




        /// <summary>
        /// Declares a Boolean return with no I1 attribute, so the runtime reads it as a four-byte
        /// BOOL. The QDD entries below follow the same default.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetVCOFrequencyIn")]
        public static extern Boolean api_SetVCOFrequencyIn(byte instance, double VCOFrequencyIn);

        /// <summary>
        /// status is a ref Boolean with default marshaling, so it passes through as a four-byte
        /// BOOL in both directions.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_MODPRS")]
        public static extern Boolean api_QDD_MODPRS(byte instance, int Module, ref Boolean status);

        /// <summary>
        /// asserted is a Boolean by value, sent as a four-byte BOOL.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_LPMODE")]
        public static extern Boolean api_QDD_LPMODE(byte instance, int Module, Boolean asserted);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_RESET")]
        public static extern Boolean api_QDD_RESET(byte instance, int Module, Boolean asserted);


        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_MODSEL")]
        public static extern Boolean api_QDD_MODSEL(byte instance, int Module, Boolean asserted);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_IntL")]
        public static extern Boolean api_QDD_IntL(byte instance, int Module, ref Boolean status);
        #region Read All Channel information Support
        #region ONEb
        /// <summary>
        /// The four supply readings each return one double through the ref for the chosen Module.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_Get_VCCTX")]
        public static extern Boolean api_QDD_Get_VCCTX(byte instance, int Module, ref double Data);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_Get_VCCRX")]
        public static extern Boolean api_QDD_Get_VCCRX(byte instance, int Module, ref double Data);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_GetVCC")]
        public static extern Boolean api_QDD_GetVCC(byte instance, int Module, ref double Data);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_GetVCC1")]
        public static extern Boolean api_QDD_GetVCC1(byte instance, int Module, ref double Data);

        /// <summary>
        /// The module argument comes last here, after the ref Voltage, unlike the other QDD entries
        /// where Module directly follows the instance.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_GetVolt_sens")]
        public static extern Boolean api_QDD_GetVolt_sens(byte instance, ref double Voltage, int module);
        #endregion ONEb
        #region GB
        /// <summary>
        /// Data is a double in both directions, even though it is addressed by an int I2C address.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_ReadI2C")]
        public static extern Boolean api_QDD_ReadI2C(byte instance, int address, ref double Data);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_WriteI2C")]
        public static extern Boolean api_QDD_WriteI2C(byte instance, int address, double Data);
        #endregion GB

        #endregion Read All Channel information Support

        #endregion GB7

        #region OnePortMirero
        #region 4044
        /// <summary>
        /// Returns bool without I1, so the result is read as a four-byte BOOL, unlike the marked
        /// entries.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIClockOut4044B")]
        public static extern bool api_ClockOut4044B(byte instance, int TriggerOut, int RateDivider);

        /// <summary>
        /// Eight positional ints follow the line rate, and the result is an int.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APILineRateConfiguration_4044B")]
        public static extern int api_LineRateConfiguration_4044B(byte instance, double lineRate, int ClockSource, int EyeMode, int PRECoding, int GrayMapping, int FECEnable, int FECType, int side);
        #endregion 4044
        #region 4044_another
        /// <summary>
        /// The two pattern words are UInt32 here, 32 bits each, while the other user-pattern
        /// entries use 64-bit ulong words.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISetTxUserPatternVega")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SetTxUserPatternVega(byte instance, int channel, UInt32 UserDefinedPatternLo, UInt32 UserDefinedPatternMid);

        #region 4054_CFP
        /// <summary>
        /// Read_Write is a single byte that selects direction, and status is a ref Boolean carrying
        /// the value in or out. The other CFP, QDD, OSFP, QSFP and SFP control lines share this
        /// shape.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_TXDIS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_TXDIS(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_MODLP")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_MODLP(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_MODSEL")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_MODSEL(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_MODRST")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_MODRST(byte instance, Byte Read_Write, int index, ref Boolean status);

        /// <summary>
        /// The RX LOS, module-absent and alarm entries have no Read_Write argument, so status is
        /// only read back.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_RXLOS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_RXLOS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_MODABS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_MODABS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_GLBAlarm")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_GLBAlarm(byte instance, int index, ref Boolean status);

        /// <summary>
        /// Voltage and current come back through a ref double for the given index.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_Voltage")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_Voltage(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP_4054_Current")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_CFP_4054_Current(byte instance, int index, ref double current);
        #endregion 4054_CFP
        #region 4054_QDD
        /// <summary>
        /// Follows the same Read_Write plus ref Boolean convention as the CFP entries above.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_MODINIT")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_MODINIT(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_MODSEL")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_MODSEL(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_MODRST")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_MODRST(byte instance, Byte Read_Write, int index, ref Boolean status);

        /// <summary>
        /// Read-only status for the module at index.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_MODPRS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_MODPRS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_INT")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_INT(byte instance, int index, ref Boolean status);

        /// <summary>
        /// The voltage and the four current readings each return one double by ref for the given
        /// index.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_Voltage")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_Voltage(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_VCC_Current")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_VCC_Current(byte instance, int index, ref double current);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_VCCTX_Current")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_VCCTX_Current(byte instance, int index, ref double current);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_VCCRX_Current")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_VCCRX_Current(byte instance, int index, ref double current);

        [DllImport(dllPath, EntryPoint = prefix + "APIQDD_4054_VCC1_Current")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_QDD_4054_VCC1_Current(byte instance, int index, ref double current);


        #endregion 4054_QDD
        #region CFP_Code
        /// <summary>
        /// Address is an int here, while api_WriteEEPROMAddress takes a UInt32 address; both take
        /// 16-bit data.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIWriteValueToEEPROM")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_WriteValueToEEPROM(byte instance, int Address,UInt16 data);

        /// <summary>
        /// The word read comes back through the ref UInt16.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadValueFromEEPROM")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_ReadValueFromEEPROM(byte instance, int Address, ref UInt16 data);

        /// <summary>
        /// The adapter type is returned as a 16-bit value by ref.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadAdapterType_4054")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_ReadAdapterType_4054(byte instance, ref UInt16 data);

        /// <summary>
        /// Index and mode select the slot. The save call reads the pinned double array, and the
        /// read call below fills one the caller allocated.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISaveOptimalSettings")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SaveOptimalSettings(byte instance, int Index, int mode, double[] values);

        [DllImport(dllPath, EntryPoint = prefix + "APIReadOptimalSettings")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_ReadOptimalSettings(byte instance, int Index, int mode, double[] values);

        /// <summary>
        /// The lock state comes back through the ref Boolean for the given index.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadTXLock")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_ReadTXLock(byte instance, int index, ref Boolean status);

        /// <summary>
        /// The C# name does not match the export: it binds to APISyncPresent_noLOSync. Only the
        /// EntryPoint string decides which native function runs.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISyncPresent_noLOSync")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_ReSyncRX(byte instance, int index);
        #endregion CFP_Code
        #region OSFP_4054
        /// <summary>
        /// Has the same Read_Write and ref Boolean convention as the CFP and QDD groups.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_MODRST")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_MODRST(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_MODLP")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_MODLP(byte instance, Byte Read_Write, int index, ref Boolean status);


        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_MODPRS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_MODPRS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_INT")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_INT(byte instance, int index, ref Boolean status);

        /// <summary>
        /// The I2C address is an int and the data a double, read through a ref; the write call
        /// passes it by value.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_ReadI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_ReadI2C(byte instance, int Address, ref double data);

        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_WriteI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_WriteI2C(byte instance, int Address, double data);

        /// <summary>
        /// Voltage and VCC current each return a double by ref.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_Voltage")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_Voltage(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APIOSFP_4054_VCC_Current")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean API_OSFP_4054_VCC_Current(byte instance, int index, ref double current);
        #endregion OSFP_4054
        #region OSFP_GB1
        /// <summary>
        /// Tap0 through Tap6 are seven entries with an identical signature: channel and an int
        /// value. Which tap is set depends only on which method is called.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APITap0")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Tap0(byte instance, int channel,int value);

        [DllImport(dllPath, EntryPoint = prefix + "APITap1")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Tap1(byte instance, int channel, int value);

        [DllImport(dllPath, EntryPoint = prefix + "APITap2")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Tap2(byte instance, int channel, int value);

        [DllImport(dllPath, EntryPoint = prefix + "APITap3")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Tap3(byte instance, int channel, int value);

        [DllImport(dllPath, EntryPoint = prefix + "APITap4")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Tap4(byte instance, int channel, int value);

        [DllImport(dllPath, EntryPoint = prefix + "APITap5")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Tap5(byte instance, int channel, int value);

        [DllImport(dllPath, EntryPoint = prefix + "APITap6")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_Tap6(byte instance, int channel, int value);
        #endregion OSFP_GB1

        /// <summary>
        /// Symbols is a UInt64 array filled in place; the result is an int.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIReadSER")]
        public static extern int API_ReadSER(byte instance, UInt64[] Symbols);
        
        #region QSFP_4054
        /// <summary>
        /// The QSFP control and sense entries return bool without I1, so their results are read as
        /// four-byte BOOLs. api_QSFP_ReadI2C and api_QSFP_WriteI2C below are marked I1.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_LPMODE")]
        public static extern bool api_QSFP_4054_LPMODE(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_MODSEL")]
        public static extern bool api_QSFP_4054_MODSEL(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_MODRST")]
        public static extern bool api_QSFP_4054_MODRST(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_MODPRS")]
        public static extern bool api_QSFP_4054_MODPRS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_INT")]
        public static extern bool api_QSFP_4054_INT(byte instance, int index, ref Boolean status);

        /// <summary>
        /// The current and the three supply voltages each come back through a ref double for the
        /// given index.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_VCC_Current")]
        public static extern bool api_QSFP_4054_VCC_Current(byte instance, int index, ref double current);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_VCC1")]
        public static extern bool api_QSFP_4054_VCC1(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_VCCTX")]
        public static extern bool api_QSFP_4054_VCCTX(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_4054_VCCRX")]
        public static extern bool api_QSFP_4054_VCCRX(byte instance, int index, ref double voltage);

        /// <summary>
        /// The I2C address is an int and the data a double. Unlike api_SFP_ReadI2C, these take no
        /// module index.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_ReadI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_QSFP_ReadI2C(byte instance, int Address, ref double data);

        [DllImport(dllPath, EntryPoint = prefix + "APIQSFP_WriteI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_QSFP_WriteI2C(byte instance, int Address, double data);

        #endregion QSFP_4054
        #region SFP_4054
        /// <summary>
        /// The TXDIS, RS0 and RS1 entries read or write one control line for the given index,
        /// selected by the Read_Write byte.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_TXDIS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_TXDIS(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_RS0")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_RS0(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_RS1")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_RS1(byte instance, Byte Read_Write, int index, ref Boolean status);

        /// <summary>
        /// The fault, presence and LOS entries only read, through the ref Boolean.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_TXFault")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_TXFault(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_MODPRS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_MODPRS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_LOS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_LOS(byte instance, int index, ref Boolean status);

        /// <summary>
        /// Current and the two supply voltages are returned as doubles by ref.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_Current_Sense")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_Current_Sense(byte instance, int index, ref double current);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_VCCT")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_VCCT(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_4054_VCCR")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_4054_VCCR(byte instance, int index, ref double voltage);

        /// <summary>
        /// Takes a module index before the address, unlike the QSFP and OSFP I2C entries.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFP_ReadI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_ReadI2C(byte instance, int index, int Address, ref double data);

        [DllImport(dllPath, EntryPoint = prefix + "APISFP_WriteI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFP_WriteI2C(byte instance, int index, int Address, double data);



        #endregion SFP_4054


        #region CFP2_4054
        /// <summary>
        /// Read_Write is an int here rather than the Byte used by the other 4054 groups, so it is
        /// marshaled as four bytes instead of one.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_TXDIS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_TXDIS(byte instance, int Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_LOPWR")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_LOPWR(byte instance, int Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_RST")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_RST(byte instance, int Read_Write, int index, ref Boolean status);

        /// <summary>
        /// The three PORTADD and three PRG_CNTL entries share the same int Read_Write and ref
        /// Boolean shape, differing only in the export they bind.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PORTADD0")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PORTADD0(byte instance, int Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PORTADD1")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PORTADD1(byte instance, int Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PORTADD2")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PORTADD2(byte instance, int Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PRG_CNTL1")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PRG_CNTL1(byte instance, int Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PRG_CNTL2")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PRG_CNTL2(byte instance, int Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PRG_CNTL3")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PRG_CNTL3(byte instance, int Read_Write, int index, ref Boolean status);

        /// <summary>
        /// The LOS, presence and alarm entries are read-only status through the ref Boolean.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_RXLOS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_RXLOS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_MODPRS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_MODPRS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_GLB_ALRM")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_GLB_ALRM(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PRG_ALRM1")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PRG_ALRM1(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PRG_ALRM2")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PRG_ALRM2(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_PRG_ALRM3")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_PRG_ALRM3(byte instance, int index, ref Boolean status);

        /// <summary>
        /// Voltage and current sense values return as doubles by ref.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_Voltage_Sense")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_Voltage_Sense(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_Current_Sense")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_Current_Sense(byte instance, int index, ref double current);

        /// <summary>
        /// MDIO access uses an int address and a double value, read by ref and written by value.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_ReadMDIO")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_ReadMDIO(byte instance, int address, ref double data);

        [DllImport(dllPath, EntryPoint = prefix + "APICFP2_4054_WriteMDIO")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool api_CFP2_4054_WriteMDIO(byte instance, int address, double data);
        #endregion CFP2_4054
        #region SFPDD_4054
        /// <summary>
        /// The SFPDD entries come in pairs, one plain and one with a _DD suffix, each binding a
        /// separate export with an identical signature.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_TXDIS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_TXDIS(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_TXDIS_DD")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_TXDIS_DD(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_RS0")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_RS0(byte instance, Byte Read_Write, int index, ref Boolean status);


        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_RS0_DD")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_RS0_DD(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_RS1")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_RS1(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_RS1_DD")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_RS1_DD(byte instance, Byte Read_Write, int index, ref Boolean status);

        /// <summary>
        /// Uses the same Read_Write and ref Boolean convention as the TXDIS and rate-select
        /// entries.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_InitMode")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_InitMode(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_RSVD")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_RSVD(byte instance, Byte Read_Write, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_RSVD2")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_RSVD2(byte instance, Byte Read_Write, int index, ref Boolean status);

        /// <summary>
        /// The TXFault, presence and LOS entries, with their _DD pairs, are read-only through the
        /// ref Boolean.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_TXFault")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_TXFault(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_TXFault_DD")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_TXFault_DD(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_MODPRS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_MODPRS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_LOS")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_LOS(byte instance, int index, ref Boolean status);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_LOS_DD")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_LOS_DD(byte instance, int index, ref Boolean status);

        /// <summary>
        /// The T and R currents and voltages each come back as a double by ref.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_Current_T")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_Current_T(byte instance, int index, ref double current);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_Current_R")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_Current_R(byte instance, int index, ref double current);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_VCCT")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_VCCT(byte instance, int index, ref double voltage);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_4054_VCCR")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_VCCR(byte instance, int index, ref double voltage);

        /// <summary>
        /// The C# name includes 4054 but the export does not; binding follows the EntryPoint
        /// string. There is no module index, unlike api_SFP_ReadI2C.
        /// </summary>
        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_ReadI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_ReadI2C(byte instance, int Address, ref double data);

        [DllImport(dllPath, EntryPoint = prefix + "APISFPDD_WriteI2C")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern Boolean api_SFPDD_4054_WriteI2C(byte instance, int Address, double data);
        #endregion SFPDD_4054
        #endregion 4044_another
        #endregion OnePortMirero
        #endregion
    }
}
