/*
 * Gives a WPF view onto a module reached through sharedVariables.wrapper, whose register space is
 * paged: each access first writes a page number to register 127 and then reads or writes single
 * registers. ReadOSFPInfo pulls the identity strings and the page 16 and 17 per-channel settings
 * into sharedVariables.OSFPmonitor, then copies them into the checkboxes, sliders and combo boxes.
 * Monitor is a polling step: it reads presence, interrupt and the analog values, re-reads the info
 * when MODPRS rises, clears the controls when it falls, and queues RefreshDisplay on the
 * dispatcher. The event handlers run the other way: they store a control's new value in
 * OSFPmonitor and write it back with a read-modify-write that keeps the other channels' bits.
 * SetSharedVariables must run before any method that touches the module, because only some methods
 * check sharedVariables for null.
 */
#region Includes

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using OBSATIA.app_code;

#endregion Includes

namespace OBSATIA.Feature_UserControls {
    public partial class UC_OSFP : UserControl {

        #region Variables

        /// <summary>
        /// Shared state handed in through SetSharedVariables: the wrapper used for every bus
        /// access, the connection flag, the OSFPmonitor cache, and the page, address and data used
        /// by the manual register panel. It stays null until that call, and the handlers that check
        /// it do nothing until then.
        /// </summary>
        private SharedVariables sharedVariables;

        /// <summary>
        /// Scratch target for wrapper reads, shared by ReadOSFPInfo and the read-modify-write
        /// helpers. Each read overwrites it, so its value only means something directly after the
        /// read that filled it.
        /// </summary>
        private double tempDouble;

        #endregion Variables

        #region Methods

        /// <summary>
        /// Both formats are set here before any shared state exists. The rb_DataHex and
        /// rb_AddressHex Checked handlers below return early while sharedVariables is null, so if
        /// they are attached and fire now, they neither reformat nor write anything.
        /// </summary>
        public UC_OSFP() {
            InitializeComponent();
            // Initialize Radio Buttons
            rb_DataDec.IsChecked = false;
            rb_DataHex.IsChecked = true;
            rb_AddressDec.IsChecked = true;
            rb_AddressHex.IsChecked = false;
        }
        /// <summary>
        /// Stores the caller's object reference, so OSFPmonitor values written by this control are
        /// seen by everyone else who holds the same object. Must be called before Monitor,
        /// ReadOSFPInfo and the read or write helpers, which use the field without a null check.
        /// </summary>
        public void SetSharedVariables(ref SharedVariables shared_variables) {
            sharedVariables = shared_variables;
        }
        // Initial OSFP Control Signals
        public void InitializeOSFP() {
            // Runs only when the link is up. Argument 0 is followed by copying the returned flag
            // into the checkbox. cb_MODLP_Checked and cb_MODRST_Checked use argument 1 after
            // storing the checkbox state, so this call fetches the current MODLP and MODRST levels
            // rather than setting them.
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                // Initialize Control Signals
                sharedVariables.wrapper.OSFP_4054_MODLP(0, 0, ref sharedVariables.OSFPmonitor.MODLP);
                cb_MODLP.IsChecked = sharedVariables.OSFPmonitor.MODLP;
                sharedVariables.wrapper.OSFP_4054_MODRST(0, 0, ref sharedVariables.OSFPmonitor.MODRST);
                cb_MODRST.IsChecked = sharedVariables.OSFPmonitor.MODRST;
                // Read OSFP info
                ReadOSFPInfo();
            }
        }
        /// <summary>
        /// Clears MODLP and MODRST, then calls the two handlers directly with null arguments. This
        /// way the cleared state reaches the module even though WPF raises Checked only on a change
        /// to true. The handlers ignore sender and e, so null is accepted, and they still do
        /// nothing unless sharedVariables is set and connected.
        /// </summary>
        public void InitializeSignals() {
            cb_MODRST.IsChecked = false;
            cb_MODLP.IsChecked = false;
            cb_MODLP_Checked(null, null);
            cb_MODRST_Checked(null, null);
        }
        /// <summary>
        /// No guard of its own: InitializeOSFP, Monitor and bt_ReadInfo_Click check the connection
        /// before calling it. The three string reads leave the module on page 0. The configuration
        /// reads then switch to page 16 for the per-channel bit masks and to page 17 for the
        /// nibble-packed settings. Only after all reads are the cached values pushed to the
        /// controls, which must therefore be touched from a thread allowed to change them.
        /// </summary>
        public void ReadOSFPInfo() {
            // Read Part Number
            sharedVariables.OSFPmonitor.PartNumber = ReadPartNumber().TrimEnd();
            // Read Serial Number
            sharedVariables.OSFPmonitor.SerialNumber = ReadSerialNumber().TrimEnd();
            // Read Vendor Name
            sharedVariables.OSFPmonitor.VendorName = ReadVendorName().TrimEnd();
            // Read Configuration Signals
            OSFPSetPage(16);
            // Page 16 register 128 holds one bit per channel, with bit i for channel i. A value of
            // 0x05 yields DataPathPwr[0] and [2] true and the rest false. DataPathPwr() writes the
            // same register with the same layout.
            sharedVariables.wrapper.OSFP_4054_ReadI2C(128, ref tempDouble);
            for (int i = 0; i < 8; i++) {
                sharedVariables.OSFPmonitor.DataPathPwr[i] = CheckBitSet((int)tempDouble, i);
            }
            // Register 130 feeds TXDis and register 138 feeds RXDis with the same
            // one-bit-per-channel layout that TXDisable and RXDisable modify.
            sharedVariables.wrapper.OSFP_4054_ReadI2C(130, ref tempDouble);
            for (int i = 0; i < 8; i++) {
                sharedVariables.OSFPmonitor.TXDis[i] = CheckBitSet((int)tempDouble, i);
            }
            sharedVariables.wrapper.OSFP_4054_ReadI2C(138, ref tempDouble);
            for (int i = 0; i < 8; i++) {
                sharedVariables.OSFPmonitor.RXDis[i] = CheckBitSet((int)tempDouble, i);
            }
            // Read Channer Signals
            OSFPSetPage(17);
            // On page 17 each register carries two channels: the low nibble belongs to the even
            // channel and the high nibble to the odd one. If register 217 reads 0x3A, TXInEqua[0]
            // becomes 10 and TXInEqua[1] becomes 3. Register 218 covers channels 2 and 3, and so
            // on, which matches the 217 + channel/2 address used by TXInputEqu.
            sharedVariables.wrapper.OSFP_4054_ReadI2C(217, ref tempDouble);
            sharedVariables.OSFPmonitor.TXInEqua[0] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.TXInEqua[1] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(218, ref tempDouble);
            sharedVariables.OSFPmonitor.TXInEqua[2] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.TXInEqua[3] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(219, ref tempDouble);
            sharedVariables.OSFPmonitor.TXInEqua[4] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.TXInEqua[5] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(220, ref tempDouble);
            sharedVariables.OSFPmonitor.TXInEqua[6] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.TXInEqua[7] = ((int)tempDouble >> 4) & 0x0F;
            // Registers 231 to 234 hold the RXOutAmp values with the same two-channels-per-byte
            // packing that RXOutAmp() writes back.
            sharedVariables.wrapper.OSFP_4054_ReadI2C(231, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutAmp[0] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutAmp[1] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(232, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutAmp[2] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutAmp[3] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(233, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutAmp[4] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutAmp[5] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(234, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutAmp[6] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutAmp[7] = ((int)tempDouble >> 4) & 0x0F;
            // Registers 223 to 226 hold RXOutPreEmph, packed the same way and written back by
            // RXOutPre().
            sharedVariables.wrapper.OSFP_4054_ReadI2C(223, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutPreEmph[0] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutPreEmph[1] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(224, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutPreEmph[2] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutPreEmph[3] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(225, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutPreEmph[4] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutPreEmph[5] = ((int)tempDouble >> 4) & 0x0F;
            sharedVariables.wrapper.OSFP_4054_ReadI2C(226, ref tempDouble);
            sharedVariables.OSFPmonitor.RXOutPreEmph[6] = (int)tempDouble & 0x0F;
            sharedVariables.OSFPmonitor.RXOutPreEmph[7] = ((int)tempDouble >> 4) & 0x0F;
            // Write to Control Interface
            // Static Information
            tb_PartNumber.Text = sharedVariables.OSFPmonitor.PartNumber;
            tb_SerialNumber.Text = sharedVariables.OSFPmonitor.SerialNumber;
            tb_VendorName.Text = sharedVariables.OSFPmonitor.VendorName;
            // Channer signals
            // One
            cb_TXDis0.IsChecked = sharedVariables.OSFPmonitor.TXDis[0];
            // If the cb_TXDis, cb_RXDis and cb_DataPath handlers are attached to Checked, setting
            // IsChecked to true here runs them. They then write the same bit just read back to the
            // module, so pushing values to the view can cause bus writes.
            cb_TXDis1.IsChecked = sharedVariables.OSFPmonitor.TXDis[1];
            cb_TXDis2.IsChecked = sharedVariables.OSFPmonitor.TXDis[2];
            cb_TXDis3.IsChecked = sharedVariables.OSFPmonitor.TXDis[3];
            cb_TXDis4.IsChecked = sharedVariables.OSFPmonitor.TXDis[4];
            cb_TXDis5.IsChecked = sharedVariables.OSFPmonitor.TXDis[5];
            cb_TXDis6.IsChecked = sharedVariables.OSFPmonitor.TXDis[6];
            cb_TXDis7.IsChecked = sharedVariables.OSFPmonitor.TXDis[7];
            cb_RXDis0.IsChecked = sharedVariables.OSFPmonitor.RXDis[0];
            cb_RXDis1.IsChecked = sharedVariables.OSFPmonitor.RXDis[1];
            cb_RXDis2.IsChecked = sharedVariables.OSFPmonitor.RXDis[2];
            cb_RXDis3.IsChecked = sharedVariables.OSFPmonitor.RXDis[3];
            cb_RXDis4.IsChecked = sharedVariables.OSFPmonitor.RXDis[4];
            cb_RXDis5.IsChecked = sharedVariables.OSFPmonitor.RXDis[5];
            cb_RXDis6.IsChecked = sharedVariables.OSFPmonitor.RXDis[6];
            cb_RXDis7.IsChecked = sharedVariables.OSFPmonitor.RXDis[7];
            // Two
            // Channer TX signals
            s_InputEq0.Value = sharedVariables.OSFPmonitor.TXInEqua[0];
            // A Slider raises ValueChanged only when the value actually changes. When it does, the
            // s_InputEq handler, if attached, writes the nibble back to register 217 + channel/2
            // and updates the matching tb_InputEq text.
            s_InputEq1.Value = sharedVariables.OSFPmonitor.TXInEqua[1];
            s_InputEq2.Value = sharedVariables.OSFPmonitor.TXInEqua[2];
            s_InputEq3.Value = sharedVariables.OSFPmonitor.TXInEqua[3];
            s_InputEq4.Value = sharedVariables.OSFPmonitor.TXInEqua[4];
            s_InputEq5.Value = sharedVariables.OSFPmonitor.TXInEqua[5];
            s_InputEq6.Value = sharedVariables.OSFPmonitor.TXInEqua[6];
            s_InputEq7.Value = sharedVariables.OSFPmonitor.TXInEqua[7];
            // Channer RX signals
            Rx_amp0.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[0];
            Rx_amp1.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[1];
            Rx_amp2.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[2];
            Rx_amp3.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[3];
            Rx_amp4.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[4];
            Rx_amp5.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[5];
            Rx_amp6.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[6];
            Rx_amp7.SelectedIndex = sharedVariables.OSFPmonitor.RXOutAmp[7];
            s_OutPre0.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[0];
            s_OutPre1.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[1];
            s_OutPre2.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[2];
            s_OutPre3.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[3];
            s_OutPre4.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[4];
            s_OutPre5.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[5];
            s_OutPre6.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[6];
            s_OutPre7.Value = sharedVariables.OSFPmonitor.RXOutPreEmph[7];
            cb_DataPath0.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[0];
            cb_DataPath1.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[1];
            cb_DataPath2.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[2];
            cb_DataPath3.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[3];
            cb_DataPath4.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[4];
            cb_DataPath5.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[5];
            cb_DataPath6.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[6];
            cb_DataPath7.IsChecked = sharedVariables.OSFPmonitor.DataPathPwr[7];
        }
        /// <summary>
        /// Each reader selects its own page, so the order here does not matter for correctness. It
        /// does cost bus traffic: the loop writes the page register twice per channel, sixteen
        /// times in all, on top of the thirty-two power register reads. Results go only into
        /// OSFPmonitor. RefreshDisplay shows them later.
        /// </summary>
        public void MonitorOSFP() {
            // Read Temperature
            sharedVariables.OSFPmonitor.Temperature = OSFPReadTemperature();
            // Read Voltage
            sharedVariables.OSFPmonitor.Voltage = OSFPReadVoltage();
            // Read Current
            sharedVariables.OSFPmonitor.Current = OSFPReadCurrent();
            for (int i = 0; i < 8; i++) {
                sharedVariables.OSFPmonitor.TXPower[i] = ReadTXPower(i);
                sharedVariables.OSFPmonitor.RXPower[i] = ReadRXPower(i);
            }
        }
        /// <summary>
        /// Page 0 registers 14 (MSB) and 15 (LSB) form a signed 16-bit count in steps of 1/256.
        /// Bytes 0x19 and 0x80 give 6528 / 256 = 25.5, and bytes 0xFF and 0x00 give -256 / 256 =
        /// -1.0.
        /// </summary>
        public double OSFPReadTemperature() {
            double temp = 0;
            double temp1 = 0;
            int temp_MSB = 0;
            int temp_LSB = 0;
            OSFPSetPage(0);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(14, ref temp);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(15, ref temp1);
            temp_MSB = (int)temp;
            temp_LSB = (int)temp1;
            return Calculate2sComplement16((System.UInt16)temp_MSB, (System.UInt16)temp_LSB) / 256.0;
        }
        /// <summary>
        /// Registers 16 and 17 form an unsigned 16-bit count divided by 10000. Bytes 0x80 and 0xE8
        /// give 33000, which is 3.3.
        /// </summary>
        public double OSFPReadVoltage() {
            double temp = 0;
            double temp1 = 0;
            OSFPSetPage(0);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(16, ref temp);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(17, ref temp1);
            return (temp * 256 + temp1) / 10000;
        }
        /// <summary>
        /// Registers 18 and 19 form a signed 16-bit count divided by 32767. Bytes 0x40 and 0x00
        /// give 16384 / 32767, about 0.50005, and 0x80 with 0x00 gives -32768 / 32767, just below
        /// -1.
        /// </summary>
        public double OSFPReadCurrent() {
            double temp = 0;
            double temp1 = 0;
            int temp_MSB = 0;
            int temp_LSB = 0;
            OSFPSetPage(0);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(18, ref temp);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(19, ref temp1);
            temp_MSB = (int)temp;
            temp_LSB = (int)temp1;
            return Calculate2sComplement16((System.UInt16)temp_MSB, (System.UInt16)temp_LSB) / 32767.0;
        }
        /// <summary>
        /// Joins two bytes into a ushort and reads it as a signed 16-bit value. The ~ operator
        /// promotes the ushort to int, so the cast back to UInt16 is what keeps the magnitude
        /// within 16 bits. For 0xFFFE, ~0xFFFE + 1 as an int is -65534, the cast leaves 2, and the
        /// result is -2. For 0x8000 the result is -32768. Values with the top bit clear are
        /// returned unchanged. Any bits of MSB above the low byte are lost in the first cast.
        /// </summary>
        public int Calculate2sComplement16(System.UInt16 MSB, System.UInt16 LSB) {
            System.UInt16 temp_int = (System.UInt16)((MSB << 8) + LSB);
            if ((temp_int & 0x8000) != 0) {
                return -(System.UInt16)(~temp_int + 1);
            } else {
                return temp_int;
            }
        }
        /// <summary>
        /// Each channel owns two consecutive page 17 registers starting at 154, high byte first:
        /// channel 0 uses 154 and 155, and channel 7 uses 168 and 169. The unsigned 16-bit count is
        /// divided by 10000, so 0x27 and 0x10 (10000) give 1.0. MonitorOSFP passes indexes 0 to 7.
        /// </summary>
        public double ReadTXPower(int index) {
            double temp = 0;
            double temp1 = 0;
            int TXPowerAddress = 154 + (2 * index);
            OSFPSetPage(17);
            sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)TXPowerAddress, ref temp);
            sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)(TXPowerAddress + 1), ref temp1);
            return (temp * 256 + temp1) / 10000;
        }
        /// <summary>
        /// Same scheme starting at 186: channel 0 uses 186 and 187, and channel 7 uses 200 and 201.
        /// </summary>
        public double ReadRXPower(int index) {
            double temp = 0;
            double temp1 = 0;
            int RXPowerAddress = 186 + (2 * index);
            OSFPSetPage(17);
            sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)RXPowerAddress, ref temp);
            sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)(RXPowerAddress + 1), ref temp1);
            return (temp * 256 + temp1) / 10000;
        }
        /// <summary>
        /// Read-modify-write on page 16 register 130 so the other seven channels keep their bits.
        /// With the register at 0x05, status true for channel 1 gives 0x07, and status false for
        /// channel 0 gives 0x04. channelIdx is expected to be 0 to 7, as the handlers pass.
        /// </summary>
        public void TXDisable(ushort channelIdx, bool status) {
            OSFPSetPage(16);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(130, ref tempDouble);
            int temp = (int)tempDouble;
            if (status == true)
                temp |= (1 << channelIdx);
            else
                temp &= ~(1 << channelIdx);
            sharedVariables.wrapper.OSFP_4054_WriteI2C(130, temp);
        }
        /// <summary>
        /// Same read-modify-write as TXDisable, applied to register 138.
        /// </summary>
        public void RXDisable(ushort channelIdx, bool status) {
            OSFPSetPage(16);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(138, ref tempDouble);
            int temp = (int)tempDouble;
            if (status == true)
                temp |= (1 << channelIdx);
            else
                temp &= ~(1 << channelIdx);
            sharedVariables.wrapper.OSFP_4054_WriteI2C(138, temp);
        }
        /// <summary>
        /// Same read-modify-write as TXDisable, applied to register 128, the register ReadOSFPInfo
        /// decodes into DataPathPwr.
        /// </summary>
        public void DataPathPwr(ushort channelIdx, bool status) {
            OSFPSetPage(16);
            sharedVariables.wrapper.OSFP_4054_ReadI2C(128, ref tempDouble);
            int temp = (int)tempDouble;
            if (status == true)
                temp |= (1 << channelIdx);
            else
                temp &= ~(1 << channelIdx);
            sharedVariables.wrapper.OSFP_4054_WriteI2C(128, temp);
        }
        /// <summary>
        /// Writes one channel's nibble into the shared byte at 217 + channelIdx/2. For an even
        /// channel the mask keeps the high nibble (0xF0) and the new value goes low. For an odd
        /// channel the mask keeps the low nibble and the new value is shifted up by 4. Example: the
        /// register holds 0x3A, channel 1 gets 5, so the value becomes 0x50, the register is masked
        /// to 0x0A, and 0x5A is written. Inputs above 15 keep only their low four bits, so 18 is
        /// written as 2.
        /// </summary>
        public void TXInputEqu(ushort channelIdx, int TXInputEq) {
            OSFPSetPage(17);
            int TXChAddress = 217 + (channelIdx / 2);
            sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)TXChAddress, ref tempDouble);
            int temp = (int)tempDouble;
            TXInputEq = (TXInputEq & 0x0F) << (4 * (channelIdx % 2));  // 0x0F ==> 1111
            temp &= 0x0F << (4 * ((channelIdx + 1) % 2));
            temp |= TXInputEq;
            sharedVariables.wrapper.OSFP_4054_WriteI2C((System.UInt16)TXChAddress, temp);
        }
        /// <summary>
        /// Same nibble packing as TXInputEqu, based at register 231. A combo box with no selection
        /// passes -1, which the 0x0F mask turns into 15.
        /// </summary>
        public void RXOutAmp(ushort channelIdx, int RXOutAmp) {
            OSFPSetPage(17);
            int TXChAddress = 231 + (channelIdx / 2);
            sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)TXChAddress, ref tempDouble);
            int temp = (int)tempDouble;
            RXOutAmp = (RXOutAmp & 0x0F) << (4 * (channelIdx % 2));  // 0x0F ==> 1111
            temp &= 0x0F << (4 * ((channelIdx + 1) % 2));
            temp |= RXOutAmp;
            sharedVariables.wrapper.OSFP_4054_WriteI2C((System.UInt16)TXChAddress, temp);
        }
        /// <summary>
        /// Same nibble packing as TXInputEqu, based at register 223.
        /// </summary>
        public void RXOutPre(ushort channelIdx, int RXOutPre) {
            OSFPSetPage(17);
            int TXChAddress = 223 + (channelIdx / 2);
            sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)TXChAddress, ref tempDouble);
            int temp = (int)tempDouble;
            RXOutPre = (RXOutPre & 0x0F) << (4 * (channelIdx % 2));  // 0x0F ==> 1111
            temp &= 0x0F << (4 * ((channelIdx + 1) % 2));
            temp |= RXOutPre;
            sharedVariables.wrapper.OSFP_4054_WriteI2C((System.UInt16)TXChAddress, temp);
        }
        /// <summary>
        /// Writes the page number to register 127 without checking sharedVariables or the
        /// connection. Every paged reader and writer in this class calls it first, so none of them
        /// depends on the page left by an earlier call.
        /// </summary>
        public void OSFPSetPage(int page) {
            sharedVariables.wrapper.OSFP_4054_WriteI2C(127, page);
        }
        /// <summary>
        /// Shifts the wanted bit down to position 0 and tests it. For 0x05, bit 2 gives true and
        /// bit 1 gives false.
        /// </summary>
        public bool CheckBitSet(int register, int bit) {
            register = (register >> bit) & 1;
            if (register == 1) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Parses hexadecimal text, so "4F" gives 79. int.Parse throws a FormatException for empty
        /// or non-hex text. The Read* methods here only pass it two-digit strings from
        /// ToString("X2"), so for them it returns the byte's own value.
        /// </summary>
        public int StringIntoValue(string textvalue) {
            return int.Parse(textvalue, System.Globalization.NumberStyles.HexNumber);
        }
        /// <summary>
        /// Checks the page 0 radio button and calls rb_Page_Checked, which sets ModulePage to 0 and
        /// writes the page. bt_SetPage_Click then writes the same page again when connected. As
        /// side effects, the manual page box is reset to its prompt and disabled. Sixteen bytes
        /// from registers 148 to 163 become one character each, since the hex round trip maps every
        /// byte to the char with the same code. Only trailing whitespace is trimmed, so any
        /// trailing zero bytes stay in the string.
        /// </summary>
        public string ReadPartNumber() {
            Byte[] DATA = new Byte[16];
            string tempDataString = "";
            string resultString = "";
            int tempInt;
            double temp_double = 0;
            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);
            bt_SetPage_Click(null, null);
            for (int len = 0; len < 16; len++) {
                sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)(148 + len), ref temp_double);
                DATA[len] = (byte)temp_double;
            }
            foreach (Byte one in DATA) {
                tempDataString = tempDataString + (one.ToString("X2"));
                tempInt = StringIntoValue(one.ToString("X2"));
                resultString = resultString + (Convert.ToChar(tempInt)).ToString();
            }
            resultString = resultString.TrimEnd();
            return resultString;
        }
        /// <summary>
        /// Same page 0 selection and decoding as ReadPartNumber, reading registers 166 to 181.
        /// </summary>
        public string ReadSerialNumber() {
            Byte[] DATA = new Byte[16];
            string tempDataString = "";
            string resultString = "";
            int tempInt;
            double temp_double = 0;
            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);
            bt_SetPage_Click(null, null);
            for (int len = 0; len < 16; len++) {
                sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)(166 + len), ref temp_double);
                DATA[len] = (byte)(temp_double);
            }
            foreach (Byte one in DATA) {
                tempDataString = tempDataString + (one.ToString("X2"));
                tempInt = StringIntoValue(one.ToString("X2"));
                resultString = resultString + (Convert.ToChar(tempInt)).ToString();
            }
            resultString = resultString.TrimEnd();
            return resultString;
        }
        /// <summary>
        /// Same page 0 selection and decoding as ReadPartNumber, reading registers 129 to 144.
        /// </summary>
        public string ReadVendorName() {
            Byte[] DATA = new Byte[16];
            string tempDataString = "";
            string resultString = "";
            int tempInt;
            double temp_double = 0;
            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);
            bt_SetPage_Click(null, null);
            for (int len = 0; len < 16; len++) {
                sharedVariables.wrapper.OSFP_4054_ReadI2C((System.UInt16)(129 + len), ref temp_double);
                DATA[len] = (byte)temp_double;
            }
            foreach (Byte one in DATA) {
                tempDataString = tempDataString + (one.ToString("X2"));
                tempInt = StringIntoValue(one.ToString("X2"));
                resultString = resultString + (Convert.ToChar(tempInt)).ToString();
            }
            resultString = resultString.TrimEnd();
            return resultString;
        }
        /// <summary>
        /// Puts the view back to its empty state: neutral lights, blank text, "0" for the power
        /// boxes, zero sliders, no combo box selection and unchecked boxes. Only the controls
        /// change. OSFPmonitor keeps the last values read until the next read replaces them. Slider
        /// or checkbox handlers attached to these controls may still run, but they write only while
        /// connected.
        /// </summary>
        public void ResetControls() {
            l_MODPRS.Fill = Enumerations.statusNeutral;
            l_INTL.Fill = Enumerations.statusNeutral;
            tb_VendorName.Text = "";                // Initialize Vendors Name
            tb_SerialNumber.Text = "";              // Initialize Serial Number
            tb_PartNumber.Text = "";                // Initialize Part Number
            tb_OSFPTemp.Text = "";                  // Initialize Temperature
            tb_OSFPVoltage.Text = "";               // Initialize Voltage
            tb_OSFPCurrent.Text = "";               // Initialize Current
            tb_TXPow1.Text = "0";                   // Initialize TX Power Level for Channel 0
            tb_TXPow2.Text = "0";                   // Initialize TX Power Level for Channel 1
            tb_TXPow3.Text = "0";                   // Initialize TX Power Level for Channel 2
            tb_TXPow4.Text = "0";                   // Initialize TX Power Level for Channel 3
            tb_TXPow5.Text = "0";                   // Initialize TX Power Level for Channel 4
            tb_TXPow6.Text = "0";                   // Initialize TX Power Level for Channel 5
            tb_TXPow7.Text = "0";                   // Initialize TX Power Level for Channel 6
            tb_TXPow8.Text = "0";                   // Initialize TX Power Level for Channel 7
            tb_RXPow1.Text = "0";                   // Initialize RX Power Level for Channel 0
            tb_RXPow2.Text = "0";                   // Initialize RX Power Level for Channel 1
            tb_RXPow3.Text = "0";                   // Initialize RX Power Level for Channel 2
            tb_RXPow4.Text = "0";                   // Initialize RX Power Level for Channel 3
            tb_RXPow5.Text = "0";                   // Initialize RX Power Level for Channel 4
            tb_RXPow6.Text = "0";                   // Initialize RX Power Level for Channel 5
            tb_RXPow7.Text = "0";                   // Initialize RX Power Level for Channel 6
            tb_RXPow8.Text = "0";                   // Initialize RX Power Level for Channel 7
            // Channer TX signals
            s_InputEq0.Value = 0;
            s_InputEq1.Value = 0;
            s_InputEq2.Value = 0;
            s_InputEq3.Value = 0;
            s_InputEq4.Value = 0;
            s_InputEq5.Value = 0;
            s_InputEq6.Value = 0;
            s_InputEq7.Value = 0;
            // Channer RX signals
            Rx_amp0.SelectedIndex = -1;
            Rx_amp1.SelectedIndex = -1;
            Rx_amp2.SelectedIndex = -1;
            Rx_amp3.SelectedIndex = -1;
            Rx_amp4.SelectedIndex = -1;
            Rx_amp5.SelectedIndex = -1;
            Rx_amp6.SelectedIndex = -1;
            Rx_amp7.SelectedIndex = -1;
            s_OutPre0.Value = 0;
            s_OutPre1.Value = 0;
            s_OutPre2.Value = 0;
            s_OutPre3.Value = 0;
            s_OutPre4.Value = 0;
            s_OutPre5.Value = 0;
            s_OutPre6.Value = 0;
            s_OutPre7.Value = 0;
            cb_DataPath0.IsChecked = false;
            cb_DataPath1.IsChecked = false;
            cb_DataPath2.IsChecked = false;
            cb_DataPath3.IsChecked = false;
            cb_DataPath4.IsChecked = false;
            cb_DataPath5.IsChecked = false;
            cb_DataPath6.IsChecked = false;
            cb_DataPath7.IsChecked = false;
            cb_TXDis0.IsChecked = false;
            cb_TXDis1.IsChecked = false;
            cb_TXDis2.IsChecked = false;
            cb_TXDis3.IsChecked = false;
            cb_TXDis4.IsChecked = false;
            cb_TXDis5.IsChecked = false;
            cb_TXDis6.IsChecked = false;
            cb_TXDis7.IsChecked = false;
            cb_RXDis0.IsChecked = false;
            cb_RXDis1.IsChecked = false;
            cb_RXDis2.IsChecked = false;
            cb_RXDis3.IsChecked = false;
            cb_RXDis4.IsChecked = false;
            cb_RXDis5.IsChecked = false;
            cb_RXDis6.IsChecked = false;
            cb_RXDis7.IsChecked = false;
        }
        /// <summary>
        /// One polling step, skipped entirely when the link is down or the control is not visible.
        /// While the control is hidden, MODPRS is not sampled, so an insertion or removal in that
        /// time produces no edge. ucOSFP_IsVisibleChanged re-reads the info when the control is
        /// shown again.
        /// </summary>
        public void Monitor() {
            if (sharedVariables.statusConnection == true && this.Visibility == Visibility.Visible)
            {
                // Monitor OSFP control signals
                sharedVariables.OSFPmonitor.LastMODPRS = sharedVariables.OSFPmonitor.MODPRS;
                sharedVariables.wrapper.OSFP_4054_MODPRS(0, ref sharedVariables.OSFPmonitor.MODPRS);
                sharedVariables.wrapper.OSFP_4054_INT(0, ref sharedVariables.OSFPmonitor.INTL);
                // Analog values are read on every visible poll, whether or not a module is
                // present.
                MonitorOSFP();
                if (sharedVariables.OSFPmonitor.LastMODPRS == false && sharedVariables.OSFPmonitor.MODPRS == true)
                {
                    // On a false-to-true edge the poll waits 300 ms before the full info read.
                    // Thread.Sleep blocks whichever thread is running Monitor for that time.
                    System.Threading.Thread.Sleep(300);
                    ReadOSFPInfo();
                }
                // On a true-to-false edge only the controls are cleared. Nothing is written to the
                // module.
                if (sharedVariables.OSFPmonitor.LastMODPRS == true && sharedVariables.OSFPmonitor.MODPRS == false)
                {
                    ResetControls();
                }
                // BeginInvoke queues the display update and returns at once. RefreshDisplay reads
                // OSFPmonitor when it runs, so it may show values from a later poll.
                this.Dispatcher.BeginInvoke((Action)(() => { RefreshDisplay(); }));
            }
        }
        /// <summary>
        /// MODPRS true gives the statusTrue brush and INTL true gives statusFalse. Either flag
        /// false gives neutral. Numbers use two decimals, so 3.3 shows as "3.30" and 0.50005 as
        /// "0.50". The power boxes are numbered 1 to 8 for array indexes 0 to 7.
        /// </summary>
        public void RefreshDisplay() {
            if (sharedVariables.statusConnection == true) {
                l_MODPRS.Fill = sharedVariables.OSFPmonitor.MODPRS ? Enumerations.statusTrue : Enumerations.statusNeutral;
                l_INTL.Fill = sharedVariables.OSFPmonitor.INTL ? Enumerations.statusFalse : Enumerations.statusNeutral;
                tb_OSFPTemp.Text = sharedVariables.OSFPmonitor.Temperature.ToString("0.00");
                tb_OSFPVoltage.Text = sharedVariables.OSFPmonitor.Voltage.ToString("0.00");
                tb_OSFPCurrent.Text = sharedVariables.OSFPmonitor.Current.ToString("0.00");

                tb_TXPow1.Text = sharedVariables.OSFPmonitor.TXPower[0].ToString("0.00");
                tb_TXPow2.Text = sharedVariables.OSFPmonitor.TXPower[1].ToString("0.00");
                tb_TXPow3.Text = sharedVariables.OSFPmonitor.TXPower[2].ToString("0.00");
                tb_TXPow4.Text = sharedVariables.OSFPmonitor.TXPower[3].ToString("0.00");
                tb_TXPow5.Text = sharedVariables.OSFPmonitor.TXPower[4].ToString("0.00");
                tb_TXPow6.Text = sharedVariables.OSFPmonitor.TXPower[5].ToString("0.00");
                tb_TXPow7.Text = sharedVariables.OSFPmonitor.TXPower[6].ToString("0.00");
                tb_TXPow8.Text = sharedVariables.OSFPmonitor.TXPower[7].ToString("0.00");

                tb_RXPow1.Text = sharedVariables.OSFPmonitor.RXPower[0].ToString("0.00");
                tb_RXPow2.Text = sharedVariables.OSFPmonitor.RXPower[1].ToString("0.00");
                tb_RXPow3.Text = sharedVariables.OSFPmonitor.RXPower[2].ToString("0.00");
                tb_RXPow4.Text = sharedVariables.OSFPmonitor.RXPower[3].ToString("0.00");
                tb_RXPow5.Text = sharedVariables.OSFPmonitor.RXPower[4].ToString("0.00");
                tb_RXPow6.Text = sharedVariables.OSFPmonitor.RXPower[5].ToString("0.00");
                tb_RXPow7.Text = sharedVariables.OSFPmonitor.RXPower[6].ToString("0.00");
                tb_RXPow8.Text = sharedVariables.OSFPmonitor.RXPower[7].ToString("0.00");
            } // End of if
        }
        #endregion Methods

        #region Events

        /// <summary>
        /// Picks the page from the sender's Name, so sender must be a RadioButton. A null sender or
        /// another type makes the cast throw, which is why ReadPartNumber passes rb_UpperPage00
        /// explicitly. Pages 0 to 3 are written to the module at once. rb_none writes nothing and
        /// only enables tb_PageNum: a typed page is stored on LostFocus and written later by
        /// bt_SetPage_Click or the read and write buttons. Any other name leaves the box disabled
        /// and changes nothing.
        /// </summary>
        private void rb_Page_Checked(object sender, RoutedEventArgs e) {
            tb_PageNum.Text = "Please enter page number";
            tb_PageNum.IsEnabled = false;
            switch (((RadioButton)sender).Name) {
                case "rb_UpperPage00":
                    sharedVariables.ModulePage = 0x00;
                    OSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage01":
                    sharedVariables.ModulePage = 0x01;
                    OSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage02":
                    sharedVariables.ModulePage = 0x02;
                    OSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage03":
                    sharedVariables.ModulePage = 0x03;
                    OSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_none":
                    tb_PageNum.IsEnabled = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Clears the box only while it still shows the exact prompt text set by rb_Page_Checked,
        /// so a typed value is kept when focus returns.
        /// </summary>
        private void tb_PageNum_GotFocus(object sender, RoutedEventArgs e) {
            if (this.tb_PageNum.Text == "Please enter page number") {
                this.tb_PageNum.Text = "";
            }
        }
        /// <summary>
        /// If TryParse fails, result stays 0, so non-numeric text selects page 0. The ushort cast
        /// wraps negative input, so -1 becomes 65535. Nothing is sent here: the page is only
        /// stored.
        /// </summary>
        private void tb_PageNum_LostFocus(object sender, RoutedEventArgs e) {
            int result = 0;
            int.TryParse(tb_PageNum.Text, out result);
            sharedVariables.ModulePage = (ushort)result;
        }
        /// <summary>
        /// Writes the stored page to register 127, like OSFPSetPage but guarded by the null and
        /// connection check. It ignores its arguments, so ReadPartNumber and the others can call it
        /// with nulls.
        /// </summary>
        private void bt_SetPage_Click(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.wrapper.OSFP_4054_WriteI2C(127, sharedVariables.ModulePage);
            }
        }
        /// <summary>
        /// Selects the stored page first, then writes ModuleData to ModuleAddress. Both values are
        /// kept current by the text box handlers as the user types.
        /// </summary>
        private void b_WriteData_Click(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                OSFPSetPage(sharedVariables.ModulePage);
                sharedVariables.wrapper.OSFP_4054_WriteI2C(sharedVariables.ModuleAddress, sharedVariables.ModuleData);
            }
        }
        /// <summary>
        /// Reads the register on the stored page, keeps it in ModuleData and shows it as decimal or
        /// as upper-case hex padded to two digits: 10 shows as "0A", and 300 as "12C". Setting
        /// tb_Data.Text runs tb_Data_TextChanged, which parses the same value back.
        /// </summary>
        private void b_ReadData_Click(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                OSFPSetPage(sharedVariables.ModulePage);
                double data = 0;
                sharedVariables.wrapper.OSFP_4054_ReadI2C(sharedVariables.ModuleAddress, ref data);
                sharedVariables.ModuleData = (ushort)data;

                if (rb_DataDec.IsChecked == true) {
                    tb_Data.Text = sharedVariables.ModuleData.ToString();
                } else {
                    tb_Data.Text = sharedVariables.ModuleData.ToString("X2");
                }
            }
        }

        /// <summary>
        /// Reads the checkbox state rather than the event, so the same handler serves Checked,
        /// Unchecked or a direct call. A null (indeterminate) IsChecked counts as false. Argument 1
        /// sends the stored MODLP level to the module.
        /// </summary>
        private void cb_MODLP_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.MODLP = cb_MODLP.IsChecked == true ? true : false;
                sharedVariables.wrapper.OSFP_4054_MODLP(1, 0, ref sharedVariables.OSFPmonitor.MODLP);
            }
        }
        /// <summary>
        /// Same pattern as cb_MODLP_Checked, sending the MODRST level.
        /// </summary>
        private void cb_MODRST_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.MODRST = cb_MODRST.IsChecked == true ? true : false;
                sharedVariables.wrapper.OSFP_4054_MODRST(1, 0, ref sharedVariables.OSFPmonitor.MODRST);
            }
        }

        /// <summary>
        /// Each time the control becomes visible it re-reads MODLP, MODRST and the module info when
        /// connected. Becoming hidden does nothing.
        /// </summary>
        private void ucOSFP_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (IsVisible) {
                InitializeOSFP();
            }
        }

        /// <summary>
        /// In hex mode, valid text is stored as the address and rewritten as at least two
        /// upper-case hex digits with the caret moved to the end. Typing "a" gives 10, shown as
        /// "0A", and typing "5" after it gives "0A5", which is 0xA5, shown as "A5". Invalid or
        /// empty text is replaced with the last stored address. Setting Text raises this handler
        /// again, but the second pass parses the formatted text to the same value and leaves it, so
        /// the loop ends. In decimal mode valid text is stored without rewriting. The ushort cast
        /// wraps large values, so hex "10000" is stored as 0.
        /// </summary>
        private void tb_Address_TextChanged(object sender, TextChangedEventArgs e) {
            if (sharedVariables != null) {
                if (rb_AddressHex.IsChecked == true) {
                    int address = 0;
                    if (int.TryParse(tb_Address.Text, System.Globalization.NumberStyles.HexNumber, null, out address)) {
                        sharedVariables.ModuleAddress = (ushort)address;
                        tb_Address.Text = sharedVariables.ModuleAddress.ToString("X2");
                        tb_Address.SelectionStart = tb_Address.Text.Length;
                    } else {
                        tb_Address.Text = sharedVariables.ModuleAddress.ToString("X2");
                        tb_Address.SelectionStart = tb_Address.Text.Length;
                    }
                } else {
                    int address = 0;
                    if (int.TryParse(tb_Address.Text, out address)) {
                        sharedVariables.ModuleAddress = (ushort)address;
                    } else {
                        tb_Address.Text = sharedVariables.ModuleAddress.ToString();
                        tb_Address.SelectionStart = tb_Address.Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same store, or revert and reformat, pattern for both formats, chosen by
        /// rb_DataDec. In decimal mode "D" adds no padding, so typing "007" leaves "7". Text that
        /// fails to parse, including an empty box, is replaced with the stored ModuleData. Values
        /// beyond ushort range wrap when cast.
        /// </summary>
        private void tb_Data_TextChanged(object sender, TextChangedEventArgs e) {
            if (sharedVariables != null) {
                int data = 0;
                string format = rb_DataDec.IsChecked == true ? "D" : "X2";
                if (int.TryParse(tb_Data.Text, format == "D" ? System.Globalization.NumberStyles.Integer : System.Globalization.NumberStyles.HexNumber, null, out data)) {
                    sharedVariables.ModuleData = (ushort)data;
                    tb_Data.Text = sharedVariables.ModuleData.ToString(format);
                    tb_Data.SelectionStart = tb_Data.Text.Length;
                } else {
                    tb_Data.Text = sharedVariables.ModuleData.ToString(format);
                    tb_Data.SelectionStart = tb_Data.Text.Length;
                }
            }
        }

        /// <summary>
        /// Redisplays the stored data value in whichever format rb_DataDec now indicates, rather
        /// than in a format taken from the sender. The Text assignment runs tb_Data_TextChanged,
        /// which parses the value back in the same format.
        /// </summary>
        private void rb_DataHex_Checked(object sender, RoutedEventArgs e) {
            if (sharedVariables != null) {
                tb_Data.Text = sharedVariables.ModuleData.ToString(rb_DataDec.IsChecked == true ? "D" : "X2");
                tb_Data.SelectionStart = tb_Data.Text.Length;
            }
        }
        /// <summary>
        /// Redisplays the stored address as two-digit hex or as plain decimal, following
        /// rb_AddressHex. The resulting TextChanged pass parses it back unchanged.
        /// </summary>
        private void rb_AddressHex_Checked(object sender, RoutedEventArgs e) {
            if (sharedVariables != null) {
                if (rb_AddressHex.IsChecked == true) {
                    tb_Address.Text = sharedVariables.ModuleAddress.ToString("X2");
                    tb_Address.SelectionStart = tb_Address.Text.Length;
                } else {
                    tb_Address.Text = sharedVariables.ModuleAddress.ToString();
                    tb_Address.SelectionStart = tb_Address.Text.Length;
                }
            }
        }

        /// <summary>
        /// Pattern shared by all eight TXDis handlers: store the checkbox state in
        /// OSFPmonitor.TXDis, then set or clear that channel's bit in page 16 register 130 through
        /// TXDisable. Because IsChecked is read rather than the event, the handler suits both
        /// Checked and Unchecked.
        /// </summary>
        private void cb_TXDis0_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[0] = cb_TXDis0.IsChecked == true ? true : false;
                TXDisable(0, sharedVariables.OSFPmonitor.TXDis[0]);
            }
        }

        private void cb_TXDis1_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[1] = cb_TXDis1.IsChecked == true ? true : false;
                TXDisable(1, sharedVariables.OSFPmonitor.TXDis[1]);
            }
        }

        private void cb_TXDis2_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[2] = cb_TXDis2.IsChecked == true ? true : false;
                TXDisable(2, sharedVariables.OSFPmonitor.TXDis[2]);
            }
        }

        private void cb_TXDis3_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[3] = cb_TXDis3.IsChecked == true ? true : false;
                TXDisable(3, sharedVariables.OSFPmonitor.TXDis[3]);
            }
        }

        private void cb_TXDis4_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[4] = cb_TXDis4.IsChecked == true ? true : false;
                TXDisable(4, sharedVariables.OSFPmonitor.TXDis[4]);
            }
        }

        private void cb_TXDis5_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[5] = cb_TXDis5.IsChecked == true ? true : false;
                TXDisable(5, sharedVariables.OSFPmonitor.TXDis[5]);
            }
        }

        private void cb_TXDis6_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[6] = cb_TXDis6.IsChecked == true ? true : false;
                TXDisable(6, sharedVariables.OSFPmonitor.TXDis[6]);
            }
        }

        private void cb_TXDis7_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXDis[7] = cb_TXDis7.IsChecked == true ? true : false;
                TXDisable(7, sharedVariables.OSFPmonitor.TXDis[7]);
            }
        }

        /// <summary>
        /// The RXDis handlers follow the TXDis pattern but go through RXDisable, register 138.
        /// </summary>
        private void cb_RXDis0_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[0] = cb_RXDis0.IsChecked == true ? true : false;
                RXDisable(0, sharedVariables.OSFPmonitor.RXDis[0]);
            }
        }

        private void cb_RXDis1_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[1] = cb_RXDis1.IsChecked == true ? true : false;
                RXDisable(1, sharedVariables.OSFPmonitor.RXDis[1]);
            }
        }

        private void cb_RXDis2_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[2] = cb_RXDis2.IsChecked == true ? true : false;
                RXDisable(2, sharedVariables.OSFPmonitor.RXDis[2]);
            }
        }

        private void cb_RXDis3_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[3] = cb_RXDis3.IsChecked == true ? true : false;
                RXDisable(3, sharedVariables.OSFPmonitor.RXDis[3]);
            }
        }

        private void cb_RXDis4_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[4] = cb_RXDis4.IsChecked == true ? true : false;
                RXDisable(4, sharedVariables.OSFPmonitor.RXDis[4]);
            }
        }

        private void cb_RXDis5_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[5] = cb_RXDis5.IsChecked == true ? true : false;
                RXDisable(5, sharedVariables.OSFPmonitor.RXDis[5]);
            }
        }

        private void cb_RXDis6_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[6] = cb_RXDis6.IsChecked == true ? true : false;
                RXDisable(6, sharedVariables.OSFPmonitor.RXDis[6]);
            }
        }

        private void cb_RXDis7_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXDis[7] = cb_RXDis7.IsChecked == true ? true : false;
                RXDisable(7, sharedVariables.OSFPmonitor.RXDis[7]);
            }
        }

        /// <summary>
        /// The DataPath handlers follow the same pattern, writing register 128 through DataPathPwr.
        /// </summary>
        private void cb_DataPath0_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[0] = cb_DataPath0.IsChecked == true ? true : false;
                DataPathPwr(0, sharedVariables.OSFPmonitor.DataPathPwr[0]);
            }
        }

        private void cb_DataPath1_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[1] = cb_DataPath1.IsChecked == true ? true : false;
                DataPathPwr(1, sharedVariables.OSFPmonitor.DataPathPwr[1]);
            }
        }

        private void cb_DataPath2_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[2] = cb_DataPath2.IsChecked == true ? true : false;
                DataPathPwr(2, sharedVariables.OSFPmonitor.DataPathPwr[2]);
            }
        }

        private void cb_DataPath3_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[3] = cb_DataPath3.IsChecked == true ? true : false;
                DataPathPwr(3, sharedVariables.OSFPmonitor.DataPathPwr[3]);
            }
        }

        private void cb_DataPath4_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[4] = cb_DataPath4.IsChecked == true ? true : false;
                DataPathPwr(4, sharedVariables.OSFPmonitor.DataPathPwr[4]);
            }
        }

        private void cb_DataPath5_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[5] = cb_DataPath5.IsChecked == true ? true : false;
                DataPathPwr(5, sharedVariables.OSFPmonitor.DataPathPwr[5]);
            }
        }

        private void cb_DataPath6_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[6] = cb_DataPath6.IsChecked == true ? true : false;
                DataPathPwr(6, sharedVariables.OSFPmonitor.DataPathPwr[6]);
            }
        }

        private void cb_DataPath7_Checked(object sender, RoutedEventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.DataPathPwr[7] = cb_DataPath7.IsChecked == true ? true : false;
                DataPathPwr(7, sharedVariables.OSFPmonitor.DataPathPwr[7]);
            }
        }

        /// <summary>
        /// The slider value is truncated to an int, so 7.9 becomes 7. It is stored, written to the
        /// channel's nibble, and echoed in tb_InputEq0. A value above 15 keeps only its low four
        /// bits in the register, while the cache and the text box show the full integer.
        /// </summary>
        private void s_InputEq0_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[0] = (int)s_InputEq0.Value;
                TXInputEqu(0, sharedVariables.OSFPmonitor.TXInEqua[0]);
                tb_InputEq0.Text = sharedVariables.OSFPmonitor.TXInEqua[0].ToString();
            }
        }

        private void s_InputEq1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[1] = (int)s_InputEq1.Value;
                TXInputEqu(1, sharedVariables.OSFPmonitor.TXInEqua[1]);
                tb_InputEq1.Text = sharedVariables.OSFPmonitor.TXInEqua[1].ToString();
            }
        }

        private void s_InputEq2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[2] = (int)s_InputEq2.Value;
                TXInputEqu(2, sharedVariables.OSFPmonitor.TXInEqua[2]);
                tb_InputEq2.Text = sharedVariables.OSFPmonitor.TXInEqua[2].ToString();
            }
        }

        private void s_InputEq3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[3] = (int)s_InputEq3.Value;
                TXInputEqu(3, sharedVariables.OSFPmonitor.TXInEqua[3]);
                tb_InputEq3.Text = sharedVariables.OSFPmonitor.TXInEqua[3].ToString();
            }
        }

        private void s_InputEq4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[4] = (int)s_InputEq4.Value;
                TXInputEqu(4, sharedVariables.OSFPmonitor.TXInEqua[4]);
                tb_InputEq4.Text = sharedVariables.OSFPmonitor.TXInEqua[4].ToString();
            }
        }

        private void s_InputEq5_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[5] = (int)s_InputEq5.Value;
                TXInputEqu(5, sharedVariables.OSFPmonitor.TXInEqua[5]);
                tb_InputEq5.Text = sharedVariables.OSFPmonitor.TXInEqua[5].ToString();
            }
        }

        private void s_InputEq6_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[6] = (int)s_InputEq6.Value;
                TXInputEqu(6, sharedVariables.OSFPmonitor.TXInEqua[6]);
                tb_InputEq6.Text = sharedVariables.OSFPmonitor.TXInEqua[6].ToString();
            }
        }

        private void s_InputEq7_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.TXInEqua[7] = (int)s_InputEq7.Value;
                TXInputEqu(7, sharedVariables.OSFPmonitor.TXInEqua[7]);
                tb_InputEq7.Text = sharedVariables.OSFPmonitor.TXInEqua[7].ToString();
            }
        }

        /// <summary>
        /// Writes each time the drop-down closes, even if the selection did not change. With
        /// nothing selected the index is -1, which RXOutAmp writes as nibble 15.
        /// </summary>
        private void Rx_amp0_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[0] = Rx_amp0.SelectedIndex;
                RXOutAmp(0, sharedVariables.OSFPmonitor.RXOutAmp[0]);
            }
        }

        private void Rx_amp1_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[1] = Rx_amp1.SelectedIndex;
                RXOutAmp(1, sharedVariables.OSFPmonitor.RXOutAmp[1]);
            }
        }

        private void Rx_amp2_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[2] = Rx_amp2.SelectedIndex;
                RXOutAmp(2, sharedVariables.OSFPmonitor.RXOutAmp[2]);
            }
        }

        private void Rx_amp3_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[3] = Rx_amp3.SelectedIndex;
                RXOutAmp(3, sharedVariables.OSFPmonitor.RXOutAmp[3]);
            }
        }

        private void Rx_amp4_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[4] = Rx_amp4.SelectedIndex;
                RXOutAmp(4, sharedVariables.OSFPmonitor.RXOutAmp[4]);
            }
        }

        private void Rx_amp5_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[5] = Rx_amp5.SelectedIndex;
                RXOutAmp(5, sharedVariables.OSFPmonitor.RXOutAmp[5]);
            }
        }

        private void Rx_amp6_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[6] = Rx_amp6.SelectedIndex;
                RXOutAmp(6, sharedVariables.OSFPmonitor.RXOutAmp[6]);
            }
        }

        private void Rx_amp7_DropDownClosed(object sender, EventArgs e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutAmp[7] = Rx_amp7.SelectedIndex;
                RXOutAmp(7, sharedVariables.OSFPmonitor.RXOutAmp[7]);
            }
        }

        /// <summary>
        /// Same store, write and echo sequence as the s_InputEq handlers, going to the pre-emphasis
        /// nibbles through RXOutPre.
        /// </summary>
        private void s_OutPre0_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[0] = (int)s_OutPre0.Value;
                RXOutPre(0, sharedVariables.OSFPmonitor.RXOutPreEmph[0]);
                tb_OutPre0.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[0].ToString();
            }
        }

        private void s_OutPre1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[1] = (int)s_OutPre1.Value;
                RXOutPre(1, sharedVariables.OSFPmonitor.RXOutPreEmph[1]);
                tb_OutPre1.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[1].ToString();
            }
        }

        private void s_OutPre2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[2] = (int)s_OutPre2.Value;
                RXOutPre(2, sharedVariables.OSFPmonitor.RXOutPreEmph[2]);
                tb_OutPre2.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[2].ToString();
            }
        }

        private void s_OutPre3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[3] = (int)s_OutPre3.Value;
                RXOutPre(3, sharedVariables.OSFPmonitor.RXOutPreEmph[3]);
                tb_OutPre3.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[3].ToString();
            }
        }

        private void s_OutPre4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[4] = (int)s_OutPre4.Value;
                RXOutPre(4, sharedVariables.OSFPmonitor.RXOutPreEmph[4]);
                tb_OutPre4.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[4].ToString();
            }
        }

        private void s_OutPre5_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[5] = (int)s_OutPre5.Value;
                RXOutPre(5, sharedVariables.OSFPmonitor.RXOutPreEmph[5]);
                tb_OutPre5.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[5].ToString();
            }
        }

        private void s_OutPre6_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[6] = (int)s_OutPre6.Value;
                RXOutPre(6, sharedVariables.OSFPmonitor.RXOutPreEmph[6]);
                tb_OutPre6.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[6].ToString();
            }
        }

        private void s_OutPre7_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true)) {
                sharedVariables.OSFPmonitor.RXOutPreEmph[7] = (int)s_OutPre7.Value;
                RXOutPre(7, sharedVariables.OSFPmonitor.RXOutPreEmph[7]);
                tb_OutPre7.Text = sharedVariables.OSFPmonitor.RXOutPreEmph[7].ToString();
            }
        }

        /// <summary>
        /// Re-reads identity and configuration on demand. The guard is needed because ReadOSFPInfo
        /// checks neither sharedVariables nor the connection itself.
        /// </summary>
        private void bt_ReadInfo_Click(object sender, RoutedEventArgs e) {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false)) return;
            ReadOSFPInfo();
        }

        #endregion Events
    } // End of class
} // End of namespace
