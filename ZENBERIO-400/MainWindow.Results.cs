/*
 * Arranges the BER, SNR and FEC result areas of the main window to fit the active channel count.
 * The single method switches on sharedVariables.numberOfChannels. It shows the BER label and text
 * box for each channel up to that count and hides the rest. It then gives the summary fields,
 * timer controls and per-channel rows of all three areas fixed margins, so the visible rows fill
 * the space. Only the counts 1, 2, 4 and 8 have a layout, and because it writes properties of WPF
 * controls it has to run on the thread that owns them.
 */
using System.Net.Sockets;
using Microsoft.Win32;


using System.Windows;
using System.Windows.Controls;

using ZedGraph;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using static OBSATIA.MainWindow;

namespace OBSATIA
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {

        #region BER Results

       

            /// <summary>
            /// Takes no arguments and returns nothing; its only input is the shared channel count,
            /// and its only effect is to set Visibility and Margin on existing controls. Each
            /// Thickness is given as left, top, right, bottom, so most controls are placed by their
            /// left and top offsets alone. Visibility is set here only for the BER labels and text
            /// boxes; the SNR and FEC per-channel controls only get new margins.
            /// </summary>
            private void UpdateBER_FEC_SNRResultsDisplay()
            {

            // There is no default branch, so a count other than 1, 2, 4 or 8 (for example 3)
            // matches no case and leaves every control as the previous call left it.
            switch (sharedVariables.numberOfChannels)
            {
                case 1:
                    // All eight BER labels and all eight BER boxes get a visibility in every case,
                    // so going from 8 channels down to 1 hides channels 2 to 8 that an earlier
                    // call made visible. Hidden, unlike Collapsed, still keeps each hidden
                    // control's layout space.
                    l_ChBER1.Visibility = Visibility.Visible;
                    l_ChBER2.Visibility = Visibility.Hidden;
                    l_ChBER3.Visibility = Visibility.Hidden;
                    l_ChBER4.Visibility = Visibility.Hidden;
                    l_ChBER5.Visibility = Visibility.Hidden;
                    l_ChBER6.Visibility = Visibility.Hidden;
                    l_ChBER7.Visibility = Visibility.Hidden;
                    l_ChBER8.Visibility = Visibility.Hidden;
                    tb_BER1.Visibility = Visibility.Visible;
                    tb_BER2.Visibility = Visibility.Hidden;
                    tb_BER3.Visibility = Visibility.Hidden;
                    tb_BER4.Visibility = Visibility.Hidden;
                    tb_BER5.Visibility = Visibility.Hidden;
                    tb_BER6.Visibility = Visibility.Hidden;
                    tb_BER7.Visibility = Visibility.Hidden;
                    tb_BER8.Visibility = Visibility.Hidden;

                    // Summary column at left 20: each caption sits 20 units above its value box,
                    // so the time caption at top 15 has its box at 35, and the bits caption at 70
                    // has its box at 90.
                    l_totalTime.Margin = new Thickness(20, 15, 0, 0);
                    tb_BERTime.Margin = new Thickness(20, 35, 0, 0);

                    l_totalBits.Margin = new Thickness(20, 70, 0, 0);
                    tb_BERTotalBits.Margin = new Thickness(20, 90, 0, 0);

                    // Timer row for the 1, 2 and 4 channel layouts: the check box is at left 125,
                    // and the hour, minute and second inputs are at 197, 250 and 300, each with
                    // its unit label a few units to its left (185, 235, 287). These values are the
                    // same in all three cases and change only for 8 channels.
                    cb_BERTimer.Margin = new Thickness(125, 99, 0, 7);
                    l_hour.Margin = new Thickness(185, 101, 0, 0);
                    l_min.Margin = new Thickness(235, 101, 0, 0); ;
                    l_sec.Margin = new Thickness(287, 101, 0, 0); ;
                    tb_BerTimerH.Margin = new Thickness(197, 97, 0, 0);
                    tb_BerTimerM.Margin = new Thickness(250, 97, 0, 0); ;
                    iud_BERTimerS.Margin = new Thickness(300, 97, 0, 0); ;


                    // One BER row: the header sits at top 15, channel 1's label is 30 units lower
                    // at 45, and its value box is 45 units to the right (235) and 2 units higher
                    // (43) than the label.
                    l_BERValues.Margin = new Thickness(190, 15, 0, 0);
                    l_ChBER1.Margin = new Thickness(190, 45, 0, 0);

                    tb_BER1.Margin = new Thickness(235, 43, 0, 0);

                    //SNR

                    l_totalAcq.Margin = new Thickness(25, 40, 0, 0);
                    // SNR summary caption and total box keep the same 20-unit caption-to-value
                    // spacing, at left 25 with tops 40 and 60.
                    tb_TotalSNR.Margin = new Thickness(25, 60, 0, 0);

                    // With one channel the SNR header is at top 35 and its single row at 60, lower
                    // than the 2-channel layout, which starts at 15.
                    l_SNRValues.Margin = new Thickness(190, 35, 0, 0);
                    l_SNRCh1.Margin = new Thickness(190, 60, 0, 0);

                    // SNR value box follows the same offset from its label as the BER box: 45
                    // units right, 2 units up.
                    tb_SNR1.Margin = new Thickness(235, 58, 0, 0);


                    // FEC


                    l_FECTime.Margin = new Thickness(20, 1, 0, 0);
                    // FEC summary column at left 20: the time caption is at top 1 (unnumbered line
                    // above) with its box at 17, and the codewords caption at 46 with its box at
                    // 65. These stay the same for 1, 2 and 4 channels.
                    tb_FECTime.Margin = new Thickness(20, 17, 0, 0);

                    l_codewords.Margin = new Thickness(20, 46, 0, 0);
                    tb_FECTotalBits.Margin = new Thickness(20, 65, 0, 0);

                    // The FEC display check box sits below the FEC totals at top 93.
                    cb_fecdisplay.Margin = new Thickness(20, 93, 0, 0);

                    // FEC per-channel column: header at left 177, rows 30 units apart starting at
                    // 50, with value boxes at left 215, which is 38 right of the labels and 2
                    // units higher.
                    lb_fecdisplay.Margin = new Thickness(177, 20, 0, 0);
                    l_FECCh1.Margin = new Thickness(177, 50, 0, 0);

                    tb_FEC1.Margin = new Thickness(215, 48, 0, 0);
                    break;

                // Two channels: the summary, timer and FEC totals are identical to the one-channel
                // case. Only a second row is added in each results column, 30 units below the
                // first.
                case 2:
                    l_ChBER1.Visibility = Visibility.Visible;
                    l_ChBER2.Visibility = Visibility.Visible;
                    l_ChBER3.Visibility = Visibility.Hidden;
                    l_ChBER4.Visibility = Visibility.Hidden;
                    l_ChBER5.Visibility = Visibility.Hidden;
                    l_ChBER6.Visibility = Visibility.Hidden;
                    l_ChBER7.Visibility = Visibility.Hidden;
                    l_ChBER8.Visibility = Visibility.Hidden;
                    tb_BER1.Visibility = Visibility.Visible;
                    tb_BER2.Visibility = Visibility.Visible;
                    tb_BER3.Visibility = Visibility.Hidden;
                    tb_BER4.Visibility = Visibility.Hidden;
                    tb_BER5.Visibility = Visibility.Hidden;
                    tb_BER6.Visibility = Visibility.Hidden;
                    tb_BER7.Visibility = Visibility.Hidden;
                    tb_BER8.Visibility = Visibility.Hidden;

                    l_totalTime.Margin = new Thickness(20, 15, 0, 0);
                    tb_BERTime.Margin = new Thickness(20, 35, 0, 0);

                    l_totalBits.Margin = new Thickness(20, 70, 0, 0);
                    tb_BERTotalBits.Margin = new Thickness(20, 90, 0, 0);

                    cb_BERTimer.Margin = new Thickness(125, 99, 0, 7);
                    l_hour.Margin = new Thickness(185, 101, 0, 0);
                    l_min.Margin = new Thickness(235, 101, 0, 0); ;
                    l_sec.Margin = new Thickness(287, 101, 0, 0); ;
                    tb_BerTimerH.Margin = new Thickness(197, 97, 0, 0);
                    tb_BerTimerM.Margin = new Thickness(250, 97, 0, 0); ;
                    iud_BERTimerS.Margin = new Thickness(300, 97, 0, 0); ;


                    l_BERValues.Margin = new Thickness(190, 15, 0, 0);
                    l_ChBER1.Margin = new Thickness(190, 45, 0, 0);
                    // BER row spacing trace: channel 1 label at 45 and box at 43, channel 2 label
                    // at 75 and box at 73.
                    l_ChBER2.Margin = new Thickness(190, 75, 0, 0);

                    tb_BER1.Margin = new Thickness(235, 43, 0, 0);
                    tb_BER2.Margin = new Thickness(235, 73, 0, 0);

                    //SNR
                    l_totalAcq.Margin = new Thickness(25, 40, 0, 0);
                    tb_TotalSNR.Margin = new Thickness(25, 60, 0, 0);

                    // SNR rows here use the same tops as the BER rows (header 15, rows 45 and 75),
                    // so the two areas line up row for row.
                    l_SNRValues.Margin = new Thickness(190, 15, 0, 0);
                    l_SNRCh1.Margin = new Thickness(190, 45, 0, 0);
                    l_SNRCh2.Margin = new Thickness(190, 75, 0, 0);

                    tb_SNR1.Margin = new Thickness(235, 43, 0, 0);
                    tb_SNR2.Margin = new Thickness(235, 73, 0, 0);


                    // FEC


                    l_FECTime.Margin = new Thickness(20, 1, 0, 0);
                    tb_FECTime.Margin = new Thickness(20, 17, 0, 0);

                    l_codewords.Margin = new Thickness(20, 46, 0, 0);
                    tb_FECTotalBits.Margin = new Thickness(20, 65, 0, 0);

                    cb_fecdisplay.Margin = new Thickness(20, 93, 0, 0);

                    lb_fecdisplay.Margin = new Thickness(177, 20, 0, 0);
                    l_FECCh1.Margin = new Thickness(177, 50, 0, 0);
                    // FEC rows for two channels sit at 50 and 80, with boxes at 48 and 78.
                    l_FECCh2.Margin = new Thickness(177, 80, 0, 0);

                    tb_FEC1.Margin = new Thickness(215, 48, 0, 0);
                    tb_FEC2.Margin = new Thickness(215, 78, 0, 0);

                    break;

                // Four channels: BER values become two columns of two, and the BER summary moves
                // to left 5 and higher to make room. SNR and FEC stay as single columns of four
                // rows.
                case 4:
                    l_ChBER1.Visibility = Visibility.Visible;
                    l_ChBER2.Visibility = Visibility.Visible;
                    l_ChBER3.Visibility = Visibility.Visible;
                    l_ChBER4.Visibility = Visibility.Visible;
                    l_ChBER5.Visibility = Visibility.Hidden;
                    l_ChBER6.Visibility = Visibility.Hidden;
                    l_ChBER7.Visibility = Visibility.Hidden;
                    l_ChBER8.Visibility = Visibility.Hidden;
                    tb_BER1.Visibility = Visibility.Visible;
                    tb_BER2.Visibility = Visibility.Visible;
                    tb_BER3.Visibility = Visibility.Visible;
                    tb_BER4.Visibility = Visibility.Visible;
                    tb_BER5.Visibility = Visibility.Hidden;
                    tb_BER6.Visibility = Visibility.Hidden;
                    tb_BER7.Visibility = Visibility.Hidden;
                    tb_BER8.Visibility = Visibility.Hidden;

                    // BER summary for four channels: captions at tops 10 and 55 with boxes 20
                    // units below each (30 and 75).
                    l_totalTime.Margin = new Thickness(5, 10, 0, 0);
                    tb_BERTime.Margin = new Thickness(5, 30, 0, 0);

                    l_totalBits.Margin = new Thickness(5, 55, 0, 0);
                    tb_BERTotalBits.Margin = new Thickness(5, 75, 0, 0);

                    cb_BERTimer.Margin = new Thickness(125, 99, 0, 7);
                    l_hour.Margin = new Thickness(185, 101, 0, 0);
                    l_min.Margin = new Thickness(235, 101, 0, 0); ;
                    l_sec.Margin = new Thickness(287, 101, 0, 0); ;
                    tb_BerTimerH.Margin = new Thickness(197, 97, 0, 0);
                    tb_BerTimerM.Margin = new Thickness(250, 97, 0, 0); ;
                    iud_BERTimerS.Margin = new Thickness(300, 97, 0, 0); ;


                    // The BER header is placed with a top of 0 and a bottom margin of 105 rather
                    // than by top offset alone.
                    l_BERValues.Margin = new Thickness(125, 0, 0, 105);
                    // BER grid for four channels: channels 1 and 2 in a column at left 125,
                    // channels 3 and 4 at left 243, rows at tops 28 and 60. Boxes sit 35 and 33
                    // units right of their labels (160, 276) and 3 units higher.
                    l_ChBER1.Margin = new Thickness(125, 28, 0, 0);
                    l_ChBER2.Margin = new Thickness(125, 60, 0, 0);
                    l_ChBER3.Margin = new Thickness(243, 28, 0, 0);
                    l_ChBER4.Margin = new Thickness(243, 60, 0, 0);

                    tb_BER1.Margin = new Thickness(160, 25, 0, 0);
                    tb_BER2.Margin = new Thickness(160, 57, 0, 0);
                    tb_BER3.Margin = new Thickness(276, 25, 0, 0);
                    tb_BER4.Margin = new Thickness(276, 57, 0, 0);

                    //SNR
                    l_totalAcq.Margin = new Thickness(25, 40, 0, 0);
                    tb_TotalSNR.Margin = new Thickness(25, 60, 0, 0);

                    // SNR as one column of four rows at tops 22, 49, 77 and 104 (steps of 27, 28,
                    // 27), with boxes at left 240 and 2 units above each label.
                    l_SNRValues.Margin = new Thickness(190, 0, 0, 0);
                    l_SNRCh1.Margin = new Thickness(190, 22, 0, 0);
                    l_SNRCh2.Margin = new Thickness(190, 49, 0, 0);
                    l_SNRCh3.Margin = new Thickness(190, 77, 0, 0);
                    l_SNRCh4.Margin = new Thickness(190, 104, 0, 0);

                    tb_SNR1.Margin = new Thickness(240, 20, 0, 0);
                    tb_SNR2.Margin = new Thickness(240, 47, 0, 0);
                    tb_SNR3.Margin = new Thickness(240, 75, 0, 0);
                    tb_SNR4.Margin = new Thickness(240, 102, 0, 0);


                    // FEC


                    l_FECTime.Margin = new Thickness(20, 1, 0, 0);
                    tb_FECTime.Margin = new Thickness(20, 17, 0, 0);

                    l_codewords.Margin = new Thickness(20, 46, 0, 0);
                    tb_FECTotalBits.Margin = new Thickness(20, 65, 0, 0);

                    cb_fecdisplay.Margin = new Thickness(20, 93, 0, 0);

                    // FEC header moves to top 0 and uses the same four row tops as SNR, with boxes
                    // at 215.
                    lb_fecdisplay.Margin = new Thickness(177, 0, 0, 0);
                    l_FECCh1.Margin = new Thickness(177, 22, 0, 0);
                    l_FECCh2.Margin = new Thickness(177, 49, 0, 0);
                    l_FECCh3.Margin = new Thickness(177, 77, 0, 0);
                    l_FECCh4.Margin = new Thickness(177, 104, 0, 0);

                    tb_FEC1.Margin = new Thickness(215, 20, 0, 0);
                    tb_FEC2.Margin = new Thickness(215, 47, 0, 0);
                    tb_FEC3.Margin = new Thickness(215, 75, 0, 0);
                    tb_FEC4.Margin = new Thickness(215, 102, 0, 0);

                    break;

                // Eight channels: every BER label and box is visible, and BER, SNR and FEC all
                // become a grid of four rows by two columns. Channels 1 to 4 are in the left
                // column and 5 to 8 in the right, on rows at tops 22, 49, 77 and 104.
                case 8:
                    l_ChBER1.Visibility = Visibility.Visible;
                    l_ChBER2.Visibility = Visibility.Visible;
                    l_ChBER3.Visibility = Visibility.Visible;
                    l_ChBER4.Visibility = Visibility.Visible;
                    l_ChBER5.Visibility = Visibility.Visible;
                    l_ChBER6.Visibility = Visibility.Visible;
                    l_ChBER7.Visibility = Visibility.Visible;
                    l_ChBER8.Visibility = Visibility.Visible;
                    tb_BER1.Visibility = Visibility.Visible;
                    tb_BER2.Visibility = Visibility.Visible;
                    tb_BER3.Visibility = Visibility.Visible;
                    tb_BER4.Visibility = Visibility.Visible;
                    tb_BER5.Visibility = Visibility.Visible;
                    tb_BER6.Visibility = Visibility.Visible;
                    tb_BER7.Visibility = Visibility.Visible;
                    tb_BER8.Visibility = Visibility.Visible;
       
          
                    // The summary column shifts to the window edge (left 0 to 5) with tighter
                    // vertical spacing: captions at 1 and 40, boxes at 19 and 58.
                    l_totalTime.Margin = new Thickness(0, 1, 0, 0);
                    tb_BERTime.Margin = new Thickness(5, 19, 0, 0);

                    l_totalBits.Margin = new Thickness(0, 40, 0, 0);
                    tb_BERTotalBits.Margin = new Thickness(5, 58, 0, 0);

                    // The timer controls leave the row at left 125 to 300, which would overlap the
                    // second BER column, and are packed under the summary. The check box is at
                    // (10, 84), the hour, minute and second inputs at left 10, 50 and 84 with top
                    // 102, and their unit labels just around them.
                    cb_BERTimer.Margin = new Thickness(10, 84, 0, 22);
                    l_hour.Margin = new Thickness(0, 104, 0, 0);
                    l_min.Margin = new Thickness(37, 105, 0, 0); ;
                    l_sec.Margin = new Thickness(75, 105, 0, 0); ;
                    tb_BerTimerH.Margin = new Thickness(10, 102, 0, 0);
                    tb_BerTimerM.Margin = new Thickness(50, 102, 0, 0); ;
                    iud_BERTimerS.Margin = new Thickness(84, 102, 0, 0); ;


                    l_BERValues.Margin = new Thickness(125, 0, 0, 105);
                    // BER grid trace: the label at 125 has its box at 163 (38 right), and the
                    // label at 243 has its box at 279 (36 right). Each box is 2 units above its
                    // label's top.
                    l_ChBER1.Margin = new Thickness(125, 22, 0, 0);
                    l_ChBER2.Margin = new Thickness(125, 49, 0, 0);
                    l_ChBER3.Margin = new Thickness(125, 77, 0, 0);
                    l_ChBER4.Margin = new Thickness(125, 104, 0, 0);
                    l_ChBER5.Margin = new Thickness(243, 22, 0, 0);
                    l_ChBER6.Margin = new Thickness(243, 49, 0, 0);
                    l_ChBER7.Margin = new Thickness(243, 77, 0, 0);
                    l_ChBER8.Margin = new Thickness(243, 104, 0, 0);

                    tb_BER1.Margin = new Thickness(163, 20, 0, 0);
                    tb_BER2.Margin = new Thickness(163, 47, 0, 0);
                    tb_BER3.Margin = new Thickness(163, 75, 0, 0);
                    tb_BER4.Margin = new Thickness(163, 102, 0, 0);
                    tb_BER5.Margin = new Thickness(279, 20, 0, 0);
                    tb_BER6.Margin = new Thickness(279, 47, 0, 0);
                    tb_BER7.Margin = new Thickness(279, 75, 0, 0);
                    tb_BER8.Margin = new Thickness(279, 102, 0, 0);

                    //SNR
                    l_totalAcq.Margin = new Thickness(-1, 40, 0, 0);
                    // SNR total for eight channels: the caption is at left -1, a negative margin
                    // that pulls it 1 unit past the container's left edge, and the box is at (5,
                    // 62).
                    tb_TotalSNR.Margin = new Thickness(5, 62, 0, 0);

                    // SNR grid columns use labels at left 119 and 241 and boxes at 160 and 279, on
                    // the same four row tops as BER.
                    l_SNRValues.Margin = new Thickness(119, 0, 0, 0);
                    l_SNRCh1.Margin = new Thickness(119, 22, 0, 0);
                    l_SNRCh2.Margin = new Thickness(119, 49, 0, 0);
                    l_SNRCh3.Margin = new Thickness(119, 77, 0, 0);
                    l_SNRCh4.Margin = new Thickness(119, 104, 0, 0);
                    l_SNRCh5.Margin = new Thickness(241, 22, 0, 0);
                    l_SNRCh6.Margin = new Thickness(241, 49, 0, 0);
                    l_SNRCh7.Margin = new Thickness(241, 77, 0, 0);
                    l_SNRCh8.Margin = new Thickness(241, 104, 0, 0);

                    tb_SNR1.Margin = new Thickness(160, 20, 0, 0);
                    tb_SNR2.Margin = new Thickness(160, 47, 0, 0);
                    tb_SNR3.Margin = new Thickness(160, 75, 0, 0);
                    tb_SNR4.Margin = new Thickness(160, 102, 0, 0);
                    tb_SNR5.Margin = new Thickness(279, 20, 0, 0);
                    tb_SNR6.Margin = new Thickness(279, 47, 0, 0);
                    tb_SNR7.Margin = new Thickness(279, 75, 0, 0);
                    tb_SNR8.Margin = new Thickness(279, 102, 0, 0);

                    

                    // FEC



                    l_FECTime.Margin = new Thickness(0, 1, 0, 0);
                    // FEC summary moves from left 20 to left 0, keeping the tops 1, 17, 46, 65 and
                    // 93 of the other layouts.
                    tb_FECTime.Margin = new Thickness(0, 17, 0, 0);

                    l_codewords.Margin = new Thickness(0, 46, 0, 0);
                    tb_FECTotalBits.Margin = new Thickness(0, 65, 0, 0);

                    cb_fecdisplay.Margin = new Thickness(0, 93, 0, 0);

                    // The FEC header stays at left 177 while the FEC channel labels move to the
                    // two-column grid at 125 and 243.
                    lb_fecdisplay.Margin = new Thickness(177, 0, 0, 0);
                    l_FECCh1.Margin = new Thickness(125, 22, 0, 0);
                    l_FECCh2.Margin = new Thickness(125, 49, 0, 0);
                    l_FECCh3.Margin = new Thickness(125, 77, 0, 0);
                    l_FECCh4.Margin = new Thickness(125, 104, 0, 0);
                    l_FECCh5.Margin = new Thickness(243, 22, 0, 0);
                    l_FECCh6.Margin = new Thickness(243, 49, 0, 0);
                    l_FECCh7.Margin = new Thickness(243, 77, 0, 0);
                    l_FECCh8.Margin = new Thickness(243, 104, 0, 0);

                    // FEC boxes use the same positions as the BER boxes in this case (163 and 279,
                    // tops 20 to 102), so the FEC and BER grids match.
                    tb_FEC1.Margin = new Thickness(163, 20, 0, 0);
                    tb_FEC2.Margin = new Thickness(163, 47, 0, 0);
                    tb_FEC3.Margin = new Thickness(163, 75, 0, 0);
                    tb_FEC4.Margin = new Thickness(163, 102, 0, 0);
                    tb_FEC5.Margin = new Thickness(279, 20, 0, 0);
                    tb_FEC6.Margin = new Thickness(279, 47, 0, 0);
                    tb_FEC7.Margin = new Thickness(279, 75, 0, 0);
                    tb_FEC8.Margin = new Thickness(279, 102, 0, 0);

                    break;


            }


        }



            #endregion

        }

  }
