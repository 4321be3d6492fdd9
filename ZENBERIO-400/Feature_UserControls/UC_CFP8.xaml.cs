/*
 * A WPF panel that reads and writes a module's settings and status through the wrapper held in a
 * shared SharedVariables object, keeping the last values in its CFP8monitor fields. The caller
 * must pass that object in with SetSharedVariables before anything else. Each time the panel
 * becomes visible, it reads four settings into the check boxes. Monitor then polls five status
 * values and queues RefreshDisplay to paint them. Paired decimal and hexadecimal text boxes keep
 * ModuleAddress and ModuleData in step for the raw I2C read and write buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace OBSATIA.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for uc_cfp8.xaml
    /// </summary>
    public partial class UC_CFP8 : UserControl
    {
        /// <summary>
        /// Set only by SetSharedVariables; Monitor, RefreshDisplay and the decimal address handler
        /// use it without a null check.
        /// </summary>
        private SharedVariables sharedVariables;

        public UC_CFP8()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps a reference to the caller's object, so values stored here are seen by every other
        /// holder of it.
        /// </summary>
        public void SetSharedVariables(ref SharedVariables shared_variables)
        {
            sharedVariables = shared_variables;
        }

        /// <summary>
        /// Does nothing unless the shared object exists and statusConnection is set, so a
        /// disconnected panel keeps its old check box states.
        /// </summary>
        public void InitializeCFP8()
        {
            if (sharedVariables != null && sharedVariables.statusConnection)
            {
                // With 0 as the second argument, the wrapper fills the monitor field through ref,
                // and the check box then shows that value; the Checked handlers make the same call
                // with 1 after storing the box's state.
                sharedVariables.wrapper.CFP_4054_MODLP(0, 0, ref sharedVariables.CFP8monitor.MODLP);
                cb_MODLP.IsChecked = sharedVariables.CFP8monitor.MODLP;

                sharedVariables.wrapper.CFP_4054_MODSEL(0, 0, ref sharedVariables.CFP8monitor.MODSEL);
                cb_MODSEL.IsChecked = sharedVariables.CFP8monitor.MODSEL;

                sharedVariables.wrapper.CFP_4054_MODRST(0, 0, ref sharedVariables.CFP8monitor.MODRST);
                cb_MODRST.IsChecked = sharedVariables.CFP8monitor.MODRST;

                sharedVariables.wrapper.CFP_4054_TXDIS(0, 0, ref sharedVariables.CFP8monitor.TXDIS);
                cb_TXDIS.IsChecked = sharedVariables.CFP8monitor.TXDIS;
            }
        }

        /// <summary>
        /// Puts the lamps back to the neutral brush and clears the readouts; the check boxes are
        /// left as they are.
        /// </summary>
        public void ResetControls()
        {
            l_ModABS.Fill = app_code.Enumerations.statusNeutral;
            l_RXLOS.Fill = app_code.Enumerations.statusNeutral;
            l_GLBAlarm.Fill = app_code.Enumerations.statusNeutral;
            tb_Voltage.Text = "";
            tb_Current.Text = "";
        }

        public void Monitor()
        {
            // A hidden panel skips the wrapper calls entirely, so its monitor fields keep their
            // last values.
            if (this.Visibility == Visibility.Visible)
            {
                sharedVariables.wrapper.CFP_4054_MODABS(0, ref sharedVariables.CFP8monitor.MODABS);
                sharedVariables.wrapper.CFP_4054_RXLOS(0, ref sharedVariables.CFP8monitor.RXLOS);
                sharedVariables.wrapper.CFP_4054_GLBAlarm(0, ref sharedVariables.CFP8monitor.GLBAlarm);
                sharedVariables.wrapper.CFP_4054_Voltage(0, ref sharedVariables.CFP8monitor.Voltage);
                sharedVariables.wrapper.CFP_4054_Current(0, ref sharedVariables.CFP8monitor.Current);

                // BeginInvoke queues the repaint on the control's dispatcher and returns at once,
                // so RefreshDisplay runs on the UI thread after Monitor has finished.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RefreshDisplay();
                }));
            }
        }

        public void RefreshDisplay()
        {
            // For MODABS and RXLOS, true shows the statusFalse brush and false shows neutral.
            l_ModABS.Fill = sharedVariables.CFP8monitor.MODABS ? app_code.Enumerations.statusFalse : app_code.Enumerations.statusNeutral;
            l_RXLOS.Fill = sharedVariables.CFP8monitor.RXLOS ? app_code.Enumerations.statusFalse : app_code.Enumerations.statusNeutral;
            // GLBAlarm never shows neutral: true maps to statusTrue and false to statusFalse.
            l_GLBAlarm.Fill = sharedVariables.CFP8monitor.GLBAlarm ? app_code.Enumerations.statusTrue : app_code.Enumerations.statusFalse;
            // Voltage 3.3 shows as "3.30"; current 512.6 rounds to "513".
            tb_Voltage.Text = sharedVariables.CFP8monitor.Voltage.ToString("0.00");
            tb_Current.Text = sharedVariables.CFP8monitor.Current.ToString("0");
        }

        private void cb_MODLP_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

            // IsChecked is a nullable bool, so both false and an indeterminate null store false.
            sharedVariables.CFP8monitor.MODLP = cb_MODLP.IsChecked == true ? true : false;
            sharedVariables.wrapper.CFP_4054_MODLP(0, 1, ref sharedVariables.CFP8monitor.MODLP);
        }

        private void cb_MODSEL_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

            sharedVariables.CFP8monitor.MODSEL = cb_MODSEL.IsChecked == true ? true : false;
            sharedVariables.wrapper.CFP_4054_MODSEL(0, 1, ref sharedVariables.CFP8monitor.MODSEL);
        }

        private void cb_MODRST_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

            sharedVariables.CFP8monitor.MODRST = cb_MODRST.IsChecked == true ? true : false;
            sharedVariables.wrapper.CFP_4054_MODRST(0, 1, ref sharedVariables.CFP8monitor.MODRST);
        }

        private void cb_TXDIS_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

            sharedVariables.CFP8monitor.TXDIS = cb_TXDIS.IsChecked == true ? true : false;
            sharedVariables.wrapper.CFP_4054_TXDIS(0, 1, ref sharedVariables.CFP8monitor.TXDIS);
        }

        /// <summary>
        /// The text is parsed as a decimal int, and the same value is shown in the hex box; input
        /// that does not parse clears both boxes.
        /// </summary>
        private void tb_ByteAddressDecimal_LostFocus(object sender, RoutedEventArgs e)
        {
            int temp = 0;
            if (int.TryParse(tb_ByteAddressDecimal.Text, out temp))
            {
                // The cast wraps out-of-range values: 70000 becomes 4464 and -1 becomes 65535.
                sharedVariables.ModuleAddress = (ushort)temp;
                // For example, 255 shows as "FF".
                tb_ByteAddressBinary.Text = sharedVariables.ModuleAddress.ToString("X");
            }
            else
            {
                tb_ByteAddressDecimal.Text = "";
                tb_ByteAddressBinary.Text = "";
            }
        }

        private void tb_ByteAddressBinary_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sharedVariables != null)
            {
                int temp = 0;
                // HexNumber accepts digits without a "0x" prefix, so "1A" gives 26, which is
                // written back as "26".
                if (int.TryParse(tb_ByteAddressBinary.Text, System.Globalization.NumberStyles.HexNumber, null, out temp))
                {
                    sharedVariables.ModuleAddress = (ushort)temp;
                    tb_ByteAddressDecimal.Text = Convert.ToString(temp, 10);
                }
                else
                {
                    tb_ByteAddressDecimal.Text = "";
                    tb_ByteAddressBinary.Text = "";
                }
            }
        }

        private void tb_DataDecimal_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sharedVariables != null)
            {
                int temp = 0;
                if (int.TryParse(tb_DataDecimal.Text, out temp))
                {
                    sharedVariables.ModuleData = (ushort)temp;
                    tb_DataBinary.Text = temp.ToString("X");
                }
                else
                {
                    tb_DataDecimal.Text = "";
                    tb_DataBinary.Text = "";
                }
            }
        }

        private void tb_DataBinary_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sharedVariables != null)
            {
                int temp = 0;
                if (int.TryParse(tb_DataBinary.Text, System.Globalization.NumberStyles.HexNumber, null, out temp))
                {
                    sharedVariables.ModuleData = (ushort)temp;
                    tb_DataDecimal.Text = Convert.ToString(temp, 10);
                }
                else
                {
                    tb_DataDecimal.Text = "";
                    tb_DataBinary.Text = "";
                }
            }
        }

        /// <summary>
        /// Sends the current ModuleAddress and ModuleData as they were last set by the text boxes
        /// or by a read.
        /// </summary>
        private void b_WriteData_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

            sharedVariables.wrapper.QDD_WriteI2C(sharedVariables.ModuleAddress, sharedVariables.ModuleData);
        }

        private void b_ReadData_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

            double temp = 0.0;
            // The wrapper returns the value as a double through ref; a failed call leaves it at
            // 0.0.
            sharedVariables.wrapper.QDD_ReadI2C(sharedVariables.ModuleAddress, ref temp);
            // The cast to ushort drops any fraction, so 300.7 is stored as 300.
            sharedVariables.ModuleData = (ushort)temp;
            tb_DataDecimal.Text = sharedVariables.ModuleData.ToString();
            // Runs the decimal handler directly, which fills the hex box and stores the value
            // again; the handler never reads its arguments, so passing nulls is harmless.
            tb_DataDecimal_LostFocus(null, null);
        }

        /// <summary>
        /// The event fires on both show and hide, but only showing the panel reloads the settings
        /// from the module.
        /// </summary>
        private void ucCFP8_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible == true)
                InitializeCFP8();
        }
    }
}
