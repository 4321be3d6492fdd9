/*
 * Drives a WPF panel for a two-channel module, reached through the shared wrapper's SFPDD_4054_*
 * calls. It reads and writes module registers over I2C, decodes them into the shared SFPDDmonitor
 * fields, and mirrors them into checkboxes, sliders, combo boxes and text fields. A caller must
 * hand over the SharedVariables object through SetSharedVariables before Monitor, RefreshDisplay
 * or the register helpers run, because several of them dereference it without a null check.
 * Monitor polls status lines, voltages and power, reacts to changes in MODPRS between polls, and
 * queues RefreshDisplay on the dispatcher. Register access is paged: SFPDDSetPage writes the page
 * number to address 0x7f, so the current page is device state shared by every method here.
 * Per-channel settings change by read-modify-write of one bit or one four-bit field, which keeps
 * the other channel's bits intact.
 */
using OBSATIA.app_code;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace OBSATIA.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for UC_SFPDD.xaml
    /// </summary>
    public partial class UC_SFPDD : UserControl
    {
        #region Variables
        /// <summary>
        /// The object passed in by SetSharedVariables. It holds the connection flag, the wrapper
        /// used for all device access, the SFPDDmonitor and SFPDDadapter data, and the page,
        /// address and data used by the manual register controls.
        /// </summary>
        SharedVariables sharedVariables;
        
        /// <summary>
        /// Scratch buffer for single register reads. ReadSFPDDInfo and the read-modify-write
        /// helpers each reload it before use, so its value carries nothing from one call to the
        /// next.
        /// </summary>
        double tempDouble;
        #endregion

        public UC_SFPDD()
        {
            InitializeComponent();

        }

        #region BackEnd Functions
        /// <summary>
        /// Keeps a reference to the caller's SharedVariables object, so values this control writes
        /// into it are seen by every other holder of the same object. The ref parameter is only
        /// read.
        /// </summary>
        public void SetSharedVariables(ref SharedVariables shared_variables)
        {
            this.sharedVariables = shared_variables;
        }

        /// <summary>
        /// Loads the control-line checkboxes from the device. Each wrapper call with first argument
        /// 0 fills the matching SFPDDmonitor field through ref, and that field is then copied into
        /// its checkbox. Does nothing when no shared object is set or the connection flag is false.
        /// </summary>
        public void InitializeSFPDD()
        {
            if ((this.sharedVariables != null) && (this.sharedVariables.statusConnection))
            {
                // The checkbox handlers further down use these same wrapper calls with first
                // argument 1, after copying the checkbox into the field. Here the order is
                // reversed: the field is filled first, then shown.
                this.sharedVariables.wrapper.SFPDD_4054_InitMode(0, 0, ref this.sharedVariables.SFPDDmonitor.InitMode);                    
                cb_InitMode.IsChecked = this.sharedVariables.SFPDDmonitor.InitMode;

                this.sharedVariables.wrapper.SFPDD_4054_TXDIS(0, 0, ref this.sharedVariables.SFPDDmonitor.TXDIS);
                cb_TXDIS.IsChecked = this.sharedVariables.SFPDDmonitor.TXDIS;

                this.sharedVariables.wrapper.SFPDD_4054_TXDIS_DD(0, 0, ref this.sharedVariables.SFPDDmonitor.TXDISDD);
                cb_TXDISDD.IsChecked = this.sharedVariables.SFPDDmonitor.TXDISDD;

                this.sharedVariables.wrapper.SFPDD_4054_RSVD(0, 0, ref this.sharedVariables.SFPDDmonitor.RSVD);                    
                cb_RSVD.IsChecked = this.sharedVariables.SFPDDmonitor.RSVD;

                this.sharedVariables.wrapper.SFPDD_4054_RSVD2(0, 0, ref this.sharedVariables.SFPDDmonitor.RSVD2);                    
                cb_RSVD2.IsChecked = this.sharedVariables.SFPDDmonitor.RSVD2;

                this.sharedVariables.wrapper.SFPDD_4054_RS0(0, 0, ref this.sharedVariables.SFPDDmonitor.RS0);                    
                cb_RS0.IsChecked = this.sharedVariables.SFPDDmonitor.RS0;

                this.sharedVariables.wrapper.SFPDD_4054_RS0_DD(0, 0, ref this.sharedVariables.SFPDDmonitor.RS0DD);                    
                cb_RS0DD.IsChecked = this.sharedVariables.SFPDDmonitor.RS0DD;

                this.sharedVariables.wrapper.SFPDD_4054_RS1(0, 0, ref this.sharedVariables.SFPDDmonitor.RS1);                    
                cb_RS1.IsChecked = this.sharedVariables.SFPDDmonitor.RS1;

                this.sharedVariables.wrapper.SFPDD_4054_RS1_DD(0, 0, ref this.sharedVariables.SFPDDmonitor.RS1DD);                    
                cb_RS1DD.IsChecked = this.sharedVariables.SFPDDmonitor.RS1DD;
            }                
        }

        #endregion

        /// <summary>
        /// Re-reads the control lines each time the panel becomes visible, so the checkboxes show
        /// the device state at that moment rather than values read earlier.
        /// </summary>
        private void ucSFPDD_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                InitializeSFPDD();
            }
        }

        /// <summary>
        /// Drives TXDIS, RS0 and RS1 to false. The checkboxes are cleared first, then each handler
        /// is called directly with null arguments; this works because the handlers read only the
        /// checkbox, never sender or e. The direct calls send the writes even when setting
        /// IsChecked raises no event, for example when a box was already unchecked.
        /// </summary>
        public void InitializeSignals()
        {
            cb_TXDIS.IsChecked = false;
            cb_RS0.IsChecked = false;
            cb_RS1.IsChecked = false;

            cb_TXDIS_Checked(null, null);
            cb_RS0_Checked(null, null);
            cb_RS1_Checked(null, null);
        }

        /// <summary>
        /// Selects a register page by writing the page number to address 0x7f. The selection stays
        /// in effect on the device until the next such write, which is why page-dependent reads and
        /// writes below call this first.
        /// </summary>
        public void SFPDDSetPage(int page)
        {
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(0x7f, page);            

        }

        /// <summary>
        /// Polling entry point. Requires SetSharedVariables to have run, since sharedVariables is
        /// used here without a null check. Does nothing when disconnected or when the panel's
        /// Visibility is not Visible.
        /// </summary>
        public void Monitor()
        {
            if (!this.sharedVariables.statusConnection)
            {
                return;
            }

            if (this.Visibility == Visibility.Visible)
            {
                // Saves the previous presence reading before MODPRS is refreshed below. The two
                // values are compared afterwards to react to changes between polls.
                this.sharedVariables.SFPDDmonitor.LastMODPRS = this.sharedVariables.SFPDDmonitor.MODPRS;
                // SFPDD
                this.sharedVariables.wrapper.SFPDD_4054_TXFault(0, ref this.sharedVariables.SFPDDmonitor.TXFAULT); // 1: Fault, 0: Norminal
                this.sharedVariables.wrapper.SFPDD_4054_TXFault_DD(0, ref this.sharedVariables.SFPDDmonitor.TXFAULTDD); // 1: Fault, 0: Norminal
                this.sharedVariables.wrapper.SFPDD_4054_MODPRS(0, ref this.sharedVariables.SFPDDmonitor.MODPRS);
                this.sharedVariables.wrapper.SFPDD_4054_LOS(0, ref this.sharedVariables.SFPDDmonitor.RXLOS); // 1: LOS, 0: Norminal
                this.sharedVariables.wrapper.SFPDD_4054_LOS_DD(0, ref this.sharedVariables.SFPDDmonitor.RXLOSDD); // 1: LOS, 0: Norminal

                // Reads temperature, both supply voltages, adapter voltage and current, and both
                // channels' TX and RX power into the shared objects. This leaves the device on
                // page 0x11, because the power reads select it.
                MonitorSFPDD();

                // A false-to-true change of MODPRS triggers a 300 ms pause and then ReadSFPDDInfo.
                // Example: LastMODPRS false and MODPRS true take this branch once; on the next
                // poll both are true and neither branch runs.
                if (!this.sharedVariables.SFPDDmonitor.LastMODPRS && this.sharedVariables.SFPDDmonitor.MODPRS)
                {
                    Thread.Sleep(300);
                    ReadSFPDDInfo();
                }
                // A true-to-false change clears the identity fields, indicators and channel
                // settings shown on the panel. The values already stored in SFPDDmonitor are left
                // as they are.
                if (this.sharedVariables.SFPDDmonitor.LastMODPRS && !this.sharedVariables.SFPDDmonitor.MODPRS)
                {
                    ResetControls();
                }

                // The display update is queued with BeginInvoke, so Monitor returns without
                // waiting and RefreshDisplay runs later on the thread that owns this control.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    RefreshDisplay();
                }));
            }
        }

        /// <summary>
        /// Returns the panel to its empty look: neutral indicator fills, blank identity and sensor
        /// text, zero power and slider values, no combo selection (index -1) and all channel
        /// checkboxes cleared. This method makes no wrapper calls itself.
        /// </summary>
        public void ResetControls()
        {
            elps_MODPRS.Fill = Enumerations.statusNeutral;
            elps_TXFault.Fill = Enumerations.statusNeutral;
            elps_TXFaultDD.Fill = Enumerations.statusNeutral;
            elps_RXLOS.Fill = Enumerations.statusNeutral;
            elps_RXLOSDD.Fill = Enumerations.statusNeutral;

            this.tb_VendorName.Text = "";
            this.tb_SerialNumber.Text = "";
            this.tb_PartNumber.Text = "";
            this.tb_SFPDDTemp.Text = "";
            this.tb_SFPDDVCCT.Text = "";
            this.tb_SFPDDVCCR.Text = "";


            this.tb_TXPow1.Text = "0";
            this.tb_TXPow2.Text = "0";
            this.tb_RXPow1.Text = "0";
            this.tb_RXPow2.Text = "0";

            this.s_InputEq0.Value = 0;
            this.s_InputEq1.Value = 0;
            this.Rx_amp0.SelectedIndex = -1;
            this.Rx_amp1.SelectedIndex = -1;
            this.s_OutPre0.Value = 0;
            this.s_OutPre1.Value = 0;
            this.cb_DataPath0.IsChecked = false;
            this.cb_DataPath1.IsChecked = false;
            this.cb_TXDis0.IsChecked = false;
            this.cb_TXDis1.IsChecked = false;
            this.cb_RXDis0.IsChecked = false;
            this.cb_RXDis1.IsChecked = false;
        }

        /// <summary>
        /// Copies the latest SFPDDmonitor values into the panel when connected. A set MODPRS lights
        /// statusTrue, a set fault or loss flag lights statusFalse, and any unset flag falls back
        /// to statusNeutral. Numbers are shown with two decimals, e.g. 3.3 becomes "3.30".
        /// </summary>
        public void RefreshDisplay()
        {
            if (this.sharedVariables.statusConnection == true)
            {
                //SFPDD
                elps_MODPRS.Fill = sharedVariables.SFPDDmonitor.MODPRS ? Enumerations.statusTrue : Enumerations.statusNeutral;
                elps_TXFault.Fill = sharedVariables.SFPDDmonitor.TXFAULT ? Enumerations.statusFalse : Enumerations.statusNeutral;
                elps_TXFaultDD.Fill = sharedVariables.SFPDDmonitor.TXFAULTDD ? Enumerations.statusFalse : Enumerations.statusNeutral;
                elps_RXLOS.Fill = sharedVariables.SFPDDmonitor.RXLOS ? Enumerations.statusFalse : Enumerations.statusNeutral;
                elps_RXLOSDD.Fill = sharedVariables.SFPDDmonitor.RXLOSDD ? Enumerations.statusFalse : Enumerations.statusNeutral;

                tb_SFPDDTemp.Text = sharedVariables.SFPDDmonitor.Temperature.ToString("0.00");
                tb_SFPDDVCCT.Text = sharedVariables.SFPDDmonitor.VCCT.ToString("0.00");
                tb_SFPDDVCCR.Text = sharedVariables.SFPDDmonitor.VCCR.ToString("0.00");

                tb_TXPow1.Text = sharedVariables.SFPDDmonitor.TXPower[0].ToString("0.00");
                tb_TXPow2.Text = sharedVariables.SFPDDmonitor.TXPower[1].ToString("0.00");
                tb_RXPow1.Text = sharedVariables.SFPDDmonitor.RXPower[0].ToString("0.00");
                tb_RXPow2.Text = sharedVariables.SFPDDmonitor.RXPower[1].ToString("0.00");

            }
        }

        /// <summary>
        /// Fills SFPDDmonitor and SFPDDadapter from the device. Temperature and both supply
        /// voltages are read from whatever page is current, since those helpers select none. The TX
        /// and RX power reads switch to page 0x11 for channels 0 and 1.
        /// </summary>
        public void MonitorSFPDD()
        {
            this.sharedVariables.SFPDDmonitor.Temperature = SFPDDReadTemperature();
            this.sharedVariables.SFPDDmonitor.VCCT = ReadVCCT();
            this.sharedVariables.SFPDDmonitor.VCCR = ReadVCCR();

            //current

            this.sharedVariables.wrapper.SFPDD_4054_VCCT(0, ref this.sharedVariables.SFPDDadapter.VCCT);
            // The adapter's voltage and current values come straight from dedicated wrapper calls,
            // with no register reads or scaling in this control.
            this.sharedVariables.wrapper.SFPDD_4054_VCCR(0, ref this.sharedVariables.SFPDDadapter.VCCR);
            this.sharedVariables.wrapper.SFPDD_4054_Current_T(0, ref this.sharedVariables.SFPDDadapter.Current_T);
            this.sharedVariables.wrapper.SFPDD_4054_Current_R(0, ref this.sharedVariables.SFPDDadapter.Current_R);
            for (int i = 0; i < 2; i++)
            {
                this.sharedVariables.SFPDDmonitor.TXPower[i] = ReadTXPower(i);
                this.sharedVariables.SFPDDmonitor.RXPower[i] = ReadRXPower(i);
            }

        }

        /// <summary>
        /// Reads identity strings and per-channel settings, then puts them on the panel. The three
        /// string reads select upper page 0 through the page radio button. Page 0x10 gives one bit
        /// per channel in registers 128, 130 and 0x8A. Page 0x11 gives one four-bit field per
        /// channel in 0xd9, 0xe7 and 0xdf.
        /// </summary>
        public void ReadSFPDDInfo()
        {

            // Trailing padding is trimmed here, because each string read always returns exactly 16
            // characters.
            this.sharedVariables.SFPDDmonitor.PartNumber = ReadPartNumber().TrimEnd();
            this.sharedVariables.SFPDDmonitor.SerialNumber = ReadSerialNumber().TrimEnd();
            this.sharedVariables.SFPDDmonitor.VendorName = ReadVendorName().TrimEnd();

            SFPDDSetPage(0x10);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(128, ref tempDouble);
            // Bit i of register 128 becomes DataPathPwr[i]. For example, a value of 0x02 gives
            // false for channel 0 and true for channel 1. Registers 130 and 0x8A below are split
            // the same way.
            for (int i = 0; i < 2; i++)
            {
                this.sharedVariables.SFPDDmonitor.DataPathPwr[i] = CheckBitSet((int)tempDouble, i);
            }
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(130, ref tempDouble);
            for (int i = 0; i < 2; i++)
            {
                this.sharedVariables.SFPDDmonitor.TXDis[i] = CheckBitSet((int)tempDouble, i);
            }
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x8A, ref tempDouble);
            for (int i = 0; i < 2; i++)
            {
                this.sharedVariables.SFPDDmonitor.RXDis[i] = CheckBitSet((int)tempDouble, i);
            }

            SFPDDSetPage(0x11);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0xd9, ref tempDouble);
            // Channel 0 uses the low nibble and channel 1 the high nibble, e.g. 0x5A gives 10 for
            // channel 0 and 5 for channel 1. The two registers below are split the same way,
            // matching the writes in TXInputEqu, RXOutAmp and RXOutPre.
            this.sharedVariables.SFPDDmonitor.TXInEqua[0] = ((int)tempDouble) & 0x0F;
            this.sharedVariables.SFPDDmonitor.TXInEqua[1] = (((int)tempDouble) >> 4) & 0x0F;

            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0xe7, ref tempDouble);
            this.sharedVariables.SFPDDmonitor.RXOutAmp[0] = ((int)tempDouble) & 0x0F;
            this.sharedVariables.SFPDDmonitor.RXOutAmp[1] = (((int)tempDouble) >> 4) & 0x0F;

            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0xdf, ref tempDouble);
            this.sharedVariables.SFPDDmonitor.RXOutPreEmph[0] = ((int)tempDouble) & 0x0F;
            this.sharedVariables.SFPDDmonitor.RXOutPreEmph[1] = (((int)tempDouble) >> 4) & 0x0F;



            // The panel is updated only after all reads. The four-bit amplitude codes are used
            // directly as combo box indexes, so code 3 selects the fourth item.
            tb_PartNumber.Text = sharedVariables.SFPDDmonitor.PartNumber;
            tb_SerialNumber.Text = sharedVariables.SFPDDmonitor.SerialNumber;
            tb_VendorName.Text = sharedVariables.SFPDDmonitor.VendorName;
            cb_TXDis0.IsChecked= this.sharedVariables.SFPDDmonitor.TXDis[0];
            cb_TXDis1.IsChecked= this.sharedVariables.SFPDDmonitor.TXDis[1];
            cb_RXDis0.IsChecked = this.sharedVariables.SFPDDmonitor.RXDis[0];
            cb_RXDis1.IsChecked = this.sharedVariables.SFPDDmonitor.RXDis[1];
            s_InputEq0.Value = this.sharedVariables.SFPDDmonitor.TXInEqua[0];
            s_InputEq1.Value = this.sharedVariables.SFPDDmonitor.TXInEqua[1];
            Rx_amp0.SelectedIndex = this.sharedVariables.SFPDDmonitor.RXOutAmp[0];
            Rx_amp1.SelectedIndex = this.sharedVariables.SFPDDmonitor.RXOutAmp[1];
            s_OutPre0.Value = this.sharedVariables.SFPDDmonitor.RXOutPreEmph[0];
            s_OutPre1.Value = this.sharedVariables.SFPDDmonitor.RXOutPreEmph[1];
            cb_DataPath0.IsChecked=this.sharedVariables.SFPDDmonitor.DataPathPwr[0];
            cb_DataPath1.IsChecked=this.sharedVariables.SFPDDmonitor.DataPathPwr[1];
        }
        // SFPDD
        private void cb_RS1DD_Checked(object sender, RoutedEventArgs e)
        {
            // The control-line checkbox handlers all follow one pattern. Each returns when there
            // is no shared object or no connection, copies IsChecked into the matching
            // SFPDDmonitor field, then passes that field to its wrapper call with first argument
            // 1. IsChecked.Value throws if the checkbox is in the indeterminate (null) state.
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.RS1DD = this.cb_RS1DD.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_RS1_DD(1, 0, ref this.sharedVariables.SFPDDmonitor.RS1DD);

        }

        private void cb_RS1_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.RS1 = this.cb_RS1.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_RS1(1, 0, ref this.sharedVariables.SFPDDmonitor.RS1);

        }

        private void cb_RS0DD_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.RS0DD = this.cb_RS0DD.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_RS0_DD(1, 0, ref this.sharedVariables.SFPDDmonitor.RS0DD);

        }

        private void cb_RS0_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.RS0 = this.cb_RS0.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_RS0(1, 0, ref this.sharedVariables.SFPDDmonitor.RS0);

        }

        private void cb_TXDISDD_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.TXDISDD = this.cb_TXDISDD.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_TXDIS_DD(1, 0, ref this.sharedVariables.SFPDDmonitor.TXDISDD);

        }

        private void cb_TXDIS_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.TXDIS = this.cb_TXDIS.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_TXDIS(1, 0, ref this.sharedVariables.SFPDDmonitor.TXDIS);

        }

        private void cb_InitMode_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.InitMode = this.cb_InitMode.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_InitMode(1, 0, ref this.sharedVariables.SFPDDmonitor.InitMode);
        }

        private void cb_RSVD2_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.RSVD2 = this.cb_RSVD2.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_RSVD2(1, 0, ref this.sharedVariables.SFPDDmonitor.RSVD2);

        }

        private void cb_RSVD_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.SFPDDmonitor.RSVD = this.cb_RSVD.IsChecked.Value;
            this.sharedVariables.wrapper.SFPDD_4054_RSVD(1, 0, ref this.sharedVariables.SFPDDmonitor.RSVD);

        }

        //SFPDD low level function

        public double SFPDDReadTemperature()
        {
            // Temperature is a signed 16-bit value split over two bytes (0x0e high, 0x0f low), in
            // units of 1/256. For example, 0x19 and 0x80 give 6528 / 256 = 25.5, and 0xFF and 0x00
            // give -256 / 256 = -1.0.
            double T1 = 0,T2 = 0;
            
            int T = 0;
            int Th = 0;
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x0e, ref T1);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x0f, ref T2);
            T = (int)T1;
            Th = (int)T2;
            return Calculate2sComplement16((UInt16)T, (UInt16)Th) / 256.0;
        }

        /// <summary>
        /// Supply voltage from the unsigned 16-bit value in 0x16 (high) and 0x17 (low), divided by
        /// 10000. For example, 0x80 and 0xE8 give 33000, returned as 3.3. No page is selected here.
        /// </summary>
        public double ReadVCCT()
        {
            double V1 = 0, V2 = 0;
            
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x16, ref V1);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x17, ref V2);
            return (V1 * 256 + V2) / 10000.0;
        }

        /// <summary>
        /// Same scaling as ReadVCCT, read from registers 0x10 (high) and 0x11 (low) on the current
        /// page.
        /// </summary>
        public double ReadVCCR()
        {
            double V1 = 0, V2 = 0;
            
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x10, ref V1);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x11, ref V2);
            
            return (V1 * 256 + V2) / 10000.0;
        }

        /// <summary>
        /// Selects page 0x11 and reads the channel's byte pair, high byte first, starting at 0x9a:
        /// index 0 uses 0x9a/0x9b and index 1 uses 0x9c/0x9d. The 16-bit value is divided by 10000,
        /// e.g. 0x03 and 0xE8 give 1000, returned as 0.1.
        /// </summary>
        public double ReadTXPower(int index)
        {
            double P1 = 0, P2 = 0;
            
            SFPDDSetPage(0x11);
            int Address = 0x9a + 2 * index;
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(Address, ref P1);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(Address + 1, ref P2);
            return (P1 * 256 + P2) / 10000.0; ;
        }

        /// <summary>
        /// Same layout and scaling as ReadTXPower, with the pairs starting at 0xba: index 0 uses
        /// 0xba/0xbb and index 1 uses 0xbc/0xbd.
        /// </summary>
        public double ReadRXPower(int index)
        {
            double P1 = 0, P2 = 0;            
            SFPDDSetPage(0x11);
            int Address = 0xba + 2 * index;
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(Address, ref P1);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(Address + 1, ref P2);
            return (P1 * 256 + P2) / 10000.0;            
        }

        /// <summary>
        /// Reads 16 bytes from 0x94 to 0xa3 and turns each byte into one character. Checking
        /// rb_UpperPage00 and calling rb_Page_Checked directly selects upper page 0 on the device.
        /// As side effects, ModulePage becomes 0 and the page-number prompt is put back in
        /// tb_PageNum.
        /// </summary>
        public string ReadPartNumber()
        {
            byte[] result = new byte[16];
            string value = "";
            string valueAscii = "";
            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);
            double Data = 0;
            for (int i = 0; i < 16; i++)
            {
                this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x94 + i, ref Data);
                result[i] = (byte)Data;
            }
            foreach (byte b in result)
            {
                value = value + b.ToString("X2");
                // Each byte goes through its two-digit hex text and back to a number, so the
                // character equals the byte's value. For example, 0x41 gives "41", then 65, then
                // 'A'.
                int num = StringIntoValue((b.ToString("X2")));
                valueAscii = valueAscii + Convert.ToChar(num);
            }
            valueAscii.TrimEnd();
            return valueAscii;
        }

        /// <summary>
        /// Same as ReadPartNumber, including the page switch, reading 16 bytes from 0xa6 to 0xb5.
        /// </summary>
        public string ReadSerialNumber()
        {
            byte[] result = new byte[16];
            string value = "";
            string valueAscii = "";
            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);
            double Data = 0;
            for (int i = 0; i < 16; i++)
            {
                this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0xa6 + i, ref Data);
                result[i] = (byte)Data;
            }
            foreach (byte b in result)
            {
                value = value + b.ToString("X2");
                int num = StringIntoValue((b.ToString("X2")));
                valueAscii = valueAscii + Convert.ToChar(num);
            }
            valueAscii.TrimEnd();
            return valueAscii;
        }

        /// <summary>
        /// Same as ReadPartNumber, including the page switch, reading 16 bytes from 0x81 to 0x90.
        /// </summary>
        public string ReadVendorName()
        {
            byte[] result = new byte[16];
            string value = "";
            string valueAscii = "";
            rb_UpperPage00.IsChecked = true;
            rb_Page_Checked(rb_UpperPage00, null);
            double Data = 0;
            for (int i = 0; i < 16; i++)
            {
                this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x81 + i, ref Data);
                result[i] = (byte)Data;
            }
            foreach (byte b in result)
            {
                value = value + b.ToString("X2");
                int num = StringIntoValue((b.ToString("X2")));
                valueAscii = valueAscii + Convert.ToChar(num);
            }
            valueAscii.TrimEnd();
            return valueAscii;
        }
        /// <summary>
        /// Joins two bytes into a 16-bit word and reads it as two's complement. When bit 15 is set,
        /// the magnitude is ~value + 1 cut to 16 bits, then negated. Example: MSB 0xFF and LSB 0x38
        /// give 0xFF38, whose complement plus one is 0x00C8 = 200, so the result is -200. Words
        /// without bit 15 are returned unchanged, from 0 to 32767.
        /// </summary>
        public int Calculate2sComplement16(UInt16 MSB, UInt16 LSB)
        {
            UInt16 value = (UInt16)((MSB << 8) + LSB);

            if ((value & 0x8000) != 0)
                return -(UInt16)((~value) + 1);
            else return value;
        }

        /// <summary>
        /// Parses hexadecimal text without a prefix, e.g. "7F" gives 127. int.Parse throws
        /// FormatException on text with non-hex characters.
        /// </summary>
        public int StringIntoValue(string textvalue)
        {
            return int.Parse(textvalue, System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// True when the given bit of register is 1. For example, register 0x06 with bit 1 gives (6
        /// &gt;&gt; 1) &amp; 1 = 1, so true; bit 0 gives false.
        /// </summary>
        public bool CheckBitSet(int register, int bit)
        {
            register = (register >> bit) & 1;
            if (register != 0)
                return true;
            else return false;
        }
        /// <summary>
        /// Reads identity and channel settings on demand, through the same method Monitor calls
        /// after MODPRS changes from false to true, but without the 300 ms wait.
        /// </summary>
        private void bt_ReadInfo_Click(object sender, RoutedEventArgs e)
        {
            ReadSFPDDInfo();
        }

        /// <summary>
        /// Shared handler for the page radio buttons, told apart by sender's Name. The four fixed
        /// pages store 0 to 3 in ModulePage and select that page at once. rb_none only enables
        /// tb_PageNum, so a page can be typed and later sent with bt_SetPage_Click. Every call
        /// first restores the prompt text and disables the box.
        /// </summary>
        private void rb_Page_Checked(object sender, RoutedEventArgs e)
        {
            this.tb_PageNum.Text = "Please enter page number";
            this.tb_PageNum.IsEnabled = false;
            switch ((sender as RadioButton).Name)
            {
                case "rb_UpperPage00":
                    sharedVariables.ModulePage = 0;
                    SFPDDSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage01":
                    sharedVariables.ModulePage = 1;
                    SFPDDSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage02":
                    sharedVariables.ModulePage = 2;
                    SFPDDSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage03":
                    sharedVariables.ModulePage = 3;
                    SFPDDSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_none":
                    this.tb_PageNum.IsEnabled = true;
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Clears the prompt text on focus so typing starts in an empty box. A page number already
        /// typed is kept.
        /// </summary>
        private void tb_PageNum_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.tb_PageNum.Text == "Please enter page number")
            {
                this.tb_PageNum.Text = "";
            }
        }

        /// <summary>
        /// Stores the typed page in ModulePage without writing it to the device. Text that does not
        /// parse leaves number at 0, so the prompt or junk text gives page 0. The ushort cast keeps
        /// the low 16 bits, so -1 becomes 65535.
        /// </summary>
        private void tb_PageNum_LostFocus(object sender, RoutedEventArgs e)
        {
            int number=0;
            int.TryParse(this.tb_PageNum.Text,out number);
            sharedVariables.ModulePage = (ushort)number;
        }

        /// <summary>
        /// Sends ModulePage to the page register 0x7f, the same write SFPDDSetPage performs.
        /// </summary>
        private void bt_SetPage_Click(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(0x7f, sharedVariables.ModulePage);          
        }

        /// <summary>
        /// Keeps ModuleAddress in step with tb_Address, parsed as decimal. Text that does not
        /// parse, including an empty box, is replaced by the last good address with the caret at
        /// the end. Setting Text raises this handler again, and that pass parses and stores the
        /// same value.
        /// </summary>
        private void tb_Address_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.sharedVariables != null)
            {
                int value = 0;
                if (int.TryParse(this.tb_Address.Text, out value))
                {
                    this.sharedVariables.ModuleAddress = (ushort)value;
                }
                else
                {
                    this.tb_Address.Text = this.sharedVariables.ModuleAddress.ToString();
                    this.tb_Address.SelectionStart = this.tb_Address.Text.Length;
                }
            }
        }

        /// <summary>
        /// Keeps ModuleData in step with tb_Data, parsed as hexadecimal, and rewrites the box as at
        /// least two uppercase digits, e.g. "a" becomes "0A". Bad or empty text is replaced by the
        /// last good value. The ushort cast keeps the low 16 bits, so "12345" is stored as 0x2345.
        /// </summary>
        private void tb_Data_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.sharedVariables != null)
            {
                int value = 0;
                if (int.TryParse(this.tb_Data.Text, System.Globalization.NumberStyles.HexNumber, null, out value))
                {
                    this.sharedVariables.ModuleData = (ushort)value;
                    this.tb_Data.Text = this.sharedVariables.ModuleData.ToString("X2");
                    this.tb_Data.SelectionStart = this.tb_Data.Text.Length;
                }
                else
                {
                    this.tb_Data.Text = this.sharedVariables.ModuleData.ToString("X2");
                    this.tb_Data.SelectionStart = this.tb_Data.Text.Length;
                }
            }
        }

        /// <summary>
        /// Reads one register at ModuleAddress on page ModulePage and shows it in hex. Setting
        /// tb_Data.Text goes through tb_Data_TextChanged, which stores the same value again.
        /// </summary>
        private void b_ReadData_Click(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            SFPDDSetPage(sharedVariables.ModulePage);
            double value = 0;
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(sharedVariables.ModuleAddress, ref value);
            this.sharedVariables.ModuleData = (ushort)value;
            this.tb_Data.Text = this.sharedVariables.ModuleData.ToString("X2");
        }

        /// <summary>
        /// Writes ModuleData to ModuleAddress after selecting ModulePage. Address and data are the
        /// last values accepted by the text-change handlers.
        /// </summary>
        private void b_WriteData_Click(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            SFPDDSetPage(sharedVariables.ModulePage);
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(sharedVariables.ModuleAddress, sharedVariables.ModuleData);
        }

        /// <summary>
        /// Shared handler for both equalization sliders, told apart by sender's Name. The slider
        /// value is truncated to an integer, sent to the device for that channel, and echoed in the
        /// matching text box.
        /// </summary>
        private void s_InputEq_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }

            switch ((sender as Slider).Name)
            {
                case "s_InputEq0":
                    this.sharedVariables.SFPDDmonitor.TXInEqua[0] = (int)s_InputEq0.Value;
                    TXInputEqu(0, this.sharedVariables.SFPDDmonitor.TXInEqua[0]);
                    tb_InputEq0.Text = this.sharedVariables.SFPDDmonitor.TXInEqua[0].ToString();
                    break;
                case "s_InputEq1":
                    this.sharedVariables.SFPDDmonitor.TXInEqua[1] = (int)s_InputEq1.Value;
                    TXInputEqu(1, this.sharedVariables.SFPDDmonitor.TXInEqua[1]);
                    tb_InputEq1.Text = this.sharedVariables.SFPDDmonitor.TXInEqua[1].ToString();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when a combo box closes, not on every selection change. SelectedIndex is sent
        /// unchanged as the channel's amplitude code.
        /// </summary>
        private void Rx_amp_DropDownClosed(object sender, EventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }

            switch ((sender as ComboBox).Name)
            {
                case "Rx_amp0":
                    this.sharedVariables.SFPDDmonitor.RXOutAmp[0] = Rx_amp0.SelectedIndex;
                    RXOutAmp(0, this.sharedVariables.SFPDDmonitor.RXOutAmp[0]);
                    break;
                case "Rx_amp1":
                    this.sharedVariables.SFPDDmonitor.RXOutAmp[1] = Rx_amp1.SelectedIndex;
                    RXOutAmp(1, this.sharedVariables.SFPDDmonitor.RXOutAmp[1]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same pattern as s_InputEq_ValueChanged for the pre-emphasis sliders, writing through
        /// RXOutPre.
        /// </summary>
        private void s_OutPre_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            switch ((sender as Slider).Name)
            {
                case "s_OutPre0":
                    this.sharedVariables.SFPDDmonitor.RXOutPreEmph[0] = (int)s_OutPre0.Value;
                    RXOutPre(0, this.sharedVariables.SFPDDmonitor.RXOutPreEmph[0]);
                    tb_OutPre0.Text = this.sharedVariables.SFPDDmonitor.RXOutPreEmph[0].ToString();
                    break;
                case "s_OutPre1":
                    this.sharedVariables.SFPDDmonitor.RXOutPreEmph[1] = (int)s_OutPre1.Value;
                    RXOutPre(1, this.sharedVariables.SFPDDmonitor.RXOutPreEmph[1]);
                    tb_OutPre1.Text = this.sharedVariables.SFPDDmonitor.RXOutPreEmph[1].ToString();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets or clears one channel's data path bit. Comparing IsChecked with true turns an
        /// indeterminate (null) state into false.
        /// </summary>
        private void cb_DataPath_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            switch ((sender as CheckBox).Name)
            {
                case "cb_DataPath0":
                    this.sharedVariables.SFPDDmonitor.DataPathPwr[0] = this.cb_DataPath0.IsChecked == true ? true : false;
                    DataPathPwr(0, this.sharedVariables.SFPDDmonitor.DataPathPwr[0]);
                    break;
                case "cb_DataPath1":
                    this.sharedVariables.SFPDDmonitor.DataPathPwr[1] = this.cb_DataPath1.IsChecked == true ? true : false;
                    DataPathPwr(1, this.sharedVariables.SFPDDmonitor.DataPathPwr[1]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same pattern as cb_DataPath_Checked for the RX disable bits, writing through RXDisable.
        /// </summary>
        private void cb_RXDis_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            switch ((sender as CheckBox).Name)
            {
                case "cb_RXDis0":
                    this.sharedVariables.SFPDDmonitor.RXDis[0] = this.cb_RXDis0.IsChecked == true ? true : false;
                    RXDisable(0, this.sharedVariables.SFPDDmonitor.RXDis[0]);
                    break;
                case "cb_RXDis1":
                    this.sharedVariables.SFPDDmonitor.RXDis[1] = this.cb_RXDis1.IsChecked == true ? true : false;
                    RXDisable(1, this.sharedVariables.SFPDDmonitor.RXDis[1]);
                    break;
                default:
                    break;
            }
        }

        //SFPDD EvaluationFunction

        public void TXInputEqu(UInt16 channelIdx, int TXInputEq)
        {
            // Read-modify-write of one four-bit field on page 0x11. Channels share a register in
            // pairs (address 0xd9 + channelIdx / 2): even channels use the low nibble, odd
            // channels the high nibble, and only the low four bits of TXInputEq are kept. Example:
            // register 0x35, channel 1, value 7. The value shifts to 0x70, the old data is masked
            // to 0x05, and 0x75 is written back.
            SFPDDSetPage(0x11);
            int address = 0xd9 + (channelIdx / 2);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(address, ref tempDouble);
            int data = (int)tempDouble;
            TXInputEq = (TXInputEq & 0xf) << (4 * (channelIdx % 2));
            data = data & (0xf << (4 * ((channelIdx + 1) % 2)));
            data = data | TXInputEq;            
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(address,data);
        }

        /// <summary>
        /// Same nibble layout and masking as TXInputEqu, starting at register 0xe7. For example, a
        /// code of 18 keeps only its low four bits and is written as 2.
        /// </summary>
        public void RXOutAmp(UInt16 channelIdx, int RXOutAmp)
        {
            SFPDDSetPage(0x11);
            int address = 0xe7 + (channelIdx / 2);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(address, ref tempDouble);
            int data = (int)tempDouble;
            RXOutAmp = (RXOutAmp & 0xf) << (4 * (channelIdx % 2));
            data = data & (0xf << (4 * ((channelIdx + 1) % 2)));
            data = data | RXOutAmp;
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(address, data);
        }

        /// <summary>
        /// Same nibble layout and masking as TXInputEqu, starting at register 0xdf.
        /// </summary>
        public void RXOutPre(UInt16 channelIdx, int RXOutPre)
        {
            SFPDDSetPage(0x11);
            int address = 0xdf + (channelIdx / 2);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(address, ref tempDouble);
            int data = (int)tempDouble;
            RXOutPre = (RXOutPre & 0xf) << (4 * (channelIdx % 2));
            data = data & (0xf << (4 * ((channelIdx + 1) % 2)));
            data = data | RXOutPre;
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(address, data);
        }


        /// <summary>
        /// Read-modify-write of bit channelIdx in register 128 on page 0x10: status true sets the
        /// bit, false clears it, and other bits are written back as read. For example, 0x01 with
        /// channel 1 set gives 0x03, and 0x03 with channel 0 cleared gives 0x02.
        /// </summary>
        public void DataPathPwr(UInt16 channelIdx, bool status)
        {
            SFPDDSetPage(0x10);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(128, ref tempDouble);
            int data = (int)tempDouble;
            if (status)
            {
                data = data | (1 << channelIdx);
            }
            else data = data & ~(1 << channelIdx);
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(128,data);
        }

        /// <summary>
        /// Same bit update as DataPathPwr, applied to register 0x8a on page 0x10.
        /// </summary>
        public void RXDisable(UInt16 channelIdx, bool status)
        {
            SFPDDSetPage(0x10);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(0x8a, ref tempDouble);
            int data = (int)tempDouble;
            if (status)
            {
                data = data | (1 << channelIdx);
            }
            else data = data & ~(1 << channelIdx);
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(0x8a, data);
        }

        /// <summary>
        /// Same pattern as cb_DataPath_Checked for the TX disable bits, writing through TXDisable.
        /// </summary>
        private void cb_TXDisCh_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.sharedVariables == null) || !this.sharedVariables.statusConnection)
            {
                return;
            }
            switch ((sender as CheckBox).Name)
            {
                case "cb_TXDis0":
                    this.sharedVariables.SFPDDmonitor.TXDis[0] = this.cb_TXDis0.IsChecked == true ? true : false;
                    TXDisable(0, this.sharedVariables.SFPDDmonitor.TXDis[0]);
                    break;
                case "cb_TXDis1":
                    this.sharedVariables.SFPDDmonitor.TXDis[1] = this.cb_TXDis1.IsChecked == true ? true : false;
                    TXDisable(1, this.sharedVariables.SFPDDmonitor.TXDis[1]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same bit update as DataPathPwr, applied to register 130 on page 0x10.
        /// </summary>
        public void TXDisable(UInt16 channelIdx, bool status)
        {
            SFPDDSetPage(0x10);
            this.sharedVariables.wrapper.SFPDD_4054_ReadI2C(130, ref tempDouble);
            int data = (int)tempDouble;
            if (status)
            {
                data = data | (1 << channelIdx);
            }
            else data = data & ~(1 << channelIdx);
            this.sharedVariables.wrapper.SFPDD_4054_WriteI2C(130, data);
        }

    }
}
