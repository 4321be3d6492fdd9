/*
 * Acts as one panel whose settings are copied to the eight controls uc_BertConfig1 through
 * uc_BertConfig8 exposed by mainWindow. Most handlers follow one pattern. They read a value from
 * this control's own widget and write it into the matching widget on each of the eight targets.
 * They then call the target's handler of the same name with null arguments, so each target runs
 * its own logic for that value. Local slider and text box pairs are kept in step, and typed
 * numbers are clamped to fixed ranges before anything is broadcast. SetSharedVariables must run
 * first, because mainWindow and sharedVariables stay null until then; sharedVariables then
 * supplies the mode, option bits and connection flags that decide which widgets are enabled,
 * visible or filled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace OBSATIA.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for UC_BertConfigAll.xaml
    /// </summary>
    public partial class UC_BertConfigAll : UserControl
    {
        /// <summary>
        /// Owner of the eight target controls, and the only route to them. It stays null until
        /// SetSharedVariables assigns it, so any broadcast made before that throws; where the
        /// handler has a try/catch, the exception is swallowed.
        /// </summary>
        MainWindow mainWindow;

        /// <summary>
        /// Supplies EyeMode, FECEnable, AdvancedGUI, FWOptionStatus, statusConnection and
        /// BERIsRunning, and receives EnableError. Several handlers return early while it is null,
        /// but cb_EnableError_Click reads it directly and so assumes it is already set.
        /// </summary>
        SharedVariables sharedVariables;

        double tempDouble;
        /// <summary>
        /// Holds the last index chosen in cb_CTLE, stored by cb_CTLE_DropDownClosed before that
        /// index is broadcast.
        /// </summary>
        int DSPMode;
        /// <summary>
        /// Whole-number copy of the s_CTLElevel slider, written by s_CTLElevel_ValueChanged and
        /// pushed to all targets by s_CTLElevel_LostFocus. It starts at 0 until the slider first
        /// changes while connected.
        /// </summary>
        int CTLEValue;

        public UC_BertConfigAll()
        {
            // Builds the XAML widgets. mainWindow and sharedVariables remain null here, so the
            // control is usable for broadcasts only after SetSharedVariables.
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before any broadcast handler, because it stores both references the rest
        /// of the class depends on. Reassigning the caller's variable after this call does not
        /// change the field, since only the value held at call time is stored.
        /// </summary>
        public void SetSharedVariables(ref SharedVariables sharedVariables, MainWindow mainwindow)
        {
            this.sharedVariables = sharedVariables;
            mainWindow = mainwindow;
        }

        /// <summary>
        /// Refreshes each of the eight targets in order from 1 to 8, then reapplies this panel's
        /// mode-dependent widget states last, so that step runs only after every target has
        /// refreshed.
        /// </summary>
        public void UpdateAll()
        {
            mainWindow.uc_BertConfig1.UpdateAll();
            mainWindow.uc_BertConfig2.UpdateAll();
            mainWindow.uc_BertConfig3.UpdateAll();
            mainWindow.uc_BertConfig4.UpdateAll();
            mainWindow.uc_BertConfig5.UpdateAll();
            mainWindow.uc_BertConfig6.UpdateAll();
            mainWindow.uc_BertConfig7.UpdateAll();
            mainWindow.uc_BertConfig8.UpdateAll();

            HideAndShowControlDependingOnWorkingMode();
        }

        /// <summary>
        /// This function is called every time a new GUI is loaded
        /// </summary>
        public void LoadConfig()
        {
            // Delegates loading to each target in turn; this panel's own widgets and its
            // mode-dependent layout are not touched here.
            mainWindow.uc_BertConfig1.LoadConfig();
            mainWindow.uc_BertConfig2.LoadConfig();
            mainWindow.uc_BertConfig3.LoadConfig();
            mainWindow.uc_BertConfig4.LoadConfig();
            mainWindow.uc_BertConfig5.LoadConfig();
            mainWindow.uc_BertConfig6.LoadConfig();
            mainWindow.uc_BertConfig7.LoadConfig();
            mainWindow.uc_BertConfig8.LoadConfig();
        }

        /// <summary>
        /// Sets the pattern boxes, amplitude widgets, gr_Normal's margin and the error-mode list
        /// from sharedVariables, and does nothing while sharedVariables is null. UpdateAll and
        /// AdvancedGUI both call it, so it must give the same result when run repeatedly.
        /// </summary>
        public void HideAndShowControlDependingOnWorkingMode()
        {
            if (sharedVariables == null)
                return;

            // Emptying the list first means repeated calls rebuild it from scratch instead of
            // appending a second copy of each entry.
            cb_ErrorMode.Items.Clear();

            // The NRZ branch offers exactly two error modes. Every other EyeMode value takes the
            // else branch and gets the longer, bit-gated list.
            if (sharedVariables.EyeMode == EyeMode_ML4004.NRZ)
            {
                // Only an FECEnable of exactly 1 disables both pattern boxes; any other value, not
                // just 0, enables them.
                if (sharedVariables.FECEnable == 1)
                {
                    cb_TXPattern.IsEnabled = false;
                    cb_RXPattern.IsEnabled = false;
                }
                else
                {
                    cb_TXPattern.IsEnabled = true;
                    cb_RXPattern.IsEnabled = true;
                }
                // Only in the advanced layout are the inner and outer amplitude boxes hidden and
                // gr_Normal moved to left margin 275, keeping its current top margin. In the basic
                // layout, visibility and margin are left as they were.
                if (sharedVariables.AdvancedGUI)
                {
                    rmb_InnerAmplitudeLevel.Visibility = Visibility.Collapsed;
                    rmb_OuterAmplitudeLevel.Visibility = Visibility.Collapsed;
                    gr_Normal.Margin = new Thickness(275, gr_Normal.Margin.Top, 0, 0);
                }
                // FWOptionStatus[6].Bit1 decides which pair of per-frame counts is listed. As a
                // result, SelectedIndex 0 or 1 stands for a different count depending on that bit.
                if (sharedVariables.FWOptionStatus[6].Bit1)
                {
                    cb_ErrorMode.Items.Add("1 Error per frame");
                    cb_ErrorMode.Items.Add("32 Errors per frame");
                }
                else
                {
                    cb_ErrorMode.Items.Add("2 Errors per frame");
                    cb_ErrorMode.Items.Add("64 Errors per frame");
                }
            }
            else
            {
                // The non-NRZ branch applies the same FECEnable rule as NRZ, but in the advanced
                // layout it shows both amplitude boxes and uses left margin 385.
                if (sharedVariables.FECEnable == 1)
                {
                    cb_TXPattern.IsEnabled = false;
                    cb_RXPattern.IsEnabled = false;
                }
                else
                {
                    cb_TXPattern.IsEnabled = true;
                    cb_RXPattern.IsEnabled = true;
                }
                if (sharedVariables.AdvancedGUI)
                {
                    rmb_InnerAmplitudeLevel.Visibility = Visibility.Visible;
                    rmb_OuterAmplitudeLevel.Visibility = Visibility.Visible;
                    gr_Normal.Margin = new Thickness(385, gr_Normal.Margin.Top, 0, 0);
                }

                cb_ErrorMode.Items.Clear();
                // '1 MSB' is always first, 'All MSBs' and 'WALK1' are always present, and the
                // other entries appear only when their FWOptionStatus[6] bit is set. Example: with
                // only Bit2 and Bit6 set, the list is 1 MSB, 1 MSB and 1 LSB, All MSBs, WALK3,
                // WALK1. Index 1 then means '1 MSB and 1 LSB', whereas with Bit1 also set it means
                // '1 LSB'.
                cb_ErrorMode.Items.Add("1 MSB");
                if (sharedVariables.FWOptionStatus[6].Bit1)
                {
                    cb_ErrorMode.Items.Add("1 LSB");
                }
                if (sharedVariables.FWOptionStatus[6].Bit2)
                {
                    cb_ErrorMode.Items.Add("1 MSB and 1 LSB");
                }
                cb_ErrorMode.Items.Add("All MSBs");
                if (sharedVariables.FWOptionStatus[6].Bit4)
                {
                    cb_ErrorMode.Items.Add("All LSBs");
                }
                if (sharedVariables.FWOptionStatus[6].Bit5)
                {
                    cb_ErrorMode.Items.Add("1 error frame (64 errors)");
                }
                if (sharedVariables.FWOptionStatus[6].Bit6)
                {
                    cb_ErrorMode.Items.Add("WALK3");
                }
                // 'WALK1' always ends the list, so its index ranges from 2, when no optional bit
                // is set, to 7, when all five are set.
                cb_ErrorMode.Items.Add("WALK1");
            }
        }

        /// <summary>
        /// Copies the chosen TX pattern index to each target and runs that target's handler so the
        /// target applies it. Targets are handled one at a time; if one throws, the catch ends the
        /// loop silently and later targets keep their old pattern.
        /// </summary>
        public void cb_TXPattern_DropDownClosed(object sender, EventArgs e)
        {
            // A null mainWindow, before SetSharedVariables, also lands in this catch, so the
            // drop-down closes with no visible effect.
            try
            {
                mainWindow.uc_BertConfig1.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig1.cb_TXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig2.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig2.cb_TXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig3.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig3.cb_TXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig4.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig4.cb_TXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig5.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig5.cb_TXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig6.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig6.cb_TXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig7.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig7.cb_TXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig8.cb_TXPattern.SelectedIndex = cb_TXPattern.SelectedIndex;
                mainWindow.uc_BertConfig8.cb_TXPattern_DropDownClosed(null, null);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns without doing anything when there is no shared state or no connection, so an
        /// offline user sees no change and no highlight.
        /// </summary>
        public void b_UserPatternSet_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)
                    return;
                if (sharedVariables.statusConnection == false)
                    return;
                // The inner catch marks this text box with the HighlightedBrush resource when
                // copying text or any target's handler throws. The outer catch absorbs anything
                // the inner block lets through, including a failure of that marking.
                try
                {
                    // All eight text boxes receive the pattern text before any target handler
                    // runs.
                    mainWindow.uc_BertConfig1.tb_UserDefined.Text = tb_UserDefined.Text;
                    mainWindow.uc_BertConfig2.tb_UserDefined.Text = tb_UserDefined.Text;
                    mainWindow.uc_BertConfig3.tb_UserDefined.Text = tb_UserDefined.Text;
                    mainWindow.uc_BertConfig4.tb_UserDefined.Text = tb_UserDefined.Text;
                    mainWindow.uc_BertConfig5.tb_UserDefined.Text = tb_UserDefined.Text;
                    mainWindow.uc_BertConfig6.tb_UserDefined.Text = tb_UserDefined.Text;
                    mainWindow.uc_BertConfig7.tb_UserDefined.Text = tb_UserDefined.Text;
                    mainWindow.uc_BertConfig8.tb_UserDefined.Text = tb_UserDefined.Text;
                    // Handlers run only after every text box is filled, so each target reads the
                    // new pattern from its own tb_UserDefined. A throw here leaves the targets
                    // after the failing one with new text but no applied pattern.
                    mainWindow.uc_BertConfig1.b_UserPatternSet_Click(null, null);
                    mainWindow.uc_BertConfig2.b_UserPatternSet_Click(null, null);
                    mainWindow.uc_BertConfig3.b_UserPatternSet_Click(null, null);
                    mainWindow.uc_BertConfig4.b_UserPatternSet_Click(null, null);
                    mainWindow.uc_BertConfig5.b_UserPatternSet_Click(null, null);
                    mainWindow.uc_BertConfig6.b_UserPatternSet_Click(null, null);
                    mainWindow.uc_BertConfig7.b_UserPatternSet_Click(null, null);
                    mainWindow.uc_BertConfig8.b_UserPatternSet_Click(null, null);
                }
                catch
                {
                    tb_UserDefined.SetResourceReference(Panel.BackgroundProperty, "HighlightedBrush");
                }
            }
            catch (Exception)
            {
            }
        }

        public void tb_UserDefined_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tb_UserDefined.IsLoaded)
            {
            }
        }

        /// <summary>
        /// Mirrors cb_TXPattern_DropDownClosed for the RX pattern: each target gets the index, then
        /// its own handler, and any exception stops the remaining targets without notice.
        /// </summary>
        public void cb_RXPattern_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                mainWindow.uc_BertConfig1.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig1.cb_RXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig2.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig2.cb_RXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig3.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig3.cb_RXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig4.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig4.cb_RXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig5.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig5.cb_RXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig6.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig6.cb_RXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig7.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig7.cb_RXPattern_DropDownClosed(null, null);
                mainWindow.uc_BertConfig8.cb_RXPattern.SelectedIndex = cb_RXPattern.SelectedIndex;
                mainWindow.uc_BertConfig8.cb_RXPattern_DropDownClosed(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only mirrors the check state onto each target; no target handler is called explicitly
        /// here. There is no try/catch, so an exception from a null mainWindow leaves this handler.
        /// </summary>
        public void cb_RXInvert_Checked(object sender, RoutedEventArgs e)
        {
            mainWindow.uc_BertConfig1.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig2.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig3.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig4.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig5.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig6.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig7.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig8.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
        }

        /// <summary>
        /// Has the same body as cb_RXInvert_Checked. Both copy the current IsChecked, so either
        /// event leaves every target matching this box.
        /// </summary>
        public void cb_RXInvert_Unchecked(object sender, RoutedEventArgs e)
        {
            mainWindow.uc_BertConfig1.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig2.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig3.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig4.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig5.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig6.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig7.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
            mainWindow.uc_BertConfig8.cb_RXInvert.IsChecked = cb_RXInvert.IsChecked;
        }

        /// <summary>
        /// Echoes the slider into its text box through the "0" format, which rounds to a whole
        /// number: 87.6 shows as 88. Both arguments are ignored, which lets
        /// tb_AmplitudeLevelVal_LostFocus call it with nulls.
        /// </summary>
        private void s_AmplitudeLevel_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.tb_AmplitudeLevelVal.Text = this.s_AmplitudeLevel.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// First sets all eight target sliders, then calls each target's value-changed handler with
        /// nulls. Every target slider therefore holds the new value before any handler runs; a
        /// throw partway leaves the remaining targets unchanged.
        /// </summary>
        private void btn_setAmplitude_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainWindow.uc_BertConfig1.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig2.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig3.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig4.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig5.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig6.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig7.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig8.s_AmplitudeLevel.Value = s_AmplitudeLevel.Value;
                mainWindow.uc_BertConfig1.s_AmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig2.s_AmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig3.s_AmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig4.s_AmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig5.s_AmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig6.s_AmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig7.s_AmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig8.s_AmplitudeLevel_ValueChanged(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Commits a typed amplitude. Text that does not parse as a double is left as typed and the
        /// slider is untouched. A parsed value is clamped to 60..120; for example, typing 150 moves
        /// the slider to 120 and the box is rewritten as 120.
        /// </summary>
        public void tb_AmplitudeLevelVal_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 60.0;
            if (double.TryParse(tb_AmplitudeLevelVal.Text, out tempDouble))
            {
                if (tempDouble < 60)
                    tempDouble = 60;
                if (tempDouble > 120)
                    tempDouble = 120;
                // In WPF, setting Value to an equal number raises no value-change notification.
                // The echo is therefore called directly on both paths, so the box always ends up
                // showing the clamped, formatted number; typing 60.0 over a slider already at 60
                // still rewrites the box as 60.
                if (this.s_AmplitudeLevel.Value == tempDouble)
                {
                    this.s_AmplitudeLevel_ValueChanged(null, null);
                }
                else
                {
                    this.s_AmplitudeLevel.Value = tempDouble;
                    this.s_AmplitudeLevel_ValueChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Takes MouseButtonEventArgs, the signature of a mouse-button event handler, and ignores
        /// both arguments. This lets the LostFocus handler and the targets' broadcast path call it
        /// with nulls; it writes the inner slider's value, rounded to a whole number, into its box.
        /// </summary>
        public void s_InnerAmplitudeLevel_ValueChanged(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_InnerAmplitudeLevelVal.Text = this.s_InnerAmplitudeLevel.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same commit flow as the amplitude box, with the range 0..1500: 1600 becomes 1500 and -5
        /// becomes 0. Unparsable text changes nothing.
        /// </summary>
        public void tb_InnerAmplitudeLevelVal_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_InnerAmplitudeLevelVal.Text, out tempDouble))
            {
                if (tempDouble < 0)
                    tempDouble = 0;
                if (tempDouble > 1500)
                    tempDouble = 1500;
                // Equal values skip the assignment but still run the echo, so the box is
                // normalised either way.
                if (this.s_InnerAmplitudeLevel.Value == tempDouble)
                {
                    this.s_InnerAmplitudeLevel_ValueChanged(null, null);
                }
                else
                {
                    this.s_InnerAmplitudeLevel.Value = tempDouble;
                    this.s_InnerAmplitudeLevel_ValueChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Broadcasts the inner amplitude: the value goes to all eight target sliders first, then
        /// each target's inner handler runs with nulls.
        /// </summary>
        private void btn_setInnerAmpLevel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainWindow.uc_BertConfig1.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig2.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig3.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig4.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig5.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig6.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig7.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig8.s_InnerAmplitudeLevel.Value = s_InnerAmplitudeLevel.Value;
                mainWindow.uc_BertConfig1.s_InnerAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig2.s_InnerAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig3.s_InnerAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig4.s_InnerAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig5.s_InnerAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig6.s_InnerAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig7.s_InnerAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig8.s_InnerAmplitudeLevel_ValueChanged(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes the outer slider's value as a whole number into its box; its arguments are
        /// ignored so it can be called with nulls.
        /// </summary>
        public void s_OuterAmplitudeLevel_ValueChanged(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_OuterAmplitudeLevelVal.Text = this.s_OuterAmplitudeLevel.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clamps to 1500..2500, so the outer range starts where the inner range ends: 1200 becomes
        /// 1500 and 3000 becomes 2500. Unparsable text changes nothing.
        /// </summary>
        public void tb_OuterAmplitudeLevelVal_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_OuterAmplitudeLevelVal.Text, out tempDouble))
            {
                if (tempDouble < 1500)
                    tempDouble = 1500;
                if (tempDouble > 2500)
                    tempDouble = 2500;
                if (this.s_OuterAmplitudeLevel.Value == tempDouble)
                {
                    this.s_OuterAmplitudeLevel_ValueChanged(null, null);
                }
                else
                {
                    this.s_OuterAmplitudeLevel.Value = tempDouble;
                    this.s_OuterAmplitudeLevel_ValueChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Sets all eight outer sliders before running any target handler, so each target handler
        /// sees the new value.
        /// </summary>
        private void btn_setOuterAmpLevel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainWindow.uc_BertConfig1.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                mainWindow.uc_BertConfig2.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                mainWindow.uc_BertConfig3.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                mainWindow.uc_BertConfig4.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                mainWindow.uc_BertConfig5.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                mainWindow.uc_BertConfig6.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                mainWindow.uc_BertConfig7.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                mainWindow.uc_BertConfig8.s_OuterAmplitudeLevel.Value = s_OuterAmplitudeLevel.Value;
                // The targets' handler is named s_OutterAmplitudeLevel_ValueChanged, which differs
                // from the local s_OuterAmplitudeLevel_ValueChanged. Each call must use the name
                // its own class declares.
                mainWindow.uc_BertConfig1.s_OutterAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig2.s_OutterAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig3.s_OutterAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig4.s_OutterAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig5.s_OutterAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig6.s_OutterAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig7.s_OutterAmplitudeLevel_ValueChanged(null, null);
                mainWindow.uc_BertConfig8.s_OutterAmplitudeLevel_ValueChanged(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes the pre-emphasis slider's value, rounded by the "0" format, into
        /// tb_PreEmphasisVal; its arguments are ignored so it can be called with nulls.
        /// </summary>
        public void s_PreEmphasis_ValueChanged(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_PreEmphasisVal.Text = this.s_PreEmphasis.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clamps typed pre-emphasis to -1000..1000 and commits it; unparsable text changes
        /// nothing. Example: -1500 becomes -1000.
        /// </summary>
        public void tb_PreEmphasisVal_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_PreEmphasisVal.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                // Value is assigned before the comparison, so the first branch is normally taken
                // and the echo runs once. The else branch assigns again and is reached only when
                // the slider stores a different number, for instance when the slider's own Minimum
                // or Maximum coerces it.
                this.s_PreEmphasis.Value = tempDouble;
                if (this.s_PreEmphasis.Value == tempDouble)
                {
                    this.s_PreEmphasis_ValueChanged(null, null);
                }
                else
                {
                    this.s_PreEmphasis.Value = tempDouble;
                    this.s_PreEmphasis_ValueChanged(null, null);
                }
            }
        }
        
        /// <summary>
        /// Copies the pre-emphasis value to every target slider, then runs every target's echo
        /// handler. An exception stops the sequence silently at the failing target.
        /// </summary>
        private void btn_setPreEmph_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainWindow.uc_BertConfig1.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig2.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig3.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig4.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig5.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig6.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig7.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig8.s_PreEmphasis.Value = s_PreEmphasis.Value;
                mainWindow.uc_BertConfig1.s_PreEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig2.s_PreEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig3.s_PreEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig4.s_PreEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig5.s_PreEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig6.s_PreEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig7.s_PreEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig8.s_PreEmphasis_ValueChanged(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes the post-emphasis slider's value, rounded by the "0" format, into
        /// tb_PostEmphasisVal; its arguments are ignored.
        /// </summary>
        public void s_PostEmphasis_ValueChanged(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_PostEmphasisVal.Text = this.s_PostEmphasis.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same flow as the pre-emphasis box: clamp to -1000..1000, assign, then echo. Example:
        /// 2000 becomes 1000 and the box shows 1000.
        /// </summary>
        public void tb_PostEmphasisVal_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_PostEmphasisVal.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_PostEmphasis.Value = tempDouble;
                if (this.s_PostEmphasis.Value == tempDouble)
                {
                    this.s_PostEmphasis_ValueChanged(null, null);
                }
                else
                {
                    this.s_PostEmphasis.Value = tempDouble;
                    this.s_PostEmphasis_ValueChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Broadcasts post-emphasis in two passes, values first and handlers second, so no target
        /// handler runs before all eight sliders are updated.
        /// </summary>
        private void btn_setPostEmph_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainWindow.uc_BertConfig1.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig2.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig3.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig4.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig5.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig6.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig7.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig8.s_PostEmphasis.Value = s_PostEmphasis.Value;
                mainWindow.uc_BertConfig1.s_PostEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig2.s_PostEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig3.s_PostEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig4.s_PostEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig5.s_PostEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig6.s_PostEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig7.s_PostEmphasis_ValueChanged(null, null);
                mainWindow.uc_BertConfig8.s_PostEmphasis_ValueChanged(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes the main tap slider's value, rounded by the "0" format, into tb_MainTap; its
        /// arguments are ignored so it can be called with nulls.
        /// </summary>
        public void s_MainTap_ValueChanged(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_MainTap.Text = this.s_MainTap.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clamps typed main tap to -1000..1000, assigns it, and echoes it back as a whole number;
        /// unparsable text changes nothing.
        /// </summary>
        public void tb_MainTap_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_MainTap.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_MainTap.Value = tempDouble;
                if (this.s_MainTap.Value == tempDouble)
                {
                    this.s_MainTap_ValueChanged(null, null);
                }
                else
                {
                    this.s_MainTap.Value = tempDouble;
                    this.s_MainTap_ValueChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Broadcasts the main tap: all eight sliders are set first, then each target's echo
        /// handler runs.
        /// </summary>
        private void btn_setMainTap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainWindow.uc_BertConfig1.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig2.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig3.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig4.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig5.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig6.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig7.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig8.s_MainTap.Value = s_MainTap.Value;
                mainWindow.uc_BertConfig1.s_MainTap_ValueChanged(null, null);
                mainWindow.uc_BertConfig2.s_MainTap_ValueChanged(null, null);
                mainWindow.uc_BertConfig3.s_MainTap_ValueChanged(null, null);
                mainWindow.uc_BertConfig4.s_MainTap_ValueChanged(null, null);
                mainWindow.uc_BertConfig5.s_MainTap_ValueChanged(null, null);
                mainWindow.uc_BertConfig6.s_MainTap_ValueChanged(null, null);
                mainWindow.uc_BertConfig7.s_MainTap_ValueChanged(null, null);
                mainWindow.uc_BertConfig8.s_MainTap_ValueChanged(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sends one error-insertion request to every target. Word count, gap count and error mode
        /// are checked and copied first, then each target's own insert handler runs.
        /// </summary>
        public void b_InsertOnce_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)
                    return;
                // Without a connection, the status label reads 'Disabled' and nothing is copied or
                // sent.
                if (sharedVariables.statusConnection == false)
                {
                    rmb_ErrorInsRate.Label = "Disabled";
                    return;
                }

                // Each count may be at most 127: 127 passes, while 128 shows the message and
                // stops. Convert.ToUInt64 throws on empty, non-numeric or negative text. The outer
                // catch swallows that, so such input sends nothing and shows no message.
                if (Convert.ToUInt64(tb_Wordnum.Text) > 127 || Convert.ToUInt64(tb_Gapnum.Text) > 127)
                {
                    System.Windows.MessageBox.Show("Maximum word and gap numbe is 127");
                    return;
                }

                // The range check runs before this override, so in continuous mode the word count
                // typed by the user only has to pass the check; 127 is what the targets receive.
                if (this.cb_ErrorContinuous.IsChecked == true)
                {
                    tb_Wordnum.Text = "127";
                }

                // Word counts, gap counts and the error-mode index are all copied before any
                // target's b_InsertOnce_Click runs, so each target inserts with the complete new
                // set.
                mainWindow.uc_BertConfig1.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig2.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig3.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig4.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig5.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig6.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig7.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig8.tb_Wordnum.Text = tb_Wordnum.Text;
                mainWindow.uc_BertConfig1.tb_Gapnum.Text = tb_Gapnum.Text;
                mainWindow.uc_BertConfig2.tb_Gapnum.Text = tb_Gapnum.Text; 
                mainWindow.uc_BertConfig3.tb_Gapnum.Text = tb_Gapnum.Text;
                mainWindow.uc_BertConfig4.tb_Gapnum.Text = tb_Gapnum.Text;
                mainWindow.uc_BertConfig5.tb_Gapnum.Text = tb_Gapnum.Text;
                mainWindow.uc_BertConfig6.tb_Gapnum.Text = tb_Gapnum.Text;
                mainWindow.uc_BertConfig7.tb_Gapnum.Text = tb_Gapnum.Text; 
                mainWindow.uc_BertConfig8.tb_Gapnum.Text = tb_Gapnum.Text;
                // Only SelectedIndex is copied. Because the error-mode list depends on EyeMode and
                // FWOptionStatus[6], an index names the same entry only when the target list was
                // built with the same mode and bits.
                mainWindow.uc_BertConfig1.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig2.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig3.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig4.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig5.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig6.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig7.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig8.cb_ErrorMode.SelectedIndex = cb_ErrorMode.SelectedIndex;
                mainWindow.uc_BertConfig1.b_InsertOnce_Click(null, null);
                mainWindow.uc_BertConfig2.b_InsertOnce_Click(null, null);
                mainWindow.uc_BertConfig3.b_InsertOnce_Click(null, null);
                mainWindow.uc_BertConfig4.b_InsertOnce_Click(null, null);
                mainWindow.uc_BertConfig5.b_InsertOnce_Click(null, null);
                mainWindow.uc_BertConfig6.b_InsertOnce_Click(null, null);
                mainWindow.uc_BertConfig7.b_InsertOnce_Click(null, null);
                mainWindow.uc_BertConfig8.b_InsertOnce_Click(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the word count to 1 when continuous mode is switched off, replacing the 127 that
        /// b_InsertOnce_Click writes while continuous mode is checked.
        /// </summary>
        private void cb_ErrorContinuous_Unchecked(object sender, RoutedEventArgs e)
        {
            tb_Wordnum.Text = "1";
        }

        /// <summary>
        /// Requires sharedVariables to be set, because it is read without a null check. Checking
        /// the box enables insertion only while BER is running; unchecking always disables it, with
        /// no BER check.
        /// </summary>
        public void cb_EnableError_Click(object sender, RoutedEventArgs e)
        {
            if (cb_EnableError.IsChecked == true)
            {
                // Enabling sets EnableError to 1, unlocks the word, gap, continuous and mode
                // inputs, labels the rate 'Enabled', and then passes the change to every target.
                if (sharedVariables.BERIsRunning)
                {
                    sharedVariables.EnableError = 1;
                    tb_Wordnum.IsEnabled = true;
                    tb_Gapnum.IsEnabled = true;
                    cb_ErrorContinuous.IsEnabled = true;
                    cb_ErrorMode.IsEnabled = true;
                    rmb_ErrorInsRate.Label = "Enabled";
                    // Every target box is set to checked before any target click handler runs, so
                    // each handler called next sees the checked state.
                    mainWindow.uc_BertConfig1.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig2.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig3.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig4.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig5.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig6.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig7.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig8.cb_EnableError.IsChecked = true;
                    mainWindow.uc_BertConfig1.cb_EnableError_Click(null, null);
                    mainWindow.uc_BertConfig2.cb_EnableError_Click(null, null);
                    mainWindow.uc_BertConfig3.cb_EnableError_Click(null, null);
                    mainWindow.uc_BertConfig4.cb_EnableError_Click(null, null);
                    mainWindow.uc_BertConfig5.cb_EnableError_Click(null, null);
                    mainWindow.uc_BertConfig6.cb_EnableError_Click(null, null);
                    mainWindow.uc_BertConfig7.cb_EnableError_Click(null, null);
                    mainWindow.uc_BertConfig8.cb_EnableError_Click(null, null);
                }
                else
                {
                    // The box is unchecked again, but EnableError, the input controls, the label
                    // and the targets are left as they were.
                    System.Windows.MessageBox.Show("The BER must be running to insert errors!");
                    cb_EnableError.IsChecked = false;
                }
            }
            else
            {
                // Disabling writes EnableError 0, locks the inputs, labels the rate 'Disabled',
                // then unchecks each target and runs its click handler.
                sharedVariables.EnableError = 0;
                tb_Wordnum.IsEnabled = false;
                tb_Gapnum.IsEnabled = false;
                cb_ErrorContinuous.IsEnabled = false;
                cb_ErrorMode.IsEnabled = false;
                rmb_ErrorInsRate.Label = "Disabled";
                mainWindow.uc_BertConfig1.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig2.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig3.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig4.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig5.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig6.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig7.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig8.cb_EnableError.IsChecked = false;
                mainWindow.uc_BertConfig1.cb_EnableError_Click(null, null);
                mainWindow.uc_BertConfig2.cb_EnableError_Click(null, null);
                mainWindow.uc_BertConfig3.cb_EnableError_Click(null, null);
                mainWindow.uc_BertConfig4.cb_EnableError_Click(null, null);
                mainWindow.uc_BertConfig5.cb_EnableError_Click(null, null);
                mainWindow.uc_BertConfig6.cb_EnableError_Click(null, null);
                mainWindow.uc_BertConfig7.cb_EnableError_Click(null, null);
                mainWindow.uc_BertConfig8.cb_EnableError_Click(null, null);
            }
        }

        public  delegate void CTLE();
        /// <summary>
        /// Raised by s_CTLElevel_LostFocus after the eight target sliders hold the new level and
        /// before their LostFocus handlers run. It is invoked without a subscriber check, so a
        /// handler must be attached before a level is committed.
        /// </summary>
        public event CTLE CTLEValue_Changed;

        /// <summary>
        /// Set CTLE ( Continue Time Equalization) mode. The CTLE emphasizes high frequencies at the receiver side
        /// compensating for bandwidth and data rate limitations in the network and discontinuity.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void cb_CTLE_DropDownClosed(object sender, EventArgs e)
        {
            // Without shared state nothing happens. Without a connection, rmb_CTLE's label is
            // blanked and nothing is sent.
            if (sharedVariables == null)
                return;
            if (sharedVariables.statusConnection == false)
            {
                rmb_CTLE.Label = "";
                return;
            }

            // The index is stored, copied to all eight targets, and only then are the target
            // handlers run, so every target combo already shows the new mode when its handler
            // executes.
            DSPMode = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig1.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig2.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig3.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig4.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig5.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig6.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig7.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            mainWindow.uc_BertConfig8.cb_CTLE.SelectedIndex = cb_CTLE.SelectedIndex;
            // Unlike the pattern broadcasts, there is no try/catch here, so an exception from a
            // target propagates out of this handler and skips the targets after it.
            mainWindow.uc_BertConfig1.cb_CTLE_DropDownClosed(null, null);
            mainWindow.uc_BertConfig2.cb_CTLE_DropDownClosed(null, null);
            mainWindow.uc_BertConfig3.cb_CTLE_DropDownClosed(null, null);
            mainWindow.uc_BertConfig4.cb_CTLE_DropDownClosed(null, null);
            mainWindow.uc_BertConfig5.cb_CTLE_DropDownClosed(null, null);
            mainWindow.uc_BertConfig6.cb_CTLE_DropDownClosed(null, null);
            mainWindow.uc_BertConfig7.cb_CTLE_DropDownClosed(null, null);
            mainWindow.uc_BertConfig8.cb_CTLE_DropDownClosed(null, null);
        }

        /// <summary>
        /// Runs only while connected; offline, it just blanks rmb_CTLE's label. The label rounds
        /// through the "0" format, while the (int) cast truncates toward zero: 5.9 shows as 6 dB
        /// and stores 5, and -2.7 stores -2.
        /// </summary>
        public void s_CTLElevel_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sharedVariables == null)
                return;
            if (sharedVariables.statusConnection == false)
            {
                rmb_CTLE.Label = "";
                return;
            }

            lb_CTLEValue.Content = s_CTLElevel.Value.ToString("0") + " dB";
            CTLEValue = (int)s_CTLElevel.Value;
        }

        /// <summary>
        /// Commits the level on focus loss. Targets receive CTLEValue, the last number stored by
        /// s_CTLElevel_ValueChanged, rather than the slider's current Value. If the slider moved
        /// only while disconnected, the stored value is older, or 0 if none was ever stored.
        /// </summary>
        private void s_CTLElevel_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null)
                return;
            if (sharedVariables.statusConnection == false)
            {
                rmb_CTLE.Label = "";
                return;
            }

            mainWindow.uc_BertConfig1.s_CTLElevel.Value = CTLEValue;
            mainWindow.uc_BertConfig2.s_CTLElevel.Value = CTLEValue;
            mainWindow.uc_BertConfig3.s_CTLElevel.Value = CTLEValue;
            mainWindow.uc_BertConfig4.s_CTLElevel.Value = CTLEValue;
            mainWindow.uc_BertConfig5.s_CTLElevel.Value = CTLEValue;
            mainWindow.uc_BertConfig6.s_CTLElevel.Value = CTLEValue;
            mainWindow.uc_BertConfig7.s_CTLElevel.Value = CTLEValue;
            mainWindow.uc_BertConfig8.s_CTLElevel.Value = CTLEValue;
            // Subscribers run after all eight target sliders are set but before any target's own
            // LostFocus handler.
            CTLEValue_Changed();
            // Target LostFocus handlers are called last and with null arguments, so they must not
            // depend on the sender or event data.
            mainWindow.uc_BertConfig1.s_CTLElevel_LostFocus(null, null);
            mainWindow.uc_BertConfig2.s_CTLElevel_LostFocus(null, null);
            mainWindow.uc_BertConfig3.s_CTLElevel_LostFocus(null, null);
            mainWindow.uc_BertConfig4.s_CTLElevel_LostFocus(null, null);
            mainWindow.uc_BertConfig5.s_CTLElevel_LostFocus(null, null);
            mainWindow.uc_BertConfig6.s_CTLElevel_LostFocus(null, null);
            mainWindow.uc_BertConfig7.s_CTLElevel_LostFocus(null, null);
            mainWindow.uc_BertConfig8.s_CTLElevel_LostFocus(null, null);
        }

        /// <summary>
        /// Writes tap 0 into its box when the left button is released, so the box updates when a
        /// click or drag ends rather than on every intermediate slider value. It is also called
        /// with nulls by the LostFocus handler and the broadcast path.
        /// </summary>
        private void s_Tap0_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_Tap0.Text = this.s_Tap0.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clamps to -1000..1000, assigns the slider, and calls the echo directly. The box is
        /// rewritten as a whole number even when Value did not change; for example, 999.6 leaves
        /// Value at 999.6 and the box shows 1000.
        /// </summary>
        private void tb_Tap0_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_Tap0.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_Tap0.Value = tempDouble;
                this.s_Tap0_PreviewMouseLeftButtonUp(null, null);
            }
        }

        /// <summary>
        /// Tap 1 echo: same whole-number rounding and null-argument use as tap 0.
        /// </summary>
        private void s_Tap1_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_Tap1.Text = this.s_Tap1.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Tap 1 commit: same -1000..1000 clamp and direct echo as tap 0; unparsable text changes
        /// nothing.
        /// </summary>
        private void tb_Tap1_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_Tap1.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_Tap1.Value = tempDouble;
                this.s_Tap1_PreviewMouseLeftButtonUp(null, null);
            }
        }

        /// <summary>
        /// Tap 2 echo, identical in behaviour to tap 0.
        /// </summary>
        private void s_Tap2_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_Tap2.Text = this.s_Tap2.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Tap 2 commit: values outside -1000..1000 are clamped before the slider is set.
        /// </summary>
        private void tb_Tap2_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_Tap2.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_Tap2.Value = tempDouble;
                this.s_Tap2_PreviewMouseLeftButtonUp(null, null);
            }
        }

        /// <summary>
        /// Tap 3 echo, identical in behaviour to tap 0.
        /// </summary>
        private void s_Tap3_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_Tap3.Text = this.s_Tap3.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Tap 3 commit: clamped to -1000..1000, assigned, then echoed.
        /// </summary>
        private void tb_Tap3_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_Tap3.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_Tap3.Value = tempDouble;
                this.s_Tap3_PreviewMouseLeftButtonUp(null, null);
            }
        }

        /// <summary>
        /// Tap 4 echo, identical in behaviour to tap 0.
        /// </summary>
        private void s_Tap4_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_Tap4.Text = this.s_Tap4.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Tap 4 commit: clamped to -1000..1000, assigned, then echoed.
        /// </summary>
        private void tb_Tap4_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_Tap4.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_Tap4.Value = tempDouble;
                this.s_Tap4_PreviewMouseLeftButtonUp(null, null);
            }
        }

        /// <summary>
        /// Tap 5 echo, identical in behaviour to tap 0.
        /// </summary>
        private void s_Tap5_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_Tap5.Text = this.s_Tap5.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Tap 5 commit: clamped to -1000..1000, assigned, then echoed.
        /// </summary>
        private void tb_Tap5_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_Tap5.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_Tap5.Value = tempDouble;
                this.s_Tap5_PreviewMouseLeftButtonUp(null, null);
            }
        }

        /// <summary>
        /// Tap 6 echo, identical in behaviour to tap 0.
        /// </summary>
        private void s_Tap6_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                this.tb_Tap6.Text = this.s_Tap6.Value.ToString("0");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Tap 6 commit: clamped to -1000..1000, assigned, then echoed.
        /// </summary>
        private void tb_Tap6_LostFocus(object sender, RoutedEventArgs e)
        {
            double tempDouble = 0.0;
            if (double.TryParse(tb_Tap6.Text, out tempDouble))
            {
                if (tempDouble < -1000)
                    tempDouble = -1000;
                if (tempDouble > 1000)
                    tempDouble = 1000;
                this.s_Tap6.Value = tempDouble;
                this.s_Tap6_PreviewMouseLeftButtonUp(null, null);
            }
        }

        /// <summary>
        /// Broadcasts all seven taps in order from 0 to 6. For each tap, the eight target sliders
        /// are set first and then each target's echo handler runs. One try/catch covers the whole
        /// sequence, so a throw at any point leaves earlier taps applied and later taps untouched.
        /// </summary>
        private void btn_set7Taps_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                mainWindow.uc_BertConfig1.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig2.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig3.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig4.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig5.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig6.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig7.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig8.s_Tap0.Value = s_Tap0.Value;
                mainWindow.uc_BertConfig1.s_Tap0_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig2.s_Tap0_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig3.s_Tap0_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig4.s_Tap0_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig5.s_Tap0_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig6.s_Tap0_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig7.s_Tap0_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig8.s_Tap0_PreviewMouseLeftButtonUp(null, null);

                mainWindow.uc_BertConfig1.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig2.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig3.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig4.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig5.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig6.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig7.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig8.s_Tap1.Value = s_Tap1.Value;
                mainWindow.uc_BertConfig1.s_Tap1_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig2.s_Tap1_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig3.s_Tap1_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig4.s_Tap1_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig5.s_Tap1_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig6.s_Tap1_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig7.s_Tap1_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig8.s_Tap1_PreviewMouseLeftButtonUp(null, null);

                mainWindow.uc_BertConfig1.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig2.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig3.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig4.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig5.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig6.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig7.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig8.s_Tap2.Value = s_Tap2.Value;
                mainWindow.uc_BertConfig1.s_Tap2_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig2.s_Tap2_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig3.s_Tap2_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig4.s_Tap2_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig5.s_Tap2_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig6.s_Tap2_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig7.s_Tap2_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig8.s_Tap2_PreviewMouseLeftButtonUp(null, null);

                mainWindow.uc_BertConfig1.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig2.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig3.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig4.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig5.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig6.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig7.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig8.s_Tap3.Value = s_Tap3.Value;
                mainWindow.uc_BertConfig1.s_Tap3_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig2.s_Tap3_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig3.s_Tap3_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig4.s_Tap3_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig5.s_Tap3_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig6.s_Tap3_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig7.s_Tap3_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig8.s_Tap3_PreviewMouseLeftButtonUp(null, null);

                mainWindow.uc_BertConfig1.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig2.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig3.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig4.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig5.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig6.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig7.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig8.s_Tap4.Value = s_Tap4.Value;
                mainWindow.uc_BertConfig1.s_Tap4_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig2.s_Tap4_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig3.s_Tap4_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig4.s_Tap4_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig5.s_Tap4_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig6.s_Tap4_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig7.s_Tap4_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig8.s_Tap4_PreviewMouseLeftButtonUp(null, null);

                mainWindow.uc_BertConfig1.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig2.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig3.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig4.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig5.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig6.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig7.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig8.s_Tap5.Value = s_Tap5.Value;
                mainWindow.uc_BertConfig1.s_Tap5_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig2.s_Tap5_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig3.s_Tap5_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig4.s_Tap5_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig5.s_Tap5_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig6.s_Tap5_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig7.s_Tap5_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig8.s_Tap5_PreviewMouseLeftButtonUp(null, null);

                mainWindow.uc_BertConfig1.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig2.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig3.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig4.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig5.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig6.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig7.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig8.s_Tap6.Value = s_Tap6.Value;
                mainWindow.uc_BertConfig1.s_Tap6_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig2.s_Tap6_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig3.s_Tap6_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig4.s_Tap6_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig5.s_Tap6_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig6.s_Tap6_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig7.s_Tap6_PreviewMouseLeftButtonUp(null, null);
                mainWindow.uc_BertConfig8.s_Tap6_PreviewMouseLeftButtonUp(null, null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Switches between layouts. Advanced shows gr_Advanced and puts gr_Normal at left margin
        /// 383; basic collapses gr_Advanced and uses 113. The top margin is -1 in both cases. Taps7
        /// makes exactly one of the seven-tap and three-tap groups visible.
        /// </summary>
        public void AdvancedGUI(bool Advanced, bool Taps7)
        {
            if (Advanced == true)
            {
                gr_Normal.Margin = new Thickness(383, -1, 0, 0);
                gr_Advanced.Visibility = Visibility.Visible;
                gr_Advanced.Visibility = Visibility.Visible;
                gr_Advanced.Visibility = Visibility.Visible;
                gr_Advanced.Visibility = Visibility.Visible;
                gr_Advanced.Visibility = Visibility.Visible;
                gr_Advanced.Visibility = Visibility.Visible;
                gr_Advanced.Visibility = Visibility.Visible;
                gr_Advanced.Visibility = Visibility.Visible;
            }
            else
            {
                gr_Normal.Margin = new Thickness(113, -1, 0, 0);
                gr_Advanced.Visibility = Visibility.Collapsed;
                gr_Advanced.Visibility = Visibility.Collapsed;
                gr_Advanced.Visibility = Visibility.Collapsed;
                gr_Advanced.Visibility = Visibility.Collapsed;
                gr_Advanced.Visibility = Visibility.Collapsed;
                gr_Advanced.Visibility = Visibility.Collapsed;
                gr_Advanced.Visibility = Visibility.Collapsed;
                gr_Advanced.Visibility = Visibility.Collapsed;
            }

            if (Taps7 == true)
            {
                gr_3Taps.Visibility = Visibility.Collapsed;
                rmb_7Taps.Visibility = Visibility.Visible;
            }
            else
            {
                gr_3Taps.Visibility = Visibility.Visible;
                rmb_7Taps.Visibility = Visibility.Collapsed;
            }

            // Called last, because when sharedVariables.AdvancedGUI is true it sets gr_Normal's
            // left margin again, to 275 in NRZ or 385 otherwise, and keeps the -1 top margin. It
            // returns early and leaves this method's layout in place while sharedVariables is
            // null.
            HideAndShowControlDependingOnWorkingMode();
        }
    }
}
