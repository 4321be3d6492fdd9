/*
 * Handles the main window's control events: it shows the panel and supply monitor that match the
 * detected adapter, picks a clock output and rate divider and sends them to the device through
 * sharedVariables.wrapper, starts and stops BER, SNR and histogram actions, and switches between
 * the optimal and advanced tap layouts. Every handler reads and writes the shared sharedVariables
 * object, and its flags BERIsRunning, SNRIsRunning and FECIsRunning stop one measurement from
 * starting while another runs. Clock changes go from rb_TriggerOut_Checked through
 * FillRateDividers into cb_Ratedivider_DropDownClosed, which computes clockOut and sends
 * ClockOut4044B. Closing the window stops threads and disconnects before the application shuts
 * down.
 */
namespace OBSATIA
{    
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using ML;

    using ZedGraph;
    using OBSATIA.Properties;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Public Functions
        /// <summary>
        /// Change the Adapter type detected by Software.
        /// </summary>
        /// <param name="type"></param>
        public void ChangeAdapterType(TransceiverType type)
        {
            // Each case except NA collapses the other module controls and shows one module control
            // plus its VCC monitor group. Types not listed here leave the layout as it is.
            switch (type)
            {
                // No adapter: the connection flag is cleared and the wrapper disconnected before
                // the message box, so the button reads "Connect" again and any wait cursor is
                // removed while the user reads the message.
                case TransceiverType.NA:
                    sharedVariables.statusConnection = false;
                    sharedVariables.wrapper.Disconnect();
                    bt_Connect.Content = "Connect";
                    Mouse.OverrideCursor = null;
                    MessageBox.Show("Adapter not found!");
                    break;
                case TransceiverType.QDD:
                    // uc_QDD is collapsed here and set visible a few lines down; the later
                    // assignment wins, so only uc_QDD ends up shown.
                    uc_CFP8.Visibility = Visibility.Collapsed;
                    uc_QDD.Visibility = Visibility.Collapsed;
                    uc_OSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_QDD.Visibility = Visibility.Visible;
                    uc_SFP.Visibility = Visibility.Collapsed;
                    uc_CFP2.Visibility = Visibility.Collapsed;
                    uc_SFPDD.Visibility = Visibility.Collapsed;
                    gr_OSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_QDDVCCmonitor.Visibility = Visibility.Visible;
                    gr_QSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_SFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_CFP2VCCmonitor.Visibility = Visibility.Collapsed;
                    break;
                   
                 // Same pattern as QDD: uc_OSFP is collapsed with the rest and then made visible,
                 // and the OSFP VCC monitor is the only monitor group shown.
                 case TransceiverType.OSFP:
                    uc_CFP8.Visibility = Visibility.Collapsed;
                    uc_QDD.Visibility = Visibility.Collapsed;
                    uc_OSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_OSFP.Visibility = Visibility.Visible;
                    uc_SFP.Visibility = Visibility.Collapsed;
                    uc_CFP2.Visibility = Visibility.Collapsed;
                    uc_SFPDD.Visibility = Visibility.Collapsed;
                    gr_QDDVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_OSFPVCCmonitor.Visibility = Visibility.Visible;
                    gr_QSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_SFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_CFP2VCCmonitor.Visibility = Visibility.Collapsed;
                    break;
                       
                  // uc_QSFP is collapsed and then made visible, and the QSFP VCC monitor group is
                  // the one shown.
                  case TransceiverType.QSFP:
                    uc_CFP8.Visibility = Visibility.Collapsed;
                    uc_QDD.Visibility = Visibility.Collapsed;
                    uc_OSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Visible;
                    uc_SFP.Visibility = Visibility.Collapsed;
                    uc_CFP2.Visibility = Visibility.Collapsed;
                    uc_SFPDD.Visibility = Visibility.Collapsed;
                    gr_QDDVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_OSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_QSFPVCCmonitor.Visibility = Visibility.Visible;
                    gr_SFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_CFP2VCCmonitor.Visibility = Visibility.Collapsed;
                    break;
                    
                   // Shows uc_SFP and the SFP VCC monitor group; every other module control and
                   // monitor group is collapsed.
                   case TransceiverType.SFP:
                    uc_CFP8.Visibility = Visibility.Collapsed;
                    uc_QDD.Visibility = Visibility.Collapsed;
                    uc_OSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_SFP.Visibility = Visibility.Visible;
                    uc_CFP2.Visibility = Visibility.Collapsed;
                    uc_SFPDD.Visibility = Visibility.Collapsed;
                    gr_QDDVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_OSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_QSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_SFPVCCmonitor.Visibility = Visibility.Visible;
                    gr_CFP2VCCmonitor.Visibility = Visibility.Collapsed;
                    break;
                     
                   // Shows uc_CFP2 and the CFP2 VCC monitor group and collapses the rest.
                   case TransceiverType.CFP2:
                    uc_CFP8.Visibility = Visibility.Collapsed;
                    uc_QDD.Visibility = Visibility.Collapsed;
                    uc_OSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_SFP.Visibility = Visibility.Collapsed;
                    uc_CFP2.Visibility = Visibility.Visible;
                    uc_SFPDD.Visibility = Visibility.Collapsed;
                    gr_QDDVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_OSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_QSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_SFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_CFP2VCCmonitor.Visibility = Visibility.Visible;
                    break;

                  // Shows uc_SFPDD; all five VCC monitor groups are collapsed in this case, so no
                  // supply monitor is visible. uc_CFP8 is collapsed in every case of this switch.
                  case TransceiverType.SFPDD:
                    uc_CFP8.Visibility = Visibility.Collapsed;
                    uc_QDD.Visibility = Visibility.Collapsed;
                    uc_OSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_QSFP.Visibility = Visibility.Collapsed;
                    uc_SFP.Visibility = Visibility.Collapsed;
                    uc_CFP2.Visibility = Visibility.Collapsed;
                    uc_SFPDD.Visibility = Visibility.Visible;
                    gr_QDDVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_OSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_QSFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_SFPVCCmonitor.Visibility = Visibility.Collapsed;
                    gr_CFP2VCCmonitor.Visibility = Visibility.Collapsed;
                    break;

            }
        }
        #endregion

        #region Control events

        /// <summary>
        /// Description: Functions to change the color of the external toggle switch
        /// </summary>
        private void cbxExternal_Checked(object sender, RoutedEventArgs e)
        {
            // The handler can fire while the window is still being built, before sharedVariables
            // exists; then nothing is changed, not even the label.
            if (this.sharedVariables != null)
            {
                // The same handler serves both the checked and unchecked state, so it reads
                // IsChecked rather than assuming it was just checked.
                if ((bool)cbxExternal.IsChecked)
                {
                    int modeIndex = 0;
                    int divider = 0;
                    // SearchForDivider picks the divider for the current line rate; modeIndex is
                    // filled by reference but not used afterwards.
                    divider = SearchForDivider(sharedVariables.lineRate, ref modeIndex);
                    // Line rate times 1000 over the divider gives the clock shown in MHz. Example:
                    // lineRate 25.78125 and divider 64 give 25781.25 / 64 = 402.832 MHz.
                    double externalClock = (sharedVariables.lineRate * 1000.0) / divider;
                    cbxExternal.Content = "External Clk: " + externalClock.ToString("0.000") + " MHz";
                }
                else
                {
                    cbxExternal.Content = "External Clk";
                }

                // Runs after the label update in both states, so a clock change is applied whether
                // the box was turned on or off.
                this.ClockConfig_Changed();
            }
        }
        /// <summary>
        /// Disable specific controls of the UI that change the clocking.
        /// </summary>
        /// <param name="disable"></param>
        public void DisableGui(bool disable)
        {
            // The flag is inverted: DisableGui(true) turns the configuration group and the BER,
            // SNR and histogram buttons off, DisableGui(false) turns them back on.
            gb_BertConfiguration.IsEnabled = !disable;
            bt_BER.IsEnabled = !disable;
            bt_SNR.IsEnabled = !disable;
            bt_DrawHistogram.IsEnabled = !disable;
        }
        /// <summary>
        /// This function fills the Divider options available depending on the
        /// selected clock output
        /// </summary>
        public void FillRateDividers()
        {
            // Clearing first means the list never keeps entries from the previous clock output;
            // outputs other than 0 and 3 leave it empty and disabled.
            cb_Ratedivider.Items.Clear();
            if (this.sharedVariables.ClkOut == 0)
            {
                cb_Ratedivider.IsEnabled = true;

                // Eight entries, 32 times 2^i for i = 0..7: 32, 64, 128, 256, 512, 1024, 2048,
                // 4096. The entry index is what later goes into RateDivider.
                for (int i = 0; i < 8; i++)
                {
                    cb_Ratedivider.Items.Add(((Math.Pow(2, i) * 32)).ToString());
                }
                cb_Ratedivider.SelectedIndex = 0;
                // Selecting index 0 and calling the drop-down handler directly applies the first
                // divider at once, as if the user had picked it.
                cb_Ratedivider_DropDownClosed(null, null);
                
            }
            else if (this.sharedVariables.ClkOut == 3)
            {
                cb_Ratedivider.IsEnabled = true;
                // Four entries, 2^i for i = 2..5: 4, 8, 16, 32. The drop-down handler converts the
                // selected index back to this value with 2^(index + 2).
                for (int i = 2; i < 6; i++)
                {
                    cb_Ratedivider.Items.Add((Math.Pow(2, i)).ToString());
                }
                cb_Ratedivider.SelectedIndex = 0;
                cb_Ratedivider_DropDownClosed(null, null);
                
            }
            else
            {
                // For the other outputs the list stays empty and disabled; RateDivider keeps
                // whatever value it had before.
                cb_Ratedivider.IsEnabled = false;
            }
        }
        #endregion

        #region RateDividers Events
        /// <summary>
        /// This function select the output clock depending on the radio button selected
        /// </summary>
        private void rb_TriggerOut_Checked(object sender, RoutedEventArgs e)
        {
            // Radio buttons can raise Checked while the window is still being built; without
            // shared state there is nothing to configure.
            if (this.sharedVariables == null)
                return;

            Mouse.OverrideCursor = Cursors.Wait;

            // Each radio button maps to one ClkOut value: rb_cloutmon 0, rb_cloutref 1,
            // rb_cloutrefCFP8 2, rb_cloutTXPLL 3. The checks are independent ifs, and only the
            // checked button changes ClkOut.
            if ((bool)rb_cloutmon.IsChecked)
            {                
                this.sharedVariables.ClkOut = 0;
                cb_Ratedivider_DropDownClosed(null, null);
                cb_Ratedivider.IsEnabled = true;
            }

            if ((bool)rb_cloutref.IsChecked)
            {
                this.sharedVariables.ClkOut = 1;
                // For output 1 the clock is worked out from Divider here instead of in the
                // drop-down handler, which computes clockOut only for outputs 0 and 3.
                this.sharedVariables.clockOut = (this.sharedVariables.lineRate * 1000.0) / Divider;
                lblClock.Content = this.sharedVariables.clockOut.ToString("0.000000");
                
            }

            if ((bool)rb_cloutrefCFP8.IsChecked)
            {
                this.sharedVariables.ClkOut = 2;
            }
            if ((bool)rb_cloutTXPLL.IsChecked)
            {
                this.sharedVariables.ClkOut = 3;                
            }

            // Refills the divider list for the new output; for outputs 0 and 3 this also runs the
            // drop-down handler, which sends ClockOut4044B when connected.
            FillRateDividers();

            // -1 in ClkOut or RateDivider means no choice has been made yet; the device is only
            // told about a complete pair and only while connected.
            if (this.sharedVariables.ClkOut != -1 && this.sharedVariables.RateDivider != -1 && this.sharedVariables.statusConnection == true)
            {
                this.sharedVariables.wrapper.ClockOut4044B(this.sharedVariables.ClkOut, this.sharedVariables.RateDivider);
            }
            Mouse.OverrideCursor = null;
        }

       /// <summary>
       /// This function decide which clock rate will be in the output clock depending on teh rate divider selected
       /// </summary>
        private void cb_Ratedivider_DropDownClosed(object sender, EventArgs e)
        {
            // Called both by the user closing the drop-down and directly from code with null
            // arguments, so it does not use sender or e.
            Mouse.OverrideCursor = Cursors.Wait;

            if (this.sharedVariables != null)
            {
                // SelectedIndex is -1 when the list is empty or nothing is selected, and that -1
                // makes the check below skip the device call.
                this.sharedVariables.RateDivider = cb_Ratedivider.SelectedIndex;
                if (this.sharedVariables.ClkOut != -1 && this.sharedVariables.RateDivider != -1 && this.sharedVariables.statusConnection == true)
                {
                    if (this.sharedVariables.ClkOut == 0)
                    {
                        // For output 0 the divider is 32 * 2^index, so RateDivider stays the
                        // index. Example: lineRate 25.78125 and index 1 give 25781.25 / 32 / 2 =
                        // 402.83203125.
                        this.sharedVariables.clockOut = ((this.sharedVariables.lineRate) * 1000.0) / 32.0 / Math.Pow(2, sharedVariables.RateDivider);
                        
                    }
                    else if (this.sharedVariables.ClkOut == 3)
                    {
                        // For output 3 RateDivider is replaced by the real divider value rather
                        // than the index. Example: index 0 gives 4, and lineRate 25.78125 gives
                        // clockOut 25781.25 / 4 = 6445.3125.
                        this.sharedVariables.RateDivider = (int)Math.Pow(2, cb_Ratedivider.SelectedIndex + 2);                        
                        this.sharedVariables.clockOut = ((this.sharedVariables.lineRate) * 1000.0) / Math.Pow(2, cb_Ratedivider.SelectedIndex + 2);                        
                    }
                    // Outputs 1 and 2 also reach this call, with the clockOut computed elsewhere;
                    // the label then shows that value with six decimals.
                    this.sharedVariables.wrapper.ClockOut4044B(this.sharedVariables.ClkOut, this.sharedVariables.RateDivider);
                    lblClock.Content = this.sharedVariables.clockOut.ToString("0.000000");
                }
            }
            Mouse.OverrideCursor = null;
        }
        #endregion

        #region GUI actions of Graphs
        /// <summary>
        /// Copies the master box state, including null for a three-state box, onto all eight
        /// channel boxes.
        /// </summary>
        private void cb_ChAll_Checked(object sender, RoutedEventArgs e)
        {
            cb_Ch1.IsChecked = cb_ChAll.IsChecked;
            cb_Ch2.IsChecked = cb_ChAll.IsChecked;
            cb_Ch3.IsChecked = cb_ChAll.IsChecked;
            cb_Ch4.IsChecked = cb_ChAll.IsChecked;
            cb_Ch5.IsChecked = cb_ChAll.IsChecked;
            cb_Ch6.IsChecked = cb_ChAll.IsChecked;
            cb_Ch7.IsChecked = cb_ChAll.IsChecked;
            cb_Ch8.IsChecked = cb_ChAll.IsChecked;
        }

        /// <summary>
        /// Channel boxes 1 to 8 map to indices 0 to 7; one box sets both whether that channel's
        /// result is drawn and whether SER is active for it.
        /// </summary>
        private void cb_Ch1_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[0] = (bool)cb_Ch1.IsChecked ? true : false;
            sharedVariables.SERActive[0] = (bool)cb_Ch1.IsChecked ? true : false;
        }
        /// <summary>
        /// Same as channel 1, for index 1.
        /// </summary>
        private void cb_Ch2_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[1] = (bool)cb_Ch2.IsChecked ? true : false;
            sharedVariables.SERActive[1] = (bool)cb_Ch2.IsChecked ? true : false;
        }
        /// <summary>
        /// Same as channel 1, for index 2.
        /// </summary>
        private void cb_Ch3_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[2] = (bool)cb_Ch3.IsChecked ? true : false;
            sharedVariables.SERActive[2] = (bool)cb_Ch3.IsChecked ? true : false;
        }
        /// <summary>
        /// Same as channel 1, for index 3.
        /// </summary>
        private void cb_Ch4_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[3] = (bool)cb_Ch4.IsChecked ? true : false;
            sharedVariables.SERActive[3] = (bool)cb_Ch4.IsChecked ? true : false;
        }
        /// <summary>
        /// Same as channel 1, for index 4.
        /// </summary>
        private void cb_Ch5_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[4] = (bool)cb_Ch5.IsChecked ? true : false;
            sharedVariables.SERActive[4] = (bool)cb_Ch5.IsChecked ? true : false;
        }
        /// <summary>
        /// Same as channel 1, for index 5.
        /// </summary>
        private void cb_Ch6_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[5] = (bool)cb_Ch6.IsChecked ? true : false;
            sharedVariables.SERActive[5] = (bool)cb_Ch6.IsChecked ? true : false;
        }
        /// <summary>
        /// Same as channel 1, for index 6.
        /// </summary>
        private void cb_Ch7_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[6] = (bool)cb_Ch7.IsChecked ? true : false;
            sharedVariables.SERActive[6] = (bool)cb_Ch7.IsChecked ? true : false;
        }
        /// <summary>
        /// Same as channel 1, for index 7.
        /// </summary>
        private void cb_Ch8_Checked(object sender, RoutedEventArgs e)
        {
            sharedVariables.DrawResult[7] = (bool)cb_Ch8.IsChecked ? true : false;
            sharedVariables.SERActive[7] = (bool)cb_Ch8.IsChecked ? true : false;
        }
        #endregion

        #region ZedGraph Events
        /// <summary>
        /// Works only while connected and while neither BER nor SNR is running; otherwise it
        /// returns, showing a message for a running measurement.
        /// </summary>
        private void bt_DrawHistogram_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null)
                return;

            if (sharedVariables.statusConnection == false)
                return;

            if (sharedVariables.BERIsRunning)
            {
                MessageBox.Show("Stop BER first!");
                return;
            }
            
            if (sharedVariables.SNRIsRunning)
            {
                MessageBox.Show("Stop SNR first!");
                return;
            }

            // The histogram graph replaces the BER/SNR and SER graphs in the same area, so exactly
            // one of the three is visible.
            g_Histogram.Visibility = System.Windows.Visibility.Visible;
            g_BERSNRGraph.Visibility = System.Windows.Visibility.Hidden;
            g_SER.Visibility = System.Windows.Visibility.Hidden;
            

            // HistogramIsRunning is true only while this loop queues work; DrawHistogram hands the
            // drawing to the dispatcher, so the flag is false again before that queued drawing
            // runs.
            sharedVariables.HistogramIsRunning = true;
            for (int i = 0; i < sharedVariables.numberOfChannels; i++)
            {
                // Channels not selected get an empty histogram, which clears any curve left over
                // from an earlier run.
                if (sharedVariables.DrawResult[i] == true)
                {
                    DrawHistogram(i);
                }
                else
                {
                    HistogramgraphManager[i].InitHistogramSingle();
                    points.Clear();
                    HistogramgraphManager[i].DrawHistogram(i, points);                    
                }
            }            

            sharedVariables.HistogramIsRunning = false;
            

        }

        /// <summary>
        /// One button both starts and stops BER. The connection, SNR and FEC guards run before the
        /// toggle, so they block a stop press too.
        /// </summary>
        private void bt_BER_Click(object sender, RoutedEventArgs e)
        {

            if (sharedVariables == null)
                return;

            if (sharedVariables.statusConnection == false)
                return;
            if (sharedVariables.SNRIsRunning)
            {
                MessageBox.Show("Stop SNR first!");
                return;
            }

            if (sharedVariables.FECIsRunning)
            {
                MessageBox.Show("Stop FEC first!");
                return;
            }

            // The BER/SNR graph area is shown even when this press stops a running BER.
            g_Histogram.Visibility = System.Windows.Visibility.Hidden;
            g_BERSNRGraph.Visibility = System.Windows.Visibility.Visible;
            g_SER.Visibility = System.Windows.Visibility.Hidden;
            
            if (sharedVariables.BERIsRunning == false)
            {
                int hours, minutes, seconds;
                // All three timer fields must parse as integers; the || chain stops at the first
                // field that fails, and the run does not start.
                if (!Int32.TryParse(tb_BerTimerH.Text, out hours) || !Int32.TryParse(tb_BerTimerM.Text, out minutes) || !Int32.TryParse(iud_BERTimerS.Text, out seconds))
                {
                    MessageBox.Show("Invalid BER timer!");
                    return;
                }
                bt_BER.Content = "Stop BER";
                                
                // Accumulated BER values, elapsed seconds and total bit count are reset so the new
                // run starts from zero.
                for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                {
                    sharedVariables.berValues[i] = 0;
                }
                sharedVariables.timeSpentIns = 0;
                sharedVariables.TotalBits = 0;
                gr_SNR.Visibility = System.Windows.Visibility.Hidden;
                gr_BER.Visibility = System.Windows.Visibility.Visible;
                gr_FEC.Visibility = System.Windows.Visibility.Hidden;

                // Set before the timer and graph setup and before the device is told to start.
                sharedVariables.BERIsRunning = true;

                // Timer converted to seconds. Example: 1 h, 2 min, 3 s gives 3600 + 120 + 3 =
                // 3723.
                sharedVariables.BERTimerInS = (hours * 3600 + minutes * 60 + seconds);

                BERSNRgraphManager.InitBERGraphSingle();
                
                // Passes 1 to the wrapper when starting; the stop branch passes 2.
                sharedVariables.wrapper.DoBERRealTime(1);
                // RX resync controls stay disabled while BER runs and are enabled again when it
                // stops.
                uc_LockStatus.gr_ReSyncRX.IsEnabled = false;
                uc_LockStatus.gr_ReSyncRXAllSoft.IsEnabled = false;

            }
            else
            {
                bt_BER.Content = "Start BER";
                // The flag is cleared before the device stop call.
                sharedVariables.BERIsRunning = false;                
                sharedVariables.wrapper.DoBERRealTime(2);
                uc_LockStatus.gr_ReSyncRX.IsEnabled = true;
                uc_LockStatus.gr_ReSyncRXAllSoft.IsEnabled = true;
            }
        }

        /// <summary>
        /// One button both starts and stops SNR. The guards, the value reset and the firmware
        /// checks below all run before the toggle, so a stop press also has to pass them.
        /// </summary>
        private void bt_SNR_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null)
                return;

            if (sharedVariables.statusConnection == false)
                return;
            if (sharedVariables.BERIsRunning)
            {
                MessageBox.Show("Stop BER first!");
                return;
            }
            if (sharedVariables.FECIsRunning)
            {
                MessageBox.Show("Stop FEC first!");
                return;
            }

            // SNR values for every channel are cleared on each press, whether starting or
            // stopping.
            for (int i = 0; i < sharedVariables.numberOfChannels; i++)
            {
                sharedVariables.SNRatioValues[i] = 0;
            }

            g_Histogram.Visibility = System.Windows.Visibility.Hidden;
            g_BERSNRGraph.Visibility = System.Windows.Visibility.Visible;
            g_SER.Visibility = System.Windows.Visibility.Hidden;
           

            // Rates above 15.0 need option Bit2 of FWOptionStatus[1] and rates up to and including
            // 15.0 need Bit3; when the bit is missing the press ends here.
            if (sharedVariables.lineRate > 15.0)
            {
                if (sharedVariables.FWOptionStatus[1].Bit2 == false)
                {
                    MessageBox.Show("SNR is not working at High Rate mode! please ask for a Firmware Update!");
                    return;

                }
            }
            else
            {
                if (sharedVariables.FWOptionStatus[1].Bit3 == false)
                {
                    MessageBox.Show("SNR is not working at Low Rate mode! please ask for a Firmware Update!");
                    return;

                }
            }

            // A second check on the same option byte: NRZ needs Bit1 and any other eye mode needs
            // Bit0. Both the rate check and the mode check must pass.
            if (sharedVariables.EyeMode == EyeMode_ML4004.NRZ)
            {
                if (sharedVariables.FWOptionStatus[1].Bit1 == false)
                {
                    MessageBox.Show("SNR is not working at NRZ mode! please ask for a Firmware Update!");
                    return;
                }
            }
            else
            {
                if (sharedVariables.FWOptionStatus[1].Bit0 == false)
                {
                    MessageBox.Show("SNR is not working at PAM4 mode! please ask for a Firmware Update!");
                    return;
                }
            }

            if (sharedVariables.SNRIsRunning == false)
            {
                bt_SNR.Content = "Stop SNR";
                // The SNR graph is prepared and shown in place of the BER and FEC graphs before
                // the running flag is set.
                BERSNRgraphManager.InitSignalToNoiseRatioSingle();
                gr_BER.Visibility = System.Windows.Visibility.Hidden;
                gr_SNR.Visibility = System.Windows.Visibility.Visible;
                gr_FEC.Visibility = System.Windows.Visibility.Hidden;
                for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                {
                    // Only counters of channels selected for drawing are reset; the others keep
                    // their counts.
                    if (sharedVariables.DrawResult[i] == true)
                    {
                        sharedVariables.SNRatioCount[i] = 0;
                    }
                }
                sharedVariables.SNRCount = 0;
                // Unlike BER, starting SNR sends nothing through the wrapper here; only the shared
                // flag changes.
                sharedVariables.SNRIsRunning = true;

                uc_LockStatus.gr_ReSyncRX.IsEnabled = false;
                uc_LockStatus.gr_ReSyncRXAllSoft.IsEnabled = false;



            }
            else
            {
                bt_SNR.Content = "Start SNR";
                sharedVariables.SNRIsRunning = false;
                uc_LockStatus.gr_ReSyncRX.IsEnabled = true;
                uc_LockStatus.gr_ReSyncRXAllSoft.IsEnabled = true;
            }           
        }

        /// <summary>
        /// Draws one channel's histogram, where index is the channel number 0 to 7. It returns at
        /// once when there is no shared state or no connection.
        /// </summary>
        public void DrawHistogram(int index)
        {
            if (sharedVariables == null)
                return;

            if (sharedVariables.statusConnection == false)
                return;

            Mouse.OverrideCursor = Cursors.Wait;

            // BeginInvoke queues the drawing on the window's dispatcher and returns at once, so
            // the cursor reset below runs before the drawing is done.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Real data is read when this channel's RX is locked or FEC is enabled; otherwise
                // an empty histogram is drawn.
                if (sharedVariables.BertRXLock[index] || sharedVariables.FECEnable == 1)
                {
                    HistogramgraphManager[index].InitHistogramSingle();
                    // A fresh list is created before the wrapper fills it by reference; points is
                    // a window field shared by every channel.
                    points = new PointPairList();
                    sharedVariables.wrapper.GetPam4Histogram(index, ref points);                                        
                    HistogramgraphManager[index].DrawHistogram(index, points);
                }
                else
                {
                    HistogramgraphManager[index].InitHistogramSingle();
                    // The same shared list is emptied and drawn, which clears this channel's
                    // graph.
                    points.Clear();
                    HistogramgraphManager[index].DrawHistogram(index, points);                    
                }
            }));
            Mouse.OverrideCursor = null;

        }
        #endregion

        #region Window Events
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Threads are stopped before the wrapper disconnects. Any exception is swallowed so
            // closing is never blocked, but a throw skips the remaining steps, including Shutdown.
            try
            {
                StopThreads();
                sharedVariables.wrapper.Disconnect();
                sharedVariables.softwareRunning = false;
                App.Current.Shutdown();
            }
            catch { };
        }
        #endregion
        #region GUI_Advanced_Functions
        /// <summary>
        /// Function to handle GUI changes on the Checkbox of Default LineRates or Advanced LineRates.
        /// </summary>
        private void cb_Advanced_Checked(object sender, RoutedEventArgs e)
        {
            // Optimal, Advanced, 3 Taps and 7 Taps work as one exclusive group: the sender is
            // found by reference and the other three are unchecked.
            if ((CheckBox)sender == cb_Optimal)
            {
                cb_Advanced.IsChecked = false;
                cb_3Taps.IsChecked = false;
                cb_7Taps.IsChecked = false;
                // Optimal gives AdvancedGUI false and _7TapsGUI false.
                sharedVariables.AdvancedGUI = false;
                sharedVariables._7TapsGUI = false;
            }
            else if ((CheckBox)sender == cb_Advanced)
            {
                cb_Optimal.IsChecked = false;
                cb_3Taps.IsChecked = false;
                cb_7Taps.IsChecked = false;
                // Advanced and 3 Taps both give AdvancedGUI true and _7TapsGUI false; AdvancedGUI
                // tells them apart by cb_Advanced.IsChecked.
                sharedVariables.AdvancedGUI = true;
                sharedVariables._7TapsGUI = false;
            }
            else if ((CheckBox)sender == cb_3Taps)
            {
                cb_Optimal.IsChecked = false;
                cb_Advanced.IsChecked = false;
                cb_7Taps.IsChecked = false;
                sharedVariables.AdvancedGUI = true;
                sharedVariables._7TapsGUI = false;
            }
            else if ((CheckBox)sender == cb_7Taps)
            {
                cb_Optimal.IsChecked = false;
                cb_Advanced.IsChecked = false;
                cb_3Taps.IsChecked = false;
                // Only 7 Taps sets _7TapsGUI true.
                sharedVariables.AdvancedGUI = true;
                sharedVariables._7TapsGUI = true;
            }
            else
                cb_Optimal.IsChecked = true;


           
            if (sharedVariables != null)
            {
                // The flag pair set above decides the layout and, in AdvancedGUI, which settings
                // are applied.
                AdvancedGUI(sharedVariables.AdvancedGUI, sharedVariables._7TapsGUI);
            }
        }
        /// <summary>
        /// Functions of the advanced GUI.
        /// This function is to modified the GUI and upodate all the controls.
        /// </summary>       
        public void AdvancedGUI(bool Advanced, bool Taps7)
        {
            // Shows the advanced or normal layout. Advanced true selects the 3-tap or 7-tap label
            // group, widens the row rectangles by eye mode, and passes the pair to all nine
            // BertConfig controls.
            Mouse.OverrideCursor = Cursors.Wait;

            // Runs first, so the working-mode visibility is in place before this method changes
            // the rest of the layout.
            HideAndShowControlDependingOnWorkingMode();

            if (Advanced)
            {
                if (Taps7)
                {
                    gr_3TapsLabels.Visibility = System.Windows.Visibility.Collapsed;
                    gr_7TapsLabels.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    gr_3TapsLabels.Visibility = System.Windows.Visibility.Visible;
                    gr_7TapsLabels.Visibility = System.Windows.Visibility.Collapsed;
                }

                gr_Config.Margin = new Thickness(0, 0, 0, 0);
                gr_Advanced.Visibility = System.Windows.Visibility.Visible;
                // Row widths depend on eye mode: NRZ uses 456 for row 0 and 496 for the rest;
                // other modes use 565, 604, 548 ... 548, 604.
                if (sharedVariables.EyeMode == EyeMode_ML4004.NRZ)
                {
                    rt_hor0.Width = 456;
                    rt_hor1.Width = 496;
                    rt_hor2.Width = 496;
                    rt_hor3.Width = 496;
                    rt_hor4.Width = 496;
                    rt_hor5.Width = 496;
                    rt_hor6.Width = 496;
                    rt_hor7.Width = 496;
                    rt_hor8.Width = 496;
                    rt_hor9.Width = 496;
                    rt_hor10.Width = 496;
                    
                }
                else
                {
                    rt_hor0.Width = 565;
                    rt_hor1.Width = 604;
                    rt_hor2.Width = 548;
                    rt_hor3.Width = 548;
                    rt_hor4.Width = 548;
                    rt_hor5.Width = 548;
                    rt_hor6.Width = 548;
                    rt_hor7.Width = 548;
                    rt_hor8.Width = 548;
                    rt_hor9.Width = 548;
                    rt_hor10.Width = 604;
                    
                }

                uc_BertConfig1.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig2.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig3.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig4.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig5.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig6.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig7.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig8.AdvancedGUI(Advanced, Taps7);
                uc_BertConfigAll.AdvancedGUI(Advanced, Taps7);

                // cb_Advanced unchecked on this path means 3 Taps or 7 Taps was chosen, and
                // ApplyLine runs; plain Advanced only changes the layout.
                if (cb_Advanced.IsChecked == false)
                {
                    ApplyLine();
                }
            }
            else
            {
                // Normal layout: the advanced group is hidden, the normal and config groups are
                // moved, and the rows get narrower widths.
                gr_Advanced.Visibility = System.Windows.Visibility.Hidden;
                gr_Normal.Margin = new Thickness(165, 14, 0, 0);
                gr_Config.Margin = new Thickness(100, 0, 0, 0);                
                rt_hor0.Width = 295;
                rt_hor1.Width = 335;
                rt_hor2.Width = 278;
                rt_hor3.Width = 278;
                rt_hor4.Width = 278;
                rt_hor5.Width = 278;
                rt_hor6.Width = 278;
                rt_hor7.Width = 278;
                rt_hor8.Width = 278;
                rt_hor9.Width = 278;
                rt_hor10.Width = 335;

                uc_BertConfig1.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig2.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig3.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig4.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig5.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig6.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig7.AdvancedGUI(Advanced, Taps7);
                uc_BertConfig8.AdvancedGUI(Advanced, Taps7);
                uc_BertConfigAll.AdvancedGUI(Advanced, Taps7);

                // Leaving advanced mode reconfigures the line from the current shared settings,
                // rate, clock source, eye mode, gray mapping and FEC, with the two extra arguments
                // fixed at 0.
                sharedVariables.wrapper.LineRateConfiguration_4044B(sharedVariables.lineRate, sharedVariables.ClockSource, (int)sharedVariables.EyeMode, 0, sharedVariables.GrayMapping, sharedVariables.FECEnable, sharedVariables.FECType, 0);

                // Runs after the line reconfiguration, so the optimal settings are applied on the
                // freshly configured line.
                ApplyOptimalSettings();                

            }
            Mouse.OverrideCursor = null;
        }        

        
       
        #endregion
    }
}
