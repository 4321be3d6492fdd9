/*
 * Shows transmit and receive status lights for a channel count of 1, 2, 4 or 8, and lets the user
 * request a receive resync on one channel or on all of them. The host passes in its
 * SharedVariables object through SetSharedVariables. Every display method then reads
 * numberOfChannels from it to decide which ellipses, labels and buttons to touch. UpdateDisplay
 * lays out the controls and shows or hides them for the current count. UpdateTX, UpdateRX and
 * UpdateFECRX paint the visible lights lime or red, and ResetControls paints them neutral. The
 * click handlers pass resync requests to sharedVariables.wrapper through the control's Dispatcher
 * and report any exception through sharedVariables.exceptionLog.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace OBSATIA.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for UC_Status.xaml
    /// </summary>
    public partial class UC_Status : UserControl
    {
        /// <summary>
        /// Brush for a light whose status is true: lime at the centre, fading to light gray at the
        /// edge. A single instance is shared by every ellipse that shows this state, so changing it
        /// would recolour all of them at once.
        /// </summary>
        private RadialGradientBrush statusTrue = new RadialGradientBrush(Colors.Lime, Colors.LightGray);
        /// <summary>
        /// Red-centred brush used for a false flag in UpdateTX and UpdateRX, and for any value
        /// other than 1 in UpdateFECRX.
        /// </summary>
        private RadialGradientBrush statusFalse = new RadialGradientBrush(Colors.Red, Colors.LightGray);
        /// <summary>
        /// Near-white brush that ResetControls applies so the lights show no status at all.
        /// </summary>
        private RadialGradientBrush statusNeutral = new RadialGradientBrush(Colors.White, Colors.WhiteSmoke);

        /// <summary>
        /// Eight flags, one per possible channel, with a fixed starting pattern. UpdateTX and
        /// UpdateRX read their parameters of the same names, not these fields.
        /// </summary>
        private bool[] txStatus = { true, false, false, true, true, false, false, true};
        private bool[] rxStatus = { true, false, false, true, true, false, false, true };

        /// <summary>
        /// Set by SetSharedVariables. The display methods read numberOfChannels from it, and the
        /// click handlers use its wrapper and exceptionLog members.
        /// </summary>
        SharedVariables sharedVariables;
        bool updateFlag;
        int[] updateTemp = new int[2];

        public UC_Status()
        {
            // Builds the elements declared in the XAML, so the named ellipses, labels and buttons
            // used below exist once the constructor returns.
            InitializeComponent();
        }

        /// <summary>
        /// Must run before UpdateDisplay, UpdateTX, UpdateRX, UpdateFECRX or ResetControls, because
        /// those methods read sharedVariables at once and have no null check. The click handlers,
        /// by contrast, return quietly while the field is null.
        /// </summary>
        public void SetSharedVariables(ref SharedVariables sharedVariables)
        {
            this.sharedVariables = sharedVariables;
        }

        /// <summary>
        /// Each case sets the visibility of all eight TX ellipses, all eight RX ellipses, all eight
        /// channel labels, the eight single-channel resync buttons and the all-channels button.
        /// Every case also sets the same margins and font sizes. So the result depends only on the
        /// current count, not on which count was shown before. A count other than 1, 2, 4 or 8
        /// matches no case and leaves the controls as they were.
        /// </summary>
        public void UpdateDisplay()
        {
            switch (sharedVariables.numberOfChannels)
            {
                // Single channel: only the first TX light, the first RX light and the first resync
                // button are shown. The channel number labels and the all-channels button are
                // hidden. The two lights sit side by side on one row, with 12-point row labels.
                case 1:
                    e_TXCh0.Visibility = Visibility.Visible;
                    e_TXCh1.Visibility = Visibility.Hidden;
                    e_TXCh2.Visibility = Visibility.Hidden;
                    e_TXCh3.Visibility = Visibility.Hidden;
                    e_TXCh4.Visibility = Visibility.Hidden;
                    e_TXCh5.Visibility = Visibility.Hidden;
                    e_TXCh6.Visibility = Visibility.Hidden;
                    e_TXCh7.Visibility = Visibility.Hidden;
                    e_RXCh0.Visibility = Visibility.Visible;
                    e_RXCh1.Visibility = Visibility.Hidden;
                    e_RXCh2.Visibility = Visibility.Hidden;
                    e_RXCh3.Visibility = Visibility.Hidden;
                    e_RXCh4.Visibility = Visibility.Hidden;
                    e_RXCh5.Visibility = Visibility.Hidden;
                    e_RXCh6.Visibility = Visibility.Hidden;
                    e_RXCh7.Visibility = Visibility.Hidden;
                    // Hidden rather than Collapsed, so these labels still take up layout space
                    // even though nothing is drawn.
                    l_Ch0.Visibility = Visibility.Hidden;
                    l_Ch1.Visibility = Visibility.Hidden;
                    l_Ch2.Visibility = Visibility.Hidden;
                    l_Ch3.Visibility = Visibility.Hidden;
                    l_Ch4.Visibility = Visibility.Hidden;
                    l_Ch5.Visibility = Visibility.Hidden;
                    l_Ch6.Visibility = Visibility.Hidden;
                    l_Ch7.Visibility = Visibility.Hidden;
                    bt_ReSyncRX1.Visibility = Visibility.Visible;
                    bt_ReSyncRX2.Visibility = Visibility.Hidden;
                    bt_ReSyncRX3.Visibility = Visibility.Hidden;
                    bt_ReSyncRX4.Visibility = Visibility.Hidden;
                    bt_ReSyncRX5.Visibility = Visibility.Hidden;
                    bt_ReSyncRX6.Visibility = Visibility.Hidden;
                    bt_ReSyncRX7.Visibility = Visibility.Hidden;
                    bt_ReSyncRX8.Visibility = Visibility.Hidden;
                    bt_ReSyncRXAll.Visibility = Visibility.Hidden;
                    // TX light at left 70 and RX light at left 150, both at top 30, each just
                    // right of its row label at 20 and 100.
                    e_TXCh0.Margin = new Thickness(70, 30, 0, 0);
                    e_RXCh0.Margin = new Thickness(150, 30, 0, 0);
                    l_TX.Margin = new Thickness(20, 30, 0, 0);
                    l_RX.Margin = new Thickness(100, 30, 0, 0);
                    // Moves the first resync button and its caption next to the single pair of
                    // lights. Cases 2, 4 and 8 set both margins again, so moving to a larger count
                    // undoes this.
                    bt_ReSyncRX1.Margin = new Thickness(100, -2, 0, 14);
                    l_RXReSync.Margin = new Thickness(40, 2, 0, 10);
                    l_TX.FontSize = 12;
                    l_RX.FontSize = 12;
                    break;
                // Two channels: the first two lights of each row and the first two resync buttons
                // are shown. The layout changes to two stacked rows, TX at top 17 and RX at top
                // 36, with 10-point row labels.
                case 2:
                    e_TXCh0.Visibility = Visibility.Visible;
                    e_TXCh1.Visibility = Visibility.Visible;
                    e_TXCh2.Visibility = Visibility.Hidden;
                    e_TXCh3.Visibility = Visibility.Hidden;
                    e_TXCh4.Visibility = Visibility.Hidden;
                    e_TXCh5.Visibility = Visibility.Hidden;
                    e_TXCh6.Visibility = Visibility.Hidden;
                    e_TXCh7.Visibility = Visibility.Hidden;
                    e_RXCh0.Visibility = Visibility.Visible;
                    e_RXCh1.Visibility = Visibility.Visible;
                    e_RXCh2.Visibility = Visibility.Hidden;
                    e_RXCh3.Visibility = Visibility.Hidden;
                    e_RXCh4.Visibility = Visibility.Hidden;
                    e_RXCh5.Visibility = Visibility.Hidden;
                    e_RXCh6.Visibility = Visibility.Hidden;
                    e_RXCh7.Visibility = Visibility.Hidden;
                    l_Ch0.Visibility = Visibility.Visible;
                    l_Ch1.Visibility = Visibility.Visible;
                    l_Ch2.Visibility = Visibility.Hidden;
                    l_Ch3.Visibility = Visibility.Hidden;
                    l_Ch4.Visibility = Visibility.Hidden;
                    l_Ch5.Visibility = Visibility.Hidden;
                    l_Ch6.Visibility = Visibility.Hidden;
                    l_Ch7.Visibility = Visibility.Hidden;
                    bt_ReSyncRX1.Visibility = Visibility.Visible;
                    bt_ReSyncRX2.Visibility = Visibility.Visible;
                    bt_ReSyncRX3.Visibility = Visibility.Hidden;
                    bt_ReSyncRX4.Visibility = Visibility.Hidden;
                    bt_ReSyncRX5.Visibility = Visibility.Hidden;
                    bt_ReSyncRX6.Visibility = Visibility.Hidden;
                    bt_ReSyncRX7.Visibility = Visibility.Hidden;
                    bt_ReSyncRX8.Visibility = Visibility.Hidden;
                    bt_ReSyncRXAll.Visibility = Visibility.Visible;
                    // The left margin of the all-channels button depends on the channel count: 130
                    // for two, 150 for four and 240 for eight. Case 1 leaves it unset because the
                    // button is hidden there.
                    bt_ReSyncRXAll.Margin = new Thickness(130, 2, 0, 10);
                    // Only the first ellipse of each row gets a margin here; this method never
                    // repositions the other ellipses.
                    e_TXCh0.Margin = new Thickness(54, 17, 0, 0);
                    e_RXCh0.Margin = new Thickness(54, 36, 0, 0);
                    l_TX.Margin = new Thickness(3, 16, 0, 0);
                    l_RX.Margin = new Thickness(3, 36, 0, 0);
                    bt_ReSyncRX1.Margin = new Thickness(48, 2, 0, 10);
                    l_RXReSync.Margin = new Thickness(0, 5, 0, 0);
                    l_TX.FontSize = 10;
                    l_RX.FontSize = 10;
                    break;
                // Four channels: same layout values as for two, with channels 0 to 3 and resync
                // buttons 1 to 4 visible.
                case 4:
                    e_TXCh0.Visibility = Visibility.Visible;
                    e_TXCh1.Visibility = Visibility.Visible;
                    e_TXCh2.Visibility = Visibility.Visible;
                    e_TXCh3.Visibility = Visibility.Visible;
                    e_TXCh4.Visibility = Visibility.Hidden;
                    e_TXCh5.Visibility = Visibility.Hidden;
                    e_TXCh6.Visibility = Visibility.Hidden;
                    e_TXCh7.Visibility = Visibility.Hidden;
                    e_RXCh0.Visibility = Visibility.Visible;
                    e_RXCh1.Visibility = Visibility.Visible;
                    e_RXCh2.Visibility = Visibility.Visible;
                    e_RXCh3.Visibility = Visibility.Visible;
                    e_RXCh4.Visibility = Visibility.Hidden;
                    e_RXCh5.Visibility = Visibility.Hidden;
                    e_RXCh6.Visibility = Visibility.Hidden;
                    e_RXCh7.Visibility = Visibility.Hidden;
                    l_Ch0.Visibility = Visibility.Visible;
                    l_Ch1.Visibility = Visibility.Visible;
                    l_Ch2.Visibility = Visibility.Visible;
                    l_Ch3.Visibility = Visibility.Visible;
                    l_Ch4.Visibility = Visibility.Hidden;
                    l_Ch5.Visibility = Visibility.Hidden;
                    l_Ch6.Visibility = Visibility.Hidden;
                    l_Ch7.Visibility = Visibility.Hidden;
                    bt_ReSyncRX1.Visibility = Visibility.Visible;
                    bt_ReSyncRX2.Visibility = Visibility.Visible;
                    bt_ReSyncRX3.Visibility = Visibility.Visible;
                    bt_ReSyncRX4.Visibility = Visibility.Visible;
                    bt_ReSyncRX5.Visibility = Visibility.Hidden;
                    bt_ReSyncRX6.Visibility = Visibility.Hidden;
                    bt_ReSyncRX7.Visibility = Visibility.Hidden;
                    bt_ReSyncRX8.Visibility = Visibility.Hidden;
                    bt_ReSyncRXAll.Visibility = Visibility.Visible;
                    bt_ReSyncRXAll.Margin = new Thickness(150, 2, 0, 10);
                    e_TXCh0.Margin = new Thickness(54, 17, 0, 0);
                    e_RXCh0.Margin = new Thickness(54, 36, 0, 0);
                    l_TX.Margin = new Thickness(3, 16, 0, 0);
                    l_RX.Margin = new Thickness(3, 36, 0, 0);
                    bt_ReSyncRX1.Margin = new Thickness(48, 2, 0, 10);
                    l_RXReSync.Margin = new Thickness(0, 5, 0, 0);
                    l_TX.FontSize = 10;
                    l_RX.FontSize = 10;
                    break;
                // Eight channels: every light, every channel label and every single-channel resync
                // button is visible.
                case 8:
                    e_TXCh0.Visibility = Visibility.Visible;
                    e_TXCh1.Visibility = Visibility.Visible;
                    e_TXCh2.Visibility = Visibility.Visible;
                    e_TXCh3.Visibility = Visibility.Visible;
                    e_TXCh4.Visibility = Visibility.Visible;
                    e_TXCh5.Visibility = Visibility.Visible;
                    e_TXCh6.Visibility = Visibility.Visible;
                    e_TXCh7.Visibility = Visibility.Visible;
                    e_RXCh0.Visibility = Visibility.Visible;
                    e_RXCh1.Visibility = Visibility.Visible;
                    e_RXCh2.Visibility = Visibility.Visible;
                    e_RXCh3.Visibility = Visibility.Visible;
                    e_RXCh4.Visibility = Visibility.Visible;
                    e_RXCh5.Visibility = Visibility.Visible;
                    e_RXCh6.Visibility = Visibility.Visible;
                    e_RXCh7.Visibility = Visibility.Visible;
                    l_Ch0.Visibility = Visibility.Visible;
                    l_Ch1.Visibility = Visibility.Visible;
                    l_Ch2.Visibility = Visibility.Visible;
                    l_Ch3.Visibility = Visibility.Visible;
                    l_Ch4.Visibility = Visibility.Visible;
                    l_Ch5.Visibility = Visibility.Visible;
                    l_Ch6.Visibility = Visibility.Visible;
                    l_Ch7.Visibility = Visibility.Visible;
                    bt_ReSyncRX1.Visibility = Visibility.Visible;
                    bt_ReSyncRX2.Visibility = Visibility.Visible;
                    bt_ReSyncRX3.Visibility = Visibility.Visible;
                    bt_ReSyncRX4.Visibility = Visibility.Visible;
                    bt_ReSyncRX5.Visibility = Visibility.Visible;
                    bt_ReSyncRX6.Visibility = Visibility.Visible;
                    bt_ReSyncRX7.Visibility = Visibility.Visible;
                    bt_ReSyncRX8.Visibility = Visibility.Visible;
                    bt_ReSyncRXAll.Visibility = Visibility.Visible;
                    // Largest left offset of the three, for the longest row of buttons.
                    bt_ReSyncRXAll.Margin = new Thickness(240, 2, 0, 10);
                    e_TXCh0.Margin = new Thickness(54, 17, 0, 0);
                    e_RXCh0.Margin = new Thickness(54, 36, 0, 0);
                    l_TX.Margin = new Thickness(3, 16, 0, 0);
                    l_RX.Margin = new Thickness(3, 36, 0, 0);
                    bt_ReSyncRX1.Margin = new Thickness(48, 2, 0, 10);
                    l_RXReSync.Margin = new Thickness(0, 5, 0, 0);
                    l_TX.FontSize = 10;
                    l_RX.FontSize = 10;
                    break;
            }
        }

        /// <summary>
        /// Paints each visible TX light from the txStatus argument: true gives statusTrue and false
        /// gives statusFalse. The array needs at least numberOfChannels entries, or indexing throws
        /// IndexOutOfRangeException; extra entries are not read. For example, with 2 channels and
        /// {true, false, true}, TXCh0 turns lime, TXCh1 turns red and index 2 is skipped.
        /// </summary>
        public void UpdateTX(bool[] txStatus)
        {
            switch (sharedVariables.numberOfChannels)
            {
                // Lights beyond the count keep whatever fill they had. This does not show while
                // UpdateDisplay keeps them hidden.
                case 1:
                    e_TXCh0.Fill = txStatus[0] ? statusTrue : statusFalse;
                    break;
                case 2:
                    e_TXCh0.Fill = txStatus[0] ? statusTrue : statusFalse;
                    e_TXCh1.Fill = txStatus[1] ? statusTrue : statusFalse;
                    break;
                case 4:
                    e_TXCh0.Fill = txStatus[0] ? statusTrue : statusFalse;
                    e_TXCh1.Fill = txStatus[1] ? statusTrue : statusFalse;
                    e_TXCh2.Fill = txStatus[2] ? statusTrue : statusFalse;
                    e_TXCh3.Fill = txStatus[3] ? statusTrue : statusFalse;
                    break;
                // All eight entries, indices 0 to 7, are read here, so the array must have at
                // least eight elements.
                case 8:
                    e_TXCh0.Fill = txStatus[0] ? statusTrue : statusFalse;
                    e_TXCh1.Fill = txStatus[1] ? statusTrue : statusFalse;
                    e_TXCh2.Fill = txStatus[2] ? statusTrue : statusFalse;
                    e_TXCh3.Fill = txStatus[3] ? statusTrue : statusFalse;
                    e_TXCh4.Fill = txStatus[4] ? statusTrue : statusFalse;
                    e_TXCh5.Fill = txStatus[5] ? statusTrue : statusFalse;
                    e_TXCh6.Fill = txStatus[6] ? statusTrue : statusFalse;
                    e_TXCh7.Fill = txStatus[7] ? statusTrue : statusFalse;
                    break;
            }
        }
        /// <summary>
        /// Same as UpdateTX for the RX row, with the same length requirement on rxStatus. It writes
        /// the same ellipses as UpdateFECRX, so whichever of the two runs last sets the colours.
        /// </summary>
        public void UpdateRX(bool[] rxStatus)
        {
            switch (sharedVariables.numberOfChannels)
            {
                case 1:
                    e_RXCh0.Fill = rxStatus[0] ? statusTrue : statusFalse;
                    break;
                case 2:
                    e_RXCh0.Fill = rxStatus[0] ? statusTrue : statusFalse;
                    e_RXCh1.Fill = rxStatus[1] ? statusTrue : statusFalse;
                    break;
                case 4:
                    e_RXCh0.Fill = rxStatus[0] ? statusTrue : statusFalse;
                    e_RXCh1.Fill = rxStatus[1] ? statusTrue : statusFalse;
                    e_RXCh2.Fill = rxStatus[2] ? statusTrue : statusFalse;
                    e_RXCh3.Fill = rxStatus[3] ? statusTrue : statusFalse;
                    break;
                // All eight entries of rxStatus are read in this case.
                case 8:
                    e_RXCh0.Fill = rxStatus[0] ? statusTrue : statusFalse;
                    e_RXCh1.Fill = rxStatus[1] ? statusTrue : statusFalse;
                    e_RXCh2.Fill = rxStatus[2] ? statusTrue : statusFalse;
                    e_RXCh3.Fill = rxStatus[3] ? statusTrue : statusFalse;
                    e_RXCh4.Fill = rxStatus[4] ? statusTrue : statusFalse;
                    e_RXCh5.Fill = rxStatus[5] ? statusTrue : statusFalse;
                    e_RXCh6.Fill = rxStatus[6] ? statusTrue : statusFalse;
                    e_RXCh7.Fill = rxStatus[7] ? statusTrue : statusFalse;
                    break;
            }
        }
        /// <summary>
        /// Paints the RX row from integer codes instead of flags, and only the value 1 counts as
        /// good. For example, with 4 channels and {1, 0, 2, 1}, RXCh0 and RXCh3 turn lime, while
        /// RXCh1 and RXCh2 turn red because 0 and 2 both differ from 1. The array must have at
        /// least numberOfChannels entries.
        /// </summary>
        public void UpdateFECRX(int[] rxStatus)
        {
            switch (sharedVariables.numberOfChannels)
            {
                case 1:
                    e_RXCh0.Fill = rxStatus[0] == 1 ? statusTrue : statusFalse;
                    break;
                case 2:
                    e_RXCh0.Fill = rxStatus[0] == 1 ? statusTrue : statusFalse;
                    e_RXCh1.Fill = rxStatus[1] == 1 ? statusTrue : statusFalse;
                    break;
                case 4:
                    e_RXCh0.Fill = rxStatus[0] == 1 ? statusTrue : statusFalse;
                    e_RXCh1.Fill = rxStatus[1] == 1 ? statusTrue : statusFalse;
                    e_RXCh2.Fill = rxStatus[2] == 1 ? statusTrue : statusFalse;
                    e_RXCh3.Fill = rxStatus[3] == 1 ? statusTrue : statusFalse;
                    break;
                // Eight channels: codes at indices 0 to 7 are compared against 1.
                case 8:
                    e_RXCh0.Fill = rxStatus[0] == 1 ? statusTrue : statusFalse;
                    e_RXCh1.Fill = rxStatus[1] == 1 ? statusTrue : statusFalse;
                    e_RXCh2.Fill = rxStatus[2] == 1 ? statusTrue : statusFalse;
                    e_RXCh3.Fill = rxStatus[3] == 1 ? statusTrue : statusFalse;
                    e_RXCh4.Fill = rxStatus[4] == 1 ? statusTrue : statusFalse;
                    e_RXCh5.Fill = rxStatus[5] == 1 ? statusTrue : statusFalse;
                    e_RXCh6.Fill = rxStatus[6] == 1 ? statusTrue : statusFalse;
                    e_RXCh7.Fill = rxStatus[7] == 1 ? statusTrue : statusFalse;
                    break;
            }
        }
        /// <summary>
        /// Returns both rows of the current channel count to the neutral brush at once. Lights
        /// beyond the count are not touched. If the count later grows, those lights keep the fill
        /// from earlier calls until an update or another reset repaints them.
        /// </summary>
        public void ResetControls()
        {
            switch (sharedVariables.numberOfChannels)
            {
                case 1:
                    e_TXCh0.Fill = statusNeutral;
                    e_RXCh0.Fill = statusNeutral;
                    break;
                case 2:
                    e_TXCh0.Fill = statusNeutral;
                    e_TXCh1.Fill = statusNeutral;
                    e_RXCh0.Fill = statusNeutral;
                    e_RXCh1.Fill = statusNeutral;
                    break;
                case 4:
                    e_TXCh0.Fill = statusNeutral;
                    e_TXCh1.Fill = statusNeutral;
                    e_TXCh2.Fill = statusNeutral;
                    e_TXCh3.Fill = statusNeutral;
                    e_RXCh0.Fill = statusNeutral;
                    e_RXCh1.Fill = statusNeutral;
                    e_RXCh2.Fill = statusNeutral;
                    e_RXCh3.Fill = statusNeutral;
                    break;
                case 8:
                    e_TXCh0.Fill = statusNeutral;
                    e_TXCh1.Fill = statusNeutral;
                    e_TXCh2.Fill = statusNeutral;
                    e_TXCh3.Fill = statusNeutral;
                    e_TXCh4.Fill = statusNeutral;
                    e_TXCh5.Fill = statusNeutral;
                    e_TXCh6.Fill = statusNeutral;
                    e_TXCh7.Fill = statusNeutral;
                    e_RXCh0.Fill = statusNeutral;
                    e_RXCh1.Fill = statusNeutral;
                    e_RXCh2.Fill = statusNeutral;
                    e_RXCh3.Fill = statusNeutral;
                    e_RXCh4.Fill = statusNeutral;
                    e_RXCh5.Fill = statusNeutral;
                    e_RXCh6.Fill = statusNeutral;
                    e_RXCh7.Fill = statusNeutral;
                    break;
            }
        }
        
        /// <summary>
        /// Asks the wrapper to resync receive channel 0. Buttons 1 to 8 pass channel indices 0 to
        /// 7.
        /// </summary>
        private void bt_ReSyncRX1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                // Dispatcher.Invoke is synchronous: the handler waits until the
                // Background-priority call to ReSyncRX has run. Any exception thrown inside it
                // comes back out of Invoke and is caught below.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(0);
                }));
            }
            catch (Exception ex)
            {
                // Only reached after the null check has passed. The exception is logged and not
                // rethrown, so the click ends normally.
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same guard, dispatch and logging as button 1, for channel index 1.
        /// </summary>
        private void bt_ReSyncRX2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(1);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same pattern for channel index 2.
        /// </summary>
        private void bt_ReSyncRX3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(2);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same pattern for channel index 3; this is the last button visible with four channels.
        /// </summary>
        private void bt_ReSyncRX4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(3);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same pattern for channel index 4. This button is visible only when the count is 8.
        /// </summary>
        private void bt_ReSyncRX5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(4);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same pattern for channel index 5.
        /// </summary>
        private void bt_ReSyncRX6_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(5);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same pattern for channel index 6.
        /// </summary>
        private void bt_ReSyncRX7_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(6);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same pattern for channel index 7, the highest single-channel index.
        /// </summary>
        private void bt_ReSyncRX8_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(7);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same pattern, sent from the all-channels button, with index 8, one past the last
        /// single-channel index 7.
        /// </summary>
        private void bt_ReSyncRXAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)    //  sharedVariables points to null if the program is closed.
                    return;

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
                    sharedVariables.wrapper.ReSyncRX(8);
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }

        /// <summary>
        /// Same guard, synchronous dispatch and logging as the other handlers, but calls the
        /// wrapper's ReSyncRXAll_4054, which takes no channel index.
        /// </summary>
        private void bt_ReSyncRXAllSoft_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sharedVariables == null)
                    return;
                // Runs at Background priority like the other resync calls. The handler still
                // blocks until the call finishes or throws.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    sharedVariables.wrapper.ReSyncRXAll_4054();
                }));
            }
            catch (Exception ex)
            {
                sharedVariables.exceptionLog(ex);
            }
        }
    }
}
