/*
 * Reconfigures the tester for a chosen line rate, and runs an endless polling loop that feeds
 * hardware readings into sharedVariables for display. ApplyLine sits between StopThreads and
 * InitThreads. In between it stops any running BER, SNR or FEC test and pushes CTLE settings from
 * the eight channel controls. It then works out the PLL output and clock-out frequencies from a
 * divider table, sends the rate to the wrapper, and updates which controls are shown. Monitor,
 * meant for a worker thread, reads temperatures, lock flags and the supply values of the selected
 * transceiver type every 200 ms. On the UI thread it then turns raw counters into BER, SNR, SER
 * and post-FEC values and calls RefreshDisplay.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Security.Cryptography;
using System.Windows.Input;
using System.Linq;
using System.Windows.Threading;

using System.Drawing;
using OBSATIA.Feature_UserControls;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using PrecisionClock;

namespace OBSATIA
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    ///
    public partial class MainWindow : Window
    {
        #region Line rate configuration
        /// <summary>
        /// Must be called on the UI thread: the cursor, the apply dialog and the buttons at the end
        /// are touched directly, not through the Dispatcher. Nothing is sent to the hardware unless
        /// statusConnection is true, but the cleanup and InitThreads at the end always run.
        /// </summary>
        public void ApplyLine()
        {
            // Halts background work before the hardware is reconfigured; the matching InitThreads
            // call is the last step, after the UI is re-enabled.
            StopThreads();
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // Send priority makes the "Applying" dialog visible before the long
            // Background-priority work below is queued.
            Dispatcher.Invoke((Action)(() =>
            {

                sharedVariables.applyDialog.Visibility = Visibility.Visible;
                sharedVariables.applyDialog.SetMessage("Applying Clock Configurations", 10);

            }), DispatcherPriority.Send);
            // The whole configuration runs inside this one delegate, so the try/catch only covers
            // it. A failure is logged and shown, and control still falls through to the cleanup
            // after the Invoke.
            Dispatcher.Invoke((Action)(() =>
            {
                if (sharedVariables.statusConnection)
                {
                    try
                    {
                        // Each running test is stopped by calling its own click handler with null
                        // sender and args. A handler that reads its arguments would fail here.
                        if (sharedVariables.BERIsRunning)
                            bt_BER_Click(null, null);

                        if (sharedVariables.SNRIsRunning)
                            bt_SNR_Click(null, null);

                        if (sharedVariables.FECIsRunning)
                            bt_FEC_Click(null, null);

                        // CTLE settings come from the loaded configuration when one exists;
                        // otherwise each channel control uses its current values. All eight
                        // channel controls are handled the same way.
                        if (ConfigurationLoaded)
                        {
                            uc_BertConfig1.UpdateCTLEFromConfig();
                            uc_BertConfig2.UpdateCTLEFromConfig();
                            uc_BertConfig3.UpdateCTLEFromConfig();
                            uc_BertConfig4.UpdateCTLEFromConfig();
                            uc_BertConfig5.UpdateCTLEFromConfig();
                            uc_BertConfig6.UpdateCTLEFromConfig();
                            uc_BertConfig7.UpdateCTLEFromConfig();
                            uc_BertConfig8.UpdateCTLEFromConfig();
                        }
                        else
                        {
                            uc_BertConfig1.UpdateCTLE();
                            uc_BertConfig2.UpdateCTLE();
                            uc_BertConfig3.UpdateCTLE();
                            uc_BertConfig4.UpdateCTLE();
                            uc_BertConfig5.UpdateCTLE();
                            uc_BertConfig6.UpdateCTLE();
                            uc_BertConfig7.UpdateCTLE();
                            uc_BertConfig8.UpdateCTLE();
                        }

                        //*************** CONFIGURE PLL OUTPUTS AND CONFIGURE 
                        int modeIndex = 0;
                        // Looks up the divider for the line rate in frequencyArray. A zero result
                        // means no range matched.
                        Divider = SearchForDivider(sharedVariables.lineRate, ref modeIndex);

                        // Without a matching divider, Mode, Fin and Fout keep their previous
                        // values.
                        if (Divider != 0)
                        {
                            // The reference input is fixed at 156.25 and the output is
                            // lineRate*1000/Divider. For example, lineRate 26.5625 with Divider
                            // 170 gives 26562.5/170 = 156.25.
                            var clk1 = sharedVariables.lineRate * 1000.0 / Divider;

                            sharedVariables.Mode = SI5346.Si5436Mode.BertOnly;
                            sharedVariables.dso_enable = 0;
                            sharedVariables.Fin = 156.25m;
                            sharedVariables.Fout = (decimal)clk1;
                        }

                        // With the reference option, clockOut uses the same formula as Fout.
                        // Otherwise the rate is divided by 32 and then by 2 to the power of the
                        // rate-divider combo index.
                        if (rb_cloutref.IsChecked == true)
                        {
                            sharedVariables.clockOut = sharedVariables.lineRate * 1000.0 / Divider;
                        }
                        else
                        {
                            sharedVariables.RateDivider = cb_Ratedivider.SelectedIndex;
                            // Example: lineRate 53.125 with index 1 gives 53125/32 = 1660.15625,
                            // then /2 = 830.078125.
                            sharedVariables.clockOut = sharedVariables.lineRate * 1000.0 / 32.0 / Math.Pow(2.0, sharedVariables.RateDivider);
                        }

                        // This nested Invoke comes from the UI thread itself, so the label is set
                        // before FileGenerator runs.
                        Dispatcher.Invoke(new Action(() =>
                        {
                        lblClock.Content = sharedVariables.clockOut.ToString("0.000000");
                    }));

                        // FileGenerator gets the line rate after Mode, Fin and Fout have been set
                        // above.
                        FileGenerator(sharedVariables.lineRate);

                        //***************

                        int side = 0;
                        // The side argument is 1 for the 7-taps GUI and 0 otherwise.
                        if (sharedVariables._7TapsGUI)
                            side = 1;
                        else
                            side = 0;

                        // The eye mode is passed as its integer value, and the fourth argument is
                        // fixed at 0.
                        sharedVariables.wrapper.LineRateConfiguration_4044B(sharedVariables.lineRate, sharedVariables.ClockSource, (int)sharedVariables.EyeMode, 0, sharedVariables.GrayMapping, sharedVariables.FECEnable, sharedVariables.FECType,side);

                        //*************** UPDATE VARIABLES THAT DEPEND ON THE LOADED CONFIGURATION

                        if (sharedVariables.lineRate < 15)
                        {
                            // Rates below 15 use calibration mode 0; 15 and above use mode 1.
                            sharedVariables.CalibrationMode = 0;

                        }
                        else
                        {
                            sharedVariables.CalibrationMode = 1;
                        }

                        // Each channel control reapplies its visibility rules. They run after the
                        // wrapper call and the calibration-mode update, so they see the new state.
                        uc_BertConfig1.HideAndShowControlDependingOnWorkingMode();
                        uc_BertConfig2.HideAndShowControlDependingOnWorkingMode();
                        uc_BertConfig3.HideAndShowControlDependingOnWorkingMode();
                        uc_BertConfig4.HideAndShowControlDependingOnWorkingMode();
                        uc_BertConfig5.HideAndShowControlDependingOnWorkingMode();
                        uc_BertConfig6.HideAndShowControlDependingOnWorkingMode();
                        uc_BertConfig7.HideAndShowControlDependingOnWorkingMode();
                        uc_BertConfig8.HideAndShowControlDependingOnWorkingMode();

                        // The all-channels control and then the window's own PAM4/NRZ visibility
                        // are updated. InitializeBert runs last, after every setting has been
                        // pushed.
                        uc_BertConfigAll.HideAndShowControlDependingOnWorkingMode();


                        //*********************************** Show or Hide PAM4 or NRZ Controls 
                        HideAndShowControlDependingOnWorkingMode();
                        //***********************************

                        InitializeBert();
                    }
                    catch (Exception ex)
                        
                    {
                        // The exception is logged before the message box blocks the UI thread.
                        sharedVariables.exceptionLog(ex);
                        System.Windows.MessageBox.Show("Line rate configuration failed: " + ex.Message);
                    }
                }

            }), DispatcherPriority.Background);

            // These steps run whether or not the device was connected or configuration failed. The
            // apply timer is disabled and the Apply button text is hidden until something marks
            // settings as pending again.
            sharedVariables.applyDialog.Visibility = Visibility.Collapsed;
            tm_ApplyButton.IsEnabled = false;
            bt_Apply.Foreground = System.Windows.Media.Brushes.Transparent;
            bt_Apply.FontWeight = FontWeights.Regular;
            DisableGui(false);
            Mouse.OverrideCursor = null;
            // Threads restart only after the GUI is re-enabled and the wait cursor is cleared.
            InitThreads();
        }

        /// <summary>
        /// Linear scan over frequencyArray. A range matches when Frequency is at least MinFrequency
        /// and below MaxFrequency, so a value equal to MaxFrequency belongs to the next range. The
        /// first match wins, and it also sets ModeIndex.
        /// </summary>
        private int SearchForDivider(double Frequency, ref int ModeIndex)
        {
            for (int i = 0; i < sharedVariables.frequencyArray.Count();i++)
            {
                // With overlapping ranges, the earlier entry in the array takes precedence.
                if (Frequency >= sharedVariables.frequencyArray[i].MinFrequency && Frequency < sharedVariables.frequencyArray[i].MaxFrequency)
                {
                    
                    ModeIndex = sharedVariables.frequencyArray[i].ModeIndex;
                    return sharedVariables.frequencyArray[i].Divider;
                }
            }
            // Zero means the rate is outside every range, and ModeIndex keeps the value the caller
            // passed in.
            return 0;
        }
        #endregion

        #region Monitor
        /// <summary>
        /// Never returns. Each cycle ends with a 200 ms sleep, so it must run on a worker thread.
        /// The temperature, lock and adapter reads run on that thread. BER, SNR and FEC counters
        /// are read inside the UI-thread delegate below.
        /// </summary>
        public void Monitor()
        {
            while (true)
            {
                // When disconnected, the loop only sleeps and checks again.
                if (sharedVariables.statusConnection) //Monitora isso somente se houver coneccção
                {
                    //****** READ MSA MONITORING DATA
                    //READ TEMPERATURE MONITORING

                    for (int i = 0; i < 4; i++)
                    {
                        // Four temperature sensors are read, independent of numberOfChannels.
                        sharedVariables.Temperatures[i] = sharedVariables.wrapper.TempRead(i);
                    }
                  
                    //READ RX AND TX LOCK
                    for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                    {
                        // RX lock comes from the PRBS check and TX lock is written by reference.
                        // Both feed the BER and SNR logic below.
                        sharedVariables.BertRXLock[i] = sharedVariables.wrapper.PRBSVerfication(i);
                        sharedVariables.wrapper.ReadTXLock(i, ref sharedVariables.BertTXLock[i]);
                    }

                    // Only the branch for the current transceiver type reads its adapter values,
                    // always at index 0. An unlisted type skips this step.
                    switch (sharedVariables.TransType)
                    {
                        case TransceiverType.QDD:
                            sharedVariables.wrapper.QDD_4054_Voltage(0, ref sharedVariables.QDDadapter.Voltage);
                            sharedVariables.wrapper.QDD_4054_VCCCurrent(0, ref sharedVariables.QDDadapter.VCCCurrent);
                            sharedVariables.wrapper.QDD_4054_VCC1Current(0, ref sharedVariables.QDDadapter.VCC1Current);

                            sharedVariables.wrapper.QDD_4054_VCCTXCurrent(0, ref sharedVariables.QDDadapter.VCCTXCurrent);
                            sharedVariables.wrapper.QDD_4054_VCCRXCurrent(0, ref sharedVariables.QDDadapter.VCCRXCurrent);

                            // The adapter control only redraws while main tab 1 is selected; the
                            // readings above are stored either way. The other transceiver branches
                            // use the same check.
                            Dispatcher.Invoke(new Action(() => {
                                if (TC_MaintabControl.SelectedIndex == 1) //QDD
                                {
                                    uc_QDD.Monitor();
                                }
                            }));

                            break;

                        case TransceiverType.OSFP:
                            sharedVariables.wrapper.OSFP_4054_Voltage(0, ref sharedVariables.OSFPadapter.Voltage);
                            sharedVariables.wrapper.OSFP_4054_VCCCurrent(0, ref sharedVariables.OSFPadapter.VCCCurrent);

                            Dispatcher.Invoke(new Action(() => {
                                if (TC_MaintabControl.SelectedIndex == 1) //OSFP
                                {
                                    uc_OSFP.Monitor();
                                }
                            }));

                            break;

                        case TransceiverType.QSFP:
                            sharedVariables.wrapper.QSFP_4054_VCC1(0, ref sharedVariables.QSFPadapter.VCC1);
                            sharedVariables.wrapper.QSFP_4054_VCCTX(0, ref sharedVariables.QSFPadapter.VCCTX);
                            sharedVariables.wrapper.QSFP_4054_VCCRX(0, ref sharedVariables.QSFPadapter.VCCRX);
                            sharedVariables.wrapper.QSFP_4054_VCC_Current(0, ref sharedVariables.QSFPadapter.VCCCurrent);

                            Dispatcher.Invoke(new Action(() => {
                                if (TC_MaintabControl.SelectedIndex == 1) //QSFP
                                {
                                    uc_QSFP.Monitor();
                                }
                            }));

                            break;

                        case TransceiverType.SFP:
                            sharedVariables.wrapper.SFP_4054_VCCT(0, ref sharedVariables.SFPadapter.VCCT);
                            sharedVariables.wrapper.SFP_4054_VCCR(0, ref sharedVariables.SFPadapter.VCCR);
                            sharedVariables.wrapper.SFP_4054_Current_Sense(0, ref sharedVariables.SFPadapter.Current);

                            Dispatcher.Invoke(new Action(() => {
                                if (TC_MaintabControl.SelectedIndex == 1) //SFP
                                {
                                    uc_SFP.Monitor();
                                }
                            }));

                            break;
                        case TransceiverType.CFP2:
                            sharedVariables.wrapper.CFP2_4054_Current_Sense(0, ref sharedVariables.CFP2adapter.Current);
                            sharedVariables.wrapper.CFP2_4054_Voltage_Sense(0, ref sharedVariables.CFP2adapter.VCC);
                            Dispatcher.Invoke(new Action(() => {
                                if (TC_MaintabControl.SelectedIndex == 1) //CFP2
                                {
                                    uc_CFP2.Monitor();
                                }
                            }));

                            break;

                        case TransceiverType.SFPDD:
                            sharedVariables.wrapper.SFPDD_4054_Current_T(0, ref sharedVariables.SFPDDadapter.Current_T);
                            sharedVariables.wrapper.SFPDD_4054_Current_R(0, ref sharedVariables.SFPDDadapter.Current_R);
                            sharedVariables.wrapper.SFPDD_4054_VCCR(0, ref sharedVariables.SFPDDadapter.VCCR);
                            sharedVariables.wrapper.SFPDD_4054_VCCT(0, ref sharedVariables.SFPDDadapter.VCCT);
                            Dispatcher.Invoke(new Action(() => {
                                if (TC_MaintabControl.SelectedIndex == 1) //SFPDD
                                {
                                    uc_SFPDD.Monitor();
                                }
                            }));

                            break;
                    }

                    // statusConnection is checked again because it can change between the
                    // worker-thread reads and this UI delegate. BER, SNR and FEC are computed only
                    // while main tab 0 is selected.
                    Dispatcher.Invoke(new Action(() => {
                        if (sharedVariables.statusConnection)
                        {

                            //***** READ PATTERN CHECK ERROR COUNTER
                            if (sharedVariables.BERIsRunning && TC_MaintabControl.SelectedIndex == 0)
                            {
                                // Fills the per-channel error counts and the elapsed time in
                                // seconds.
                                sharedVariables.wrapper.ReadBERRealTime(ref sharedVariables.berErrorCount, ref sharedVariables.timeSpentIns);
                                // Bits checked equal lineRate*1e9*seconds, doubled for NRZ.
                                // Example: 53.125 for 2 s gives 1.0625e11 bits, doubled to
                                // 2.125e11; 425 errors then give 2e-9.
                                sharedVariables.TotalBits = sharedVariables.lineRate * 1000000000.0 * sharedVariables.timeSpentIns;
                                if (sharedVariables.EyeMode == EyeMode_ML4004.NRZ)
                                {
                                    sharedVariables.TotalBits *= 2;
                                }

                                for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                                {
                                    // -1 marks a channel that is not drawn.
                                    if (sharedVariables.DrawResult[i] == false)
                                    {
                                        sharedVariables.berValues[i] = -1;
                                    }
                                    else if (sharedVariables.BertRXLock[i] == false || double.IsNaN(sharedVariables.berValues[i]))
                                    {
                                        // NaN is sticky: once a channel loses RX lock or already
                                        // holds NaN, it stays NaN on every later pass until
                                        // something else resets berValues.
                                        sharedVariables.berValues[i] = Double.NaN;
                                    }
                                    else
                                    {
                                        // Error count divided by total bits. All channels share
                                        // the same TotalBits.
                                        sharedVariables.berValues[i] = sharedVariables.berErrorCount[i] / sharedVariables.TotalBits;
                                    }
                                }

                            }

                            //***** READ SNR
                            if (sharedVariables.SNRIsRunning && TC_MaintabControl.SelectedIndex == 0)
                            {
                                for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                                {
                                    // Only drawn channels are read. Others keep their previous SNR
                                    // and count.
                                    if (sharedVariables.DrawResult[i] == true)
                                    {
                                        // In post-FEC mode SNR is read every cycle, whatever the
                                        // lock state.
                                        if(sharedVariables.FECEnable == (int)FECEnable.PostFEC)
                                        {
                                            sharedVariables.wrapper.GetPam4SignalToNoiseRatio(i,ref sharedVariables.SNRatioValues[i]);
                                            sharedVariables.SNRatioCount[i]++;
                                        }
                                        else
                                        {
                                            // Outside post-FEC, -1 is sticky just like NaN above:
                                            // a lost lock sets it and later cycles keep it.
                                            if (sharedVariables.BertRXLock[i] == false || sharedVariables.SNRatioValues[i] == -1)
                                            {
                                                sharedVariables.SNRatioValues[i] = -1;
                                            }
                                            else
                                            {
                                                sharedVariables.wrapper.GetPam4SignalToNoiseRatio(i,ref sharedVariables.SNRatioValues[i]);
                                                sharedVariables.SNRatioCount[i]++;
                                            }
                                        }

                                    }
                                   
                                }
                                // The overall SNR count is the highest per-channel count, so one
                                // active channel is enough to advance it.
                                sharedVariables.SNRCount = sharedVariables.SNRatioCount.Max();
                            }

                            if (sharedVariables.FECIsRunning && TC_MaintabControl.SelectedIndex == 0)
                            {
                                // Here TotalBits uses BERValue[0] as the elapsed time, doubled for
                                // NRZ just as in the BER path.
                                sharedVariables.wrapper.ReadErrorCorrectionPolarisAll(sharedVariables.BERValue, sharedVariables.Corrected, sharedVariables.Codewords, sharedVariables.Uncorrected, sharedVariables.FECaligned, sharedVariables.FEC_symbol_hist_on);

                                //READ BER FROM UNSIGNED CHAR BERVALUE
                                sharedVariables.TotalBits = sharedVariables.lineRate * 1000000000.0 * sharedVariables.BERValue[0];
                                if (sharedVariables.EyeMode == EyeMode_ML4004.NRZ)
                                {
                                    sharedVariables.TotalBits *= 2;
                                }
                                //***
                                for (int i = 0; i < sharedVariables.numberOfChannels; i++)
                                {
                                    // A fresh 15-entry array is given to this channel before
                                    // GetSER fills SERvalues and points by reference.
                                    sharedVariables.SERvalues[i] = new double[15];
                                    // GetSER runs once for every channel, active or not.
                                    sharedVariables.wrapper.GetSER(ref sharedVariables.SERvalues, ref points);

                                    if (sharedVariables.SERActive[i])
                                    {
                                        if (sharedVariables.FEC_symbol_hist_on[i] == 1)
                                        {
                                            // Called from the UI thread, so the table updates
                                            // right away; the lambda's use of i sees the current
                                            // index.
                                            Dispatcher.Invoke(new Action(() =>
                                            {

                                                uc_SERtable.SetValues();

                                            }));
                                        }
                                        else
                                        {
                                            Dispatcher.Invoke(new Action(() =>
                                            {
                                                // A channel with its symbol histogram off has its
                                                // SER table row cleared.
                                                uc_SERtable.ClearChannel(i);
                                            }));
                                        }
                                        sharedVariables.refreshGraph = true;
                                        // This sleep runs on the UI thread, so each active channel
                                        // stalls the UI for 10 ms per cycle.
                                        Thread.Sleep(10);
                                        sharedVariables.SERCount[i]++;

                                        // Uses the error counts from the last ReadBERRealTime
                                        // call, not new ones. Post-FEC BER divides uncorrected
                                        // codewords by Codewords[0]; for example, 3 over 1,000,000
                                        // gives 3e-6.
                                        sharedVariables.berValues[i] = sharedVariables.berErrorCount[i] / sharedVariables.TotalBits;
                                        //READ POST FEC BER
                                        sharedVariables.PostFecBER[i] = ((double)sharedVariables.Uncorrected[i] / (double)sharedVariables.Codewords[0]);
                                    }
                                }
                            }
                        }
                    }));

                    //** Refresca os valores na tela
                    Dispatcher.Invoke(new Action(() => {
                        // Runs once per connected cycle, after every value above has been updated.
                        RefreshDisplay();
                    }));
                }

                // Sets the polling period, 200 ms plus the time the reads take, connected or not.
                Thread.Sleep(200);
            }
        }
        #endregion
    }
}
