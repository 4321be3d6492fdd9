/*
 * Declares the monitoring types for transceiver modules and has no methods. Monitor_ChannelBits
 * and Module_MonitorBits hold one BITS mask per lane or module flag, while
 * Monitor_ChannelBits_status and Module_status hold the matching bool flags alongside double
 * readings. QDD_ModuleStatus gathers the same kind of flags and readings for a QDD module, and the
 * two QDD enums name register slots by index. The remaining enums select a power class, a
 * definition file format and a read or write direction.
 */
namespace OBSATIA.app_code
{
    /// <summary>
    /// Structure describes Channel Status Regitster
    /// </summary>
    public struct Monitor_ChannelBits
    {
        /// <summary>
        /// An unset mask field is 0, so testing a register against it always yields false.
        /// </summary>
        public BITS TXHighAlarm;
        public BITS TXLowAlarm;
        public BITS TXHighWarning;
        public BITS TXLowWarning;
        public BITS RXHighAlarm;
        public BITS RXLowAlarm;
        public BITS RXHighWarning;
        public BITS RXLowWarning;
        public BITS TXLOS;
        public BITS RXLOS;
        public BITS TXLOL;
        public BITS RXLOL;
    }
    
    /// <summary>
    /// QSFP Monitoring Channel Status data type
    /// </summary>
    public struct Monitor_ChannelBits_status
    {
        /// <summary>
        /// Flag names match Monitor_ChannelBits apart from Tx/Rx casing; BertRX, TXpower and
        /// RXpower have no mask counterpart.
        /// </summary>
        public bool TxHighAlarm;
        public bool TxLowAlarm;
        public bool TxHighWarning;
        public bool TxLowWarning;
        public bool RxHighAlarm;
        public bool RxLowAlarm;
        public bool RxHighWarning;
        public bool RxLowWarning;
        public bool TXLOS;
        public bool RXLOS;
        public bool TXLOL;
        public bool RXLOL;
        public bool BertRX;
        public double TXpower;
        public double RXpower;
    }

    /// <summary>
    /// structure describes QSFP Module control register bits
    /// </summary>
    public struct Module_MonitorBits
    {
        /// <summary>
        /// Twenty masks: five quantities (Temp, VCC, Aux1, Aux2, Aux3), each with high and low
        /// alarm and high and low warning, in that order.
        /// </summary>
        public BITS TempHighAlarm;
        public BITS TempLowAlarm;
        public BITS TempHighWarning;
        public BITS TempLowWarning;
        public BITS VCCHighAlarm;
        public BITS VCCLowAlarm;
        public BITS VCCHighWarning;
        public BITS VCCLowWarning;
        public BITS Aux1HighAlarm;
        public BITS Aux1LowAlarm;
        public BITS Aux1HighWarning;
        public BITS Aux1LowWarning;
        public BITS Aux2HighAlarm;
        public BITS Aux2LowAlarm;
        public BITS Aux2HighWarning;
        public BITS Aux2LowWarning;
        public BITS Aux3HighAlarm;
        public BITS Aux3LowAlarm;
        public BITS Aux3HighWarning;
        public BITS Aux3LowWarning;
    }

    /// <summary>
    /// QSFP module status data type
    /// </summary>
    public struct Module_status
    {
        /// <summary>
        /// Holding both the current and the previous presence lets a caller tell a change from a
        /// steady state by comparing the two.
        /// </summary>
        public bool ModulePresent;
        public bool LastModulePresent;
        public bool ModuleIntL;
        public double bertTemp;
        public double QSFPVCC;
        public double QSFPTemp;
        public double Aux1;
        public double Aux2;
        public double Aux3;
        public double VCC1_Current;
        public double VCC1_Voltage;
        public double VCCTX_Current;
        public double VCCTX_Voltage;
        public double VCCRX_Current;
        public double VCCRX_Voltage;
        /// <summary>
        /// These twenty flags follow the same order as the masks in Module_MonitorBits, though
        /// spelled Alram, so they pair by position rather than by identical names.
        /// </summary>
        public bool TempHighAlram;
        public bool TempLowAlram;
        public bool TempHighWarning;
        public bool TempLowWarning;
        public bool VCCHighAlram;
        public bool VCCLowAlram;
        public bool VCCHighWarning;
        public bool VCCLowWarning;
        public bool AUX1HighAlram;
        public bool AUX1LowAlram;
        public bool AUX1HighWarning;
        public bool AUX1LowWarning;
        public bool AUX2HighAlram;
        public bool AUX2LowAlram;
        public bool AUX2HighWarning;
        public bool AUX2LowWarning;
        public bool AUX3HighAlram;
        public bool AUX3LowAlram;
        public bool AUX3HighWarning;
        public bool AUX3LowWarning;
    }
    
    public enum QDDMonitorChannelRegisters
    {
        /// <summary>
        /// Members are indices 0 to 12, not register addresses; TXFault has no field in
        /// Monitor_ChannelBits.
        /// </summary>
        RXLOS,
        TXLOS,
        RXLOL,
        TXLOL,
        TXFault,
        TXPowHighAlarm,
        TXPowLowAlarm,
        TXPowHighWarning,
        TXPowLowWarning,
        RXPowHighAlarm,
        RXPowLowAlarm,
        RXPowHighWarning,
        RXPowLowWarning,
    };

    public enum QDDModuleRegisters
    {
        /// <summary>
        /// Three flag entries come first, then MSB/LSB pairs with each MSB directly before its LSB:
        /// TempMSB is 3 and TempLSB is 4, up to AUX3LSB at 12.
        /// </summary>
        TempVCCFlags,
        AUX21Flags,
        AUX3Flags,
        TempMSB,
        TempLSB,
        VCCMSB,
        VCCLSB,
        AUX1MSB,
        AUX1LSB,
        AUX2MSB,
        AUX2LSB,
        AUX3MSB,
        AUX3LSB,
    };

    /// <summary>
    /// QDD module status data type
    /// </summary>
    public struct QDD_ModuleStatus {
        public bool ModulePresent;
        public bool LastModulePresent;
        public bool ModuleIntL;
        public double bertTemp;
        /// <summary>
        /// In default(QDD_ModuleStatus) these two strings are null, not empty, so code reading them
        /// can meet null.
        /// </summary>
        public string PartNumber;
        public string SerialNumber;
        public double Voltage;
        public double Current;

        /// <summary>
        /// Four voltage and four current fields, one per supply name, sit alongside the single
        /// Voltage and Current fields above.
        /// </summary>
        public double VCC_Voltage;
        public double VCC1_Voltage;
        public double VCCTX_Voltage;
        public double VCCRX_Voltage;
        
        public double VCC_Current;
        public double VCC1_Current;
        public double VCCTX_Current;
        public double VCCRX_Current;

        public double QDDTemp;
        public double QDDVCC;
        public double QDDVendorDef;
        public double Aux1;
        public double Aux2;
        public double Aux3;
        public bool TempHighAlram;
        public bool TempLowAlram;
        public bool TempHighWarning;
        public bool TempLowWarning;
        public bool VCCHighAlram;
        public bool VCCLowAlram;
        public bool VCCHighWarning;
        public bool VCCLowWarning;
        /// <summary>
        /// The vendor flag group has four members like the others; the last is spelled
        /// VCendorLowWarning.
        /// </summary>
        public bool VendorHighAlram;
        public bool VendorLowAlram;
        public bool VendorHighWarning;
        public bool VCendorLowWarning;
        public bool AUX1HighAlram;
        public bool AUX1LowAlram;
        public bool AUX1HighWarning;
        public bool AUX1LowWarning;
        public bool AUX2HighAlram;
        public bool AUX2LowAlram;
        public bool AUX2HighWarning;
        public bool AUX2LowWarning;
        public bool AUX3HighAlram;
        public bool AUX3LowAlram;
        public bool AUX3HighWarning;
        public bool AUX3LowWarning;
    }
 
    /// <summary>
    /// Power Class Defined data type
    /// </summary>
    public enum QSFPPowerRate{
        /// <summary>
        /// Implicit values 0, 1 and 2; Module_Configuration_status.powerRate stores one of these.
        /// </summary>
        _3_15,
        _3_33,
        _3_45,
    }

    /// <summary>
    /// To select between module definition data from binary a text file
    /// </summary>
    public enum UserDefinedFileFormat : int
    {
        /// <summary>
        /// The explicit int base is the default anyway; Binary is 0, PAM is 1 and HEX is 2,
        /// matching the OBSATIA namespace copy.
        /// </summary>
        Binary,
        PAM,
        HEX
    };

    public enum ReadWrite
    {
        /// <summary>
        /// Read is 0 and Write is 1, the same layout as Operation in the OBSATIA namespace.
        /// </summary>
        Read,
        Write
    };
}
