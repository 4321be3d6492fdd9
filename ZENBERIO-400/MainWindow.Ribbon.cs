/*
 * Partial main-window code behind the ribbon: it adjusts the layout for the eye mode, reads
 * optimal equalizer settings from the board and applies them, runs the BER timer fields and starts
 * or stops the FEC measurement. It also saves and loads channel configuration files and refreshes
 * the display panels. Most handlers read and write the shared sharedVariables object and call the
 * per-channel uc_BertConfig1 to uc_BertConfig8 controls in channel order. Loading optimal settings
 * must come before the controls apply them, and loading a configuration ends by running the Apply
 * button handler.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;
using OBSATIA.Feature_UserControls;

namespace OBSATIA
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 
    public partial class MainWindow : Window
    {
        #region User_Functions



        /// <summary>
        /// Acts only when AdvancedGUI is set; in the basic GUI, or when sharedVariables is still
        /// null, the layout is left as it is. NRZ mode hides the inner and outer eye rectangles and
        /// labels and narrows the row widths. Any other mode shows them and uses the wider widths.
        /// </summary>
        public void HideAndShowControlDependingOnWorkingMode()
        {
            if (sharedVariables == null) return;

            if (sharedVariables.AdvancedGUI)
            {
                if (sharedVariables.EyeMode == EyeMode_ML4004.NRZ)
                {
                    r_Inner.Visibility = System.Windows.Visibility.Hidden;
                    r_Outer.Visibility = System.Windows.Visibility.Hidden;
                    lb_rmbInner.Visibility = System.Windows.Visibility.Hidden;
                    lb_rmbOuter.Visibility = System.Windows.Visibility.Hidden;

                    // Only the left margin changes (327 for NRZ, 435 otherwise); the top margin is
                    // kept and right and bottom are set to zero.
                    gr_Normal.Margin = new System.Windows.Thickness(327, gr_Normal.Margin.Top, 0, 0);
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
                    r_Inner.Visibility = System.Windows.Visibility.Visible;
                    r_Outer.Visibility = System.Windows.Visibility.Visible;
                    lb_rmbInner.Visibility = System.Windows.Visibility.Visible;
                    lb_rmbOuter.Visibility = System.Windows.Visibility.Visible;

                    gr_Normal.Margin = new System.Windows.Thickness(435, gr_Normal.Margin.Top, 0, 0);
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

            }
        }

        /// <summary>
        /// Fills sharedVariables.optimalSettings from the board for every channel and mode while
        /// connected; with no connection it does nothing, and any exception is swallowed, leaving
        /// entries already written in place.
        /// </summary>
        public void LoadOptimalSettings()
        {
            try
            {
                if (sharedVariables != null && sharedVariables.statusConnection)
                {
                    // The wrapper fills this buffer by reference on each call, so it is reused
                    // across iterations.
                    double[] settings = new double[5]; //PreEmph, MainTap, Post Emph, Inner Eye, Outer Eye

                    for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                    {
                        for (int mode = 0; mode < sharedVariables.numberOfModes; mode++)
                        {
                            sharedVariables.wrapper.ReadOptimalSettings(i, mode, ref settings);

                            // Each value is truncated to int and then range-checked, with a
                            // fallback if it is out of range: taps outside -1000..1000 become 0,
                            // or 1000 for MainTap. For example, a read of 999.7 stores 999, while
                            // 1200 stores 0.
                            sharedVariables.optimalSettings[i * 2 + mode].PreEmph = ((int)settings[0] < -1000 || (int)settings[0] > 1000) ? 0 : (int)settings[0];
                            sharedVariables.optimalSettings[i * 2 + mode].MainTap = ((int)settings[1] < -1000 || (int)settings[1] > 1000) ? 1000 : (int)settings[1];
                            sharedVariables.optimalSettings[i * 2 + mode].PostEmph = ((int)settings[2] < -1000 || (int)settings[2] > 1000) ? 0 : (int)settings[2];
                            // Inner eye must lie in 500..1500 and outer eye in 1500..2500,
                            // otherwise 1000 and 2000 are used; for example, an inner value of
                            // 1600 is stored as 1000.
                            sharedVariables.optimalSettings[i * 2 + mode].InnerEye = ((int)settings[3] < 500 || (int)settings[3] > 1500) ? 1000 : (int)settings[3];
                            sharedVariables.optimalSettings[i * 2 + mode].OuterEye = ((int)settings[4] < 1500 || (int)settings[4] > 2500) ? 2000 : (int)settings[4];
                        }

                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the wait dialog, reloads optimal settings from the board, then has each of the
        /// eight channel controls apply them. Both Invoke calls return only after their delegates
        /// have run, so the dialog is hidden after the apply work finishes.
        /// </summary>
        public void ApplyOptimalSettings()
        {
			// Send priority gets the dialog shown before the slower Background work starts.
			this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(delegate ()
			{
				sharedVariables.applyDialog.Visibility = System.Windows.Visibility.Visible;
				sharedVariables.applyDialog.SetMessage("Applying Optimal Settings", 10);

			}));
			this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate ()
			{

				// Must run before the controls apply, so they read freshly loaded values rather
				// than stale ones.
				LoadOptimalSettings();

				uc_BertConfig1.ApplyOptimalSettings();
                uc_BertConfig2.ApplyOptimalSettings();
                uc_BertConfig3.ApplyOptimalSettings();
                uc_BertConfig4.ApplyOptimalSettings();
                uc_BertConfig5.ApplyOptimalSettings();
                uc_BertConfig6.ApplyOptimalSettings();
                uc_BertConfig7.ApplyOptimalSettings();
                uc_BertConfig8.ApplyOptimalSettings();

			}));

            if (sharedVariables.applyDialog.Visibility == System.Windows.Visibility.Visible)
                sharedVariables.applyDialog.Visibility = System.Windows.Visibility.Hidden; //hides cursorofwait
        }



        #endregion

        /// <summary>
        /// Creates a fresh About window on each click and shows it without blocking, passing the
        /// shared state by reference.
        /// </summary>
        private void mi_About_Click(object sender, RoutedEventArgs e)
        {
            about = new About();
            about.SetSharedVaribles(ref sharedVariables);
            about.Show();

            
        }

        /// <summary>
        /// Handles both the checked and unchecked states; a null IsChecked counts as unchecked,
        /// which disables the timer inputs and clears BERTimer.
        /// </summary>
        private void cb_BERTimer_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null) return;
            if (cb_BERTimer.IsChecked == true)
            {
                sharedVariables.BERTimer = true;
                gr_BERTimer.IsEnabled = true;
            }
            else
            {
                sharedVariables.BERTimer = false;
                gr_BERTimer.IsEnabled = false;
            }
        }

        /// <summary>
        /// Keeps the hours box numeric by dropping the last character whenever parsing fails.
        /// Setting Text raises this event again, so "a5" becomes "a", then "", and then
        /// Substring(0, -1) throws and the catch writes "0".
        /// </summary>
        private void tb_BerTimerH_TextChanged(object sender, TextChangedEventArgs e)
        {
            int num = 0;

            if (!int.TryParse(tb_BerTimerH.Text, out num))
            {
                try
                {
                    tb_BerTimerH.Text = tb_BerTimerH.Text.Substring(0, tb_BerTimerH.Text.Length - 1);
                }
                catch
                {
                    tb_BerTimerH.Text = "0";
                }
            }
        }

        /// <summary>
        /// Uses the same trimming rule as the hours box, and also carries minutes above 59 into
        /// hours. For example, 130 leaves 10 here and adds 2 to the hours box.
        /// </summary>
        private void tb_BerTimerM_TextChanged(object sender, TextChangedEventArgs e)
        {
            int num = 0;

            if (!int.TryParse(tb_BerTimerM.Text, out num))
            {
                try
                {
                    tb_BerTimerM.Text = tb_BerTimerM.Text.Substring(0, tb_BerTimerM.Text.Length - 1);
                }
                catch
                {
                    tb_BerTimerM.Text = "0";
                }
            }
            else
            {
                if (num > 59)
                {
                    tb_BerTimerM.Text = (num % 60).ToString();
                    tb_BerTimerH.Text = ((int.Parse(tb_BerTimerH.Text) + (num / 60))).ToString();
                }
            }
        }

        /// <summary>
        /// Seconds above 59 carry into minutes. Writing the minutes box raises its own handler,
        /// which can carry on into hours, so 75 seconds becomes 15 with minutes increased by 1.
        /// </summary>
        private void iud_BERTimerS_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            int num = 0;

            if (!int.TryParse(iud_BERTimerS.Text, out num))
            {
                try
                {
                    iud_BERTimerS.Text = iud_BERTimerS.Text.Substring(0, iud_BERTimerS.Text.Length - 1);
                }
                catch
                {
                    iud_BERTimerS.Text = "0";
                }
            }
            else
            {
                if (num > 59)
                {
                    iud_BERTimerS.Text = (num % 60).ToString();
                    tb_BerTimerM.Text = ((int.Parse(tb_BerTimerM.Text) + (num / 60))).ToString();
                }
            }
        }

        /// <summary>
        /// The configuration structure is reinitialised for the current channel count and filled
        /// from the eight channel controls before the file dialog opens. Cancelling therefore still
        /// rebuilds the structure but writes no file.
        /// </summary>
        private void lb_SaveConf_m_Click(object sender, RoutedEventArgs e)
        {

            //Create new xml file to save the configuration
            try
            {
                // Runs first so that each SaveConfig below writes into a structure sized for the
                // current channel count.
                sharedVariables.VegaStructureInitial(sharedVariables.numberOfChannels);

                //Set BoardType to ZENBERIO-400 , to be used for future compatibility for files
                sharedVariables.mlConfiguration.type = BoardType.OBSATIA;
                //write current GUI CTLE values to structure
                uc_BertConfig1.SaveConfig();
                uc_BertConfig2.SaveConfig();
                uc_BertConfig3.SaveConfig();
                uc_BertConfig4.SaveConfig();
                uc_BertConfig5.SaveConfig();
                uc_BertConfig6.SaveConfig();
                uc_BertConfig7.SaveConfig();
                uc_BertConfig8.SaveConfig();

                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "BertConfig|*.bertConfig";
                sfd.Title = "Save ZENBERIO-400 Confgiuration";
                sfd.FileName = "ZENBERIO_BertConfig";

                // Only an OK result writes the file; any failure during building or writing shows
                // a message and is logged.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    XmlSerializer ser = new XmlSerializer(typeof(MLConfiguration));

                    using (StreamWriter wr = new StreamWriter(sfd.FileName))
                    {
                        ser.Serialize(wr, sharedVariables.mlConfiguration);
                    }

                    sharedVariables.SetBoardMessages(BoardMessages.SaveConfiguration, "", false);
                } 
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Configuration could not be saved");
                sharedVariables.exceptionLog(ex);
                return;
            }
        }

        /// <summary>
        /// Deserialises the chosen file straight into sharedVariables.mlConfiguration, replacing
        /// the current configuration before the type check, and then pushes it to the channel
        /// controls through LoadConfig.
        /// </summary>
        private void lb_LoadConf_m_Click(object sender, RoutedEventArgs e)
        {

            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "BertConfig|*.bertConfig";
            ofd.FilterIndex = 0;


            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(MLConfiguration));

                    using (StreamReader reader = new StreamReader(ofd.FileName))
                    {
                        sharedVariables.mlConfiguration = (MLConfiguration)serializer.Deserialize(reader);
                    }

                    sharedVariables.SetBoardMessages(BoardMessages.LoadConfiguration, "", false);


                    // A file with another board type stays in mlConfiguration, but LoadConfig is
                    // skipped, so the channel controls keep their current values.
                    if (sharedVariables.mlConfiguration.type != BoardType.OBSATIA)
                    {
                        sharedVariables.SetBoardMessages(BoardMessages.LoadConfiguration, ": File is not compatible with this board type", true);
                        return;
                    }

                    LoadConfig();
                }
                catch (Exception ex)
                {
                    // The message shown depends on the type held in mlConfiguration, which is
                    // still the previous configuration if deserialisation itself threw.
                    if (sharedVariables.mlConfiguration.type != BoardType.OBSATIA)
                    {
                        System.Windows.MessageBox.Show("File is not compatible with this board type");
                        sharedVariables.exceptionLog(ex);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("File is  corrupted");
                        sharedVariables.exceptionLog(ex);
                    }
                }
            }
        }


        /// <summary>
        /// Copies the loaded configuration into each channel control, marks it as loaded and then
        /// runs the Apply handler with null sender and arguments.
        /// </summary>
        public void LoadConfig()
        {
            uc_BertConfig1.LoadCTLEFromConfigFile();
            uc_BertConfig2.LoadCTLEFromConfigFile();
            uc_BertConfig3.LoadCTLEFromConfigFile();
            uc_BertConfig4.LoadCTLEFromConfigFile();
            uc_BertConfig5.LoadCTLEFromConfigFile();
            uc_BertConfig6.LoadCTLEFromConfigFile();
            uc_BertConfig7.LoadCTLEFromConfigFile();
            uc_BertConfig8.LoadCTLEFromConfigFile();

            ConfigurationLoaded = true;

            bt_Apply_Click(null, null);
        }




        /// <summary>
        /// Toggles the FEC run, based on FECIsRunning. It refuses to start while there is no
        /// connection or while an SNR or BER run is active. Either way it hides the histogram and
        /// BER/SNR graph and shows the SER grid.
        /// </summary>
        private void bt_FEC_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection) return;

            if (sharedVariables.SNRIsRunning)
            {

                System.Windows.MessageBox.Show("Stop SNR first!");

                return;
            }

            if (sharedVariables.BERIsRunning)
            {

                System.Windows.MessageBox.Show("Stop BER first!");

                return;
            }

            g_Histogram.Visibility = System.Windows.Visibility.Hidden;
            g_BERSNRGraph.Visibility = System.Windows.Visibility.Hidden;

            this.Dispatcher.Invoke(DispatcherPriority.Send, new Action(delegate ()
            {
                g_SER.Visibility = System.Windows.Visibility.Visible;
            }));

            if (!sharedVariables.FECIsRunning)
            {

                bt_FEC.Content = "Stop FEC";


                // Clears every per-channel counter before the run so that the FEC results start
                // from zero; CheckLock is set true for every channel.
                for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                {
                    sharedVariables.berValues[i] = 0;
                    sharedVariables.PostFecBER[i] = 0;
                    sharedVariables.Uncorrected[i] = 0;
                    sharedVariables.Corrected[i] = 0;
                    sharedVariables.Codewords[i] = 0;
                    sharedVariables.BERValue[i] = 0;
                    sharedVariables.CheckLock[i] = true;
                    uc_SERtable.ClearTable();
                    sharedVariables.SERCount[i] = 0;
                }

                sharedVariables.TimeFEC = 0;
                sharedVariables.TotalBits = 0;

                gr_SNR.Visibility = System.Windows.Visibility.Hidden;
                gr_BER.Visibility = System.Windows.Visibility.Hidden;

                gr_FEC.Visibility = System.Windows.Visibility.Visible;

                // The flag is set before the board is told to start (argument 1), and cleared
                // before it is told to stop (argument 2).
                sharedVariables.FECIsRunning = true;
                BERSNRgraphManager.InitBERGraphSingle();

                sharedVariables.wrapper.DoBERRealTime(1);

                // RX resync controls are disabled for the length of the run and enabled again on
                // stop.
                uc_LockStatus.gr_ReSyncRX.IsEnabled = false;

                uc_LockStatus.gr_ReSyncRXAllSoft.IsEnabled = false;
            }
            else
            {
                bt_FEC.Content = "Start FEC";

                sharedVariables.FECIsRunning = false;

                sharedVariables.wrapper.DoBERRealTime(2);

                uc_LockStatus.gr_ReSyncRX.IsEnabled = true;
                uc_LockStatus.gr_ReSyncRXAllSoft.IsEnabled = true;
            }
        }






        /// <summary>
        /// Writes the selected pattern index to a board register through the wrapper. With no
        /// selection, the index -1 cast to ushort becomes 65535.
        /// </summary>
        private void cb_FECPattern_DropDownClosed(object sender, EventArgs e)
        {
            ushort fecPattern = (ushort)cb_FECPattern.SelectedIndex;
            sharedVariables.wrapper.AccessBoardRegister(1, 0, 0x120, ref fecPattern);
        }

        /// <summary>
        /// Relabels the FEC value column: index 0 is post-FEC BER and 1 is corrected codewords, and
        /// any other index, including no selection, shows uncorrected codewords.
        /// </summary>
        private void cb_fecdisplay_DropDownClosed(object sender, EventArgs e)
        {
            if (cb_fecdisplay.SelectedIndex == 0)
            {
                lb_fecdisplay.Content = "Post FEC BER Values:";
            }
            else if (cb_fecdisplay.SelectedIndex == 1)
            {
                lb_fecdisplay.Content = "Corrected codewords:";
            }
            else
            {
                lb_fecdisplay.Content = "UnCorrected codewords:";
            }
        }

        /// <summary>
        /// Refreshes every panel from the shared state in a fixed order: lock status and channel
        /// checkboxes first, then results, configuration, SNR and FEC, then graphs, and the SER
        /// table last.
        /// </summary>
        private void UpdateDisplay()
        {
            uc_LockStatus.UpdateDisplay();
            UpdateBER_SNR_HistogramDisplay();
            UpdateBER_FEC_SNRResultsDisplay();
            UpdateBERTConfigurationDisplay();
            UpdateSNRDisplay();
            UpdateFECDisplay();

            UpdateGraphDisplay();

            this.uc_SERtable.UpdateDisplay();
        }

        /// <summary>
        /// Shows the first N channel checkboxes for 1, 2, 4 or 8 channels and hides the rest. Any
        /// other count leaves the visibility unchanged.
        /// </summary>
        private void UpdateBER_SNR_HistogramDisplay()
        {
            switch (sharedVariables.numberOfChannels)
            {
                case 1:
                    cb_Ch1.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch2.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch3.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch4.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch5.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch6.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch7.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch8.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 2:
                    cb_Ch1.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch2.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch3.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch4.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch5.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch6.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch7.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch8.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 4:
                    cb_Ch1.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch2.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch3.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch4.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch5.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch6.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch7.Visibility = System.Windows.Visibility.Hidden;
                    cb_Ch8.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 8:
                    cb_Ch1.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch2.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch3.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch4.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch5.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch6.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch7.Visibility = System.Windows.Visibility.Visible;
                    cb_Ch8.Visibility = System.Windows.Visibility.Visible;
                    break;
            }

        }


    }
}
