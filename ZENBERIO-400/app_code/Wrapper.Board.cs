/*
 * Gives the Wrapper class its board operations, each a thin call into a matching lower-level api_,
 * api or API_ routine. The private static methods near the top pass their arguments through
 * unchanged, take an explicit instance byte and hold no lock. The public methods pass the class's
 * own classInstance and hold FenlatoFrameVariables.ConnectionLockMonitor around the call, so calls
 * made through those paths run one at a time. The bathtub, histogram and BER readers do more: they
 * fill fixed 1024-entry buffers, may run a dual-Dirac pass over them, then copy a board-dependent
 * or mode-dependent number of points into ZedGraph PointPairLists.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using Microsoft.Win32;
using System.Windows;
using System.Runtime.InteropServices;
using ML;
using System.Threading;

namespace OBSATIA.app_code
{
    public partial class Wrapper
    {
        #region 4054_400 API wrappers

        //=================  QDD ======================================
        private static Boolean apiQDD_IntL(byte instance, int Module, ref Boolean status)
        {
            // Passes the call to api_QDD_IntL unchanged. None of the private static wrappers in
            // this file take FenlatoFrameVariables.ConnectionLockMonitor, so a caller that must
            // not interleave with the locked public methods has to hold that lock itself.
            return api_QDD_IntL(instance, Module, ref status);
        }

        private static Boolean apiQDD_Get_VCCTX(byte instance, int Module, ref double Data)
        {
            // Module selects which QDD module is read; the reading comes back through the ref
            // argument and the Boolean result is passed back as returned.
            return api_QDD_Get_VCCTX(instance, Module, ref Data);
        }

        private static Boolean apiQDD_Get_VCCRX(byte instance, int Module, ref double Data)
        {
            return api_QDD_Get_VCCRX(instance, Module, ref Data);
        }

        private static Boolean apiQDD_GetVCC(byte instance, int Module, ref double Data)
        {
            // The plain VCC and VCC1 readers follow the same shape as the TX and RX readers above:
            // module in, measured value out through Data.
            return api_QDD_GetVCC(instance, Module, ref Data);
        }

        private static Boolean apiQDD_GetVCC1(byte instance, int Module, ref double Data)
        {
            return api_QDD_GetVCC1(instance, Module, ref Data);
        }

        private static Boolean apiQDD_GetVolt_sens(byte instance, ref double Voltage, int module)
        {
            // The argument order here is reference first, then module, the reverse of the other
            // QDD readers, and it matches the order api_QDD_GetVolt_sens takes.
            return api_QDD_GetVolt_sens(instance, ref Voltage, module);
        }

        private static Boolean apiQDD_ReadI2C(byte instance, int address, ref double Data)
        {
            // address is an int in both QDD I2C helpers, while the OSFP I2C helpers further down
            // take a ushort; the data value travels as a double in both directions.
            return api_QDD_ReadI2C(instance, address, ref Data);
        }
        private static Boolean apiQDD_WriteI2C(byte instance, int address, double Data)
        {
            return api_QDD_WriteI2C(instance, address, Data);
        }
        private static int apiLineRateConfiguration_4044B(byte instance, double linerate, int clocksource, int Eyemode, int precoding, int graymapping, int FECEnable, int FECType, int side)
        {
            // Returns the int result of api_LineRateConfiguration_4044B unchanged rather than a
            // Boolean, so callers must interpret that code themselves; every setting is passed as
            // a raw number with no range check.
            return api_LineRateConfiguration_4044B(instance, linerate, clocksource, Eyemode, precoding, graymapping, FECEnable, FECType, side);
        }

        private static Boolean apiClockOut4044B(byte instance, int TriggerOut, int RateDivider)
        {
            // TriggerOut and RateDivider are passed through as given; no check is made on the
            // divider value here.
            return api_ClockOut4044B(instance, TriggerOut, RateDivider);
        }
        private static Boolean apiSetTxUserPatternVega(byte instance, int channel, uint UserDefinedPatternLo, uint UserDefinedPatternMid)
        {
            // The user pattern is split into two 32-bit words, Lo and Mid, unlike the 64-bit
            // pattern setters further down.
            return api_SetTxUserPatternVega(instance, channel, UserDefinedPatternLo, UserDefinedPatternMid);
        }
        //============================== CFP =========================
        private static bool apiCFP_4054_TXDIS(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            // Read_Write picks whether the pin state is read or set, which is why status is ref:
            // the same argument can carry a value in or out.
            return API_CFP_4054_TXDIS(instance, Read_Write, index, ref status);
        }
        private static bool apiCFP_4054_MODLP(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            return API_CFP_4054_MODLP(instance, Read_Write, index, ref status);
        }
        private static bool apiCFP_4054_MODSEL(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            return API_CFP_4054_MODSEL(instance, Read_Write, index, ref status);
        }
        private static bool apiCFP_4054_MODRST(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            return API_CFP_4054_MODRST(instance, Read_Write, index, ref status);
        }
        private static bool apiCFP_4054_RXLOS(byte instance, ushort index, ref bool status)
        {
            // Status-only signals such as RXLOS, MODABS and GLBAlarm take no Read_Write flag;
            // their state comes back through status alone.
            return API_CFP_4054_RXLOS(instance, index, ref status);
        }
        private static bool apiCFP_4054_MODABS(byte instance, ushort index, ref bool status)
        {
            return API_CFP_4054_MODABS(instance, index, ref status);
        }
        private static bool apiCFP_4054_GLBAlarm(byte instance, ushort index, ref bool status)
        {
            return API_CFP_4054_GLBAlarm(instance, index, ref status);
        }
        private static bool apiCFP_4054_Voltage(byte instance, ushort index, ref double voltage)
        {
            // The voltage and current readers return their measurement through the ref double and
            // pass the call's Boolean through.
            return API_CFP_4054_Voltage(instance, index, ref voltage);
        }
        private static bool apiCFP_4054_Current(byte instance, ushort index, ref double current)
        {
            return API_CFP_4054_Current(instance, index, ref current);
        }
        private static bool apiQDD_4054_MODINIT(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            // QDD control signals (MODINIT, MODSEL, MODRST) use the same Read_Write plus ref
            // status pattern as the CFP group above.
            return API_QDD_4054_MODINIT(instance, Read_Write, index, ref status);
        }
        private static bool apiQDD_4054_MODSEL(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            return API_QDD_4054_MODSEL(instance, Read_Write, index, ref status);
        }
        private static bool apiQDD_4054_MODRST(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            return API_QDD_4054_MODRST(instance, Read_Write, index, ref status);

        }
        private static bool apiQDD_4054_INT(byte instance, ushort index, ref bool status)
        {
            return API_QDD_4054_INT(instance, index, ref status);
        }
        private static bool apiQDD_4054_MODPRS(byte instance, ushort index, ref bool status)
        {
            return API_QDD_4054_MODPRS(instance, index, ref status);
        }
        private static bool apiQDD_4054_Voltage(byte instance, ushort index, ref double voltage)
        {
            return API_QDD_4054_Voltage(instance, index, ref voltage);
        }
        private static bool apiQDD_4054_VCCCurrent(byte instance, ushort index, ref double current)
        {
            // The wrapper name reads VCCCurrent but the call goes to API_QDD_4054_VCC_Current; the
            // VCC1, VCCTX and VCCRX readers below map the same way.
            return API_QDD_4054_VCC_Current(instance, index, ref current);
        }

        private static bool apiQDD_4054_VCC1Current(byte instance, ushort index, ref double current)
        {
            return API_QDD_4054_VCC1_Current(instance, index, ref current);
        }
        private static bool apiQDD_4054_VCCTXCurrent(byte instance, ushort index, ref double current)
        {
            return API_QDD_4054_VCCTX_Current(instance, index, ref current);
        }
        private static bool apiQDD_4054_VCCRXCurrent(byte instance, ushort index, ref double current)
        {
            return API_QDD_4054_VCCRX_Current(instance, index, ref current);
        }
        private static bool apiWriteValueToEEPROM(byte instance, ushort address, ushort data)
        {
            // Writes one 16-bit data word at a 16-bit address; the reader below returns its word
            // through ref data.
            return API_WriteValueToEEPROM(instance, address, data);
        }
        private static Boolean apiReadValueFromEEPROM(byte instance, ushort address, ref ushort data)
        {
            return API_ReadValueFromEEPROM(instance, address, ref data);
        }
        private static Boolean apiReadAdapterType_4054(byte instance, ref ushort data)
        {
            // The adapter type comes back as a single ushort through data.
            return API_ReadAdapterType_4054(instance, ref data);
        }
        private static Boolean apiSaveOptimalSettings(byte instance, int channel, int mode, double[] data)
        {
            // data is an array, so the routine receives the caller's own array object; the caller
            // sizes and fills it for the given channel and mode.
            return api_SaveOptimalSettings(instance, channel, mode, data);
        }

        private static Boolean apiReadOptimalSettings(byte instance, int channel, int mode, double[] data)
        {
            // data has no ref here: the caller allocates the array beforehand, and any values the
            // routine stores are seen in that same array object.
            return api_ReadOptimalSettings(instance, channel, mode, data);
        }
        private static Boolean apiReadTXLock(byte instance, int index, ref bool status)
        {
            // index is an int here, while the CFP, QDD and OSFP signal wrappers take a ushort
            // index.
            return API_ReadTXLock(instance, index, ref status);
        }

        private static Boolean apiReSyncRX(byte instance, int index)
        {
            return API_ReSyncRX(instance, index);
        }
        //============================== OSFP =========================
        private static bool apiOSFP_4054_MODLP(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            // The OSFP group offers low-power, reset, interrupt, presence, voltage, VCC current
            // and I2C access with the same Read_Write and ref status conventions as the QDD group.
            return API_OSFP_4054_MODLP(instance, Read_Write, index, ref status);
        }

        private static bool apiOSFP_4054_MODRST(byte instance, byte Read_Write, ushort index, ref bool status)
        {
            return API_OSFP_4054_MODRST(instance, Read_Write, index, ref status);
        }

        private static bool apiOSFP_4054_INT(byte instance, ushort index, ref bool status)
        {
            return API_OSFP_4054_INT(instance, index, ref status);
        }

        private static bool apiOSFP_4054_MODPRS(byte instance, ushort index, ref bool status)
        {
            return API_OSFP_4054_MODPRS(instance, index, ref status);
        }

        private static bool apiOSFP_4054_Voltage(byte instance, ushort index, ref double voltage)
        {
            return API_OSFP_4054_Voltage(instance, index, ref voltage);
        }

        private static bool apiOSFP_4054_VCCCurrent(byte instance, ushort index, ref double current)
        {
            // The wrapper name reads VCCCurrent but the call goes to API_OSFP_4054_VCC_Current.
            return API_OSFP_4054_VCC_Current(instance, index, ref current);
        }

        private static bool apiOSFP_4054_ReadI2C(byte instance, ushort Address, ref double data)
        {
            // Unlike the QDD I2C helpers, the OSFP address is a ushort; the value read still comes
            // back as a double.
            return API_OSFP_4054_ReadI2C(instance, Address, ref data);
        }

        private static bool apiOSFP_4054_WriteI2C(byte instance, ushort Address, double data)
        {
            return API_OSFP_4054_WriteI2C(instance, Address, data);
        }
        #endregion
        //---------------APIs defined to automate jitter calculations ---------------------------
        private static Boolean apiTap0(byte instance, int channel, int value)
        {
            // Each Tap method sets one numbered tap value for a channel; Tap0 to Tap6 differ only
            // in which api_Tap routine they call.
            return api_Tap0(instance, channel, value);
        }
        private static Boolean apiTap1(byte instance, int channel, int value)
        {
            return api_Tap1(instance, channel, value);
        }
        private static Boolean apiTap2(byte instance, int channel, int value)
        {
            return api_Tap2(instance, channel, value);
        }
        private static Boolean apiTap3(byte instance, int channel, int value)
        {
            return api_Tap3(instance, channel, value);
        }
        private static Boolean apiTap4(byte instance, int channel, int value)
        {
            return api_Tap4(instance, channel, value);
        }
        private static Boolean apiTap5(byte instance, int channel, int value)
        {
            return api_Tap5(instance, channel, value);
        }
        private static Boolean apiTap6(byte instance, int channel, int value)
        {
            return api_Tap6(instance, channel, value);
        }
        public double GetAPIRev()
        {
            // Even this read of the API revision holds the shared lock, so it cannot interleave
            // with board traffic from other locked calls.
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiGetAPIRev();
            }
        }
        public bool Connect(string ipAddress)
        {
            // IP is stored before the lock is taken and before apiConnect runs, so it holds the
            // requested address even when the connection attempt fails.
            IP = ipAddress;
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiConnect(classInstance, ipAddress);
            }
        }
        public bool Disconnect()
        {
            return apiDisconnect(classInstance);
        }
        public int ReadBoardID()
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiReadBoardID(classInstance);
            }
        }
        public int ReadBoardSN()
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiReadBoardSN(classInstance);
            }
        }
        public UInt64 ReadSerialNumber(ref SerialNumberVersion Serial_NumberVersion)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Data starts at 0, so a read that writes nothing yields a serial number of 0; the
                // Boolean-style result of apiReadSerialNumber is not checked.
                UInt64 Data = 0;
                int snVersion = 0;
                apiReadSerialNumber(classInstance, ref Data, ref snVersion);
                // snVersion also starts at 0, so an untouched value maps to old; any nonzero
                // value, for example 1 or 2, maps to New.
                Serial_NumberVersion = snVersion == 0 ? SerialNumberVersion.old : SerialNumberVersion.New;
                return Data;
            }
        }
        public int WriteBoardSN(int boardSN)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The int from apiWriteBoardSN is returned as is; the new serial is not read back
                // here.
                return apiWriteBoardSN(classInstance, boardSN);
            }
        }
        public double ReadFirmwareRevision()
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiReadFirmwareRevision(classInstance);
            }
        }
        public int ReadAvogoDividerCalibration(int Channel, double LineRate)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Channel and LineRate are passed through; the int result is the routine's own
                // value.
                return apiReadAvogoDividerCalibration(classInstance, Channel, LineRate);
            }
        }
        public bool ConfigureApplication(string saveConfig, string saveBathtub, string saveEye,int saveBathtubEnable,int saveEyeEnable)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The three strings and two enable flags are passed straight to
                // apiConfigureApplication; nothing here checks that the paths exist.
                return apiConfigureApplication(classInstance, saveConfig, saveBathtub, saveEye,saveBathtubEnable,saveEyeEnable);
            }
        }
        public bool AccessBoardRegister(ushort Read_Write, ushort Index, ushort Reg, ref ushort Data)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Read_Write arrives as a ushort but is narrowed to byte, so only its low eight
                // bits reach the call: 256 arrives as 0 and 257 as 1.
                return apiAccessBoardRegister(classInstance, (byte)Read_Write, Index, Reg, ref Data);
            }
        }
        public bool RestoreAllConfig()
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiRestoreAllConfig(classInstance);
            }
        }
        public bool ClockOut(int channel, int clockIndex)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // ClockOut, ClockOut39B and ClockOut4439 differ in which routine they call and
                // which extra settings they pass; all return the routine's Boolean.
                return apiClockOut(classInstance, channel, clockIndex);
            }
        }
        public bool ClockOut39B(int channel)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiClockOut39B(classInstance, channel);
            }
        }
        public bool ClockOut4439(int channel, int RateOver)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiClockOut4439(classInstance, channel, RateOver);
            }
        }
        public bool LineRateConfiguration(double lineRate, int ClockSource)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // LineRateConfiguration and the 39EVB variant take the same two arguments and
                // differ only in the routine they call.
                return apiLineRateConfiguration(classInstance, lineRate, ClockSource);
            }
        }
        public bool LineRateConfiguration39EVB(double lineRate, int ClockSource)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiLineRateConfiguration39EVB(classInstance, lineRate, ClockSource);
            }
        }
        public bool LineRateConfiguration_04(double lineRate, EyeMode_ML4004 EyeMode, int GrayMapping, int PRECoding, int BER_FECMode, int ClockSource, FECMode FECOperationMode, int HostSide, int HostAndLine)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // EyeMode and FECOperationMode are enums converted to their integer values; the
                // other settings are passed as raw ints.
                return apiLineRateConfiguration_04(classInstance, lineRate, (int)EyeMode, GrayMapping, PRECoding, BER_FECMode, ClockSource, (int)FECOperationMode, HostSide, HostAndLine);
            }
        }
        public int LineRateConfiguration_Polarise(double linerate, EyeMode_ML4004 EyeMode, int GrayMapping, int PRECoding, int VGAtracking, int clockSource, int ClockType, int divider, int FEC, int FECmode, int IEEEmode)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Here EyeMode is passed as the enum itself rather than cast to int, and the int
                // result is returned unchanged.
                return apiLineRateConfiguration_Polarise(classInstance, linerate, EyeMode, GrayMapping, PRECoding, VGAtracking, clockSource, ClockType, divider, FEC, FECmode, IEEEmode);
            }
        }
        public bool LineRateConfigurationBert39B(int channelIndex, double linerate1, double linerate2, int clockSource, int AvagoMultilplier_Ch1, int AvagoMultilplier_Ch2)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Two line rates and one multiplier per channel are passed together, with
                // channelIndex choosing which channel the call configures.
                return APILineRateConfigurationBert39B(classInstance, channelIndex, linerate1, linerate2, clockSource, AvagoMultilplier_Ch1, AvagoMultilplier_Ch2);

            }
        }
        public bool LineRateConfigurationBert39rv2(int channelIndex, double linerate1, double linerate2, int clockSource, int clockSource_ConfigIndex)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // This variant replaces the two multipliers with a single clock-source
                // configuration index.
                return apiLineRateConfigurationBert39Brv2(classInstance, channelIndex, linerate1, linerate2, clockSource, clockSource_ConfigIndex);
            }
        }
        public bool SetPRBSPattern(int channel, int TXpattern, int RXpattern, int txInvert, int rxInvert)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Pattern numbers and the two invert flags are plain ints passed through with no
                // range check in this wrapper.
                return apiSetPRBSPattern(classInstance, channel, TXpattern, RXpattern, txInvert, rxInvert);
            }
        }
        public bool SetTxUserPattern(int channel, UInt64 pattern)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The single-pattern setter takes one 64-bit word; the variants below split wider
                // patterns into two or three 64-bit words.
                return apiSetTxUserPattern(classInstance, channel, pattern);
            }
        }
        public bool SetTxUserPattern39B(int channel, UInt64 UserDefinedPatternMSB, UInt64 UserDefinedPatternLSB)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The pattern is split into two 64-bit halves, most significant half first in the
                // argument list.
                return apiSetTxUserPattern39B(classInstance, channel, UserDefinedPatternMSB, UserDefinedPatternLSB);
            }
        }
        public bool SetTxUserPatternPAM(int channel, UInt64 UserDefinedPatternLo, UInt64 UserDefinedPatternMid, UInt64 UserDefinedPatternHi)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // PAM patterns use three 64-bit words, Lo, Mid and Hi.
                return apiSetTxUserPatternPAM(classInstance, channel, UserDefinedPatternLo, UserDefinedPatternMid, UserDefinedPatternHi);
            }
        }
        public bool SetTxUserPatternPolaris(int channel, UInt64 UserDefinedPatternLo, UInt64 UserDefinedPatternMid, int repetition1, int repetition2)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Polaris patterns use two 64-bit words plus two repetition counts passed as plain
                // ints.
                return apiSetTxUserPatternPolaris(classInstance, channel, UserDefinedPatternLo, UserDefinedPatternMid, repetition1, repetition2);
            }
        }
        public void OutputLevel(ushort Channel, double Amplitude)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // OutputLevel, CML_OutputDriver and the two eye-level setters are void, so callers
                // get no status back from these writes.
                apiOutputLevel(classInstance, Channel, Amplitude);
            }
        }
        public void CML_OutputDriver(ushort Channel, double Amplitude)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                apiCML_OutputDriver(classInstance, Channel, Amplitude);
            }
        }
        public void InnerEyeLevel(int channel, int value)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                apiInnerEyeLevel(classInstance, channel, value);
            }
        }
        public void OutterEyeLevel(int channel, int value)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The public name is OutterEyeLevel but it calls apiOuterEyeLevel.
                apiOuterEyeLevel(classInstance, channel, value);
            }
        }
        public bool PreEmphasis(int channel, int value)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Pre- and post-emphasis return the routine's Boolean; value is passed through
                // with no range check.
                return apiPreEmphasis(classInstance, channel, value);
            }
        }
        public bool PostEmphasis(int channel, int value)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiPostEmphasis(classInstance, channel, value);
            }
        }
        public bool MainTap(int channel, int value, int mode)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // MainTap adds a mode argument that the emphasis setters do not take.
                return apiMainTap(classInstance, channel, value, mode);
            }
        }
        public bool DSPMode(int channel, int status)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // status is an int flag passed through as is.
                return apiDSPMode(classInstance, channel, status);
            }
        }
        public bool CTLESetValue(int channel, int value)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiCTLESetValue(classInstance, channel, value);
            }
        }
        public bool ReadCalibrationValues(ref double[] values)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // values is declared ref, but only the array object is passed on; the ref is never
                // used to replace it, so the caller must allocate an array of the needed size
                // beforehand.
                return apiReadCalibrationValues(classInstance, values);
            }
        }
        public bool ErrorInserationMode(int channel, ushort errorCountToInject)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // errorCountToInject is a ushort, so a single call can request at most 65535
                // errors.
                return apiErrorInserationMode(classInstance, channel, errorCountToInject);
            }
        }
        public int ErrorInsertionPolarise(int channel, int enable, int gap, int mode, int duration)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // All five settings are plain ints and the routine's int result is returned as is.
                return apiErrorInsertionPolarise(classInstance, channel, enable, gap, mode, duration);
            }
        }
        //-----------------------: Poalrise: ------------------
        public int ReadErrorCorrectionPolaris(int channelIdx,uint[] errorCorrected,int[] Blockcount)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // errorCorrected and Blockcount are caller-allocated arrays handed over as they
                // are; the method returns the routine's int.
                return apiReadErrorCorrectionPolaris(classInstance, channelIdx, errorCorrected, Blockcount);
            }
        }

        //.................................................................................
        public int ReadErrorCorrectionPolarisAll(UInt64[] BERValue, UInt64[] Corrected, UInt64[] Codewords, UInt64[] Uncorrected, int[] FEC_aligned, int[] FEC_symbol_hist_on)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // All six arrays are passed as they are; the caller sizes each one before the
                // call.
                return apiReadErrorCorrectionPolarisAll(classInstance, BERValue,  Corrected,  Codewords,  Uncorrected,  FEC_aligned,  FEC_symbol_hist_on);
            }

        }
        //..................................................................................





        public void Monitor(int Channel, MonitorEnum StatusID, ref double Data)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Channel and the StatusID enum are both narrowed to byte; the measurement comes
                // back through Data.
                apiMonitor(classInstance, (byte)Channel, (byte)StatusID, ref Data);
            }
        }

        public double TempRead(int Channel)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Returns the temperature value exactly as apiTempRead gives it.
                return apiTempRead(classInstance, Channel);
            }
        }

        public Boolean PRBSVerfication(int Channel)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return apiPRBSVerfication(classInstance, Channel);
            }
        }

        public Boolean SetBERCounter(UInt32 timerInms)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The timer is passed as an unsigned 32-bit value; nothing here converts or checks
                // it.
                return apiSetBERCounter(classInstance, timerInms);
            }
        }

        public Boolean ChangeBERPhase(int channel, Byte Phase, Byte VerticalOffset)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Phase and VerticalOffset are single bytes, so each covers 0 to 255.
                return apiChangeBERPhase(classInstance, channel, Phase, VerticalOffset);
            }
        }

        public Boolean DoInstantBER(ref double[] berValues)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // berValues is declared ref, but only the existing array is passed on; the caller
                // allocates it before the call.
                return apiDoInstantBER(classInstance, berValues);
            }
        }
        public bool GetFullSweepBathTub(int Channel, ulong PacketWaitCount, int Start, int Stop, Boolean isDualDirac, ref PointPairList bathtubPoints)
        {
            List<double> lstDjValues = new List<double>();
            Boolean djResult = true;
            // Both buffers hold 1024 entries, the most any path below copies; shorter modes use
            // only the leading slots.
            double[] timingValues = new double[1024];
            double[] BER_Values = new double[1024];

            PointPairList BathTub_Data = new PointPairList();
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // Start and Stop are narrowed to byte, so 300 arrives as 44. The sweep call's own
                // result is not checked; the method's result reflects only the dual-Dirac pass.
                apiGetFullSweepBathTub(classInstance, Channel, PacketWaitCount, (byte)Start, (byte)Stop, timingValues, BER_Values);
            }

            // The caller's list is cleared rather than replaced, so it must not be null; unlike
            // GetBathTubCurve there is no try block here to turn that into a false result.
            bathtubPoints.Clear();
            if (!isDualDirac)
            {   //In FullSweepBathTub mode with non dual-dirac, 129 points are being returned
                // djResult stays true on this path, so the method reports true whatever the sweep
                // returned.
                for (int i = 0; i < 129; i++)
                {
                    bathtubPoints.Add(timingValues[i], BER_Values[i]);
                }
            }
            else
            {
                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                {
                    // The dual-Dirac pass works on the same two buffers, so the raw sweep values
                    // are overwritten by its output.
                    djResult = apiCalculateBathtubDualDirac(classInstance, Channel, timingValues, BER_Values);
                }
                // All 1024 slots are copied whether or not djResult is true, unlike
                // GetBathTubCurve and GetVerticalBathTub, which fall back to the raw point count
                // on failure.
                for (int i = 0; i < 1024; i++)
                {
                    bathtubPoints.Add(timingValues[i], BER_Values[i]);
                }
            }

            return djResult;
        }

        public bool GetFullSweepBathTubparallel(int[] channel, ulong PacketWaitCount, int Start, int Stop, Boolean isDualDirac, ref PointPairList[] Data)
        {

           return false;
        }
        public Boolean ReadRJDJ(int Channel, Boolean isVerticalBathtub, ref double dj, ref double rj)
        {

            Boolean returnValue;
           
            // isVerticalBathtub selects the vertical RJ/DJ routine; otherwise the horizontal one
            // is used. Both return dj and rj through the same ref arguments.
            if (isVerticalBathtub == false)
            {

                
                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                {
                    returnValue = apiReadRJDJ(classInstance, Channel, ref dj, ref rj);
                }
            }
            else
            {
                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                {
                    
                    returnValue = apiReadVerticalRJDJ(classInstance, Channel, ref dj, ref rj);
                }
            }

            return returnValue;
        }

        public void DoBERRealTime(int enable)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // enable is passed as an int flag straight to apiRealTimeBEREnable.
                apiRealTimeBEREnable(classInstance, enable);
            }
        }

        public bool ReadBERRealTime(ref ulong[] errorCount, ref uint TimeSpendIns)
        {

            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // errorCount is declared ref, but only the existing array object is passed on, so
                // the caller sizes it beforehand.
                apiReadRealTimeBERR(classInstance, errorCount, ref TimeSpendIns);//1000ms = 1 second
            }

            // A zero elapsed time is raised to 1, so any later division of an error count by the
            // elapsed time never divides by zero.
            if (TimeSpendIns == 0)
                TimeSpendIns = 1;
            // The method returns true in every case; the read routine's own outcome is not passed
            // back.
            return true;


        }

        public bool ReadBERRealTime_FEC(ref ulong[] errorCount, ref ulong[] fecNoiseFloor, ref uint[] TimeSpendIns)
        {

            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // All three arrays are passed as they are, so the caller allocates one entry per
                // channel in each.
                apiReadRealTimeBER_FEC(classInstance, errorCount, fecNoiseFloor, TimeSpendIns);
            }

            // Each per-channel elapsed time of 0 becomes 1 for the same reason as in
            // ReadBERRealTime; for example {0, 250} becomes {1, 250}.
            for (int idx = 0; idx < TimeSpendIns.Length; idx++)
            {
                if (TimeSpendIns[idx] == 0)
                    TimeSpendIns[idx] = 1;
            }

            return true;

        }



        public Boolean BathTubVerticalOffset(int channel, int verticalOffset)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // verticalOffset is narrowed to byte, so 256 arrives as 0 and 300 as 44.
                return apiBathTubVerticalOffset(classInstance, channel, (byte)verticalOffset);
            }
        }

        public Boolean GetVerticalBathTub(int channel, Byte HorizontalOffest, Boolean isDualDirac, ref PointPairList bathtubPoints)
        {

            double[] timingValues = new double[1024];
            double[] BER_Values = new double[1024];



            // bathtubPoints is replaced with a new list rather than cleared, so the caller's
            // previous list object is left as it was, and a null argument is fine.
            bathtubPoints = new PointPairList();
            Boolean vDjCalc = true;
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The raw vertical sweep's return value is not checked; only the dual-Dirac pass
                // can make this method return false.
                apiGetVBathTub(classInstance, channel, HorizontalOffest, timingValues, BER_Values);
            }

            if (!isDualDirac)
            {
                // Without dual-Dirac, the vertical sweep uses the first 256 buffer slots; vDjCalc
                // stays true.
                for (int i = 0; i < 256; i++)
                {
                    bathtubPoints.Add(timingValues[i], BER_Values[i]);
                }
            }
            else
            {
                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                {

                    // The dual-Dirac pass overwrites the two buffers in place with its output.
                    vDjCalc = apiCalculateVerticalBathtubDualDirac(classInstance, channel, timingValues, BER_Values);
                }
                if (vDjCalc)
                {
                    // On success all 1024 extrapolated points are copied; on failure only the
                    // first 256 slots are used, as in the plain path.
                    for (int i = 0; i < 1024; i++)
                    {
                        bathtubPoints.Add(timingValues[i], BER_Values[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < 256; i++)
                    {
                        bathtubPoints.Add(timingValues[i], BER_Values[i]);
                    }
                }
            }

            // Returns true on the plain path, and on the dual-Dirac path only when the
            // extrapolation succeeded.
            return vDjCalc;
        }

        public Boolean GetBathTubCurve(int Channel, int boardID, double LineRate, Boolean isDualDirac, ref PointPairList bathtubPoints)
        {
            try
            {
                List<double> lstDjValues = new List<double>();
                Boolean djResult = true;
                double[] timingValues = new double[1024];
                double[] BER_Values = new double[1024];
                double Unit_Interval = 1 / LineRate;
                PointPairList BathTub_Data = new PointPairList();
                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                {
                    // The raw bathtub call's return value is ignored; the result comes only from
                    // the dual-Dirac step.
                    apiGetBathTub(classInstance, Channel, timingValues, BER_Values);
                }

                // Clearing a null list throws, which the catch below turns into a false result.
                bathtubPoints.Clear();
                if (!isDualDirac)
                {
                    // Boards 4339, 4439 and 4839 yield 64 raw points; every other boardID yields
                    // 129. For example boardID 4039 falls to the default and copies 129 points.
                    switch (boardID)
                    {
                        case 4339:
                        case 4439:
                        case 4839:
                            for (int i = 0; i < 64; i++)
                            {
                                bathtubPoints.Add(timingValues[i], BER_Values[i]);
                            }
                            break;
                        default:
                            for (int i = 0; i < 129; i++)
                            {
                                bathtubPoints.Add(timingValues[i], BER_Values[i]);
                            }
                            break;
                    }
                }
                else
                {
                    lock (FenlatoFrameVariables.ConnectionLockMonitor)
                    {
                        // The dual-Dirac pass overwrites both buffers; djResult decides between
                        // its 1024-point output and the raw fallback.
                        djResult = apiCalculateBathtubDualDirac(classInstance, Channel, timingValues, BER_Values);
                    }
                    if (djResult)
                    {
                        for (int i = 0; i < 1024; i++)
                        {
                            bathtubPoints.Add(timingValues[i], BER_Values[i]);
                        }
                    }
                    else
                    {
                        // On a failed pass the same board-dependent point count as the plain path
                        // is used, reading the buffers after the pass has run.
                        switch (boardID)
                        {
                            case 4339:
                            case 4439:
                            case 4839:
                                for (int i = 0; i < 64; i++)
                                {
                                    bathtubPoints.Add(timingValues[i], BER_Values[i]);
                                }
                                break;
                            default:
                                for (int i = 0; i < 129; i++)
                                {
                                    bathtubPoints.Add(timingValues[i], BER_Values[i]);
                                }
                                break;
                        }
                    }
                }
                return djResult;
            }
            catch (Exception)
            {
                // Any exception returns false; bathtubPoints may by then be cleared or partly
                // filled.
                return false;
            }
        }


        public Boolean GetPam4Histogram(int Channel, ref PointPairList Histogram)
        {
            try
            {
                double[] timingValues = new double[1024];
                double[] ErrorCountValues = new double[1024];

                Boolean histogramResult = true;
                // Histogram is replaced with a new list, so a null argument is fine.
                Histogram = new PointPairList();

                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                {
                    histogramResult = apiGetPam4Histogram(classInstance, Channel, timingValues, ErrorCountValues);
                }

                // The first 160 slots are always copied, even when histogramResult is false.
                for (int i = 0; i < 160; i++)
                {
                    Histogram.Add(timingValues[i], ErrorCountValues[i]);
                }

                return histogramResult;
            }
            catch (Exception)
            {
                // Any exception returns false; Histogram may be empty or partly filled.
                return false;
            }
        }
        public Boolean GetPam4SignalToNoiseRatio(int Channel, ref double Value)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The ratio comes back through Value; the routine's Boolean is returned as is.
                return apiGetPam4SignalToNoiseRatio(classInstance, Channel, ref Value);
            }
        }

        public Boolean GetBathTubparallel(int[] channel, Boolean isDualDirac, ref PointPairList[] Data)
        {
            try
            {
                Boolean djResult = true;
                double[] timingValues = new double[1024];
                double[] BER_Values = new double[1024];
                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                {
                   
                  // channel holds one flag per channel, 1 meaning selected, and at least 4 entries
                  // are read below; one call fills the buffers for all selected channels.
                  apiGetBathTubparallel(classInstance, channel, timingValues, BER_Values);
                }
                int selectedChannel = 0;
                bool channelFound = false;
                bool severalChannels = false;

                // The scan finds the first selected channel. For channel = {0,1,0,1}, index 1 is
                // found first and index 3 sets severalChannels. If no entry is 1, selectedChannel
                // stays 0.
                for(int l_index = 0; l_index < 4; l_index ++)
                {
                    if (channel[l_index] == 1 && channelFound == false)
                    {
                        channelFound = true;
                        selectedChannel = l_index;
                    }
                    else if(channel[l_index] == 1 & channelFound == true)
                    {
                        severalChannels = true;
                        // selectedChannel is set to 4 on the several-channels path, but that path
                        // indexes by idx and does not read it.
                        selectedChannel = 4; 
                    }

                }//end of for(int l_index = 0; l_index < 4; l_index ++)
                // With several channels, each selected channel reads its own 64-entry block at
                // offset idx*64: in the example above, channel 1 uses slots 64 to 127 and channel
                // 3 uses slots 192 to 255. Data must hold a non-null list for each selected index.
                if(severalChannels == true)
                {
                    for (int idx = 0; idx < 4; idx++)
                    {
                        if (!isDualDirac)
                        {
                            if (channel[idx] == 1)
                            {
                                for (int i = 0; i < 64; i++)
                                {
                                    Data[idx].Add(timingValues[(idx * 64) + i], BER_Values[(idx * 64) + i]);
                                }//end of for (int i = 0; i < 64; i++)
                            }
                        }//end of if (!isDualDirac)
                        else
                        {
                            if (channel[idx] == 1)
                            {
                                // The block is copied into fresh 1024-entry arrays so the
                                // dual-Dirac pass has room to write a full 1024-point result
                                // without touching the shared buffers.
                                double[] tempTimingValues = new double[1024];
                                double[] tempBER_Values = new double[1024];

                                for (int i = 0; i < 64; i++)
                                {
                                    tempTimingValues[i] = timingValues[(idx * 64) + i];
                                    tempBER_Values[i] = BER_Values[(idx * 64) + i];
                                }

                                lock (FenlatoFrameVariables.ConnectionLockMonitor)
                                {
                                    // djResult is overwritten for each selected channel, so the
                                    // method's result reflects only the last one processed.
                                    djResult = apiCalculateBathtubDualDirac(classInstance, idx, tempTimingValues, tempBER_Values);
                                }

                                for (int i = 0; i < 1024; i++)
                                {
                                    Data[idx].Add(tempTimingValues[i], tempBER_Values[i]);
                                }

                            }
                        }
                    }//end of  for (int idx = 0;idx < 4; idx++)

                }//end of if(severalChannels == true) 

                else
                {
                    // With one channel selected, its points are the first 64 buffer slots, added
                    // to Data[selectedChannel].
                    if (!isDualDirac)
                    {
                        for (int i = 0; i < 64; i++)
                        {
                            Data[selectedChannel].Add(timingValues[i], BER_Values[i]);
                        }//end of for (int i = 0; i < 64; i++)
                    }//end of if (!isDualDirac)
                    else
                    {
                        double[] tempTimingValues = new double[64];
                        double[] tempBER_Values = new double[64];

                        for (int i = 0; i < 64; i++)
                        {
                            tempTimingValues[i] = timingValues[i];
                            tempBER_Values[i] = BER_Values[i];
                        }

                        lock (FenlatoFrameVariables.ConnectionLockMonitor)
                        {
                            // On this path the dual-Dirac pass runs on the full shared buffers for
                            // selectedChannel, and all 1024 of its output slots are then appended.
                            djResult = apiCalculateBathtubDualDirac(classInstance, selectedChannel, timingValues, BER_Values);
                        }

                        for (int i = 0; i < 1024; i++)
                        {
                            Data[selectedChannel].Add(timingValues[i], BER_Values[i]);
                        }

                    }

                }//end of else:if(severalChannels == true) 
                return djResult;
            }
            catch (Exception)
            {
                // Any exception, for example a channel array shorter than 4 or a null list in
                // Data, returns false; lists filled before the fault keep their points.
                return false;
            }
        }

        public void GetEyeScale(int Channel, ref double Margin)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The margin comes back through the ref argument; the method itself returns
                // nothing.
                apiGetEyeScale(classInstance, Channel, ref Margin);
            }
        }

        #region:Attenuator Api Wrapper

        public void SetAttenuator(int Channel, double Attenuator_dB)
        {
            lock (FenlatoFrameVariables.ConnectionLockMonitor)
            {
                // The attenuation in dB is passed through as given, with no range check in this
                // wrapper.
                apiSetAttenuator(classInstance, Channel, Attenuator_dB);
            }
        }
        #endregion
    }
}
