using System;
using System.Linq;

namespace OBSATIA.app_code
{
    public partial class Wrapper
    {
        #region Public Region of Code

        #region Class Constructor

        /// <summary>
        /// The instance is accepted as ushort but kept as byte, so only 0 to 255 are stored
        /// unchanged. The constructor does nothing else: it opens no connection and sends nothing
        /// to the board.
        /// </summary>
        public Wrapper(ushort instance)
        {
            // The ushort is narrowed to byte with no range check. In the default unchecked context
            // only the low 8 bits survive, so 255 stays 255, 256 becomes 0 and 300 becomes 44. Two
            // Wrapper objects built with 5 and 261 therefore end up with the same classInstance of
            // 5.
            classInstance = (byte)instance;
        }

        #endregion Constructor
        #endregion

        #region Private function declaration

        private string IP = "";
        /// <summary>
        /// Each of these three buffers holds 65,536 doubles, which is 524,288 bytes. Every Wrapper
        /// therefore allocates 1,572,864 bytes when it is built, whether or not the buffers are
        /// ever used. Arrays of this size go on the large object heap, which by default is not
        /// compacted, so creating and dropping many Wrapper objects can fragment memory.
        /// </summary>
        private double[] Parallel_xValues = new double[65536];
        /// <summary>
        /// This buffer is the same length as Parallel_xValues. Keep the three lengths equal if they
        /// are ever filled together as matching x, y and BER points.
        /// </summary>
        private double[] Parallel_yValues = new double[65536];
        /// <summary>
        /// The length is 65,536, which is 2^16. Resizing one of the three buffers without the
        /// others breaks the equal-length pairing.
        /// </summary>
        private double[] Parallel_berValues = new double[65536];

        #region API Rev

        /// <summary>
        /// This function will retreive the current API revision
        /// </summary>
        /// <returns>API revision</returns>
        private static double apiGetAPIRev()
        {
            // This takes no instance, so the revision it returns is not tied to any single board.
            return api_GetAPIRev();
        }

        #endregion

        #region Connection Management

        /// <summary>
        /// This function will Connect the BERT with the application
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool apiConnect(byte instance, string ip)
        {
            // Like every wrapper here, this method is static and takes instance as an argument
            // instead of reading classInstance. A caller can therefore address any board number,
            // not only the one given to the constructor. The ip string is forwarded as given, with
            // no trimming or validation.
            return api_Connect(instance, ip);
        }

        /// <summary>
        /// This function will Disconnect the BERT from the application
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool apiDisconnect(byte instance)
        {
            // instance is forwarded unchanged. Only the bool result shows whether the disconnect
            // went through.
            return api_Disconnect(instance);
        }

        #endregion

        #region ReadInformation
        /// <summary>
        /// This function will read BERT board ID number 
        /// </summary>
        /// <param name="instance"></param>
        /// <returns>Board ID number</returns>
        private static int apiReadBoardID(byte instance)
        {
            // The board ID comes back as the return value itself, so there is no separate status
            // code.
            return api_ReadBoardID(instance);
        }

        /// <summary>
        /// This function will read board serial number 
        /// </summary>
        /// <param name="instance"></param>
        /// <returns>Board serial number</returns>
        private static int apiReadBoardSN(byte instance)
        {
            // This returns only an int. For the 64-bit serial together with its version, use
            // apiReadSerialNumber.
            return api_ReadBoardSN(instance);
        }

        /// <summary>
        /// This function will read board serial number 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="SN"></param>
        /// <param name="SNVersion"></param>
        /// <returns>errorCode value</returns>
        private static int apiReadSerialNumber(byte instance, ref ulong SN, ref int SNVersion)
        {
            // SN and SNVersion are ref, so the caller's variables receive the values, and C#
            // requires them to be assigned before the call. The int return is the status, separate
            // from the values.
            return api_ReadSerialNumber(instance, ref SN, ref SNVersion);
        }

        /// <summary>
        /// This function will write board serial number and the 12 digit serial number into E2Prom.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="boardSN"></param>
        /// <returns></returns>
        private static int apiWriteBoardSN(byte instance, int boardSN)
        {
            // boardSN is an int, so values above 2,147,483,647 cannot be passed, while
            // apiReadSerialNumber reads a ulong.
            return api_WriteBoardSN(instance, boardSN);
        }

        /// <summary>
        /// This function will read FW revision 
        /// </summary>
        /// <param name="instance"></param>
        /// <returns>Firmware Revision number</returns>

        private static double apiReadFirmwareRevision(byte instance)
        {
            // The revision comes back as a double directly, with no status code.
            return api_ReadFirmwareRevision(instance);
        }

        #endregion

        #region Configuration of Application

        /// <summary>
        /// This function saves the currently configured parameters to the software
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="saveConfig"></param>
        /// <param name="saveBathtub"></param>
        /// <param name="saveEye"></param>
        /// <returns></returns>
        private static bool apiConfigureApplication(byte instance, string saveConfig, string saveBathtub, string saveEye, int saveBathtubEnable, int saveEyeEnable)
        {
            // The two enable flags are ints, not bools. The three path strings are forwarded
            // unchanged.
            return api_ConfigureApplication(instance, saveConfig, saveBathtub, saveEye, saveBathtubEnable, saveEyeEnable);
        }

        #endregion

        #region Low Level Functions

        /// <summary>
        /// This function enables read/write of all FPGA registers of the device
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Read_Write"></param>
        /// <param name="Index"></param>
        /// <param name="Reg"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiAccessBoardRegister(byte instance, byte Read_Write, ushort Index, ushort Reg, ref ushort Data)
        {
            // Data is a single ref ushort that either carries the value to write or receives the
            // value read, as selected by Read_Write. Index and Reg are ushort, so each is limited
            // to 0 to 65,535.
            return api_AccessBoardRegister(instance, Read_Write, Index, Reg, ref Data);
        }

        /// <summary>
        /// This function restore configuration and calibration data.
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool apiRestoreAllConfig(byte instance)
        {
            // Only the bool result reports the outcome.
            return api_RestoreAllConfig(instance);
        }

        #endregion

        #region Tx Functions

        #region Common

        /// <summary>
        /// This function configures the Reference clock output rate either at Rate Overlilme or byEight
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="clockIndex"></param>
        private static bool apiClockOut(byte instance, int channel, int clockIndex)
        {
            // clockIndex is forwarded as a raw int, and no range is checked here.
            return api_ClockOut(instance, channel, clockIndex);
        }

        /// <summary>
        /// This function configures the CDRClock and TriggerOut
        /// For 4039A device
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="TriggerOut"></param>
        /// <param name="CDRchannel"></param>
        /// <param name="CDRRate"></param>
        private static bool apiClockOut39A(byte instance, int TriggerOut, int CDRchannel, int CDRRate)
        {
            // All three settings go through in one call.
            return api_ClockOut39A(instance, TriggerOut, CDRchannel, CDRRate);
        }
        /// <summary>
        /// This function is to read the divider calibration:: Rate overEight and RateOverLike.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="LineRate"></param>
        /// <returns></returns>
        private static int apiReadAvogoDividerCalibration(byte instance, int Channel, double LineRate)
        {
            // The int return carries the calibration value, not a bool status.
            return api_ReadAvogoDividerCalibration(instance, Channel, LineRate);
        }

        #endregion

        #region Pattern Generator Configuration

        #region Configure:: Line Rate

        /// <summary>
        /// This function Select the line rate to be used for BERT analyzer
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="lineRate"></param>
        /// <param name="ClockSource"></param>
        private static bool apiLineRateConfiguration(byte instance, double lineRate, int ClockSource)
        {
            // lineRate is a double and ClockSource an int, both forwarded unchanged.
            return api_LineRateConfiguration(instance, lineRate, ClockSource);
        }

        /// <summary>
        /// This function Select the line rate to be used for BERT analyzer
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="lineRate"></param>
        /// <param name="ClockSource"></param>
        private static bool apiLineRateConfiguration39EVB(byte instance, double lineRate, int ClockSource)
        {
            // This has the same signature as apiLineRateConfiguration but forwards to a different
            // native entry point, so swapping the two changes which device path runs.
            return api_LineRateConfiguration39EVB(instance, lineRate, ClockSource);
        }

        /// <summary>
        /// This function is used to configure the linerate of the ML4004_HVMUX ans ML4004_PhysicalLayerEVB.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="lineRate"></param>
        /// <param name="EyeMode"></param>
        /// <param name="GrayMapping"></param>
        /// <param name="PRECoding"></param>
        /// <param name="BER_FECMode"></param>
        /// <returns></returns>
        private static bool apiLineRateConfiguration_04(byte instance, double lineRate, int EyeMode, int GrayMapping, int PRECoding, int BER_FECMode, int ClockSource, int FECOperationMode, int HostSide, int HostAndLine)
        {
            // Ten arguments are passed by position. Because most of them are ints, reordering them
            // would still compile while sending wrong settings.
            return api_LineRateConfiguration_04(instance, lineRate, EyeMode, GrayMapping, PRECoding, BER_FECMode, ClockSource, FECOperationMode, HostSide, HostAndLine);
        }

        /// <summary>
        ///  This function is used to configure the linerate of the ML4004_HVMUX ans ML4004_PhysicalLayerEVB.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="linerate"></param>
        /// <param name="EyeMode"></param>
        /// <param name="GrayMapping"></param>
        /// <param name="PRECoding"></param>
        /// <param name="VGAtracking"></param>
        /// <param name="clockSource"></param>
        /// <param name="ClockType"></param>
        /// <param name="divider"></param>
        /// <param name="FEC"></param>
        /// <param name="FECmode"></param>
        /// <param name="IEEEmode"></param>
        /// <returns></returns>
        private static int apiLineRateConfiguration_Polarise(byte instance, double linerate, EyeMode_ML4004 EyeMode, int GrayMapping, int PRECoding, int VGAtracking, int clockSource, int ClockType, int divider, int FEC, int FECmode, int IEEEmode)
        {
            // EyeMode is typed as EyeMode_ML4004, but the other ten arguments are ints or a double
            // and are passed by position. Swapping two int arguments would still compile.
            return api_LineRateConfiguration_Polarise(instance, linerate, EyeMode, GrayMapping, PRECoding, VGAtracking, clockSource, ClockType, divider, FEC, FECmode, IEEEmode);
        }


        #endregion

        #region Configure:: PattenrType

        /// <summary>
        /// This function is used to configure the Bert39B with True line rate 1 to 28.8G or 29.16G  and load the chosen standard pattern.
        /// The function provide the bert39B 1 to 28.8G or 29.16G linerate using Rate over Eight mode. The 29.16G linerate can only be used for ASIC device.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channelIndex"></param>
        /// <param name="linerate1"></param>
        /// <param name="linerate2"></param>
        /// <param name="clockSource"></param>
        /// <param name="AvagoMultilplier_Ch1"></param>
        /// <param name="AvagoMultilplier_Ch2"></param>
        /// <returns></returns>
        private static bool APILineRateConfigurationBert39B(byte instance, int channelIndex, double linerate1, double linerate2, int clockSource, int AvagoMultilplier_Ch1, int AvagoMultilplier_Ch2)
        {

            // This forwards to API_LineRateConfigurationBert39B, with the upper-case prefix. Both
            // line rates are passed even when only one channel is selected.
            return API_LineRateConfigurationBert39B(instance, channelIndex, linerate1, linerate2, clockSource, AvagoMultilplier_Ch1, AvagoMultilplier_Ch2);
        }

        /// <summary>
        /// This function is used to configure the Bert39B with True line rate 1 to 28.8G or 29.16G and load the chosen standard pattern.
        /// The function provide the  1 to 28.8G or 29.16G linerate using Rate over Eight and Rate over Overlike mode. For 29.16G linerate user should only use RateOverlike mode. 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channelIndex"></param>
        /// <param name="linerate1"></param>
        /// <param name="linerate2"></param>
        /// <param name="clockSource"></param>
        /// <param name="clockSource_ConfigIndex"></param>
        /// <returns></returns>
        private static bool apiLineRateConfigurationBert39Brv2(byte instance, int channelIndex, double linerate1, double linerate2, int clockSource, int clockSource_ConfigIndex)
        {
            // This is like APILineRateConfigurationBert39B, but takes clockSource_ConfigIndex
            // instead of two multipliers.
            return api_LineRateConfigurationBert39Brv2(instance, channelIndex, linerate1, linerate2, clockSource,
                                                        clockSource_ConfigIndex);
        }

        /// <summary>
        /// This function selects the PRBS polynomials to be sent over the channel
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="txPattern"></param>
        /// <param name="rxPattern"></param>
        private static bool apiSetPRBSPattern(byte instance, int channel, int txPattern, int rxPattern, int txInvert, int rxInvert)
        {
            // The tx and rx patterns and their inversions are separate ints, so each direction is
            // set on its own.
            return api_SetPRBSPattern(instance, channel, txPattern, rxPattern, txInvert, rxInvert);
        }

        /// <summary>
        /// This function is used to send a 64 bit UserDefinedPattern for a 10G rate 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="UserDefinedPattern"></param>
        private static bool apiSetTxUserPattern(byte instance, int channel, ulong UserDefinedPattern)
        {
            // A single ulong carries the whole 64-bit pattern.
            return api_SetTxUserPattern(instance, channel, UserDefinedPattern);
        }

        /// <summary>
        /// This function is to set the User defined pattern for 39B. The upperpart and lowerpart
        /// of the register 64 bits random number of 128 bit register. 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="UserDefinedPatternMSB"></param>
        /// <param name="UserDefinedPatternLSB"></param>
        private static bool apiSetTxUserPattern39B(byte instance, int channel, ulong UserDefinedPatternMSB,
                                                                      ulong UserDefinedPatternLSB)
        {
            // Two ulongs make 128 bits of pattern. MSB and LSB must not be swapped, because the
            // order of the arguments is the only thing that tells the halves apart.
            return api_SetTxUserPattern39B(instance, channel, UserDefinedPatternMSB, UserDefinedPatternLSB);
        }

        /// <summary>
        /// This function is to pass the three 64 bits pattern for a PAM4 modulation
        /// for the chosen channel.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="UserDefinedPatternLo"></param>
        /// <param name="UserDefinedPatternMid"></param>
        /// <param name="UserDefinedPatternHi"></param>
        private static bool apiSetTxUserPatternPAM(byte instance, int channel, ulong UserDefinedPatternLo,
                                                                      ulong UserDefinedPatternMid, ulong UserDefinedPatternHi)
        {
            // Three ulongs make 192 bits of pattern, passed as low, mid and high in that order.
            return api_SetTxUserPatternPAM(instance, channel, UserDefinedPatternLo, UserDefinedPatternMid,
                                                                      UserDefinedPatternHi);
        }

        /// <summary>
        /// This function is to pass the PAM4 words for the particular channel and each PAM4 word is
        ///repeated for the defined repetition.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="UserDefinedPatternLo"></param>
        /// <param name="UserDefinedPatternMid"></param>
        /// <param name="repetition1"></param>
        /// <param name="repetition2"></param>
        private static bool apiSetTxUserPatternPolaris(byte instance, int channel, ulong UserDefinedPatternLo,
                                                                      ulong UserDefinedPatternMid, int repetition1, int repetition2)
        {
            // Only two 64-bit words are passed here, plus one repetition count for each of them.
            return api_SetTxUserPatternPolaris(instance, channel, UserDefinedPatternLo, UserDefinedPatternMid, repetition1,
                                                                      repetition2);
        }

        #endregion

        #region Configure:: Amplitude

        /// <summary>
        /// This function sets the amplitude in milli volts from 100 to 900mV
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        private static bool apiOutputLevel(byte instance, int channel, double value)
        {
            // value is forwarded as given. No limit on the millivolt range is applied here.
            return api_OutputLevel(instance, channel, value);
        }

        /// <summary>
        /// This function sets the amplitude in milli volts from 300 to 800mV
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        private static bool apiCML_OutputDriver(byte instance, int channel, double value)
        {
            // value is forwarded as given. No limit on the millivolt range is applied here.
            return api_CML_OutputDriver(instance, channel, value);
        }
        #endregion

        #region Configure:: Duty Cycle Distortion
        /// <summary>
        /// This function sets the inner eye duty cycle distortion 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        private static bool apiInnerEyeLevel(byte instance, int channel, int value)
        {
            // value is an int and is forwarded without clamping.
            return api_InnerEyeLevel(instance, channel, value);
        }

        /// <summary>
        /// This function sets the outer eye duty cycle distortion 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        private static bool apiOuterEyeLevel(byte instance, int channel, int value)
        {
            // value is an int and is forwarded without clamping.
            return api_OuterEyeLevel(instance, channel, value);
        }
        #endregion

        #region Configure:: Toggle Error Injection
        /// <summary>
        /// This function enables Error insertion
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="errorCountToInject">Default -- 100</param>
        /// <returns></returns>
        private static bool apiErrorInserationMode(byte instance, int channel, ushort errorCountToInject)
        {
            // errorCountToInject is a ushort, so at most 65,535 errors can be requested in one
            // call.
            return api_ErrorInserationMode(instance, channel, errorCountToInject);
        }

        /// <summary>
        ///  This function is for Polaris
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="enable"></param>
        /// <param name="gap"></param>
        /// <param name="mode"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        private static int apiErrorInsertionPolarise(byte instance, int channel, int enable, int gap, int mode, int duration)
        {
            // enable, gap, mode and duration are ints passed by position. The int return is the
            // status.
            return api_ErrorInsertionPolarise(instance, channel, enable, gap, mode, duration);
        }

        #endregion

        #endregion

        #region Monitoring

        #region Read Error Count
        /// <summary>
        /// This function is to read error correction information
        ///   1.errorCorrected[0] is corrected
        ///   2.blockCount[1] is block count
        ///   3.Both are uint type.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channelIdx"></param>
        /// <param name="errorCorrected"></param>
        /// <param name="Blockcount"></param>
        /// <returns></returns>
        private static int apiReadErrorCorrectionPolaris(byte instance, int channelIdx, uint[] errorCorrected, int[] Blockcount)
        {
            // Both arrays are filled in place, so the caller sizes them. errorCorrected is uint[]
            // and Blockcount is int[].
            return api_ReadErrorCorrectionPolaris(instance, channelIdx, errorCorrected, Blockcount);
        }

        /// <summary>
        /// Read error correction information for both channels to see as a whole 
        ///   1. BER valuse[O]
        ///   2. Corrected Symbol [1]
        ///   3. Codewords[2]
        ///   4. CorrectableIncorrect [3] 
        ///   5. Is this the correct alignment?[4] 
        ///   6. Is FEC symbol histogram turned on while measuring BER via FEC?[5] 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="BERValue"></param>
        /// <param name="Corrected"></param>
        /// <param name="Codewords"></param>
        /// <param name="Uncorrected"></param>
        /// <param name="FEC_aligned"></param>
        /// <param name="FEC_symbol_hist_on"></param>
        /// <returns></returns>
        private static int apiReadErrorCorrectionPolarisAll(byte instance, ulong[] BERValue, ulong[] Corrected,
                                                                     ulong[] Codewords, ulong[] Uncorrected,
                                                                     int[] FEC_aligned, int[] FEC_symbol_hist_on)
        {
            // All six arrays are filled in place, so each must be allocated by the caller before
            // the call.
            return api_ReadErrorCorrectionPolarisAll(instance, BERValue, Corrected, Codewords, Uncorrected, FEC_aligned, FEC_symbol_hist_on);
        }


        #endregion

        #region Monitor
        /// <summary>
        /// This function reads the monitored value for the given status
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="StatusID">given in PublicEnums::StatusID</param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiMonitor(byte instance, int Channel, byte StatusID, ref double Data)
        {
            // StatusID is a byte, so an enum value passed in must be cast to byte first. Data
            // receives the reading by ref.
            return api_Monitor(instance, Channel, StatusID, ref Data);
        }
        #endregion

        #region ReadTemperature
        /// <summary>
        /// This function reads the temperature values
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="index">0 -- DAC;  1 -- Driver; 2 -- FGPA; 3 -- Pre-Driver; 4 -- Receiver</param>
        /// <returns></returns>
        private static double apiTempRead(byte instance, int index)
        {
            // The temperature comes back as the return value itself, so there is no separate
            // status.
            return api_TempRead(instance, index);
        }

        #endregion

        #region PRBSVerification

        /// <summary>
        /// This function verifies the PRBS errors
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        private static bool apiPRBSVerfication(byte instance, int channel)
        {
            // Only the bool result reports the verification outcome.
            return api_PRBSVerfication(instance, channel);
        }

        #endregion

        #region Bit Error Ratio

        #region Basic

        /// <summary>
        /// This function sets a soak time for a particular instance of the BERT to run
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="timeinms"></param>
        /// <returns></returns>
        private static bool apiSetBERCounter(byte instance, uint timeinms)
        {
            // timeinms is a uint, so the largest soak time is 4,294,967,295 ms, about 49.7 days,
            // and it cannot be negative. The value is passed through unchanged, with no lower
            // limit applied here.
            return api_SetBERCounter(instance, timeinms);
        }

        /// <summary>
        /// This function is used to change the sampling point , both phase and offset
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Phase"></param>
        /// <param name="VerticalOffset"></param>
        /// <returns></returns>
        private static bool apiChangeBERPhase(byte instance, int channel, byte Phase, byte VerticalOffset)
        {
            // Phase and VerticalOffset are bytes, so each is limited to 0 to 255. Anything larger
            // has to be cast by the caller and keeps only its low 8 bits.
            return api_ChangeBERPhase(instance, channel, Phase, VerticalOffset);
        }

        /// <summary>
        /// This function is used to do a instant bit error test
        /// for a time interval set by apiSetBERCounter(), 
        /// Default value is 1000 milliseconds
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="berValues"></param>
        /// <returns></returns>
        private static bool apiDoInstantBER(byte instance, double[] berValues)
        {
            // berValues is filled in place, so it must already be large enough before the call.
            // The measurement time is not a parameter; it comes from whatever apiSetBERCounter set
            // last.
            return api_DoInstantBER(instance, berValues);
        }

        /// <summary>
        /// This function is to Enable the BER
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        private static bool apiRealTimeBEREnable(byte instance, int enable)
        {
            // enable is an int, not a bool.
            return api_RealTimeBEREnable(instance, enable);
        }

        /// <summary>
        /// This function provides BER for both channels
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="errorCount"></param>
        /// <returns></returns>
        private static bool apiReadRealTimeBERR(byte instance, ulong[] errorCount, ref uint TimeSpendIns)
        {
            // errorCount is filled in place, and TimeSpendIns is written back through ref.
            return api_ReadRealTimeBERR(instance, errorCount, ref TimeSpendIns);
        }

        /// <summary>
        /// This function provides BER for both channels
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="errorCount"></param>
        /// <returns></returns>
        private static bool apiReadRealTimeBER_FEC(byte instance, ulong[] errorCount, ulong[] fecNoiseFloor, uint[] TimeSpendIns)
        {
            // All three arrays, including TimeSpendIns, are filled in place.
            return api_ReadRealTimeBER_FEC(instance, errorCount, fecNoiseFloor, TimeSpendIns);
        }

        #endregion

        #region BathTub

        /// <summary>
        /// This function is used to change the vertical offset
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="VerticalOffset"></param>
        /// <returns></returns>
        private static bool apiBathTubVerticalOffset(byte instance, int channel, byte VerticalOffset)
        {
            // VerticalOffset is a byte, limiting it to 0 to 255.
            return api_BathTubVerticalOffset(instance, channel, VerticalOffset);
        }

        #region Horizontal Bathtub 

        /// <summary>
        /// This function calculates the bathtub for a single channel
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="xValues"></param>
        /// <param name="berValues"></param>
        /// <returns></returns>
        private static bool apiGetBathTub(byte instance, int channel, double[] xValues, double[] berValues)
        {
            // xValues and berValues are caller-owned and filled in place. Their length is fixed by
            // whoever allocates them.
            return api_GetBathTub(instance, channel, xValues, berValues);
        }

        private static bool apiGetPam4Histogram(byte instance, int channel, double[] xValues, double[] yValues)
        {
            // xValues and yValues are filled in place, so the caller must size them.
            return api_GetPam4Histogram(instance, channel, xValues, yValues);
        }

        private static bool apiGetPam4SignalToNoiseRatio(byte instance, int channel, ref double Value)
        {
            // The ratio comes back through Value. The bool is only the status.
            return api_GetPam4SignalToNoiseRatio(instance, channel, ref Value);
        }

        /// <summary>
        /// This function calculates the bathtub for particular channels
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="xValues"></param>
        /// <param name="berValues"></param>
        /// <returns></returns>
        private static bool apiGetBathTubparallel(byte instance, int[] channel, double[] xValues, double[] berValues)
        {
            // channel is an array, so several channels are read in one call, and the results go
            // into the caller's arrays.
            return api_GetBathTubparallel(instance, channel, xValues, berValues);
        }

        #endregion

        #region Vertical Bathtub to caluclate Rj

        /// <summary>
        /// This function calculates the vertical bathtub
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="HorizontalOffest"></param>
        /// <param name="xValues"></param>
        /// <param name="BERValues"></param>
        /// <returns></returns>
        private static bool apiGetVBathTub(byte instance, int channel, byte HorizontalOffest, double[] xValues, double[] BERValues)
        {
            // HorizontalOffest is a byte, limiting it to 0 to 255. Results are written into the
            // caller's xValues and BERValues arrays.
            return api_GetVBathTub(instance, channel, HorizontalOffest, xValues, BERValues);
        }

        #endregion

        #region Full Sweep BathTub and Jitters

        /// <summary>
        /// This function returns DualDirac model Bathtub for a channel
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="xValues"></param>
        /// <param name="BERValues"></param>
        /// <returns></returns>
        private static bool apiCalculateBathtubDualDirac(byte instance, int channel, double[] xValues, double[] BERValues)
        {
            // The arrays are filled in place.
            return api_CalculateBathtubDualDirac(instance, channel, xValues, BERValues);
        }

        /// <summary>
        /// This function returns DualDirac model Bathtub for a channel 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="xValues"></param>
        /// <param name="BERValues"></param>
        /// <returns></returns>
        private static bool apiCalculateVerticalBathtubDualDirac(byte instance, int channel, double[] xValues, double[] BERValues)
        {
            // The arrays are filled in place.
            return api_CalculateVerticalBathtubDualDirac(instance, channel, xValues, BERValues);
        }

        /// <summary>
        /// This function calculates the bathtub for a single channel based on packets
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="packetWaitCount"></param>
        /// <param name="Start"></param>
        /// <param name="Stop"></param>
        /// <param name="xValues"></param>
        /// <param name="berValues"></param>
        /// <returns></returns>
        private static bool apiGetFullSweepBathTub(byte instance, int channel, ulong packetWaitCount, byte Start, byte Stop, double[] xValues, double[] BERValues)
        {
            // Start and Stop are bytes, 0 to 255. packetWaitCount is a ulong.
            return api_GetFullSweepBathTub(instance, channel, packetWaitCount, Start, Stop, xValues, BERValues);
        }

        /// <summary>
        /// This function runs the dual dirac with 10E-5 and 10E-12 to extract the RJ and DJ
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="dj"></param>
        /// <param name="rj"></param>
        /// <returns></returns>
        private static bool apiReadRJDJ(byte instance, int channel, ref double dj, ref double rj)
        {
            // dj and rj receive their results by ref, and the bool reports success.
            return api_ReadRJDJ(instance, channel, ref dj, ref rj);
        }

        /// <summary>
        /// This function runs the dual dirac with 10E-5 and 10E-12 to extract the RJ and DJ
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="dj"></param>
        /// <param name="rj"></param>
        /// <returns></returns>
        private static bool apiReadVerticalRJDJ(byte instance, int channel, ref double dj, ref double rj)
        {
            // dj and rj receive their results by ref.
            return api_ReadVerticalRJDJ(instance, channel, ref dj, ref rj);
        }

        /// <summary>
        /// This function calculates RJ DJ using Dual Dirac method for a given BER
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="jitterMeasurements"></param>
        /// <returns></returns>
        private static bool apiCalculateJitter(byte instance, int channel, double targetBER, ref double jitterMeasurements)
        {
            // jitterMeasurements receives one double by ref for the given targetBER.
            return api_CalculateJitter(instance, channel, targetBER, ref jitterMeasurements);
        }

        /// <summary>
        /// This function calculates RJ DJ using Dual Dirac method for a given BER
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="jitterMeasurements"></param>
        /// <returns></returns>
        private static bool apiCalculateVerticalJitter(byte instance, int channel, double targetBER, ref double jitterMeasurements)
        {
            // jitterMeasurements receives one double by ref.
            return api_CalculateVerticalJitter(instance, channel, targetBER, ref jitterMeasurements);
        }

        #endregion

        #endregion

        #region EyeDiagram

        /// <summary>
        /// this function provides the volatage values at the sample point
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="xValues"></param>
        /// <param name="yValues"></param>
        /// <param name="berValues"></param>
        /// <returns></returns>
        private static bool apiGetEye(byte instance, int Channel, double[] xValues, double[] yValues, double[] berValues)
        {
            // All three arrays are filled in place and should be sized alike if their entries pair
            // up.
            return api_GetEye(instance, Channel, xValues, yValues, berValues);
        }

        /// <summary>
        /// this function provides the volatage values at the sample point for chosen channels
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="xValues"></param>
        /// <param name="yValues"></param>
        /// <param name="berValues"></param>
        /// <returns></returns>
        private static bool apiGetEyeparallel(byte instance, int[] Channel, int PacketNumber, double[] xValues,
                                                                  double[] yValues, double[] berValues)
        {
            // Channel is an array, so several channels are read in one call. PacketNumber is
            // forwarded unchanged.
            return api_GetEyeparallel(instance, Channel, PacketNumber, xValues, yValues, berValues);
        }

        private static bool apiCheckBertJitisATE(byte instance)
        {
            // Only the bool result is passed back.
            return api_CheckBertJitisATE(instance);
        }

        #endregion

        #region EyeMeasurements

        /// <summary>
        /// This function calculates the eye contour values at a given BER
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="targetBER"></param>
        /// <param name="eyeWidthStart"></param>
        /// <param name="eyeWidthEnd"></param>
        /// <param name="eyeHeightStart"></param>
        /// <param name="eyeHeightEnd"></param>
        /// <returns></returns>
        private static bool apiGetEyeMeasurements(byte instance, int channel, double targetBER,
                                                  ref double eyeWidthStart, ref double eyeWidthEnd, ref double eyeHeightStart, ref double eyeHeightEnd)
        {
            // All four edges come back through ref parameters.
            return api_GetEyeMeasurements(instance, channel, targetBER,
                                                  ref eyeWidthStart, ref eyeWidthEnd, ref eyeHeightStart, ref eyeHeightEnd);
        }

        /// <summary>
        /// This function calculates the eye width and eye height
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="EyeWidth"></param>
        /// <param name="EyeHeight"></param>
        /// <returns></returns>
        private static int apiFastDiamond(byte instance, int Channel, ref double EyeWidth, ref double EyeHeight)
        {
            // EyeWidth and EyeHeight come back by ref. The int return is the status.
            return api_FastDiamond(instance, Channel, ref EyeWidth, ref EyeHeight);
        }

        /// <summary>
        /// This function sends the points to computer to calculate the amount eye in the mask 7 points.&lt;br /&gt;
        /// 1. [700 0.5][x1 y0] &lt;br /&gt;
        /// 2. [2000 0.35][x2 y1] &lt;br /&gt;
        /// 3. [x3 y2] &lt;br /&gt;
        /// 4. [x4 y3] &lt;br /&gt;
        /// 5. [x5 y4] &lt;br /&gt;
        /// 6. [x6 y5] &lt;br /&gt;
        /// 7. [x1 y0] &lt;br /&gt;
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="x3"></param>
        /// <param name="x4"></param>
        /// <param name="x5"></param>
        /// <param name="x6"></param>
        /// <param name="y0"></param>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        /// <param name="y3"></param>
        /// <param name="y4"></param>
        /// <param name="y5"></param>
        /// <param name="y6"></param>
        /// <returns></returns>
        private static int apiCalculateMaskMeasurements(byte instance, int channel, double x1, double x2, double x3, double x4, double x5, double x6, double y0, double y1, double y2, double y3, double y4, double y5, double y6)
        {
            // There are six x values but seven y values, all passed by position. Swapping any two
            // doubles would still compile.
            return api_CalculateMaskMeasurements(instance, channel, x1, x2, x3, x4, x5, x6, y0, y1, y2, y3, y4, y5, y6);
        }
        #endregion

        #region Emphasis and DSP

        /// <summary>
        /// This function sets the preemphasis value
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool apiPreEmphasis(byte instance, int channel, int value)
        {
            // value is an int, forwarded unchanged.
            return api_PreEmphasis(instance, channel, value);
        }

        /// <summary>
        /// This function sets the post emphasis value
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool apiPostEmphasis(byte instance, int channel, int value)
        {
            // value is an int, forwarded unchanged.
            return api_PostEmphasis(instance, channel, value);
        }

        /// <summary>
        /// This function is used to set DSP Main Tap, and set the Main Tap mode
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private static bool apiMainTap(byte instance, int channel, int value, int mode)
        {
            // value and mode are both ints passed by position.
            return api_MainTap(instance, channel, value, mode);
        }
        #endregion

        #region Equalisers

        /// <summary>
        /// This function enables disables the DSP and GMUX by calling the function
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        private static bool apiDSPMode(byte instance, int Channel, int Status)
        {
            // Status is an int, not a bool.
            return api_DSPMode(instance, Channel, Status);
        }

        /// <summary>
        /// This function sets the attenuator to given PCB values
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Amplitude"></param>
        /// <returns></returns>
        private static bool apiCTLESetValue(byte instance, int Channel, int Amplitude)
        {
            // Amplitude is an int here, unlike the double amplitudes used elsewhere.
            return api_CTLESetValue(instance, Channel, Amplitude);
        }
        #endregion

        #region Phase Skew function

        /// <summary>
        /// This function is used to set the phase skew
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Amplitude"></param>
        /// <returns></returns>
        private static bool apiPhaseSkew(byte instance, int Channel, double Amplitude)
        {
            // Amplitude is a double, forwarded unchanged.
            return api_PhaseSkew(instance, Channel, Amplitude);
        }
        #endregion

        #region Jitter Injection

        #region PeriodicModulation

        /// <summary>
        /// This function Enables or Disables the bit or data rate generator
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        private static bool apiPMEnable(byte instance, int Channel, int Status)
        {
            // Status is an int.
            return api_PMEnable(instance, Channel, Status);
        }

        /// <summary>
        /// This function enables the jitter generator for SJ and RandomJitter depending on
        /// the jitter selected and generates the frequencies based on given inputs
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        private static int apiEnableSJRJBUJ(byte instance, int Channel, int Status)
        {
            // The int return is the status, where the other PM setters return bool.
            return api_EnableSJRJBUJ(instance, Channel, Status);
        }

        /// <summary>
        /// This function is used to choose the Frequency for the jitter
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Frequency"></param>
        /// <returns></returns>
        private static bool apiSetPMFrequency(byte instance, int Channel, double Frequency)
        {
            // Frequency is a double, forwarded unchanged.
            return api_SetPMFrequency(instance, Channel, Frequency);
        }

        /// <summary>
        /// This function is to set the Sinusoidal jitter amplitude
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Amplitude"></param>
        /// <returns></returns>
        private static bool apiPMSJAmplitude(byte instance, int Channel, double Amplitude)
        {
            // Amplitude is a double, forwarded unchanged.
            return api_PMSJAmplitude(instance, Channel, Amplitude);
        }

        /// <summary>
        /// This function enables the random jitter
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        private static bool apiPMRJEnable(byte instance, int Channel, int Status)
        {
            // Status is an int.
            return api_PMRJEnable(instance, Channel, Status);
        }

        /// <summary>
        /// This function sets the Random Jitter Amplitude
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Amplitude"></param>
        /// <returns></returns>
        private static bool apiPMRJAmplitude(byte instance, int Channel, double Amplitude)
        {
            // Amplitude is a double, forwarded unchanged.
            return api_PMRJAmplitude(instance, Channel, Amplitude);
        }
        #endregion

        #region AmplitudeModulation

        /// <summary>
        /// This function selects the amplitude modulation disable or enable
        /// selects the RJ and BUJ values
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        private static bool apiAMEnable(byte instance, int Channel, int Status)
        {
            // Status is an int.
            return api_AMEnable(instance, Channel, Status);
        }

        /// <summary>
        /// This function selects the amplitude values
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Amplitude"></param>
        /// <returns></returns>
        private static bool apiAMRJAmplitude(byte instance, int Channel, double Amplitude)
        {
            // Amplitude is a double, forwarded unchanged.
            return api_AMRJAmplitude(instance, Channel, Amplitude);
        }
        #endregion

        #endregion

        #endregion

        #region Configure:: Extra Emphasis

        #region Configure:: Attenuator

        #region Calibaration

        #region Calibration:: Both Read and Write


        /// <summary>
        /// This function loads the default calibration for CTLE bandwidth
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool apiLoadDefaultCalibration(byte instance)
        {
            // Only the bool result reports the outcome.
            return api_LoadDefaultCalibration(instance);
        }

        /// <summary>
        /// This function reads the calibration values
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private static bool apiReadCalibrationValues(byte instance, double[] values)
        {
            // values is filled in place, so the caller allocates it.
            return api_ReadCalibrationValues(instance, values);
        }

        /// <summary>
        /// This function writes calibration to the memory and HD
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="index"></param>
        /// <param name="mode"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private static bool apiSaveCalibrationValues(byte instance, int index, int mode, double[] values)
        {
            // values is read from the caller's array. index and mode pick what is saved.
            return api_SaveCalibrationValues(instance, index, mode, values);
        }


        #endregion

        #endregion

        #region Calibration Read/Write

        #region Write

        /// <summary>
        /// This function writes the given data to the EEPROM address
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Address"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiWriteEEPROMAddress(byte Instance, uint Address, ushort Data)
        {
            // Address is a uint and Data a ushort, so 16 bits are written per call.
            return api_WriteEEPROMAddress(Instance, Address, Data);
        }

        #endregion

        #region Read

        /// <summary>
        /// This function reads a specific EEPROM address
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Address"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiReadEEPROMAddress(byte Instance, uint Address, ref ushort Data)
        {
            // Data receives the 16-bit word by ref.
            return api_ReadEEPROMAddress(Instance, Address, ref Data);
        }

        #endregion


        #endregion

        #region Configure attenuator individually


        #region TuningTime
        /// <summary>
        /// This function enables or disables the RX
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="channel"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        private static bool apiRXEnable(byte Instance, int channel, bool Status)
        {
            // Status is a bool, unlike the int status of most enables here.
            return api_RXEnable(Instance, channel, Status);
        }
        #endregion

        #region disableTx

        /// <summary>
        /// This function enables or disables the TX
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="channel"></param>
        /// <param name="Status"></param>
        private static bool apiTXEnable(byte Instance, int channel, bool Status)
        {
            // Status is a bool.
            return api_TXEnable(Instance, channel, Status);
        }
        #endregion

        #region Dynamic Stressers

        #region Dynamic Stressers Initialization

        /// <summary>
        /// This function initializes the dynamic stressers application
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiLoadDynamicStressers(byte Instance, int[] Data)
        {
            // Data is passed as an array reference.
            return api_LoadDynamicStressers(Instance, Data);
        }

        /// <summary>
        /// This function enables dynamic stressers after passing trigger time and data
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="channel"></param>
        /// <param name="timer"></param>
        /// <param name="Interpolator_Step"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        private static bool apiEnableDynamicStressers(byte Instance, int channel, int timer, int Interpolator_Step,
                                                                                int enable)
        {
            // timer, Interpolator_Step and enable are ints passed by position.
            return api_EnableDynamicStressers(Instance, channel, timer, Interpolator_Step, enable);
        }

        #endregion

        #endregion

        #endregion

        #region 3B Functions

        #region Common

        /// <summary>
        /// This function reads the ML4003EQL board revision
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Revision"></param>
        /// <returns></returns>
        private static bool apiCheckEQLRevision(byte Instance, ref int Revision)
        {
            // Revision receives the value by ref.
            return api_CheckEQLRevision(Instance, ref Revision);
        }

        /// <summary>
        /// This function checks the ML403b_EQL board revision and SFP Revision
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Revision"></param>
        /// <param name="SFPRevision"></param>
        /// <returns></returns>
        private static bool apiCheck3BRevision(byte instance, ref int Revision, ref int SFPRevision, ref int HVRevision, ref int XFPRevision)
        {
            // Four revisions come back through ref parameters in one call.
            return api_Check3BRevision(instance, ref Revision, ref SFPRevision, ref HVRevision, ref XFPRevision);
        }

        /// <summary>
        /// This function is used to set Amplitude for HVMUX(ML403b)
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="AmplitudeValue"></param>
        /// <param name="RiseTimeAmplitude"></param>
        /// <param name="FallTimeAmplitude"></param>
        /// <returns></returns>
        private static bool apiML403bHVAmpltiude(byte instance, double AmplitudeValue, double RiseTimeAmplitude, double FallTimeAmplitude)
        {
            // The three amplitudes are doubles passed by position.
            return api_ML403bHVAmpltiude(instance, AmplitudeValue, RiseTimeAmplitude, FallTimeAmplitude);
        }

        /// <summary>
        /// This function Checks the physical layer board version.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="PolariseRevision"></param>
        /// <returns></returns>
        private static int apiCheck4039PolariseRev(byte instance, ref int PolariseRevision)
        {
            // The int return is the status, and the revision comes back through ref.
            return api_Check4039PolariseRev(instance, ref PolariseRevision);
        }

        /// <summary>
        /// This function Checks the board version for ml4039bEQL and HV board.
        /// For older version of ML4003 and ml403b board.
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Revision"></param>
        /// <returns></returns>
        private static bool apiCheck39B_EQLHVRevision(byte Instance, ref int Revision)
        {
            // Revision receives the value by ref.
            return api_Check39B_EQLHVRevision(Instance, ref Revision);
        }

        /// <summary>
        /// This function checks the version of the clean jit revision.
        /// It also checks if new multipliers (DAC) were loaded into the flash 
        /// or not(Old board versions where sw6 is there).
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Revision"></param>
        /// <returns></returns>
        private static bool apiCheck39Brv2_CleanJitRevision(byte instance, ref int Revision)
        {
            // Revision receives the value by ref.
            return api_Check39Brv2_CleanJitRevision(instance, ref Revision);
        }

        /// <summary>
        /// This function reads the board revision
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Revision"></param>
        /// <returns></returns>
        private static bool apiCheckTDA_Revision(byte Instance, ref int Revision, ref int BoardRv, ref int IsPortable, ref int Is407)
        {
            // Revision, BoardRv, IsPortable and Is407 all come back as ints by ref.
            return api_CheckTDA_Revision(Instance, ref Revision, ref BoardRv, ref IsPortable, ref Is407);
        }


        /// <summary>
        /// This function checks the version of the clean jit revision.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Revision"></param>
        /// <returns></returns>
        private static bool apiCheck39A_CleanJitRevision(byte instance, ref int Revision)
        {
            // Revision receives the value by ref.
            return api_Check39A_CleanJitRevision(instance, ref Revision);
        }

        /// <summary>
        /// This function Checks the physical layer board version.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Revision"></param>
        /// <param name="WithBUJ"></param>
        /// <returns></returns>
        private static bool apiCheck4039Jit_Revision(byte instance, ref int Revision, ref int WithBUJ)
        {
            // Revision and WithBUJ come back by ref.
            return api_Check4039Jit_Revision(instance, ref Revision, ref WithBUJ);
        }

        #endregion

        #region 403bEQL and 405b HV boards


        /// <summary>
        /// This function Enables or Disables the Internal loop back.
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="enable"></param>
        /// <returns></returns>
        private static bool apiEnableInternalLoopbcak(byte Instance, int enable)
        {
            // enable is an int.
            return api_EnableInternalLoopbcak(Instance, enable);
        }

        /// <summary>
        /// This function configures the Reference clock output rate either at Rate Overlilme or byEight with 39B
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        private static bool apiClockOut39B(byte Instance, int channel)
        {
            // Only the channel is passed; no rate is given here.
            return api_ClockOut39B(Instance, channel);
        }

        #endregion

        #region ML4039 Polarise device

        /// <summary>
        /// This function Configures ClockOut for the ML4004
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="channel"></param>
        /// <param name="RateOver"></param>
        /// <returns></returns>
        private static bool apiClockOut4439(byte Instance, int channel, int RateOver)
        {
            // RateOver is an int, forwarded unchanged.
            return api_ClockOut4439(Instance, channel, RateOver);
        }

        /// <summary>
        /// This function Reads the EVB version
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="EVBRevision"></param>
        /// <returns></returns>
        private static bool apiCheck4039EVBRev(byte Instance, ref int EVBRevision)
        {
            // EVBRevision receives the value by ref.
            return api_Check4039EVBRev(Instance, ref EVBRevision);
        }

        #endregion

        #region 403bEQL and 405b HV boards

        /// <summary>
        /// This function writes the equalizer registers
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Register"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiWriteEqualizerRegister(byte Instance, int Channel, ushort Register,
                                                               ushort Data)
        {
            // Register and Data are ushorts, 0 to 65,535.
            return api_WriteEqualizerRegister(Instance, Channel, Register, Data);
        }

        /// <summary>
        /// This function reads the equalizer registers
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Register"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiReadEqualizerRegister(byte Instance, int Channel, ushort Register,
                                                              ref ushort Data)
        {
            // Data receives the register value by ref.
            return api_ReadEqualizerRegister(Instance, Channel, Register, ref Data);
        }

        /// <summary>
        /// This function is used calibrate the skew on 405b. This is common for
        /// 39B_405b & 39A_403b.
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Mode"></param>
        /// <param name="Steps"></param>
        /// <returns></returns>
        private static double apiSkewCalibration(byte Instance, int Channel, int Mode, double Steps)
        {
            // The result is a double, not a status.
            return api_SkewCalibration(Instance, Channel, Mode, Steps);
        }

        /// <summary>
        /// This function converts the Steps to mV based on the signal rate
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Step"></param>
        /// <param name="LineRate"></param>
        /// <returns></returns>
        private static double apiML4039BEQLAmplitudeCalibration_Step_T0_MV(byte Instance, int Channel, int Step, double LineRate)
        {
            // Step is an int and the result a double, so the millivolt value can be fractional.
            return api_ML4039BEQLAmplitudeCalibration_Step_T0_MV(Instance, Channel, Step, LineRate);
        }

        /// <summary>
        /// This function converts the mV to step based on the signal rate
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="MV"></param>
        /// <param name="LineRate"></param>
        /// <returns></returns>
        private static double apiML4039BEQLAmplitudeCalibration_MV_T0_Step(byte Instance, int Channel, int MV, double LineRate)
        {
            // MV is an int, while the step count comes back as a double.
            return api_ML4039BEQLAmplitudeCalibration_MV_T0_Step(Instance, Channel, MV, LineRate);
        }

        /// <summary>
        /// This function converts the Steps to mV based on the signal rate
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Step"></param>
        /// <param name="LineRate"></param>
        /// <returns></returns>
        private static double apiML4039BEQLAmplitudeHVCalibration_Step_T0_MV(byte Instance, int Channel, int Step, double LineRate)
        {
            // This is the HV counterpart of the Step-to-mV conversion.
            return api_ML4039BEQLAmplitudeHVCalibration_Step_T0_MV(Instance, Channel, Step, LineRate);
        }

        /// <summary>
        /// This function converts the mV to Steps based on the signal rate
        /// </summary>
        /// <param name="Instance"></param>
        /// <param name="Channel"></param>
        /// <param name="MV"></param>
        /// <param name="LineRate"></param>
        /// <returns></returns>
        private static double apiML4039BEQLAmplitudeHVCalibration_MV_T0_Step(byte Instance, int Channel, int MV, double LineRate)
        {
            // This is the HV counterpart of the mV-to-Step conversion.
            return api_ML4039BEQLAmplitudeHVCalibration_MV_T0_Step(Instance, Channel, MV, LineRate);
        }
        #endregion

        #region 4039 Functions/ML4004_HVMUX/ML403b_HVMUX

        #region Configure Eye

        #region Eye Measurements

        /// <summary>
        /// This function calculates the eye width of the eye
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="targetBER"></param>
        /// <param name="EyeWidth"></param>
        /// <returns></returns>
        private static bool apiCalculateDeep_EyeWidth(byte instance, int Channel, double targetBER, ref double EyeWidth)
        {
            // EyeWidth receives the result by ref.
            return api_CalculateDeep_EyeWidth(instance, Channel, targetBER, ref EyeWidth);
        }

        /// <summary>
        /// This function calculates the eye height of the eye
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="targetBER"></param>
        /// <param name="EyeHeight"></param>
        /// <returns></returns>
        private static bool apiCalculateDeep_eyeHeight(byte instance, int Channel, double targetBER, ref double EyeHeight)
        {
            // EyeHeight receives the result by ref.
            return api_CalculateDeep_eyeHeight(instance, Channel, targetBER, ref EyeHeight);
        }
        #endregion


        /// <summary>
        /// This function changes the sampling phase and offset according to given values
        ///
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="phase"></param>
        /// <param name="Amplitude"></param>
        /// <returns></returns>
        private static bool apiChangeBERPhaseAndOffset_pS_mV(byte instance, int Channel, int phase, int Amplitude)
        {
            // phase and Amplitude are ints, unlike the byte parameters of apiChangeBERPhase.
            return api_ChangeBERPhaseAndOffset_pS_mV(instance, Channel, phase, Amplitude);
        }


        #endregion

        #region BathTub

        #region Bathtub Configuration

        private static bool apiBathTubVerticalOffset_mv(byte instance, int Channel, byte VerticalOffset)
        {
            // VerticalOffset is a byte even though the name says millivolts. Only 0 to 255 can be
            // passed, and there are no negative offsets. A value like 300 must be cast first and
            // would arrive as 44.
            return api_BathTubVerticalOffset_mv(instance, Channel, VerticalOffset);
        }

        #endregion

        #endregion


        #region Configure Sj

        #region SJCalibration

        #region Calibration With ML4004

        #region Non-Calibrated

        /// <summary>
        /// This function saves the SJ calibration values. This function is used
        /// when calibration is done. It overwrites the file saved in the pc.
        /// If the file does not exists, it will create new file.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Version"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiSaveSJCalibrationValues(byte instance, int Channel, double Version, double[] Data)
        {
            // Data is passed as an array reference, along with a double Version.
            return api_SaveSJCalibrationValues(instance, Channel, Version, Data);
        }

        /// <summary>
        /// This function reads values from a saved file.
        /// If there is no file, then it will be created.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <returns></returns>
        private static bool apiUnOptimizedSJ(byte instance, int Channel)
        {
            // Only the bool result reports the outcome.
            return api_UnOptimizedSJ(instance, Channel);
        }

        #endregion

        #region Optimized


        /// <summary>
        /// This function sets the skew value and calls API1 SetOp and SetUp and optimize in the BERT.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="MinMax"></param>
        /// <returns></returns>
        private static int apiOptimizedSJ(byte instance, int Channel, double[] MinMax)
        {
            // MinMax is passed as an array reference. The int return is the status.
            return api_OptimizedSJ(instance, Channel, MinMax);
        }

        #endregion

        #endregion

        #endregion


        #endregion

        #region Configure PMRJ (PeriodicModulationRJ)

        #region PMRJ Calibration

        #region Calibration with ML4004_HVMUX

        #region Non-Calibrated

        /// <summary>
        /// This function saves the PMRJ calibration values. This function is used
        /// when calibration is done. It overwrites the file saved in the pc.
        /// If the file does not exists, it will create new file.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Version"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static bool apiSavePMRJCalibrationValues(byte instance, int Channel, double Version, double[] Data)
        {
            // Data is passed as an array reference, along with a double Version.
            return api_SavePMRJCalibrationValues(instance, Channel, Version, Data);
        }

        /// <summary>
        /// This function reads values from a saved file.
        /// If there is no file, then it will be created.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <returns></returns>
        private static bool apiUnOptimizedPMRJ(byte instance, int Channel)
        {
            // Only the bool result reports the outcome.
            return api_UnOptimizedPMRJ(instance, Channel);
        }

        #endregion

        #region Optimized

        /// <summary>
        /// This function sets the skew value and calls API1 SetOp and SetUp and optimize in the BERT.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="MinMax"></param>
        /// <returns></returns>
        private static int apiOptimizedPMRJ(byte instance, int Channel, double[] MinMax)
        {
            // MinMax is passed as an array reference.
            return api_OptimizedPMRJ(instance, Channel, MinMax);
        }

        #endregion

        #endregion


        #endregion

        #endregion

        #region Configure Clock Sources

        #region ReferenceClock:TX4004_HVMUX

        #region CommonFunctions

        /// <summary>
        /// This function Configures the TX reference clock for ClockSource - 2, i.e by Rate over Eight (Rate over 8)
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static int apiTXClockOut_RateOverEight(byte instance)
        {
            // This takes only the instance, with no rate argument.
            return api_TXClockOut_RateOverEight(instance);
        }

        #endregion

        #region Functions for ML4004

        /// <summary>
        /// This function Configures LineRate and Reference clock - CLockSource
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="LineRate1"></param>
        /// <param name="LineRate2"></param>
        /// <returns></returns>
        private static int apiLineRateConfiguration_4054(byte instance, double LineRate1, double LineRate2)
        {
            // Both line rates are passed together.
            return api_LineRateConfiguration_4054(instance, LineRate1, LineRate2);
        }

        /// <summary>
        /// This function Configures Reference clock for ML4004
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="TriggerOut"></param>
        /// <param name="MonitorSetting"></param>
        /// <param name="CDRchannel"></param>
        /// <param name="CDRRate"></param>
        /// <returns></returns>
        private static int apiClockOut4054(byte instance, int TriggerOut, int MonitorSetting, int CDRchannel, int CDRRate)
        {
            // The four settings are ints passed by position.
            return api_ClockOut4054(instance, TriggerOut, MonitorSetting, CDRchannel, CDRRate);
        }

        #endregion

        #endregion

        #region ReferenceClock:TX403b_HVMUX

        #region CommonFunctions

        #region LineRateConfiguration
        /// <summary>
        /// This function configurates and generates 28G to 40G line rates
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="linerate"></param>
        /// <param name="clockSource"></param>
        /// <returns></returns>
        private static bool apiLineRateConfigurationBert3B(byte instance, double linerate, int clockSource)
        {
            // linerate is forwarded without a range check here.
            return api_LineRateConfigurationBert3B(instance, linerate, clockSource);
        }

        /// <summary>
        /// This function Configures clock out for ml403b when it is used a stand alone board on putting on HD1 & HD2
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="clockIndex"></param>
        /// <param name="ReferenceClockOutRate"></param>
        /// <returns></returns>
        private static bool apiClockOut3b(byte instance, int clockIndex, int ReferenceClockOutRate)
        {
            // Both arguments are ints passed by position.
            return api_ClockOut3b(instance, clockIndex, ReferenceClockOutRate);
        }
        #endregion

        #endregion

        #endregion

        #region ReferenceClock:TDArev_B

        /// <summary>
        /// This Function configures clock out for the dynamic stresseres
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="ClockInSource"></param>
        /// <param name="ClockOutSource"></param>
        /// <param name="ClockOutDividers"></param>
        /// <returns></returns>

        private static bool apiClockOutTDArevB(byte instance, int ClockInSource, int ClockOutSource, int ClockOutDividers)
        {
            // The three clock settings are ints passed by position.
            return api_ClockOutTDArevB(instance, ClockInSource, ClockOutSource, ClockOutDividers);
        }

        #endregion

        #region PLL Control

        /// <summary>
        /// This function configures the remote PLL 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="VCOFrequency"></param>
        /// <returns></returns>
        private static int apiSetVCOFrequency(byte instance, double VCOFrequency)
        {
            // This returns an int, while apiSetVCOFrequencyIn returns a bool.
            return api_SetVCOFrequency(instance, VCOFrequency);
        }

        private static bool apiSetVCOFrequencyIn(byte instance, double VCOFrequencyIn)
        {
            // VCOFrequencyIn is forwarded unchanged.
            return api_SetVCOFrequencyIn(instance, VCOFrequencyIn);
        }

        #endregion
        #region FM Control

        /// <summary>
        /// This function Enables or Disables the FM output
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="FM_Status"></param>
        /// <returns></returns>
        private static int apiEnable_DisableFM(byte instance, int FM_Status)
        {
            // FM_Status is an int.
            return api_Enable_DisableFM(instance, FM_Status);
        }

        /// <summary>
        /// This function sets the Freqeuncy to FM modulation
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="FM_Frequency"></param>
        /// <returns></returns>
        private static int apiSetFMFrequency(byte instance, double FM_Frequency)
        {
            // FM_Frequency is a double.
            return api_SetFMFrequency(instance, FM_Frequency);
        }

        /// <summary>
        /// This function sets the Amplitude for the FM modulation
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="FM_Amplitdue"></param>
        /// <returns></returns>
        private static int apiSetFMAmplitdue(byte instance, int FM_Amplitdue)
        {
            // FM_Amplitdue is an int, forwarded unchanged.
            return api_SetFMAmplitdue(instance, FM_Amplitdue);
        }

        /// <summary>
        /// This function loads the default clock source calibration and FM_Calibration values
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static int apiClockSource_LoadDefaultCalibration(byte instance)
        {
            // The int return is the status.
            return api_ClockSource_LoadDefaultCalibration(instance);
        }

        /// <summary>
        /// This function is to Save FM calibration values
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Version"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static int apiSaveFMCalibrationValues(byte instance, double Version, double[] Data)
        {
            // Data is passed as an array reference.
            return api_SaveFMCalibrationValues(instance, Version, Data);
        }

        /// <summary>
        /// This function optmizes the FM frequency to give the desired jitter amplitude
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="MinMax"></param>
        /// <returns></returns>
        private static int apiEnableFMFrequencyCalibration(byte instance, double[] MinMax)
        {
            // MinMax is passed as an array reference.
            return api_EnableFMFrequencyCalibration(instance, MinMax);
        }

        private static int apiDisableFMFrequencyCalibration(byte instance)
        {
            // This takes only the instance.
            return api_DisableFMFrequencyCalibration(instance);
        }
        #endregion
        #endregion




        #region GetMaxEyeScale
        /// <summary>
        /// This function sets channel and gets the known Margin values. 
        /// (57) -- Maximum scale margined eye diagram using SetMarginScale() limits should use (0x00) to (0x57)
        /// Margin should be used for eye scale margining - limit of -57 to 57 (Y direction of Eye scale)
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Margin"></param>
        private static void apiGetEyeScale(byte instance, int Channel, ref double Margin)
        {
            // The call's result is not passed back because this wrapper returns void. Margin,
            // passed by ref, is the only output.
            api_GetEyeScale(instance, Channel, ref Margin);
        }
        #endregion

        #region Setting the Attenuator
        /// <summary>
        /// This function is to set attenuation value dB
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Attenuator_dB"></param>
        private static void apiSetAttenuator(byte instance, int Channel, double Attenuator_dB)
        {
            // This wrapper returns void, so the caller gets no success flag back.
            api_SetAttenuator(instance, Channel, Attenuator_dB);
        }

        #endregion

        #region Configure:: BUJ_Bounded_Uncorrelated_Jitter
        /// <summary>
        /// This function enables the bounded uncorrelated jitter
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="status"></param>
        private static void apiEnableBUJ(byte instance, int channel, int status)
        {
            // This returns void, so no status reaches the caller. status is an int, not a bool.
            api_EnableBUJ(instance, channel, status);
        }

        /// <summary>
        /// This function sets the BUJ frequency
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="frequency"></param>
        private static void apiSetBUJfreq(byte instance, int channel, int frequency)
        {
            // frequency is an int, so fractional frequencies cannot be passed, unlike the double
            // used by apiSetPMFrequency.
            api_SetBUJfreq(instance, channel, frequency);
        }

        /// <summary>
        /// This function sets the BUJ amplitude
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="amplitude"></param>
        private static void apiSetBUJamplitude(byte instance, int channel, int amplitude, int index)
        {
            // index is forwarded alongside amplitude. No status comes back.
            api_SetBUJamplitude(instance, channel, amplitude, index);
        }

        #endregion

        #endregion

        #region Configure:: Avago Equaliser, DSP and GMUX

        #region BUJ_Deterministic_Jitter_Component_Calibration

        /// <summary>
        /// This function optimizes the value needed to get the required BUJ value
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="MinMax"></param>
        /// <returns></returns>
        private static int apiOptimizedBUJ(byte instance, int Channel, double[] MinMax)
        {
            // MinMax is passed as an array reference.
            return api_OptimizedBUJ(instance, Channel, MinMax);
        }

        /// <summary>
        /// This function reads values from a saved file.
        /// If there is no file, then it will be created.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <returns></returns>
        private static int apiUnOptimizedBUJ(byte instance, int Channel)
        {
            // The int return is the status.
            return api_UnOptimizedBUJ(instance, Channel);
        }

        /// <summary>
        /// This function saves the BUJ calibration values. This function is used
        /// when calibration is done. It overwrites the file saved in the pc.
        /// If the file does not exists, it will create new file.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Channel"></param>
        /// <param name="Version"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static int apiSaveBUJCalibrationValues(byte instance, int Channel, double Version, double[] Data)
        {
            // Data is passed as an array reference.
            return api_SaveBUJCalibrationValues(instance, Channel, Version, Data);
        }

        #endregion

        /// <summary>
        /// This function provides a valid Skew value to compression EQ Test
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        private static double apiGetSkewOptimizedValue(byte instance, int channel)
        {
            // The skew comes back as the return value itself.
            return api_GetSkewOptimizedValue(instance, channel);
        }

        /// <summary>
        /// This function configures the RX single ended or differential mode
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="RxSingleEnded"></param>
        private static void apiSetAvagoRxConnectionStatus(byte instance, int channel, bool RxSingleEnded)
        {
            // This takes a bool where many other mode setters take an int. No status comes back.
            api_SetAvagoRxConnectionStatus(instance, channel, RxSingleEnded);
        }

        /// <summary>
        /// This function set Continuous Time Liner Equaliser
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="linerate"></param>
        private static void apiSetAvagoCTLEvalue(byte instance, int channel, double linerate)
        {
            // The CTLE setting is driven by linerate alone. No status comes back.
            api_SetAvagoCTLEvalue(instance, channel, linerate);
        }

        /// <summary>
        /// This function will enable coarse tuning
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        private static void apiCoarseTuning(byte instance, int channel)
        {
            // No status comes back, so the caller cannot tell whether tuning started.
            api_CoarseTuning(instance, channel);
        }

        /// <summary>
        /// This function will halt tuning, halt coarse or halt Continuous tuning
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        private static void apiHaltTuning(byte instance, int channel)
        {
            // No status comes back.
            api_HaltTuning(instance, channel);
        }

        /// <summary>
        /// This function will enable Fine tuning
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        private static void apiFineTuning(byte instance, int channel)
        {
            // No status comes back.
            api_FineTuning(instance, channel);
        }

        /// <summary>
        /// This function enables continuous tuning
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        private static void apiContinuousTuning(byte instance, int channel)
        {
            // No status comes back.
            api_ContinuousTuning(instance, channel);
        }

        #endregion

        #region FPGA Registers

        #region Address : 0x5109

        /// <summary>
        /// This function writes the length pattern to the BERT
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="Data"></param>
        private static void apiFPGA_Write_PatternLength(byte instance, int channel, ushort Data)
        {
            // Data is a ushort, so the pattern length written is limited to 0 to 65,535. There is
            // no return value, so the caller cannot tell whether the write succeeded.
            api_FPGA_Write_PatternLength(instance, channel, Data);
        }

        /// <summary>
        /// This function reads the length pattern from the BERT
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static int apiFPGA_Read_PatternLength(byte instance, int channel, ref ushort Data)
        {
            // Data receives the value through ref. The int return is separate from the length
            // read.
            return api_FPGA_Read_PatternLength(instance, channel, ref Data);
        }

        #endregion


        #region Address : 0x5003 -- LSW, 0x5005 -- 2nd (0x5003), 0x5007 -- 3rd(0x5005), 0x5009 -- MSW (0x5007).

        /// <summary>
        /// This function passes the each 16 bit value for ecommendation
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="mode"></param>
        /// <param name="Pattern"></param>
        /// <returns></returns>
        private static int apiFPGA_Pattern_Data(byte instance, int channel, int mode, ref ulong Pattern)
        {
            // Pattern is a ulong, so it carries four 16-bit words. For example, 0x0123456789ABCDEF
            // splits into 0xCDEF (lowest word), 0x89AB, 0x4567 and 0x0123 (highest word). Because
            // it is passed by ref, the caller's variable can be read or replaced depending on
            // mode.
            return api_FPGA_Pattern_Data(instance, channel, mode, ref Pattern);
        }

        #endregion

        #region Address : 0x500B

        /// <summary>
        /// This function configures the clock divider output
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="channel"></param>
        /// <param name="mode"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private static int apiFPGA_Clk_Output_Divider(byte instance, int channel, int mode, ref ushort Data)
        {
            // Data is by ref, so depending on mode it can carry a value in, out, or both.
            return api_FPGA_Clk_Output_Divider(instance, channel, mode, ref Data);
        }
        #endregion

        #endregion

        #region Configure BERT for MultiLevelPAM data

        #region ML407A_Gearbox

        /// <summary>
        /// This function is used to enable the system deep loop back on the gearbox
        /// </summary>
        /// <param name="instance"></param>
        private static void apiEnable_Deep_System_Loopback_GB2(byte instance)
        {
            // No status comes back.
            api_Enable_Deep_System_Loopback_GB2(instance);
        }

        /// <summary>
        ///  This function is used to disable the deep system loopback for gearbox
        /// </summary>
        /// <param name="instance"></param>
        private static void apiDisable_Deep_System_Loopback_GB2(byte instance)
        {
            // No status comes back.
            api_Disable_Deep_System_Loopback_GB2(instance);
        }
        #endregion

        #region 4004_HVMUX_Pam4 User defined file

        private static bool apiSetPAM4UserDefinedPattern(byte instance, int channel, string pattern, UserDefinedFileFormat fileFormat)
        {
            // pattern is a string and is forwarded with its fileFormat unchanged.
            return api_SetPAM4UserDefinedPattern(instance, channel, pattern, fileFormat);
        }

        private static int apiVPeakEnable(byte instance, int channel, int status)
        {
            // status is an int, and the int return is the status.
            return api_VPeakEnable(instance, channel, status);
        }

        #endregion

        /// <summary>
        /// This function is to read the SER in the real time 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Symbols"></param>
        /// <returns></returns>
        public static int apiReadSER(byte instance, ulong[] Symbols)
        {
            // Unlike every other wrapper here, this one is public, so code outside the class can
            // reach the native SER read directly. Symbols is passed as an array reference, so
            // results land in the caller's array. Nothing is allocated here, and the caller
            // decides the length.
            return API_ReadSER(instance, Symbols);
        }

        #endregion

        #endregion

        #region All SFP Functions

        #region Read/Write

        /// <summary>
        /// This function reads the slave address from the SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="SlaveAddress"></param>
        /// <returns></returns>
        private static bool apiSFP_ReadSlaveAddress(byte instance, ref int SlaveAddress)
        {
            // SlaveAddress receives the value by ref.
            return api_SFP_ReadSlaveAddress(instance, ref SlaveAddress);
        }

        /// <summary>
        /// This function sets the SFP slave address
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="SlaveAddress"></param>
        /// <returns></returns>
        private static bool apiSFP_SetSlaveAddress(byte instance, int SlaveAddress)
        {
            // SlaveAddress is an int.
            return api_SFP_SetSlaveAddress(instance, SlaveAddress);
        }

        /// <summary>
        /// This function sets the Address of the SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Register"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static bool apiSFP_SetRegister(byte instance, ushort Register, ushort Value)
        {
            // Register and Value are ushorts.
            return api_SFP_SetRegister(instance, Register, Value);
        }

        /// <summary>
        /// This function reads register value from SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Register"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static bool apiSFP_GetRegister(byte instance, ushort Register, ref ushort Value)
        {
            // Value receives the register by ref.
            return api_SFP_GetRegister(instance, Register, ref Value);
        }

        #endregion

        #region SFP Mode

        /// <summary>
        /// This function reads the TX Fault from the SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool apiSFP_TXFaultStatus(byte instance)
        {
            // Only the bool result is passed back.
            return api_SFP_TXFaultStatus(instance);
        }

        /// <summary>
        /// This function reads the LOS from the SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool apiSFP_RXLOSStatus(byte instance)
        {
            // Only the bool result is passed back.
            return api_SFP_RXLOSStatus(instance);
        }

        /// <summary>
        /// This function enables or disables the TX
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Mode"></param>
        /// <returns></returns>
        private static bool apiSFP_TXDisable(byte instance, int Mode)
        {
            // Mode is an int.
            return api_SFP_TXDisable(instance, Mode);
        }

        /// <summary>
        /// This function checks if the module is plugged or not
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static bool apiSFP_ModulePresent(byte instance)
        {
            // Only the bool result is passed back.
            return api_SFP_ModulePresent(instance);
        }

        /// <summary>
        /// This fucntion selects the different speed to SFP with Rx RS0
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private static bool apiSFP_RS0RateSelect(byte instance, int mode)
        {
            // mode is an int.
            return api_SFP_RS0RateSelect(instance, mode);
        }

        /// <summary>
        /// This fucntion selects the different speed to SFP with Rx RS1
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private static bool apiSFP_RS1RateSelect(byte instance, int mode)
        {
            // mode is an int.
            return api_SFP_RS1RateSelect(instance, mode);
        }
        #endregion

        #region SFP Monitors

        /// <summary>
        /// This function reads the temperature from the SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Temperature"></param>
        /// <returns></returns>
        private static bool apiSFP_GetTemperature(byte instance, ref double Temperature)
        {
            // Temperature receives the value by ref.
            return api_SFP_GetTemperature(instance, ref Temperature);
        }

        /// <summary>
        /// This function reads the supply voltage from the SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Voltage"></param>
        /// <returns></returns>
        private static bool apiSFP_GetVolt_sens(byte instance, ref double Voltage)
        {
            // Voltage receives the value by ref.
            return api_SFP_GetVolt_sens(instance, ref Voltage);
        }

        /// <summary>
        /// This function reads the supply current from the SFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Current"></param>
        /// <returns></returns>
        private static bool apiSFP_GetCurrent_sens(byte instance, ref double Current)
        {
            // Current receives the value by ref.
            return api_SFP_GetCurrent_sens(instance, ref Current);
        }
        #endregion

        #endregion

        #region All XFP Functions

        #region Read/Write

        /// <summary>
        /// This function sets the XFP Register with given values
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Register"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static bool apiXFP_SetRegister(byte instance, ushort Register, ushort Value)
        {
            // Register and Value are ushorts.
            return api_XFP_SetRegister(instance, Register, Value);
        }

        /// <summary>
        /// This function returns the value at XFP Register
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Register"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static bool apiXFP_GetRegister(byte instance, ushort Register, ushort[] Value)
        {
            // Value is a ushort array filled in place, unlike the single ref value used by
            // apiSFP_GetRegister.
            return api_XFP_GetRegister(instance, Register, Value);
        }

        #endregion

        #region XFP Mode

        /// <summary>
        /// This function interrupts the XFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool apiXFP_Interrupt(byte instance, ushort data)
        {
            // data is a ushort.
            return api_XFP_Interrupt(instance, data);
        }

        /// <summary>
        /// This function reads the received loss of signal status from XFP
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static int apiXFP_RXLOSStatus(byte instance)
        {
            // This returns an int, while the SFP counterpart returns a bool.
            return api_XFP_RXLOSStatus(instance);
        }

        /// <summary>
        /// This function reads the XFP Fault
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static int apiXFP_TXFaultStatus(byte instance)
        {
            // This returns an int, while the SFP counterpart returns a bool.
            return api_XFP_TXFaultStatus(instance);
        }

        /// <summary>
        /// This fucntion check weather the XFP module is inserted or not
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private static int apiXFP_ModulePresent(byte instance)
        {
            // This returns an int, while the SFP counterpart returns a bool.
            return api_XFP_ModulePresent(instance);
        }

        /// <summary>
        /// This function Enables or Disables the TX output
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Mode"></param>
        /// <returns></returns>
        private static bool apiXFP_TXDisable(byte instance, int Mode)
        {
            // Mode is an int.
            return api_XFP_TXDisable(instance, Mode);
        }

        /// <summary>
        /// This function used to select the module type of the XFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Mode"></param>
        /// <returns></returns>
        private static int apiXFP_ModuleSelection(byte instance, int Mode)
        {
            // Mode is an int.
            return api_XFP_ModuleSelection(instance, Mode);
        }

        /// <summary>
        /// This function Enables or Disables XFP PowerDown
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Mode"></param>
        /// <returns></returns>
        private static int apiXFP_PowerDown(byte instance, int Mode)
        {
            // Mode is an int.
            return api_XFP_PowerDown(instance, Mode);
        }

        #endregion

        #region XFP Monitors

        /// <summary>
        /// This function reads voltage sense from XFP
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="mode"></param>
        /// <param name="Voltage"></param>
        /// <returns></returns>
        private static bool apiXFP_GetVolt_sens(byte instance, int mode, double[] Voltage)
        {
            // Voltage is an array filled in place.
            return api_XFP_GetVolt_sens(instance, mode, Voltage);
        }

        #endregion

        #endregion

        #region QDD I2C Control Interface (SFF-8679, SFF-8634)

        #region Read/Write

        /// <summary>
        /// Set and get the status of QDD pin
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Module"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private static bool apiQDD_MODPRS(byte instance, int Module, ref bool status)
        {
            // status is by ref, so it can carry a value in and out.
            return api_QDD_MODPRS(instance, Module, ref status);
        }

        /// <summary>
        /// Set and get the status of QDD pin
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Module"></param>
        /// <param name="asserted"></param>
        /// <returns></returns>
        private static bool apiQDD_LPMODE(byte instance, int Module, bool asserted)
        {
            // asserted is a bool.
            return api_QDD_LPMODE(instance, Module, asserted);
        }

        /// <summary>
        /// Set and get the status of QDD pin
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Module"></param>
        /// <param name="asserted"></param>
        /// <returns></returns>
        private static bool apiQDD_RESET(byte instance, int Module, bool asserted)
        {
            // asserted is a bool.
            return api_QDD_RESET(instance, Module, asserted);
        }

        /// <summary>
        /// Set and get the status of QDD pin
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="Module"></param>
        /// <param name="asserted"></param>
        /// <returns></returns>
        private static bool apiQDD_MODSEL(byte instance, int Module, bool asserted)
        {
            // asserted is a bool.
            return api_QDD_MODSEL(instance, Module, asserted);
        }
        #endregion

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion
    }

}
