/*
 * Polls and configures a QSFP module through the shared wrapper's I2C and signal calls, and
 * mirrors the results in this control's checkboxes, sliders, combo boxes and text boxes. A host
 * hands in the SharedVariables object with SetSharedVariables and then calls Monitor repeatedly.
 * Each visible poll reads presence, interrupt, temperature, voltage, adapter supply readings and
 * per-channel power into the shared QSFPmonitor and QSFPadapter fields, then queues RefreshDisplay
 * to the dispatcher. A presence change from absent to present triggers ReadQSFPInfo, which reads
 * the identity strings and per-channel settings, and a change to absent clears the controls. User
 * edits flow the other way: handlers store the new value in QSFPmonitor and write it to the module
 * with a read-modify-write of the register byte, first writing page 3 to byte 127 when the byte is
 * on the upper page.
 */
namespace OBSATIA.Feature_UserControls {
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using OBSATIA.app_code;
    
    
    /// <summary>
    /// Interaction logic for UC_QSFP.xaml
    /// </summary>
    public partial class UC_QSFP : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// Set only by SetSharedVariables, and every hardware call in this control goes through its
        /// wrapper. Monitor, RefreshDisplay and the read and page helpers use it without a null
        /// check, so SetSharedVariables must run before them. The event handlers check for null and
        /// for a false statusConnection, and do nothing in either case.
        /// </summary>
        SharedVariables sharedVariables;
        /// <summary>
        /// Scratch target for the wrapper's ref reads, reused by ReadQSFPInfo and the
        /// read-modify-write helpers. Its value is meaningful only right after the read that filled
        /// it. It is cast to int before any bit work, so a reading of 165.0 becomes 0xA5.
        /// </summary>
        private double tempDouble;

        #region [constructor - UC_QSFP()]
        /// <summary>
        /// constructor
        /// </summary>
        public UC_QSFP() {
            InitializeComponent();
        }
        #endregion [constructor - UC_QSFP()]

        #region [shared reference - SetSharedVariables(ref SharedVariables shared_variables)]
        /// <summary>
        /// Set Shared Variables
        /// </summary>
        /// <param name="shared_variables"></param>
        public void SetSharedVariables(ref SharedVariables shared_variables) {
            // The field keeps the object reference the caller passed. Reassigning the caller's
            // variable later does not change what this control uses, but changes to the object's
            // members are seen by both.
            this.sharedVariables = shared_variables;
        }
        #endregion [shared reference - SetSharedVariables(ref SharedVariables shared_variables)]

        #region [Initial Setting value]

        /// <summary>
        /// Initialize QSFPwindow
        /// </summary>
        public void InitializeQSFP()
        {
            // Set the signals that used to control QSFP signals
            if ((sharedVariables != null) && (sharedVariables.statusConnection == true))
            {
                // Each signal call here passes 0 as its first argument, where the checkbox
                // handlers pass 1 after setting the field. The ref field of QSFPmonitor is then
                // copied into the matching checkbox.
                sharedVariables.wrapper.QSFP_4054_LPMODE(0, 0, ref sharedVariables.QSFPmonitor.MODLPMODE);
                this.cb_LPMODE.IsChecked = sharedVariables.QSFPmonitor.MODLPMODE;
                sharedVariables.wrapper.QSFP_4054_MODSEL(0, 0, ref sharedVariables.QSFPmonitor.MODSEL);
                this.cb_MODSEL.IsChecked = sharedVariables.QSFPmonitor.MODSEL;
                sharedVariables.wrapper.QSFP_4054_MODRST(0, 0, ref sharedVariables.QSFPmonitor.MODRST);
                this.cb_MODRST.IsChecked = sharedVariables.QSFPmonitor.MODRST;
            }
        }

        /// <summary>
        /// Initialize QSFP signal chekcbox
        /// </summary>
        public void InitializeSignals()
        {
            // Defaults are reset off, low power off and select on.
            this.cb_MODRST.IsChecked = false;
            this.cb_LPMODE.IsChecked = false;
            this.cb_MODSEL.IsChecked = true;

            // The handlers are called directly with a null sender and null args, which they never
            // read. This writes all three signals whether or not assigning IsChecked raised an
            // event. They still return early when sharedVariables is null or the connection is
            // down.
            cb_MODLP_Checked(null, null);
            cb_MODRST_Checked(null, null);
            cb_MODSEL_Checked(null, null);
        }



        #endregion [Initial Setting value]

        #region [Monitor - Monitor()]
        /// <summary>
        /// QSFP監控程式 (只要在本頁面時才會執行)
        /// </summary>
        public void Monitor() {
            // There is no null check, so sharedVariables must already be set or this throws. While
            // disconnected the whole poll is skipped and the last values stay on screen.
            if (this.sharedVariables.statusConnection == false) {
                return;
            }

            // Visibility is this control's own property, so a control set to Visible inside a
            // hidden parent still polls. The visibility-changed handler uses IsVisible instead,
            // which accounts for parents.
            if (this.Visibility == Visibility.Visible) {      //目前視窗要可見的時候才更新數據內容
               
                // The previous presence value is saved before the new one is read so the two form
                // an edge. False then true means inserted, true then false means removed, and
                // equal values take neither branch below.
                sharedVariables.QSFPmonitor.LastMODPRS = sharedVariables.QSFPmonitor.MODPRS;    //把前次的值存起來
                sharedVariables.wrapper.QSFP_4054_MODPRS(0, ref sharedVariables.QSFPmonitor.MODPRS);
                sharedVariables.wrapper.QSFP_4054_INT(0, ref sharedVariables.QSFPmonitor.INTL);

                //Read the temperature and voltage from the module
                MonitorQSFP();

                //Check whether the QSFP is pressent or not?
                if (sharedVariables.QSFPmonitor.LastMODPRS == false && sharedVariables.QSFPmonitor.MODPRS == true)  //偵測到插入QSFP
                {
                    // Blocks the calling thread for 300 ms after an insertion edge before
                    // ReadQSFPInfo starts reading. ReadQSFPInfo and ResetControls set control
                    // properties directly, unlike RefreshDisplay, which is queued below.
                    Thread.Sleep(300);
                    ReadQSFPInfo();
                }
                else if (sharedVariables.QSFPmonitor.LastMODPRS == true && sharedVariables.QSFPmonitor.MODPRS == false)   //偵測到拔除QSFP
                {
                    //Set all controls to their default value
                    ResetControls();
                }

                // BeginInvoke queues RefreshDisplay on the control's dispatcher and returns at
                // once, so the display uses whatever QSFPmonitor holds when it runs. It also runs
                // after a removal edge, so the temperature, voltage and power boxes that
                // ResetControls just cleared are filled again with this tick's readings.
                this.Dispatcher.BeginInvoke((Action)(() => 
                {
                    //Refresh the signal and temperature values
                    RefreshDisplay();
                }));
             
            }
        }
        #endregion [Monitor - Monitor()]

        #region [Function - MonitorQSFP()]
        /// <summary>
        /// Monitor th QSFP module and four input channel of the module
        /// This function should be inside the function Monitor()
        /// </summary>
        public void MonitorQSFP() {

            // Read the temperature and voltage
            sharedVariables.QSFPmonitor.Temperature = QSFPReadTemperature();
            // Each reading combines two single-byte reads, high byte first. The scaling is done in
            // the helper methods.
            sharedVariables.QSFPmonitor.Voltage = QSFPReadVoltage();

            // Read the VCC1,VCCTX,VCCRX,Current of QSFP adapter
            sharedVariables.wrapper.QSFP_4054_VCC1(0, ref sharedVariables.QSFPadapter.VCC1);
            // The adapter readings go straight into QSFPadapter through ref, with no scaling in
            // this control.
            sharedVariables.wrapper.QSFP_4054_VCCTX(0, ref sharedVariables.QSFPadapter.VCCTX);
            sharedVariables.wrapper.QSFP_4054_VCCRX(0, ref sharedVariables.QSFPadapter.VCCRX);
            sharedVariables.wrapper.QSFP_4054_VCC_Current(0, ref sharedVariables.QSFPadapter.VCCCurrent);

            // Monitor four channel of the module 
            for(int i = 0; i < 4; i++)
            {
                // Channels 0 to 3 map to the byte pairs at 50, 52, 54 and 56 for TX and 34, 36, 38
                // and 40 for RX, as ReadTXPower and ReadRXPower compute.
                sharedVariables.QSFPmonitor.TXPower[i] = ReadTXPower(i);
                sharedVariables.QSFPmonitor.RXPower[i] = ReadRXPower(i);
            }

        }
        #endregion [Function - MonitorQSFP()]

        #region [Function - ReadQSFPInfo()]
        //發現QSFP插入時進行讀取動作
        public void ReadQSFPInfo()
        {
            //Read the part number, serial number, vendor name
            sharedVariables.QSFPmonitor.PartNumber = ReadPartNumber().TrimEnd();
            // Each string read first selects page 0 through the page radio button, then reads 16
            // bytes. TrimEnd strips trailing whitespace, so a field of "ABC" followed by 13 spaces
            // becomes "ABC".
            sharedVariables.QSFPmonitor.SerialNumber = ReadSerialNumber().TrimEnd();
            sharedVariables.QSFPmonitor.VendorName = ReadVendorName().TrimEnd();

            // Read the TX squelch disable and RX output disable
            sharedVariables.wrapper.QSFP_4054_ReadI2C(86, ref tempDouble);
            // TX disable flags are bits 0 to 3 of byte 86, read without a page write. For example,
            // 0x05 marks channels 0 and 2.
            for (int i = 0; i < 4; i++)
                sharedVariables.QSFPmonitor.TXDis[i] = CheckBitSet((int)tempDouble, i);
            // Page 3 is written before the upper bytes 241 and 234 to 239 are read. It stays
            // selected when this method returns, while the page radio button still shows page 00
            // from the string reads.
            QSFPSetPage(3);
            sharedVariables.wrapper.QSFP_4054_ReadI2C(241, ref tempDouble);
            // RX disable flags are in the upper four bits of byte 241, so channel i tests bit i +
            // 4. For example, 0x30 marks channels 0 and 1.
            for (int i = 0; i < 4; i++)
                sharedVariables.QSFPmonitor.RXDis[i] = CheckBitSet((int)tempDouble, i + 4);

            // Read the input Equalizer
            sharedVariables.wrapper.QSFP_4054_ReadI2C(234, ref tempDouble);
            // Two channels share each byte: channel 0 is the high nibble and channel 1 the low
            // nibble of 234, and channels 2 and 3 are laid out the same way in 235. For example,
            // 0x5A gives 5 for channel 0 and 10 for channel 1. Amplitude at 238–239 and
            // pre-emphasis at 236–237 use the same layout, matching the writers TXInputEqu,
            // RXOutAmp and RXOutPre.
            sharedVariables.QSFPmonitor.TXInEqua[0] = ((int)tempDouble >> 4) & 0b00001111;
            sharedVariables.QSFPmonitor.TXInEqua[1] = (int)tempDouble & 0b00001111;
            sharedVariables.wrapper.QSFP_4054_ReadI2C(235, ref tempDouble);
            sharedVariables.QSFPmonitor.TXInEqua[2] = ((int)tempDouble >> 4) & 0b00001111;
            sharedVariables.QSFPmonitor.TXInEqua[3] = (int)tempDouble & 0b00001111;

            // Read the output amplittude
            sharedVariables.wrapper.QSFP_4054_ReadI2C(238, ref tempDouble);
            sharedVariables.QSFPmonitor.RXOutAmp[0] = ((int)tempDouble >> 4) & 0b00001111;
            sharedVariables.QSFPmonitor.RXOutAmp[1] = (int)tempDouble & 0b00001111;
            sharedVariables.wrapper.QSFP_4054_ReadI2C(239, ref tempDouble);
            sharedVariables.QSFPmonitor.RXOutAmp[2] = ((int)tempDouble >> 4) & 0b00001111;
            sharedVariables.QSFPmonitor.RXOutAmp[3] = (int)tempDouble & 0b00001111;

            // Read the output Pre-emphasis
            sharedVariables.wrapper.QSFP_4054_ReadI2C(236, ref tempDouble);
            sharedVariables.QSFPmonitor.RXOutPreEmph[0] = ((int)tempDouble >> 4) & 0b00001111;
            sharedVariables.QSFPmonitor.RXOutPreEmph[1] = (int)tempDouble & 0b00001111;
            sharedVariables.wrapper.QSFP_4054_ReadI2C(237, ref tempDouble);
            sharedVariables.QSFPmonitor.RXOutPreEmph[2] = ((int)tempDouble >> 4) & 0b00001111;
            sharedVariables.QSFPmonitor.RXOutPreEmph[3] = (int)tempDouble & 0b00001111;

            // Display the above readings
            this.tb_PartNumber.Text = sharedVariables.QSFPmonitor.PartNumber;
            this.tb_SerialNumber.Text = sharedVariables.QSFPmonitor.SerialNumber;
            this.tb_VendorName.Text = sharedVariables.QSFPmonitor.VendorName;
            this.cb_TXDis0.IsChecked = (sharedVariables.QSFPmonitor.TXDis[0]);
            this.cb_TXDis1.IsChecked = (sharedVariables.QSFPmonitor.TXDis[1]);
            this.cb_TXDis2.IsChecked = (sharedVariables.QSFPmonitor.TXDis[2]);
            this.cb_TXDis3.IsChecked = (sharedVariables.QSFPmonitor.TXDis[3]);
            this.cb_RXDis0.IsChecked = (sharedVariables.QSFPmonitor.RXDis[0]);
            this.cb_RXDis1.IsChecked = (sharedVariables.QSFPmonitor.RXDis[1]);
            this.cb_RXDis2.IsChecked = (sharedVariables.QSFPmonitor.RXDis[2]);
            this.cb_RXDis3.IsChecked = (sharedVariables.QSFPmonitor.RXDis[3]);
            this.s_InputEq0.Value = sharedVariables.QSFPmonitor.TXInEqua[0];
            this.s_InputEq1.Value = sharedVariables.QSFPmonitor.TXInEqua[1];
            this.s_InputEq2.Value = sharedVariables.QSFPmonitor.TXInEqua[2];
            this.s_InputEq3.Value = sharedVariables.QSFPmonitor.TXInEqua[3];
            // Amplitude nibbles are used directly as combo box indexes, so a nibble of 3 selects
            // the fourth item.
            this.Rx_amp0.SelectedIndex = sharedVariables.QSFPmonitor.RXOutAmp[0];
            this.Rx_amp1.SelectedIndex = sharedVariables.QSFPmonitor.RXOutAmp[1];
            this.Rx_amp2.SelectedIndex = sharedVariables.QSFPmonitor.RXOutAmp[2];
            this.Rx_amp3.SelectedIndex = sharedVariables.QSFPmonitor.RXOutAmp[3];
            this.s_OutPre0.Value = sharedVariables.QSFPmonitor.RXOutPreEmph[0];
            this.s_OutPre1.Value = sharedVariables.QSFPmonitor.RXOutPreEmph[1];
            this.s_OutPre2.Value = sharedVariables.QSFPmonitor.RXOutPreEmph[2];
            this.s_OutPre3.Value = sharedVariables.QSFPmonitor.RXOutPreEmph[3];

        }
        #endregion [Function - ReadQSFPInfo()]

        #region [Function - RefreshDisplay()]
        public void RefreshDisplay()
        {
            // Copies the latest QSFPmonitor values into the controls and does nothing while
            // disconnected. Numbers use the "0.00" format, so 25.5 shows as "25.50" and 3.3 as
            // "3.30".
            if (sharedVariables.statusConnection == true)
            {
                // A present module shows the statusTrue brush; an absent one shows the neutral
                // brush.
                if (sharedVariables.QSFPmonitor.MODPRS) {
                    elps_MODPRS.Fill = Enumerations.statusTrue;
                } else {
                    elps_MODPRS.Fill = Enumerations.statusNeutral;
                }

                // An active interrupt flag shows the statusFalse brush; otherwise the neutral
                // brush is shown.
                if (sharedVariables.QSFPmonitor.INTL) {
                    elps_INTL.Fill = Enumerations.statusFalse;
                } else {
                    elps_INTL.Fill = Enumerations.statusNeutral;
                }

                tb_modTemp.Text = sharedVariables.QSFPmonitor.Temperature.ToString("0.00");
                tb_modVoltage.Text = sharedVariables.QSFPmonitor.Voltage.ToString("0.00");

                tb_TXPow1.Text = sharedVariables.QSFPmonitor.TXPower[0].ToString("0.00");
                tb_TXPow2.Text = sharedVariables.QSFPmonitor.TXPower[1].ToString("0.00");
                tb_TXPow3.Text = sharedVariables.QSFPmonitor.TXPower[2].ToString("0.00");
                tb_TXPow4.Text = sharedVariables.QSFPmonitor.TXPower[3].ToString("0.00");

                tb_RXPow1.Text = sharedVariables.QSFPmonitor.RXPower[0].ToString("0.00");
                tb_RXPow2.Text = sharedVariables.QSFPmonitor.RXPower[1].ToString("0.00");
                tb_RXPow3.Text = sharedVariables.QSFPmonitor.RXPower[2].ToString("0.00");
                tb_RXPow4.Text = sharedVariables.QSFPmonitor.RXPower[3].ToString("0.00");
            
            }
        }
        #endregion [Function - RefreshDisplay()]

        #region [Function - ResetControls()]
        /// <summary>
        /// Clears only the controls, not the QSFPmonitor values, which later polls overwrite. Power
        /// boxes show "0" while the identity, temperature and voltage boxes become empty.
        /// SelectedIndex -1 leaves each amplitude combo box with no selection.
        /// </summary>
        public void ResetControls()
        {
            // Reset display
            this.elps_MODPRS.Fill = Enumerations.statusNeutral;
            this.elps_INTL.Fill = Enumerations.statusNeutral;
            this.tb_VendorName.Text = "";
            this.tb_SerialNumber.Text = "";
            this.tb_PartNumber.Text = "";
            this.tb_modTemp.Text = "";
            this.tb_modVoltage.Text = "";
            this.tb_TXPow1.Text = "0";
            this.tb_TXPow2.Text = "0";
            this.tb_TXPow3.Text = "0";
            this.tb_TXPow4.Text = "0";
            this.tb_RXPow1.Text = "0";
            this.tb_RXPow2.Text = "0";
            this.tb_RXPow3.Text = "0";
            this.tb_RXPow4.Text = "0";
            this.s_InputEq0.Value = 0;
            this.s_InputEq1.Value = 0;
            this.s_InputEq2.Value = 0;
            this.s_InputEq3.Value = 0;
            this.Rx_amp0.SelectedIndex = -1;
            this.Rx_amp1.SelectedIndex = -1;
            this.Rx_amp2.SelectedIndex = -1;
            this.Rx_amp3.SelectedIndex = -1;
            this.s_OutPre0.Value = 0;
            this.s_OutPre1.Value = 0;
            this.s_OutPre2.Value = 0;
            this.s_OutPre3.Value = 0;
            this.cb_TXDis0.IsChecked = false;
            this.cb_TXDis1.IsChecked = false;
            this.cb_TXDis2.IsChecked = false;
            this.cb_TXDis3.IsChecked = false;
            this.cb_RXDis0.IsChecked = false;
            this.cb_RXDis1.IsChecked = false;
            this.cb_RXDis2.IsChecked = false;
            this.cb_RXDis3.IsChecked = false;
        }
        #endregion [Function - ResetControls()]

        #region Events

        /// <summary>
        /// Each time the control becomes visible, including when a parent is shown, the signal
        /// checkboxes are reloaded through InitializeQSFP. InitializeQSFP itself skips the reads
        /// when sharedVariables is null or the connection is down.
        /// </summary>
        private void ucQSFP_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible == true)     //當ucQSFP視窗被看到的時候才更新signals的值
            {
                InitializeQSFP();
            }

        }

        //Control signal check box function
        private void cb_MODLP_Checked(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }
            // The nullable IsChecked is folded to a plain bool, so an indeterminate (null) box
            // counts as false. The stored field is then passed by ref with 1 as the first
            // argument, and the reset and select handlers below follow the same steps.
            sharedVariables.QSFPmonitor.MODLPMODE = (cb_LPMODE.IsChecked == true) ? true : false;
            sharedVariables.wrapper.QSFP_4054_LPMODE(1, 0, ref sharedVariables.QSFPmonitor.MODLPMODE);
        }

        private void cb_MODSEL_Checked(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }
            sharedVariables.QSFPmonitor.MODSEL = (cb_MODSEL.IsChecked == true) ? true : false;
            sharedVariables.wrapper.QSFP_4054_MODSEL(1, 0, ref sharedVariables.QSFPmonitor.MODSEL);
        }

        private void cb_MODRST_Checked(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }
            sharedVariables.QSFPmonitor.MODRST = (cb_MODRST.IsChecked == true) ? true : false;
            sharedVariables.wrapper.QSFP_4054_MODRST(1, 0, ref sharedVariables.QSFPmonitor.MODRST);
        }

        #region Read QSFP information

        /// <summary>
        /// Selects page 0, then reads the 16 consecutive bytes from 0xA8 (168) to 0xB7 (183). It
        /// calls the wrapper without checking sharedVariables or the connection; its callers, such
        /// as bt_ReadInfo_Click and Monitor, check the connection first.
        /// </summary>
        public string ReadPartNumber() {

            Byte[] ByteArray = new Byte[16];

            string temp_string = "";

            int temp_int = 0;

            double temp_d = 0;

            rb_UpperPage00.IsChecked = true;
            // Calling the handler directly writes page 0 whether or not assigning IsChecked raised
            // an event, for example when the button was already checked. The handler also resets
            // the page text box to its prompt.
            rb_Page_Checked(rb_UpperPage00, null);
            
            // Read the part number;
            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.QSFP_4054_ReadI2C(0xa8 + i, ref temp_d);
                // The wrapper returns each byte as a double, and the byte cast keeps the integer
                // part, so 65.0 becomes 65.
                ByteArray[i] = (byte)temp_d;
            }

            // Translate the HEX into String
            foreach (Byte oneByte in ByteArray)
            {
                // Formatting a byte as two hex digits and parsing them back yields the same
                // number. For example, 0x41 becomes "41", then 65, then 'A'. Each byte maps to the
                // character with that code, and a zero byte stays in the string as '\0'.
                temp_int = StringIntoValue(oneByte.ToString("X2"));
                temp_string = temp_string + Convert.ToChar(temp_int).ToString();

            }

            return temp_string;
            
        }

        /// <summary>
        /// Uses the same steps as ReadPartNumber, over bytes 0xC4 (196) to 0xD3 (211).
        /// </summary>
        public string ReadSerialNumber() {

            Byte[] ByteArray = new Byte[16];

            string temp_string = "";

            int temp_int = 0;

            double temp_d = 0;

            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);

            // Read the serial number;
            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.QSFP_4054_ReadI2C(0xc4 + i, ref temp_d);
                ByteArray[i] = (byte)temp_d;
            }

            // Translate the HEX into String
            foreach (Byte oneByte in ByteArray)
            {
                temp_int = StringIntoValue(oneByte.ToString("X2"));
                temp_string = temp_string + Convert.ToChar(temp_int).ToString();

            }

            return temp_string;

        }

        /// <summary>
        /// Uses the same steps as ReadPartNumber, over bytes 0x94 (148) to 0xA3 (163).
        /// </summary>
        public string ReadVendorName() {

            Byte[] ByteArray = new Byte[16];

            string temp_string = "";

            int temp_int = 0;

            double temp_d = 0;

            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);

            // Read the venderName;
            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.QSFP_4054_ReadI2C(0x94 + i, ref temp_d);
                ByteArray[i] = (byte)temp_d;
            }

            // Translate the HEX into String
            foreach (Byte oneByte in ByteArray)
            {
                temp_int = StringIntoValue(oneByte.ToString("X2"));
                temp_string = temp_string + Convert.ToChar(temp_int).ToString();

            }

            return temp_string;
        }

        #endregion Read QSFP information

        #region Set Page

        /// <summary>
        /// All page radio buttons share this handler and are told apart by Name. Each call first
        /// resets the page text box to its prompt and disables it. Pages 0 to 3 are stored in
        /// ModulePage and written at once. The rb_none choice writes nothing and enables the box,
        /// so a page can be typed, stored on LostFocus and written by bt_SetPage_Click. The sender
        /// must be a RadioButton.
        /// </summary>
        private void rb_Page_Checked(object sender, RoutedEventArgs e)
        {
            // set the tb_PageNum initial status
            tb_PageNum.Text = "Please enter page number";
            tb_PageNum.IsEnabled = false;

            switch (((RadioButton)sender).Name)
            {
                case "rb_UpperPage00":
                    sharedVariables.ModulePage = 0;
                    QSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage01":
                    sharedVariables.ModulePage = 1;
                    QSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage02":
                    sharedVariables.ModulePage = 2;
                    QSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage03":
                    sharedVariables.ModulePage = 3;
                    QSFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_none":
                    tb_PageNum.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Writes the page number to byte 127. Every upper-page helper in this control calls this
        /// before touching bytes 234 to 241. It has no null or connection check of its own.
        /// </summary>
        public void QSFPSetPage(int page) {


            sharedVariables.wrapper.QSFP_4054_WriteI2C(127, page);
        }

        /// <summary>
        /// Clears the text only when it is exactly the prompt set by rb_Page_Checked, so a typed
        /// number is kept when the box is focused again.
        /// </summary>
        private void tb_PageNum_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tb_PageNum.Text == "Please enter page number")
            {
                tb_PageNum.Text = "";
            }
        }

        private void tb_PageNum_LostFocus(object sender, RoutedEventArgs e)
        {
            // Read the page number
            int pagedec = 0;
            // TryParse leaves pagedec at 0 on failure, so empty or non-numeric text stores page 0.
            // The ushort cast wraps out-of-range numbers, so -1 becomes 65535. Nothing is written
            // to the module until bt_SetPage_Click runs.
            int.TryParse(tb_PageNum.Text, out pagedec);
            sharedVariables.ModulePage = (ushort)pagedec;
        }

        /// <summary>
        /// Writes ModulePage to byte 127, as last set by a page button or by the page text box.
        /// </summary>
        private void bt_SetPage_Click(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            // Set the Page
            sharedVariables.wrapper.QSFP_4054_WriteI2C(127, sharedVariables.ModulePage);
        }
        #endregion Set Page

        #region Read or Write Data

        /// <summary>
        /// Address text is decimal, and valid text updates ModuleAddress at once, so "12" selects
        /// byte 12. Text that fails to parse, including an empty box, is replaced by the last valid
        /// address with the caret at the end, so the box cannot be left empty. That assignment
        /// raises TextChanged again, which then parses. The ushort cast wraps large values, so
        /// 70000 becomes 4464.
        /// </summary>
        private void tb_Address_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sharedVariables != null)
            {
                int addressdec = 0;
                if (int.TryParse(tb_Address.Text, out addressdec))
                {
                    sharedVariables.ModuleAddress = (ushort)addressdec;
                }
                else
                {
                    tb_Address.Text = sharedVariables.ModuleAddress.ToString();
                    tb_Address.SelectionStart = tb_Address.Text.Length;
                }
            }
        }

        private void tb_Data_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sharedVariables == null)
            {
                return;
            }

            int datadec = 0;
            // Data text is hexadecimal. On success the value is stored and the box is rewritten in
            // X2 form, so "a" becomes "0A", and "1ff" becomes "1FF" because X2 is only a minimum
            // width. Values above 0xFFFF wrap in the ushort cast, so 12345 hex is stored as 2345.
            // On failure, such as an empty box or a non-hex letter, the last value is restored. In
            // both cases the caret moves to the end so typing continues after the rewritten text.
            if (int.TryParse(tb_Data.Text, System.Globalization.NumberStyles.HexNumber, null, out datadec))
            {
                sharedVariables.ModuleData = (ushort)datadec;
                tb_Data.Text = sharedVariables.ModuleData.ToString("X2");
                tb_Data.SelectionStart = tb_Data.Text.Length;
            }
            else
            {
                tb_Data.Text = sharedVariables.ModuleData.ToString("X2");
                tb_Data.SelectionStart = tb_Data.Text.Length;
            }
        }

        private void b_ReadData_Click(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            // Set the module page
            QSFPSetPage(sharedVariables.ModulePage);

            // Read the module I2C
            double temp = 0;
            // This runs after ModulePage has been written to byte 127, so the address refers to
            // the page last stored in ModulePage. The result is cast to ushort and shown in X2
            // form, so 200.0 shows as "C8". Setting the text raises tb_Data_TextChanged, which
            // parses "C8" back to the same value.
            sharedVariables.wrapper.QSFP_4054_ReadI2C(sharedVariables.ModuleAddress, ref temp);

            // Refresh the dispaly
            sharedVariables.ModuleData = (ushort)temp;
            tb_Data.Text = sharedVariables.ModuleData.ToString("X2");
        }

        /// <summary>
        /// Writes ModuleData to ModuleAddress after the same page write as the read button. The
        /// data box keeps ModuleData in step with its text, so the value written is the last valid
        /// hex it showed.
        /// </summary>
        private void b_WriteData_Click(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            // Set the module page
            QSFPSetPage(sharedVariables.ModulePage);

            // Write the module I2C
            sharedVariables.wrapper.QSFP_4054_WriteI2C(sharedVariables.ModuleAddress, sharedVariables.ModuleData);
        }
        #endregion Read or Write Data

        /// <summary>
        /// Byte 22 is the high byte and byte 23 the low byte of a signed 16-bit value. For example,
        /// 0x19 and 0x80 give 0x1980 = 6528, and 6528 / 256.0 = 25.5. Likewise, 0xFF and 0x00 give
        /// -256, which is -1.0.
        /// </summary>
        public double QSFPReadTemperature()
        {
            double temp1 = 0;
            double temp2 = 0;

            int intTemp1 = 0;
            int intTemp2 = 0;

            //Read the temperature of the module
            sharedVariables.wrapper.QSFP_4054_ReadI2C(22, ref temp1);
            sharedVariables.wrapper.QSFP_4054_ReadI2C(23, ref temp2);

            intTemp1 = (int)temp1;
            intTemp2 = (int)temp2;

            // Calculate the 2s Complement to get the original value and divided by 256 to get the C degree value
            return (Calculate2sComplement16((ushort)intTemp1, (ushort)intTemp2) / 256.0);
        }

        /// <summary>
        /// Bytes 26 and 27 form an unsigned 16-bit value, high byte first, with no two's complement
        /// step. For example, 0x80 and 0xE8 give 128 * 256 + 232 = 33000, and 33000 / 10000.0 = 3.3
        /// V.
        /// </summary>
        public double QSFPReadVoltage()
        {
            double temp1 = 0;
            double temp2 = 0;

            //Read the voltage of the module
            sharedVariables.wrapper.QSFP_4054_ReadI2C(26, ref temp1);
            sharedVariables.wrapper.QSFP_4054_ReadI2C(27, ref temp2);

            // Calculate the real voltage value (Unit: 0.1 mV)
            return (((temp1 * 256) + temp2) / 10000.0);     // (Unit: V)
        }

        public double QSFPReadCurrent()
        {
            double temp1 = 0;
            double temp2 = 0;

            int intTemp1 = 0;
            int intTemp2 = 0;

            intTemp1 = (int)temp1;
            intTemp2 = (int)temp2;

            // Calculate the current value
            return (Calculate2sComplement16((ushort)intTemp1, (ushort)intTemp2) / 32767.0);     // (Unit: mA)
        }


        #region InputEq, OutputPreEmphasis, OutputAmplitute, Squelch Disable, Rx output Disable set

        /// <summary>
        /// All four equalizer sliders share this handler and are told apart by Name. The slider's
        /// double value is truncated to int, so 7.9 becomes 7. The value is stored in TXInEqua,
        /// written to the module and echoed in the matching text box. While disconnected, nothing
        /// is written and the text box is not updated.
        /// </summary>
        private void s_InputEq_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            switch (((Slider)sender).Name)
            {
                case "s_InputEq0":
                    sharedVariables.QSFPmonitor.TXInEqua[0] = (int)s_InputEq0.Value;
                    TXInputEqu(0, sharedVariables.QSFPmonitor.TXInEqua[0]);
                    tb_InputEq0.Text = sharedVariables.QSFPmonitor.TXInEqua[0].ToString();
                    break;
                case "s_InputEq1":
                    sharedVariables.QSFPmonitor.TXInEqua[1] = (int)s_InputEq1.Value;
                    TXInputEqu(1, sharedVariables.QSFPmonitor.TXInEqua[1]);
                    tb_InputEq1.Text = sharedVariables.QSFPmonitor.TXInEqua[1].ToString();
                    break;
                case "s_InputEq2":
                    sharedVariables.QSFPmonitor.TXInEqua[2] = (int)s_InputEq2.Value;
                    TXInputEqu(2, sharedVariables.QSFPmonitor.TXInEqua[2]);
                    tb_InputEq2.Text = sharedVariables.QSFPmonitor.TXInEqua[2].ToString();
                    break;
                case "s_InputEq3":
                    sharedVariables.QSFPmonitor.TXInEqua[3] = (int)s_InputEq3.Value;
                    TXInputEqu(3, sharedVariables.QSFPmonitor.TXInEqua[3]);
                    tb_InputEq3.Text = sharedVariables.QSFPmonitor.TXInEqua[3].ToString();
                    break;
            }
        }

        /// <summary>
        /// Does a read-modify-write of one nibble on page 3. Channels 0 and 1 share byte 234 and
        /// channels 2 and 3 share byte 235; even channels use the high nibble and odd channels the
        /// low one, as ReadQSFPInfo decodes them. The byte is reread from the module rather than
        /// rebuilt from TXInEqua, so the partner channel's nibble keeps its current value. Only the
        /// low four bits of the requested value are used.
        /// </summary>
        public void TXInputEqu(ushort channelIdx, int TXInputEq)
        {
            // Set page address
            QSFPSetPage(3);

            // Calculate the address of input equalizer adjustment
            int IEAdd = 234 + (channelIdx / 2);

            // Read the original equalizer value
            sharedVariables.wrapper.QSFP_4054_ReadI2C(IEAdd, ref tempDouble);
            int orgIEVal = (int)tempDouble;

            // Form the 8-bit data for equalizer
            TXInputEq = (TXInputEq & 0x0f) << ((((channelIdx + 1) % 2)) * 4);

            // Refresh the original data
            orgIEVal &= (0x0f) << ((channelIdx % 2) * 4);
            // For channel 1 set to 9 with a byte of 0x5A: the value keeps shift 0, the mask keeps
            // the high nibble 0x50, and 0x50 | 0x09 = 0x59. For channel 0 set to 9, the value
            // shifts to 0x90, the mask keeps 0x0A, and the result is 0x9A.
            orgIEVal |= TXInputEq;

            // Write the input equalizer
            sharedVariables.wrapper.QSFP_4054_WriteI2C(IEAdd, orgIEVal);

        }
      
        /// <summary>
        /// Works like the equalizer handler for the pre-emphasis sliders, storing into RXOutPreEmph
        /// and writing through RXOutPre.
        /// </summary>
        private void s_OutPre_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            switch (((Slider)sender).Name)
            {
                case "s_OutPre0":
                    sharedVariables.QSFPmonitor.RXOutPreEmph[0] = (int)s_OutPre0.Value;
                    RXOutPre(0, sharedVariables.QSFPmonitor.RXOutPreEmph[0]);
                    tb_OutPre0.Text = sharedVariables.QSFPmonitor.RXOutPreEmph[0].ToString();
                    break;
                case "s_OutPre1":
                    sharedVariables.QSFPmonitor.RXOutPreEmph[1] = (int)s_OutPre1.Value;
                    RXOutPre(1, sharedVariables.QSFPmonitor.RXOutPreEmph[1]);
                    tb_OutPre1.Text = sharedVariables.QSFPmonitor.RXOutPreEmph[1].ToString();
                    break;
                case "s_OutPre2":
                    sharedVariables.QSFPmonitor.RXOutPreEmph[2] = (int)s_OutPre2.Value;
                    RXOutPre(2, sharedVariables.QSFPmonitor.RXOutPreEmph[2]);
                    tb_OutPre2.Text = sharedVariables.QSFPmonitor.RXOutPreEmph[2].ToString();
                    break;
                case "s_OutPre3":
                    sharedVariables.QSFPmonitor.RXOutPreEmph[3] = (int)s_OutPre3.Value;
                    RXOutPre(3, sharedVariables.QSFPmonitor.RXOutPreEmph[3]);
                    tb_OutPre3.Text = sharedVariables.QSFPmonitor.RXOutPreEmph[3].ToString();
                    break;
            }
        }

        /// <summary>
        /// Uses the same nibble layout and read-modify-write on page 3 as TXInputEqu, on byte 236
        /// for channels 0 and 1 and byte 237 for channels 2 and 3. Only the low four bits are kept,
        /// so a requested 18 is written as 2.
        /// </summary>
        public void RXOutPre(ushort channelIdx, int RXOutPre)
        {
            // Set the QSFP page
            QSFPSetPage(3);

            // Calculate the address of output pre-emphasis
            int RXPreAdd = 236 + (channelIdx / 2);

            // Read the original outoput pre-emphasis value
            sharedVariables.wrapper.QSFP_4054_ReadI2C(RXPreAdd, ref tempDouble);
            int orgOPEVal = (int)tempDouble;

            // Form the 8-bit data for output pre-emphasis
            RXOutPre = (RXOutPre & 0x0f) << ((((channelIdx + 1) % 2)) * 4);


            // Refresh the original data
            orgOPEVal &= (0x0f) << ((channelIdx % 2) * 4);
            orgOPEVal |= RXOutPre;

            // Write the output pre-emphasis
            sharedVariables.wrapper.QSFP_4054_WriteI2C(RXPreAdd, orgOPEVal);


        }

        /// <summary>
        /// DropDownClosed fires whenever a list closes, whether or not the choice changed, so the
        /// current SelectedIndex is written again each time. The index itself is the nibble value
        /// written.
        /// </summary>
        private void Rx_amp_DropDownClosed(object sender, EventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            switch (((ComboBox)sender).Name)
            {
                case "Rx_amp0":
                    sharedVariables.QSFPmonitor.RXOutAmp[0] = Rx_amp0.SelectedIndex;
                    RXOutAmp(0, sharedVariables.QSFPmonitor.RXOutAmp[0]);
                    break;
                case "Rx_amp1":
                    sharedVariables.QSFPmonitor.RXOutAmp[1] = Rx_amp1.SelectedIndex;
                    RXOutAmp(1, sharedVariables.QSFPmonitor.RXOutAmp[1]);
                    break;
                case "Rx_amp2":
                    sharedVariables.QSFPmonitor.RXOutAmp[2] = Rx_amp2.SelectedIndex;
                    RXOutAmp(2, sharedVariables.QSFPmonitor.RXOutAmp[2]);
                    break;
                case "Rx_amp3":
                    sharedVariables.QSFPmonitor.RXOutAmp[3] = Rx_amp3.SelectedIndex;
                    RXOutAmp(3, sharedVariables.QSFPmonitor.RXOutAmp[3]);
                    break;
            }
        }

        /// <summary>
        /// Uses the same layout and read-modify-write as TXInputEqu, on bytes 238 and 239. For
        /// example, channel 2 set to 4 with byte 239 at 0x33 gives 0x43.
        /// </summary>
        public void RXOutAmp(ushort channelIdx, int RXOutAmp)
        {
            // Set the QSFP page
            QSFPSetPage(3);

            // Calculate the address of output amplitude adjustment
            int RXOutAdd = 238 + (channelIdx / 2);

            // Read the original output amplitude value
            sharedVariables.wrapper.QSFP_4054_ReadI2C(RXOutAdd, ref tempDouble);
            int orgOutEVal = (int)tempDouble;

            // Form the 8-bit data for output amplitude
            RXOutAmp = (RXOutAmp & 0x0f) << ((((channelIdx + 1) % 2)) * 4);

            // Refresh the original data
            orgOutEVal &= (0x0f) << ((channelIdx % 2) * 4);
            orgOutEVal |= RXOutAmp;

            // Write the output amplitude
            sharedVariables.wrapper.QSFP_4054_WriteI2C(RXOutAdd, orgOutEVal);
        }

        /// <summary>
        /// The four TX checkboxes share this handler. An indeterminate box counts as unchecked, and
        /// the flag is stored before TXDisable writes it.
        /// </summary>
        private void cb_TXDis_Checked(object sender, RoutedEventArgs e)
        {

            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            switch (((CheckBox)sender).Name)
            {
                case "cb_TXDis0":
                    sharedVariables.QSFPmonitor.TXDis[0] = (cb_TXDis0.IsChecked == true) ? true : false;
                    TXDisable(0, sharedVariables.QSFPmonitor.TXDis[0]);
                    break;
                case "cb_TXDis1":
                    sharedVariables.QSFPmonitor.TXDis[1] = (cb_TXDis1.IsChecked == true) ? true : false;
                    TXDisable(1, sharedVariables.QSFPmonitor.TXDis[1]);
                    break;
                case "cb_TXDis2":
                    sharedVariables.QSFPmonitor.TXDis[2] = (cb_TXDis2.IsChecked == true) ? true : false;
                    TXDisable(2, sharedVariables.QSFPmonitor.TXDis[2]);
                    break;
                case "cb_TXDis3":
                    sharedVariables.QSFPmonitor.TXDis[3] = (cb_TXDis3.IsChecked == true) ? true : false;
                    TXDisable(3, sharedVariables.QSFPmonitor.TXDis[3]);
                    break;
            }
        }

        /// <summary>
        /// Sets or clears bit channelIdx of byte 86 and writes the whole byte back, so the other
        /// channels' bits are kept. No page write happens here, unlike in RXDisable. For example,
        /// enabling channel 2 with a byte of 0x01 gives 0x05, and disabling channel 0 then gives
        /// 0x04.
        /// </summary>
        public void TXDisable(ushort channelIdx, Boolean status)
        {
            // Read the original TX squelch disable value
            sharedVariables.wrapper.QSFP_4054_ReadI2C(86, ref tempDouble);
            int orgTXDVal = (int)tempDouble;

            if (status == true)
                orgTXDVal = orgTXDVal | (0x01 << (channelIdx));
            else
                orgTXDVal = orgTXDVal & ~(0x01 << (channelIdx));

            // Write the squelch disable
            sharedVariables.wrapper.QSFP_4054_WriteI2C(86, orgTXDVal);
        }

        private void cb_RXDis_Checked(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }

            switch (((CheckBox)sender).Name)
            {
                case "cb_RXDis0":
                    sharedVariables.QSFPmonitor.RXDis[0] = (cb_RXDis0.IsChecked == true) ? true : false;
                    RXDisable(0, sharedVariables.QSFPmonitor.RXDis[0]);
                    break;
                case "cb_RXDis1":
                    sharedVariables.QSFPmonitor.RXDis[1] = (cb_RXDis1.IsChecked == true) ? true : false;
                    RXDisable(1, sharedVariables.QSFPmonitor.RXDis[1]);
                    break;
                case "cb_RXDis2":
                    sharedVariables.QSFPmonitor.RXDis[2] = (cb_RXDis2.IsChecked == true) ? true : false;
                    RXDisable(2, sharedVariables.QSFPmonitor.RXDis[2]);
                    break;
                case "cb_RXDis3":
                    sharedVariables.QSFPmonitor.RXDis[3] = (cb_RXDis3.IsChecked == true) ? true : false;
                    RXDisable(3, sharedVariables.QSFPmonitor.RXDis[3]);
                    break;
            }
        }

        /// <summary>
        /// Does the same read-modify-write on byte 241 of page 3, but channel i maps to bit i + 4,
        /// so the low four bits stay as read. For example, enabling channel 1 with a byte of 0x00
        /// gives 0x20.
        /// </summary>
        public void RXDisable(ushort channelIdx, Boolean status)
        {
            // Set the QSFP page
            QSFPSetPage(3);

            // Read the original Rx output disable value
            sharedVariables.wrapper.QSFP_4054_ReadI2C(241, ref tempDouble);
            int orgRXDVal = (int)tempDouble;

            if (status == true)
                orgRXDVal = orgRXDVal | (0x01 << (channelIdx+4));
            else
                orgRXDVal = orgRXDVal & ~(0x01 << (channelIdx+4));

            // Write the Rx output disable
            sharedVariables.wrapper.QSFP_4054_WriteI2C(241, orgRXDVal);
        }

        /// <summary>
        /// Rereads the identity strings and channel settings with the same ReadQSFPInfo that an
        /// insertion edge in Monitor runs, but without the 300 ms wait.
        /// </summary>
        private void bt_ReadInfo_Click(object sender, RoutedEventArgs e)
        {
            if ((sharedVariables == null) || (sharedVariables.statusConnection == false))
            {
                return;
            }
            ReadQSFPInfo();
        }
        #endregion InputEq, OutputPreEmphasis, OutputAmplitute, Squelch Disable, Rx output Disable set

        /// <summary>
        /// Channel index 0 to 3 selects the byte pair at 50 + 2 * index, read high byte first as
        /// unsigned and divided by 10000. For example, index 3 reads bytes 56 and 57, and 0x27 with
        /// 0x10 gives 10000, which returns 1.0. No page is written here.
        /// </summary>
        public double ReadTXPower(int index)
        {
            double temp1 = 0;
            double temp2 = 0;

            int TXPowAdd = 50 + (2 * index);

            sharedVariables.wrapper.QSFP_4054_ReadI2C(TXPowAdd, ref temp1);
            sharedVariables.wrapper.QSFP_4054_ReadI2C(TXPowAdd + 1, ref temp2);

            return ((temp1 * 256 + temp2) / 10000.0);
        }

        /// <summary>
        /// Uses the same scaling as ReadTXPower over the pairs at 34, 36, 38 and 40. For example,
        /// 0x13 and 0x88 give 5000, which returns 0.5.
        /// </summary>
        public double ReadRXPower(int index)
        {
            double temp1 = 0;
            double temp2 = 0;

            int RXPowAdd = 34 + (2 * index);

            sharedVariables.wrapper.QSFP_4054_ReadI2C(RXPowAdd, ref temp1);
            sharedVariables.wrapper.QSFP_4054_ReadI2C(RXPowAdd + 1, ref temp2);

            return ((temp1 * 256 + temp2) / 10000.0);
        }
        #endregion Events

        #region Calculation function

        //this function changes the string format into interger
        //ex "A8"(string) --> 168(int)
        public int StringIntoValue(string textvalue)
        {
            // HexNumber accepts hex digits of either case without a 0x prefix, and int.Parse
            // throws FormatException on other text. In this file it only receives X2 output of a
            // byte, which always parses.
            return int.Parse(textvalue, System.Globalization.NumberStyles.HexNumber);
        }

        //This function returns 2's complement of the the LSB & MSB value into the original value

        public int Calculate2sComplement16(ushort MSB, ushort LSB)
        {
            // Combines the two values high first. When bit 15 is set, ~crntVal + 1 is computed in
            // int and cast back to ushort to give the magnitude, which is then negated. For
            // example, 0xFF and 0x00 give 65280, magnitude 256, result -256, while 0x7F and 0xFF
            // give 32767 unchanged. Inputs above 255 are not masked, and the ushort cast keeps
            // only the low 16 bits of the sum.
            ushort crntVal = (ushort)((MSB << 8) + LSB);

            if ((crntVal & 0x8000) != 0)
            {
                return -(ushort)(~crntVal + 1);
            }
            else
            {
                return (crntVal);
            }
        }


        /// <summary>
        /// Shifts the wanted bit down to position 0 and masks it. For example, 0x50 gives true for
        /// bits 4 and 6 and false for bit 5.
        /// </summary>
        public bool CheckBitSet(int register, int bit)
        {
            register = (register >> bit) & 1;

            // Return true if the specific bit is set
            if (register != 0)
                return true;
            else
                return false;
        }
        #endregion [End of Calculation function]



    }
}
