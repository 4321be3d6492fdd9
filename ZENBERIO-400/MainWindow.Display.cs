/*
 * Matches the main window's per-channel panels to the channel count in
 * sharedVariables.numberOfChannels, and clears the bit-rate field when Space is released in it.
 * Four update methods cover the BERT configuration area, the SNR readouts, the FEC readouts and
 * the histogram graphs. Each reads the count itself and sets every control it owns to Visible or
 * Collapsed in one switch, so the result for a handled count does not depend on what was shown
 * before. Only counts 1, 2, 4 and 8 change anything; 3 and any other value leave the controls as
 * the last handled count left them. The graph method also resizes and moves graphs, so fewer
 * channels get larger plots.
 */
using System.Windows;
using System.Windows.Input;

namespace OBSATIA
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shows the first N configuration controls and their channel labels, where N is the
        /// channel count, and collapses the rest. It also chooses which horizontal divider
        /// rectangles appear. Collapsed, unlike Hidden, gives an element no layout space, so hidden
        /// channels leave no empty gaps. Each case writes all eight controls, all eight labels and
        /// every divider, so going from 8 channels to 1 needs no separate reset first.
        /// </summary>
        private void UpdateBERTConfigurationDisplay()
        {
            // The count is matched exactly and is not rounded to a neighbouring case. A value of 3
            // or 5 reaches a branch that writes nothing.
            switch (sharedVariables.numberOfChannels)
            {
                // One channel: only uc_BertConfig1 and l_BERConfigCh1 stay on screen; controls 2
                // to 8 and their labels are removed from the layout.
                case 1:
                    // Show One
                    uc_BertConfig1.Visibility = Visibility.Visible;

                    // Hide rest
                    uc_BertConfig2.Visibility = Visibility.Collapsed;
                    uc_BertConfig3.Visibility = Visibility.Collapsed;
                    uc_BertConfig4.Visibility = Visibility.Collapsed;
                    uc_BertConfig5.Visibility = Visibility.Collapsed;
                    uc_BertConfig6.Visibility = Visibility.Collapsed;
                    uc_BertConfig7.Visibility = Visibility.Collapsed;
                    uc_BertConfig8.Visibility = Visibility.Collapsed;

                    // Labels use the same pattern as the controls above, so label k is visible
                    // exactly when configuration control k is, in every handled case.
                    l_BERConfigCh1.Visibility = Visibility.Visible;
                    l_BERConfigCh2.Visibility = Visibility.Collapsed;
                    l_BERConfigCh3.Visibility = Visibility.Collapsed;
                    l_BERConfigCh4.Visibility = Visibility.Collapsed;
                    l_BERConfigCh5.Visibility = Visibility.Collapsed;
                    l_BERConfigCh6.Visibility = Visibility.Collapsed;
                    l_BERConfigCh7.Visibility = Visibility.Collapsed;
                    l_BERConfigCh8.Visibility = Visibility.Collapsed;

                    // Separating dividers
                    rt_hor0.Visibility = Visibility.Visible;
                    rt_hor1.Visibility = Visibility.Visible;
                    rt_hor2.Visibility = Visibility.Visible;
                    rt_hor3.Visibility = Visibility.Collapsed;
                    rt_hor4.Visibility = Visibility.Collapsed;
                    rt_hor5.Visibility = Visibility.Collapsed;
                    rt_hor6.Visibility = Visibility.Collapsed;
                    rt_hor7.Visibility = Visibility.Collapsed;
                    rt_hor8.Visibility = Visibility.Collapsed;
                    rt_hor9.Visibility = Visibility.Visible;
                    rt_hor10.Visibility = Visibility.Visible;

                    // The CTLE dividers follow their own scheme: rt_CTLEhor2 and rt_CTLEhor9 are
                    // shown in every handled case. One channel shows only those two, two channels
                    // add rt_CTLEhor3, four add rt_CTLEhor3 to rt_CTLEhor5, and eight show
                    // rt_CTLEhor2 through rt_CTLEhor9.
                    rt_CTLEhor2.Visibility = Visibility.Visible;
                    rt_CTLEhor3.Visibility = Visibility.Collapsed;
                    rt_CTLEhor4.Visibility = Visibility.Collapsed;
                    rt_CTLEhor5.Visibility = Visibility.Collapsed;
                    rt_CTLEhor6.Visibility = Visibility.Collapsed;
                    rt_CTLEhor7.Visibility = Visibility.Collapsed;
                    rt_CTLEhor8.Visibility = Visibility.Collapsed;
                    rt_CTLEhor9.Visibility = Visibility.Visible;
                    break;

                // Two channels: controls and labels 1 and 2 are visible, and 3 to 8 are collapsed.
                case 2:
                    // Show two and hide rest
                    uc_BertConfig1.Visibility = Visibility.Visible;
                    uc_BertConfig2.Visibility = Visibility.Visible;
                    uc_BertConfig3.Visibility = Visibility.Collapsed;
                    uc_BertConfig4.Visibility = Visibility.Collapsed;
                    uc_BertConfig5.Visibility = Visibility.Collapsed;
                    uc_BertConfig6.Visibility = Visibility.Collapsed;
                    uc_BertConfig7.Visibility = Visibility.Collapsed;
                    uc_BertConfig8.Visibility = Visibility.Collapsed;

                    l_BERConfigCh1.Visibility = Visibility.Visible;
                    l_BERConfigCh2.Visibility = Visibility.Visible;
                    l_BERConfigCh3.Visibility = Visibility.Collapsed;
                    l_BERConfigCh4.Visibility = Visibility.Collapsed;
                    l_BERConfigCh5.Visibility = Visibility.Collapsed;
                    l_BERConfigCh6.Visibility = Visibility.Collapsed;
                    l_BERConfigCh7.Visibility = Visibility.Collapsed;
                    l_BERConfigCh8.Visibility = Visibility.Collapsed;

                    // Separating dividers
                    rt_hor0.Visibility = Visibility.Visible;
                    rt_hor1.Visibility = Visibility.Visible;
                    rt_hor2.Visibility = Visibility.Visible;
                    rt_hor3.Visibility = Visibility.Visible;
                    rt_hor4.Visibility = Visibility.Visible;
                    rt_hor5.Visibility = Visibility.Collapsed;
                    rt_hor6.Visibility = Visibility.Collapsed;
                    rt_hor7.Visibility = Visibility.Collapsed;
                    rt_hor8.Visibility = Visibility.Collapsed;
                    rt_hor9.Visibility = Visibility.Visible;
                    rt_hor10.Visibility = Visibility.Visible;

                    // Compared with one channel, the only CTLE change here is rt_CTLEhor3 becoming
                    // visible.
                    rt_CTLEhor2.Visibility = Visibility.Visible;
                    rt_CTLEhor3.Visibility = Visibility.Visible;
                    rt_CTLEhor4.Visibility = Visibility.Collapsed;
                    rt_CTLEhor5.Visibility = Visibility.Collapsed;
                    rt_CTLEhor6.Visibility = Visibility.Collapsed;
                    rt_CTLEhor7.Visibility = Visibility.Collapsed;
                    rt_CTLEhor8.Visibility = Visibility.Collapsed;
                    rt_CTLEhor9.Visibility = Visibility.Visible;
                    break;

                // Four channels: controls and labels 1 to 4 are visible, and 5 to 8 are collapsed.
                case 4:
                    // Show four and hide rest
                    uc_BertConfig1.Visibility = Visibility.Visible;
                    uc_BertConfig2.Visibility = Visibility.Visible;
                    uc_BertConfig3.Visibility = Visibility.Visible;
                    uc_BertConfig4.Visibility = Visibility.Visible;
                    uc_BertConfig5.Visibility = Visibility.Collapsed;
                    uc_BertConfig6.Visibility = Visibility.Collapsed;
                    uc_BertConfig7.Visibility = Visibility.Collapsed;
                    uc_BertConfig8.Visibility = Visibility.Collapsed;

                    l_BERConfigCh1.Visibility = Visibility.Visible;
                    l_BERConfigCh2.Visibility = Visibility.Visible;
                    l_BERConfigCh3.Visibility = Visibility.Visible;
                    l_BERConfigCh4.Visibility = Visibility.Visible;
                    l_BERConfigCh5.Visibility = Visibility.Collapsed;
                    l_BERConfigCh6.Visibility = Visibility.Collapsed;
                    l_BERConfigCh7.Visibility = Visibility.Collapsed;
                    l_BERConfigCh8.Visibility = Visibility.Collapsed;

                    // Separating dividers
                    rt_hor0.Visibility = Visibility.Visible;
                    // Four channels show rt_hor0 to rt_hor5 plus the outer pair, and collapse
                    // rt_hor6 to rt_hor8.
                    rt_hor1.Visibility = Visibility.Visible;
                    rt_hor2.Visibility = Visibility.Visible;
                    rt_hor3.Visibility = Visibility.Visible;
                    rt_hor4.Visibility = Visibility.Visible;
                    rt_hor5.Visibility = Visibility.Visible;
                    rt_hor6.Visibility = Visibility.Collapsed;
                    rt_hor7.Visibility = Visibility.Collapsed;
                    rt_hor8.Visibility = Visibility.Collapsed;
                    rt_hor9.Visibility = Visibility.Visible;
                    rt_hor10.Visibility = Visibility.Visible;

                    // Four channels add rt_CTLEhor4 and rt_CTLEhor5 to the two-channel CTLE set.
                    rt_CTLEhor2.Visibility = Visibility.Visible;
                    rt_CTLEhor3.Visibility = Visibility.Visible;
                    rt_CTLEhor4.Visibility = Visibility.Visible;
                    rt_CTLEhor5.Visibility = Visibility.Visible;
                    rt_CTLEhor6.Visibility = Visibility.Collapsed;
                    rt_CTLEhor7.Visibility = Visibility.Collapsed;
                    rt_CTLEhor8.Visibility = Visibility.Collapsed;
                    rt_CTLEhor9.Visibility = Visibility.Visible;
                    break;

                // Eight channels set every element of this area Visible. It is the only handled
                // state in which nothing here is collapsed.
                case 8:
                    // Show all
                    uc_BertConfig1.Visibility = Visibility.Visible;
                    uc_BertConfig2.Visibility = Visibility.Visible;
                    uc_BertConfig3.Visibility = Visibility.Visible;
                    uc_BertConfig4.Visibility = Visibility.Visible;
                    uc_BertConfig5.Visibility = Visibility.Visible;
                    uc_BertConfig6.Visibility = Visibility.Visible;
                    uc_BertConfig7.Visibility = Visibility.Visible;
                    uc_BertConfig8.Visibility = Visibility.Visible;

                    l_BERConfigCh1.Visibility = Visibility.Visible;
                    l_BERConfigCh2.Visibility = Visibility.Visible;
                    l_BERConfigCh3.Visibility = Visibility.Visible;
                    l_BERConfigCh4.Visibility = Visibility.Visible;
                    l_BERConfigCh5.Visibility = Visibility.Visible;
                    l_BERConfigCh6.Visibility = Visibility.Visible;
                    l_BERConfigCh7.Visibility = Visibility.Visible;
                    l_BERConfigCh8.Visibility = Visibility.Visible;

                    // Separating dividers
                    rt_hor0.Visibility = Visibility.Visible;
                    rt_hor1.Visibility = Visibility.Visible;
                    rt_hor2.Visibility = Visibility.Visible;
                    rt_hor3.Visibility = Visibility.Visible;
                    rt_hor4.Visibility = Visibility.Visible;
                    rt_hor5.Visibility = Visibility.Visible;
                    rt_hor6.Visibility = Visibility.Visible;
                    rt_hor7.Visibility = Visibility.Visible;
                    rt_hor8.Visibility = Visibility.Visible;
                    rt_hor9.Visibility = Visibility.Visible;
                    rt_hor10.Visibility = Visibility.Visible;

                    rt_CTLEhor2.Visibility = Visibility.Visible;
                    rt_CTLEhor3.Visibility = Visibility.Visible;
                    rt_CTLEhor4.Visibility = Visibility.Visible;
                    rt_CTLEhor5.Visibility = Visibility.Visible;
                    rt_CTLEhor6.Visibility = Visibility.Visible;
                    rt_CTLEhor7.Visibility = Visibility.Visible;
                    rt_CTLEhor8.Visibility = Visibility.Visible;
                    rt_CTLEhor9.Visibility = Visibility.Visible;
                    break;

                // A count of 3 has its own empty case that behaves like default. Nothing is
                // written, so controls, labels and dividers keep the visibility they already had.
                case 3:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Applies the same show-first-N rule to the SNR text boxes and their labels. The first N
        /// of each group of eight become Visible and the rest Collapsed. This area has no dividers
        /// to adjust.
        /// </summary>
        private void UpdateSNRDisplay()
        {
            switch (sharedVariables.numberOfChannels)
            {
                // One channel: tb_SNR1 and l_SNRCh1 remain, and boxes and labels 2 to 8 are
                // collapsed.
                case 1:
                    // Show One
                    tb_SNR1.Visibility = Visibility.Visible;

                    // Hide rest
                    tb_SNR2.Visibility = Visibility.Collapsed;
                    tb_SNR3.Visibility = Visibility.Collapsed;
                    tb_SNR4.Visibility = Visibility.Collapsed;
                    tb_SNR5.Visibility = Visibility.Collapsed;
                    tb_SNR6.Visibility = Visibility.Collapsed;
                    tb_SNR7.Visibility = Visibility.Collapsed;
                    tb_SNR8.Visibility = Visibility.Collapsed;

                    // Label k and box k receive the same visibility in every handled case, so a
                    // readout never appears without its channel label.
                    l_SNRCh1.Visibility = Visibility.Visible;
                    l_SNRCh2.Visibility = Visibility.Collapsed;
                    l_SNRCh3.Visibility = Visibility.Collapsed;
                    l_SNRCh4.Visibility = Visibility.Collapsed;
                    l_SNRCh5.Visibility = Visibility.Collapsed;
                    l_SNRCh6.Visibility = Visibility.Collapsed;
                    l_SNRCh7.Visibility = Visibility.Collapsed;
                    l_SNRCh8.Visibility = Visibility.Collapsed;
                    break;

                // For example, a count of 2 leaves tb_SNR1, tb_SNR2, l_SNRCh1 and l_SNRCh2 on
                // screen, and removes boxes and labels 3 to 8 from the layout.
                case 2:
                    // Show two and hide rest
                    tb_SNR1.Visibility = Visibility.Visible;
                    tb_SNR2.Visibility = Visibility.Visible;
                    tb_SNR3.Visibility = Visibility.Collapsed;
                    tb_SNR4.Visibility = Visibility.Collapsed;
                    tb_SNR5.Visibility = Visibility.Collapsed;
                    tb_SNR6.Visibility = Visibility.Collapsed;
                    tb_SNR7.Visibility = Visibility.Collapsed;
                    tb_SNR8.Visibility = Visibility.Collapsed;

                    l_SNRCh1.Visibility = Visibility.Visible;
                    l_SNRCh2.Visibility = Visibility.Visible;
                    l_SNRCh3.Visibility = Visibility.Collapsed;
                    l_SNRCh4.Visibility = Visibility.Collapsed;
                    l_SNRCh5.Visibility = Visibility.Collapsed;
                    l_SNRCh6.Visibility = Visibility.Collapsed;
                    l_SNRCh7.Visibility = Visibility.Collapsed;
                    l_SNRCh8.Visibility = Visibility.Collapsed;
                    break;

                // Four channels: boxes and labels 1 to 4 are visible, and 5 to 8 are collapsed.
                case 4:
                    // Show four and hide rest
                    tb_SNR1.Visibility = Visibility.Visible;
                    tb_SNR2.Visibility = Visibility.Visible;
                    tb_SNR3.Visibility = Visibility.Visible;
                    tb_SNR4.Visibility = Visibility.Visible;
                    tb_SNR5.Visibility = Visibility.Collapsed;
                    tb_SNR6.Visibility = Visibility.Collapsed;
                    tb_SNR7.Visibility = Visibility.Collapsed;
                    tb_SNR8.Visibility = Visibility.Collapsed;

                    l_SNRCh1.Visibility = Visibility.Visible;
                    l_SNRCh2.Visibility = Visibility.Visible;
                    l_SNRCh3.Visibility = Visibility.Visible;
                    l_SNRCh4.Visibility = Visibility.Visible;
                    l_SNRCh5.Visibility = Visibility.Collapsed;
                    l_SNRCh6.Visibility = Visibility.Collapsed;
                    l_SNRCh7.Visibility = Visibility.Collapsed;
                    l_SNRCh8.Visibility = Visibility.Collapsed;
                    break;

                // Eight channels show all SNR boxes and labels.
                case 8:
                    // Show all
                    tb_SNR1.Visibility = Visibility.Visible;
                    tb_SNR2.Visibility = Visibility.Visible;
                    tb_SNR3.Visibility = Visibility.Visible;
                    tb_SNR4.Visibility = Visibility.Visible;
                    tb_SNR5.Visibility = Visibility.Visible;
                    tb_SNR6.Visibility = Visibility.Visible;
                    tb_SNR7.Visibility = Visibility.Visible;
                    tb_SNR8.Visibility = Visibility.Visible;

                    l_SNRCh1.Visibility = Visibility.Visible;
                    l_SNRCh2.Visibility = Visibility.Visible;
                    l_SNRCh3.Visibility = Visibility.Visible;
                    l_SNRCh4.Visibility = Visibility.Visible;
                    l_SNRCh5.Visibility = Visibility.Visible;
                    l_SNRCh6.Visibility = Visibility.Visible;
                    l_SNRCh7.Visibility = Visibility.Visible;
                    l_SNRCh8.Visibility = Visibility.Visible;
                    break;

                // As in the other methods, 3 and unlisted counts write nothing, so the SNR boxes
                // keep the set shown for the last handled count.
                case 3:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Applies the same show-first-N rule to the FEC text boxes and labels. Its cases mirror
        /// UpdateSNRDisplay line for line, so changing the handled counts in one method needs the
        /// same change in the other to keep both readouts showing the same channels.
        /// </summary>
        private void UpdateFECDisplay()
        {
            switch (sharedVariables.numberOfChannels)
            {
                // One channel: only tb_FEC1 and l_FECCh1 stay visible.
                case 1:
                    // Show One
                    tb_FEC1.Visibility = Visibility.Visible;

                    // Hide rest
                    tb_FEC2.Visibility = Visibility.Collapsed;
                    tb_FEC3.Visibility = Visibility.Collapsed;
                    tb_FEC4.Visibility = Visibility.Collapsed;
                    tb_FEC5.Visibility = Visibility.Collapsed;
                    tb_FEC6.Visibility = Visibility.Collapsed;
                    tb_FEC7.Visibility = Visibility.Collapsed;
                    tb_FEC8.Visibility = Visibility.Collapsed;

                    l_FECCh1.Visibility = Visibility.Visible;
                    l_FECCh2.Visibility = Visibility.Collapsed;
                    l_FECCh3.Visibility = Visibility.Collapsed;
                    l_FECCh4.Visibility = Visibility.Collapsed;
                    l_FECCh5.Visibility = Visibility.Collapsed;
                    l_FECCh6.Visibility = Visibility.Collapsed;
                    l_FECCh7.Visibility = Visibility.Collapsed;
                    l_FECCh8.Visibility = Visibility.Collapsed;
                    break;

                // Two channels: FEC boxes and labels 1 and 2 are visible, and 3 to 8 are
                // collapsed.
                case 2:
                    // Show two and hide rest
                    tb_FEC1.Visibility = Visibility.Visible;
                    tb_FEC2.Visibility = Visibility.Visible;
                    tb_FEC3.Visibility = Visibility.Collapsed;
                    tb_FEC4.Visibility = Visibility.Collapsed;
                    tb_FEC5.Visibility = Visibility.Collapsed;
                    tb_FEC6.Visibility = Visibility.Collapsed;
                    tb_FEC7.Visibility = Visibility.Collapsed;
                    tb_FEC8.Visibility = Visibility.Collapsed;

                    l_FECCh1.Visibility = Visibility.Visible;
                    l_FECCh2.Visibility = Visibility.Visible;
                    l_FECCh3.Visibility = Visibility.Collapsed;
                    l_FECCh4.Visibility = Visibility.Collapsed;
                    l_FECCh5.Visibility = Visibility.Collapsed;
                    l_FECCh6.Visibility = Visibility.Collapsed;
                    l_FECCh7.Visibility = Visibility.Collapsed;
                    l_FECCh8.Visibility = Visibility.Collapsed;
                    break;

                // Four channels: FEC boxes and labels 1 to 4 are visible, and 5 to 8 are
                // collapsed.
                case 4:
                    // Show four and hide rest
                    tb_FEC1.Visibility = Visibility.Visible;
                    tb_FEC2.Visibility = Visibility.Visible;
                    tb_FEC3.Visibility = Visibility.Visible;
                    tb_FEC4.Visibility = Visibility.Visible;
                    tb_FEC5.Visibility = Visibility.Collapsed;
                    tb_FEC6.Visibility = Visibility.Collapsed;
                    tb_FEC7.Visibility = Visibility.Collapsed;
                    tb_FEC8.Visibility = Visibility.Collapsed;

                    l_FECCh1.Visibility = Visibility.Visible;
                    l_FECCh2.Visibility = Visibility.Visible;
                    l_FECCh3.Visibility = Visibility.Visible;
                    l_FECCh4.Visibility = Visibility.Visible;
                    l_FECCh5.Visibility = Visibility.Collapsed;
                    l_FECCh6.Visibility = Visibility.Collapsed;
                    l_FECCh7.Visibility = Visibility.Collapsed;
                    l_FECCh8.Visibility = Visibility.Collapsed;
                    break;

                // Eight channels show every FEC box and label.
                case 8:
                    // Show all
                    tb_FEC1.Visibility = Visibility.Visible;
                    tb_FEC2.Visibility = Visibility.Visible;
                    tb_FEC3.Visibility = Visibility.Visible;
                    tb_FEC4.Visibility = Visibility.Visible;
                    tb_FEC5.Visibility = Visibility.Visible;
                    tb_FEC6.Visibility = Visibility.Visible;
                    tb_FEC7.Visibility = Visibility.Visible;
                    tb_FEC8.Visibility = Visibility.Visible;

                    l_FECCh1.Visibility = Visibility.Visible;
                    l_FECCh2.Visibility = Visibility.Visible;
                    l_FECCh3.Visibility = Visibility.Visible;
                    l_FECCh4.Visibility = Visibility.Visible;
                    l_FECCh5.Visibility = Visibility.Visible;
                    l_FECCh6.Visibility = Visibility.Visible;
                    l_FECCh7.Visibility = Visibility.Visible;
                    l_FECCh8.Visibility = Visibility.Visible;
                    break;

                // Counts of 3 and any unlisted value leave the FEC area unchanged.
                case 3:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the first N histogram graphs and graph labels, and resizes graphs so the visible
        /// plots share the area. One channel gets a 400 by 200 graph, two get 400 by 150 each, four
        /// get 400 by 92 each, and eight get 200 by 92 for graphs 1 to 4. It also moves graph 2 and
        /// its label, and toggles four rectangles, rect_gCh1 to rect_gCh4, whose visibility follows
        /// a different pattern from the graphs.
        /// </summary>
        private void UpdateGraphDisplay()
        {
            switch (sharedVariables.numberOfChannels)
            {
                // One channel: graph 1 and its label are shown, the other graphs and labels are
                // collapsed, and all four rectangles are collapsed.
                case 1:
                    // Show first and hide the rest
                    rect_gCh1.Visibility = Visibility.Collapsed;
                    rect_gCh2.Visibility = Visibility.Collapsed;
                    rect_gCh3.Visibility = Visibility.Collapsed;
                    rect_gCh4.Visibility = Visibility.Collapsed;

                    l_ChGraph1.Visibility = Visibility.Visible;
                    l_ChGraph2.Visibility = Visibility.Collapsed;
                    l_ChGraph3.Visibility = Visibility.Collapsed;
                    l_ChGraph4.Visibility = Visibility.Collapsed;
                    l_ChGraph5.Visibility = Visibility.Collapsed;
                    l_ChGraph6.Visibility = Visibility.Collapsed;
                    l_ChGraph7.Visibility = Visibility.Collapsed;
                    l_ChGraph8.Visibility = Visibility.Collapsed;

                    g_HistoGraph1.Visibility = Visibility.Visible;
                    g_HistoGraph2.Visibility = Visibility.Collapsed;
                    g_HistoGraph3.Visibility = Visibility.Collapsed;
                    g_HistoGraph4.Visibility = Visibility.Collapsed;
                    g_HistoGraph5.Visibility = Visibility.Collapsed;
                    g_HistoGraph6.Visibility = Visibility.Collapsed;
                    g_HistoGraph7.Visibility = Visibility.Collapsed;
                    g_HistoGraph8.Visibility = Visibility.Collapsed;

                    // Set height and width of graph
                    g_HistoGraph1.Width = 400;
                    g_HistoGraph1.Height = 200;
                    break;

                // Two channels: graphs and labels 1 and 2 are visible. rect_gCh2 and rect_gCh3 are
                // shown, while rect_gCh1 and rect_gCh4 are collapsed.
                case 2:
                    // Show first and second, hide rest
                    rect_gCh1.Visibility = Visibility.Collapsed;
                    rect_gCh2.Visibility = Visibility.Visible;
                    rect_gCh3.Visibility = Visibility.Visible;
                    rect_gCh4.Visibility = Visibility.Collapsed;

                    l_ChGraph1.Visibility = Visibility.Visible;
                    l_ChGraph2.Visibility = Visibility.Visible;
                    l_ChGraph3.Visibility = Visibility.Collapsed;
                    l_ChGraph4.Visibility = Visibility.Collapsed;
                    l_ChGraph5.Visibility = Visibility.Collapsed;
                    l_ChGraph6.Visibility = Visibility.Collapsed;
                    l_ChGraph7.Visibility = Visibility.Collapsed;
                    l_ChGraph8.Visibility = Visibility.Collapsed;

                    g_HistoGraph1.Visibility = Visibility.Visible;
                    g_HistoGraph2.Visibility = Visibility.Visible;
                    g_HistoGraph3.Visibility = Visibility.Collapsed;
                    g_HistoGraph4.Visibility = Visibility.Collapsed;
                    g_HistoGraph5.Visibility = Visibility.Collapsed;
                    g_HistoGraph6.Visibility = Visibility.Collapsed;
                    g_HistoGraph7.Visibility = Visibility.Collapsed;
                    g_HistoGraph8.Visibility = Visibility.Collapsed;
                    // Thickness takes left, top, right and bottom. Graph 2 is placed 200 from the
                    // top of its container and its label 203 down, 3 lower than the graph, at left
                    // 10 against the graph's 50. The top offset differs by case (200 here, 102
                    // with four or eight channels), so each multi-channel case writes its own
                    // value.
                    g_HistoGraph2.Margin = new Thickness(50, 200, 0, 0);
                    l_ChGraph2.Margin = new Thickness(10, 203, 0, 0);

                    // Set height and width of graph
                    g_HistoGraph1.Width = 400;
                    // Each of the two graphs is 150 high, 50 less than the single-channel graph,
                    // and the width stays at 400.
                    g_HistoGraph1.Height = 150;
                    g_HistoGraph2.Width = 400;
                    g_HistoGraph2.Height = 150;

                    break;

                // Four channels: graphs and labels 1 to 4 are visible. rect_gCh2 to rect_gCh4 are
                // shown and rect_gCh1 stays collapsed.
                case 4:
                    // Show first, second, third and fourth, hide rest
                    rect_gCh1.Visibility = Visibility.Collapsed;
                    rect_gCh2.Visibility = Visibility.Visible;
                    rect_gCh3.Visibility = Visibility.Visible;
                    rect_gCh4.Visibility = Visibility.Visible;

                    l_ChGraph1.Visibility = Visibility.Visible;
                    l_ChGraph2.Visibility = Visibility.Visible;
                    l_ChGraph3.Visibility = Visibility.Visible;
                    l_ChGraph4.Visibility = Visibility.Visible;
                    l_ChGraph5.Visibility = Visibility.Collapsed;
                    l_ChGraph6.Visibility = Visibility.Collapsed;
                    l_ChGraph7.Visibility = Visibility.Collapsed;
                    l_ChGraph8.Visibility = Visibility.Collapsed;

                    g_HistoGraph1.Visibility = Visibility.Visible;
                    g_HistoGraph2.Visibility = Visibility.Visible;
                    g_HistoGraph3.Visibility = Visibility.Visible;
                    g_HistoGraph4.Visibility = Visibility.Visible;
                    g_HistoGraph5.Visibility = Visibility.Collapsed;
                    g_HistoGraph6.Visibility = Visibility.Collapsed;
                    g_HistoGraph7.Visibility = Visibility.Collapsed;
                    g_HistoGraph8.Visibility = Visibility.Collapsed;
                    // With four or eight channels, graph 2 moves up to a top offset of 102, which
                    // is 10 more than the 92 height set below. Its label moves to 104, now 2 below
                    // the graph's top edge instead of 3.
                    g_HistoGraph2.Margin = new Thickness(50, 102, 0, 0);
                    l_ChGraph2.Margin = new Thickness(10, 104, 0, 0);

                    // Set height and width of graph
                    g_HistoGraph1.Width = 400;
                    // All four graphs get the same 400 by 92 size. Graphs 3 and 4 have no margin
                    // set by this method, so their position is not changed here.
                    g_HistoGraph1.Height = 92;
                    g_HistoGraph2.Width = 400;
                    g_HistoGraph2.Height = 92;
                    g_HistoGraph3.Width = 400;
                    g_HistoGraph3.Height = 92;
                    g_HistoGraph4.Width = 400;
                    g_HistoGraph4.Height = 92;
                    break;

                // Eight channels show every graph, every label and all four rectangles. This is
                // the only case in which rect_gCh1 is visible.
                case 8:
                    // Show all
                    rect_gCh1.Visibility = Visibility.Visible;
                    rect_gCh2.Visibility = Visibility.Visible;
                    rect_gCh3.Visibility = Visibility.Visible;
                    rect_gCh4.Visibility = Visibility.Visible;

                    l_ChGraph1.Visibility = Visibility.Visible;
                    l_ChGraph2.Visibility = Visibility.Visible;
                    l_ChGraph3.Visibility = Visibility.Visible;
                    l_ChGraph4.Visibility = Visibility.Visible;
                    l_ChGraph5.Visibility = Visibility.Visible;
                    l_ChGraph6.Visibility = Visibility.Visible;
                    l_ChGraph7.Visibility = Visibility.Visible;
                    l_ChGraph8.Visibility = Visibility.Visible;

                    g_HistoGraph1.Visibility = Visibility.Visible;
                    g_HistoGraph2.Visibility = Visibility.Visible;
                    g_HistoGraph3.Visibility = Visibility.Visible;
                    g_HistoGraph4.Visibility = Visibility.Visible;
                    g_HistoGraph5.Visibility = Visibility.Visible;
                    g_HistoGraph6.Visibility = Visibility.Visible;
                    g_HistoGraph7.Visibility = Visibility.Visible;
                    g_HistoGraph8.Visibility = Visibility.Visible;
                    g_HistoGraph2.Margin = new Thickness(50, 102, 0, 0);
                    // The margins match the four-channel case, so moving between 4 and 8 channels
                    // leaves graph 2 and its label in place.
                    l_ChGraph2.Margin = new Thickness(10, 104, 0, 0);

                    // Set height and width of graph
                    g_HistoGraph1.Width = 200;
                    // The width halves from 400 to 200 while the height stays 92. Only graphs 1 to
                    // 4 are resized; graphs 5 to 8 become visible at whatever size they already
                    // have.
                    g_HistoGraph1.Height = 92;
                    g_HistoGraph2.Width = 200;
                    g_HistoGraph2.Height = 92;
                    g_HistoGraph3.Width = 200;
                    g_HistoGraph3.Height = 92;
                    g_HistoGraph4.Width = 200;
                    g_HistoGraph4.Height = 92;
                    break;

                // Counts of 3 and unlisted values change no visibility, size or margin, so the
                // graphs stay as the last handled count set them.
                case 3:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// On release of Space in the bit-rate field, this marks the event handled, which stops the
        /// routed KeyUp from reaching handlers further along the route, and sets the field's Text
        /// to an empty string. The whole Text is replaced rather than just the space, so any value
        /// typed before the space is lost as well.
        /// </summary>
        private void dud_BitRate_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Space is acted on. Releasing a digit, Enter or any other key leaves the event
            // unhandled and the text unchanged.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                dud_BitRate.Text = "";
            }
        }
    }
}
