/*
 * Fills and clears a grid of text cells that shows fifteen formatted SER values for each of up to
 * eight channels, reading channel counts, flags and values from a shared SharedVariables object. A
 * host must call SetSharedVariables before SetValues or UpdateDisplay, since both read the stored
 * object. SetValues first empties every value cell through ClearTable. It then adds one paragraph
 * per cell for each channel whose SERActive flag is set and whose index passes the
 * numberOfChannels tests. UpdateDisplay sets the channel header cells and the column span of the
 * SER element to match numberOfChannels, while ClearChannel blanks the fifteen cells of one
 * zero-based channel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using ZedGraph;
using System.CodeDom;

namespace OBSATIA.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for UC_SERtable.xaml
    /// </summary>
    public partial class UC_SERtable : UserControl
    {


        #region -------------------- Class Variables --------------------
        //
        private SharedVariables sharedVariables;
        /// <summary>
        /// Window reference handed in by SetSharedVariables together with the shared state.
        /// </summary>
        private MainWindow main;
        //<summary>The points collection that may hold one or more curves</summary>
        private PointPairList points = new PointPairList();
        System.Data.DataTable Table = new System.Data.DataTable();

        //
        #endregion -------------------- Class Variables --------------------

        public UC_SERtable()
        {
            // Builds the named elements declared in the XAML, including the Ch{n}Sym{k} value
            // cells, the ch2 to ch8 header cells and SER. Every other method here touches those
            // elements, so none of them may run before this constructor has completed.
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before SetValues or UpdateDisplay, which both read sharedVariables
        /// without a null check and would throw NullReferenceException while it is still unset. The
        /// ref modifier only changes how the argument is passed: the field takes the value present
        /// at call time, so assigning a new object to the caller's variable afterwards does not
        /// reach this control.
        /// </summary>
        public void SetSharedVariables(ref SharedVariables sharedVariables, MainWindow main)
        {
            this.sharedVariables = sharedVariables;
            this.main = main;
        }



        /// <summary>
        /// Empties all 120 value cells, 15 per channel for channels 1 to 8, whatever
        /// numberOfChannels or SERActive say. The ch header cells and SER are not touched. Calling
        /// it on a table that is already empty has no further effect, because clearing an empty
        /// Blocks collection changes nothing.
        /// </summary>
        public void ClearTable()
        {
            // Cell names follow Ch{channel}Sym{index}, where channel is one-based and index 0 to
            // 14 matches the second index of SERvalues, so ChnSymk displays SERvalues[n-1][k]; for
            // example Ch3Sym7 shows SERvalues[2][7].
            this.Ch1Sym0.Blocks.Clear();
            this.Ch1Sym1.Blocks.Clear();
            this.Ch1Sym2.Blocks.Clear();
            this.Ch1Sym3.Blocks.Clear();
            this.Ch1Sym4.Blocks.Clear();
            this.Ch1Sym5.Blocks.Clear();
            this.Ch1Sym6.Blocks.Clear();
            this.Ch1Sym7.Blocks.Clear();
            this.Ch1Sym8.Blocks.Clear();
            this.Ch1Sym9.Blocks.Clear();
            this.Ch1Sym10.Blocks.Clear();
            this.Ch1Sym11.Blocks.Clear();
            this.Ch1Sym12.Blocks.Clear();
            this.Ch1Sym13.Blocks.Clear();
            this.Ch1Sym14.Blocks.Clear();

            // Channel 2 cells; SetValues fills them from SERvalues[1] when numberOfChannels
            // exceeds 1.
            this.Ch2Sym0.Blocks.Clear();
            this.Ch2Sym1.Blocks.Clear();
            this.Ch2Sym2.Blocks.Clear();
            this.Ch2Sym3.Blocks.Clear();
            this.Ch2Sym4.Blocks.Clear();
            this.Ch2Sym5.Blocks.Clear();
            this.Ch2Sym6.Blocks.Clear();
            this.Ch2Sym7.Blocks.Clear();
            this.Ch2Sym8.Blocks.Clear();
            this.Ch2Sym9.Blocks.Clear();
            this.Ch2Sym10.Blocks.Clear();
            this.Ch2Sym11.Blocks.Clear();
            this.Ch2Sym12.Blocks.Clear();
            this.Ch2Sym13.Blocks.Clear();
            this.Ch2Sym14.Blocks.Clear();

            // Channel 3 cells; SetValues fills them from SERvalues[2] when numberOfChannels
            // exceeds 2.
            this.Ch3Sym0.Blocks.Clear();
            this.Ch3Sym1.Blocks.Clear();
            this.Ch3Sym2.Blocks.Clear();
            this.Ch3Sym3.Blocks.Clear();
            this.Ch3Sym4.Blocks.Clear();
            this.Ch3Sym5.Blocks.Clear();
            this.Ch3Sym6.Blocks.Clear();
            this.Ch3Sym7.Blocks.Clear();
            this.Ch3Sym8.Blocks.Clear();
            this.Ch3Sym9.Blocks.Clear();
            this.Ch3Sym10.Blocks.Clear();
            this.Ch3Sym11.Blocks.Clear();
            this.Ch3Sym12.Blocks.Clear();
            this.Ch3Sym13.Blocks.Clear();
            this.Ch3Sym14.Blocks.Clear();

            // Channel 4 cells, filled from SERvalues[3] under the same greater-than-2 test that
            // channel 3 uses.
            this.Ch4Sym0.Blocks.Clear();
            this.Ch4Sym1.Blocks.Clear();
            this.Ch4Sym2.Blocks.Clear();
            this.Ch4Sym3.Blocks.Clear();
            this.Ch4Sym4.Blocks.Clear();
            this.Ch4Sym5.Blocks.Clear();
            this.Ch4Sym6.Blocks.Clear();
            this.Ch4Sym7.Blocks.Clear();
            this.Ch4Sym8.Blocks.Clear();
            this.Ch4Sym9.Blocks.Clear();
            this.Ch4Sym10.Blocks.Clear();
            this.Ch4Sym11.Blocks.Clear();
            this.Ch4Sym12.Blocks.Clear();
            this.Ch4Sym13.Blocks.Clear();
            this.Ch4Sym14.Blocks.Clear();

            // Channels 5 to 8 below are filled by SetValues only when numberOfChannels exceeds 4,
            // from SERvalues[4] through SERvalues[7].
            this.Ch5Sym0.Blocks.Clear();
            this.Ch5Sym1.Blocks.Clear();
            this.Ch5Sym2.Blocks.Clear();
            this.Ch5Sym3.Blocks.Clear();
            this.Ch5Sym4.Blocks.Clear();
            this.Ch5Sym5.Blocks.Clear();
            this.Ch5Sym6.Blocks.Clear();
            this.Ch5Sym7.Blocks.Clear();
            this.Ch5Sym8.Blocks.Clear();
            this.Ch5Sym9.Blocks.Clear();
            this.Ch5Sym10.Blocks.Clear();
            this.Ch5Sym11.Blocks.Clear();
            this.Ch5Sym12.Blocks.Clear();
            this.Ch5Sym13.Blocks.Clear();
            this.Ch5Sym14.Blocks.Clear();

            this.Ch6Sym0.Blocks.Clear();
            this.Ch6Sym1.Blocks.Clear();
            this.Ch6Sym2.Blocks.Clear();
            this.Ch6Sym3.Blocks.Clear();
            this.Ch6Sym4.Blocks.Clear();
            this.Ch6Sym5.Blocks.Clear();
            this.Ch6Sym6.Blocks.Clear();
            this.Ch6Sym7.Blocks.Clear();
            this.Ch6Sym8.Blocks.Clear();
            this.Ch6Sym9.Blocks.Clear();
            this.Ch6Sym10.Blocks.Clear();
            this.Ch6Sym11.Blocks.Clear();
            this.Ch6Sym12.Blocks.Clear();
            this.Ch6Sym13.Blocks.Clear();
            this.Ch6Sym14.Blocks.Clear();

            this.Ch7Sym0.Blocks.Clear();
            this.Ch7Sym1.Blocks.Clear();
            this.Ch7Sym2.Blocks.Clear();
            this.Ch7Sym3.Blocks.Clear();
            this.Ch7Sym4.Blocks.Clear();
            this.Ch7Sym5.Blocks.Clear();
            this.Ch7Sym6.Blocks.Clear();
            this.Ch7Sym7.Blocks.Clear();
            this.Ch7Sym8.Blocks.Clear();
            this.Ch7Sym9.Blocks.Clear();
            this.Ch7Sym10.Blocks.Clear();
            this.Ch7Sym11.Blocks.Clear();
            this.Ch7Sym12.Blocks.Clear();
            this.Ch7Sym13.Blocks.Clear();
            this.Ch7Sym14.Blocks.Clear();

            this.Ch8Sym0.Blocks.Clear();
            this.Ch8Sym1.Blocks.Clear();
            this.Ch8Sym2.Blocks.Clear();
            this.Ch8Sym3.Blocks.Clear();
            this.Ch8Sym4.Blocks.Clear();
            this.Ch8Sym5.Blocks.Clear();
            this.Ch8Sym6.Blocks.Clear();
            this.Ch8Sym7.Blocks.Clear();
            this.Ch8Sym8.Blocks.Clear();
            this.Ch8Sym9.Blocks.Clear();
            this.Ch8Sym10.Blocks.Clear();
            this.Ch8Sym11.Blocks.Clear();
            this.Ch8Sym12.Blocks.Clear();
            this.Ch8Sym13.Blocks.Clear();
            this.Ch8Sym14.Blocks.Clear();

        }


        /// <summary>
        /// Redraws every value cell from sharedVariables.SERvalues. Each cell receives a new
        /// Paragraph appended to its Blocks, so the table is cleared first and a second call
        /// replaces the text instead of stacking it. A channel stays blank when its SERActive flag
        /// is false or its numberOfChannels test fails. For each channel that is displayed,
        /// SERvalues must hold at least 15 entries, and SERActive must have an entry at every index
        /// that is checked.
        /// </summary>
        public void SetValues()
        {
            // Without this reset, values from the previous call would remain above the new ones,
            // and channels that have since become inactive would keep their old numbers.
            this.ClearTable();

            // Channel 1 is gated only by its SERActive flag, with no numberOfChannels test, so its
            // row is filled at any channel count whenever SERActive[0] is true.
            if (sharedVariables.SERActive[0])
            {
                // The "#,##0" format groups thousands with the current culture's separator and
                // shows no decimals, rounding any fractional part away. Under a culture that
                // groups with commas, 1234567 becomes "1,234,567", 1234.6 becomes "1,235", 0
                // becomes "0" and -1500 becomes "-1,500".
                this.Ch1Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][0].ToString("#,##0"))));
                this.Ch1Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][1].ToString("#,##0"))));
                this.Ch1Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][2].ToString("#,##0"))));
                this.Ch1Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][3].ToString("#,##0"))));
                this.Ch1Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][4].ToString("#,##0"))));
                this.Ch1Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][5].ToString("#,##0"))));
                this.Ch1Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][6].ToString("#,##0"))));
                this.Ch1Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][7].ToString("#,##0"))));
                this.Ch1Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][8].ToString("#,##0"))));
                this.Ch1Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][9].ToString("#,##0"))));
                this.Ch1Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][10].ToString("#,##0"))));
                this.Ch1Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][11].ToString("#,##0"))));
                this.Ch1Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][12].ToString("#,##0"))));
                this.Ch1Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][13].ToString("#,##0"))));
                this.Ch1Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[0][14].ToString("#,##0"))));
            }

            // Channel 2 appears only when numberOfChannels exceeds 1, which covers the 2, 4 and 8
            // layouts that UpdateDisplay handles. The inner SERActive check is evaluated only
            // after the count test passes, so SERActive[1] is not read in a one-channel setup.
            if (sharedVariables.numberOfChannels > 1)
            {
                if (sharedVariables.SERActive[1])
                {
                    // The second index runs 0 to 14 in step with the Sym suffix, so Ch2Sym14 shows
                    // SERvalues[1][14].
                    this.Ch2Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][0].ToString("#,##0"))));
                    this.Ch2Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][1].ToString("#,##0"))));
                    this.Ch2Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][2].ToString("#,##0"))));
                    this.Ch2Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][3].ToString("#,##0"))));
                    this.Ch2Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][4].ToString("#,##0"))));
                    this.Ch2Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][5].ToString("#,##0"))));
                    this.Ch2Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][6].ToString("#,##0"))));
                    this.Ch2Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][7].ToString("#,##0"))));
                    this.Ch2Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][8].ToString("#,##0"))));
                    this.Ch2Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][9].ToString("#,##0"))));
                    this.Ch2Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][10].ToString("#,##0"))));
                    this.Ch2Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][11].ToString("#,##0"))));
                    this.Ch2Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][12].ToString("#,##0"))));
                    this.Ch2Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][13].ToString("#,##0"))));
                    this.Ch2Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[1][14].ToString("#,##0"))));
                }
            }

            // Channel 3 requires more than two channels before SERActive[2] is looked at.
            if (sharedVariables.numberOfChannels > 2)
            {
                if (sharedVariables.SERActive[2])
                {
                    // Outer index 2 is channel 3 in the cell names.
                    this.Ch3Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][0].ToString("#,##0"))));
                    this.Ch3Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][1].ToString("#,##0"))));
                    this.Ch3Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][2].ToString("#,##0"))));
                    this.Ch3Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][3].ToString("#,##0"))));
                    this.Ch3Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][4].ToString("#,##0"))));
                    this.Ch3Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][5].ToString("#,##0"))));
                    this.Ch3Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][6].ToString("#,##0"))));
                    this.Ch3Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][7].ToString("#,##0"))));
                    this.Ch3Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][8].ToString("#,##0"))));
                    this.Ch3Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][9].ToString("#,##0"))));
                    this.Ch3Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][10].ToString("#,##0"))));
                    this.Ch3Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][11].ToString("#,##0"))));
                    this.Ch3Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][12].ToString("#,##0"))));
                    this.Ch3Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][13].ToString("#,##0"))));
                    this.Ch3Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[2][14].ToString("#,##0"))));
                }
            }

            // Channel 4 uses the same greater-than-2 test as channel 3. With numberOfChannels of 3
            // or more, both index 2 and index 3 of SERActive and SERvalues are read, each still
            // subject to its own flag.
            if (sharedVariables.numberOfChannels > 2)
            {
                if (sharedVariables.SERActive[3])
                {
                    // Outer index 3 is channel 4 in the cell names.
                    this.Ch4Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][0].ToString("#,##0"))));
                    this.Ch4Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][1].ToString("#,##0"))));
                    this.Ch4Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][2].ToString("#,##0"))));
                    this.Ch4Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][3].ToString("#,##0"))));
                    this.Ch4Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][4].ToString("#,##0"))));
                    this.Ch4Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][5].ToString("#,##0"))));
                    this.Ch4Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][6].ToString("#,##0"))));
                    this.Ch4Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][7].ToString("#,##0"))));
                    this.Ch4Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][8].ToString("#,##0"))));
                    this.Ch4Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][9].ToString("#,##0"))));
                    this.Ch4Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][10].ToString("#,##0"))));
                    this.Ch4Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][11].ToString("#,##0"))));
                    this.Ch4Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][12].ToString("#,##0"))));
                    this.Ch4Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][13].ToString("#,##0"))));
                    this.Ch4Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[3][14].ToString("#,##0"))));
                }
            }

            // Channels 5 to 8 share the greater-than-4 test, so they appear as a group. With
            // numberOfChannels of 4 none of their flags or values is read; with 8 all four are,
            // each still subject to its own SERActive flag.
            if (sharedVariables.numberOfChannels > 4)
            {
                if (sharedVariables.SERActive[4])
                {
                    // Outer index 4 is channel 5, the first of the rows gated by more than four
                    // channels.
                    this.Ch5Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][0].ToString("#,##0"))));
                    this.Ch5Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][1].ToString("#,##0"))));
                    this.Ch5Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][2].ToString("#,##0"))));
                    this.Ch5Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][3].ToString("#,##0"))));
                    this.Ch5Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][4].ToString("#,##0"))));
                    this.Ch5Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][5].ToString("#,##0"))));
                    this.Ch5Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][6].ToString("#,##0"))));
                    this.Ch5Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][7].ToString("#,##0"))));
                    this.Ch5Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][8].ToString("#,##0"))));
                    this.Ch5Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][9].ToString("#,##0"))));
                    this.Ch5Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][10].ToString("#,##0"))));
                    this.Ch5Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][11].ToString("#,##0"))));
                    this.Ch5Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][12].ToString("#,##0"))));
                    this.Ch5Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][13].ToString("#,##0"))));
                    this.Ch5Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[4][14].ToString("#,##0"))));
                }
            }

            // Same greater-than-4 test as channel 5; reads SERActive[5] and fills the Ch6 cells
            // from SERvalues[5].
            if (sharedVariables.numberOfChannels > 4)
            {
                if (sharedVariables.SERActive[5])
                {
                    this.Ch6Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][0].ToString("#,##0"))));
                    this.Ch6Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][1].ToString("#,##0"))));
                    this.Ch6Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][2].ToString("#,##0"))));
                    this.Ch6Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][3].ToString("#,##0"))));
                    this.Ch6Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][4].ToString("#,##0"))));
                    this.Ch6Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][5].ToString("#,##0"))));
                    this.Ch6Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][6].ToString("#,##0"))));
                    this.Ch6Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][7].ToString("#,##0"))));
                    this.Ch6Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][8].ToString("#,##0"))));
                    this.Ch6Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][9].ToString("#,##0"))));
                    this.Ch6Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][10].ToString("#,##0"))));
                    this.Ch6Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][11].ToString("#,##0"))));
                    this.Ch6Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][12].ToString("#,##0"))));
                    this.Ch6Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][13].ToString("#,##0"))));
                    this.Ch6Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[5][14].ToString("#,##0"))));
                }
            }

            // Same greater-than-4 test; reads SERActive[6] and fills the Ch7 cells from
            // SERvalues[6].
            if (sharedVariables.numberOfChannels > 4)
            {
                if (sharedVariables.SERActive[6])
                {
                    this.Ch7Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][0].ToString("#,##0"))));
                    this.Ch7Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][1].ToString("#,##0"))));
                    this.Ch7Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][2].ToString("#,##0"))));
                    this.Ch7Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][3].ToString("#,##0"))));
                    this.Ch7Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][4].ToString("#,##0"))));
                    this.Ch7Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][5].ToString("#,##0"))));
                    this.Ch7Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][6].ToString("#,##0"))));
                    this.Ch7Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][7].ToString("#,##0"))));
                    this.Ch7Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][8].ToString("#,##0"))));
                    this.Ch7Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][9].ToString("#,##0"))));
                    this.Ch7Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][10].ToString("#,##0"))));
                    this.Ch7Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][11].ToString("#,##0"))));
                    this.Ch7Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][12].ToString("#,##0"))));
                    this.Ch7Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][13].ToString("#,##0"))));
                    this.Ch7Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[6][14].ToString("#,##0"))));
                }
            }

            // Last channel, same greater-than-4 test; reads SERActive[7] and fills the Ch8 cells
            // from SERvalues[7].
            if (sharedVariables.numberOfChannels > 4)
            {
                if (sharedVariables.SERActive[7])
                {
                    this.Ch8Sym0.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][0].ToString("#,##0"))));
                    this.Ch8Sym1.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][1].ToString("#,##0"))));
                    this.Ch8Sym2.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][2].ToString("#,##0"))));
                    this.Ch8Sym3.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][3].ToString("#,##0"))));
                    this.Ch8Sym4.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][4].ToString("#,##0"))));
                    this.Ch8Sym5.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][5].ToString("#,##0"))));
                    this.Ch8Sym6.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][6].ToString("#,##0"))));
                    this.Ch8Sym7.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][7].ToString("#,##0"))));
                    this.Ch8Sym8.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][8].ToString("#,##0"))));
                    this.Ch8Sym9.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][9].ToString("#,##0"))));
                    this.Ch8Sym10.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][10].ToString("#,##0"))));
                    this.Ch8Sym11.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][11].ToString("#,##0"))));
                    this.Ch8Sym12.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][12].ToString("#,##0"))));
                    this.Ch8Sym13.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][13].ToString("#,##0"))));
                    this.Ch8Sym14.Blocks.Add(new Paragraph(new Run(sharedVariables.SERvalues[7][14].ToString("#,##0"))));
                }
            }
        }

        /// <summary>
        /// Empties the fifteen cells of a single channel, where channel is zero-based: 0 clears
        /// Ch1Sym0 to Ch1Sym14 and 7 clears Ch8Sym0 to Ch8Sym14. Values outside 0 to 7 match no
        /// case and leave the table unchanged without raising an error. Unlike SetValues, it reads
        /// nothing from sharedVariables, so it does not depend on SetSharedVariables having been
        /// called.
        /// </summary>
        public void ClearChannel(int channel)
        {
            // Case labels use the same zero-based index as SERActive and SERvalues, one below the
            // digit in the cell names.
            switch (channel)
            {
                case 0:
                    // Same cells as the Ch1 block of ClearTable, cleared on their own.
                    this.Ch1Sym0.Blocks.Clear();
                    this.Ch1Sym1.Blocks.Clear();
                    this.Ch1Sym2.Blocks.Clear();
                    this.Ch1Sym3.Blocks.Clear();
                    this.Ch1Sym4.Blocks.Clear();
                    this.Ch1Sym5.Blocks.Clear();
                    this.Ch1Sym6.Blocks.Clear();
                    this.Ch1Sym7.Blocks.Clear();
                    this.Ch1Sym8.Blocks.Clear();
                    this.Ch1Sym9.Blocks.Clear();
                    this.Ch1Sym10.Blocks.Clear();
                    this.Ch1Sym11.Blocks.Clear();
                    this.Ch1Sym12.Blocks.Clear();
                    this.Ch1Sym13.Blocks.Clear();
                    this.Ch1Sym14.Blocks.Clear();
                    break;
                case 1:
                    this.Ch2Sym0.Blocks.Clear();
                    this.Ch2Sym1.Blocks.Clear();
                    this.Ch2Sym2.Blocks.Clear();
                    this.Ch2Sym3.Blocks.Clear();
                    this.Ch2Sym4.Blocks.Clear();
                    this.Ch2Sym5.Blocks.Clear();
                    this.Ch2Sym6.Blocks.Clear();
                    this.Ch2Sym7.Blocks.Clear();
                    this.Ch2Sym8.Blocks.Clear();
                    this.Ch2Sym9.Blocks.Clear();
                    this.Ch2Sym10.Blocks.Clear();
                    this.Ch2Sym11.Blocks.Clear();
                    this.Ch2Sym12.Blocks.Clear();
                    this.Ch2Sym13.Blocks.Clear();
                    this.Ch2Sym14.Blocks.Clear();
                    break;
                case 2:
                    this.Ch3Sym0.Blocks.Clear();
                    this.Ch3Sym1.Blocks.Clear();
                    this.Ch3Sym2.Blocks.Clear();
                    this.Ch3Sym3.Blocks.Clear();
                    this.Ch3Sym4.Blocks.Clear();
                    this.Ch3Sym5.Blocks.Clear();
                    this.Ch3Sym6.Blocks.Clear();
                    this.Ch3Sym7.Blocks.Clear();
                    this.Ch3Sym8.Blocks.Clear();
                    this.Ch3Sym9.Blocks.Clear();
                    this.Ch3Sym10.Blocks.Clear();
                    this.Ch3Sym11.Blocks.Clear();
                    this.Ch3Sym12.Blocks.Clear();
                    this.Ch3Sym13.Blocks.Clear();
                    this.Ch3Sym14.Blocks.Clear();
                    break;
                case 3:
                    this.Ch4Sym0.Blocks.Clear();
                    this.Ch4Sym1.Blocks.Clear();
                    this.Ch4Sym2.Blocks.Clear();
                    this.Ch4Sym3.Blocks.Clear();
                    this.Ch4Sym4.Blocks.Clear();
                    this.Ch4Sym5.Blocks.Clear();
                    this.Ch4Sym6.Blocks.Clear();
                    this.Ch4Sym7.Blocks.Clear();
                    this.Ch4Sym8.Blocks.Clear();
                    this.Ch4Sym9.Blocks.Clear();
                    this.Ch4Sym10.Blocks.Clear();
                    this.Ch4Sym11.Blocks.Clear();
                    this.Ch4Sym12.Blocks.Clear();
                    this.Ch4Sym13.Blocks.Clear();
                    this.Ch4Sym14.Blocks.Clear();
                    break;
                case 4:
                    this.Ch5Sym0.Blocks.Clear();
                    this.Ch5Sym1.Blocks.Clear();
                    this.Ch5Sym2.Blocks.Clear();
                    this.Ch5Sym3.Blocks.Clear();
                    this.Ch5Sym4.Blocks.Clear();
                    this.Ch5Sym5.Blocks.Clear();
                    this.Ch5Sym6.Blocks.Clear();
                    this.Ch5Sym7.Blocks.Clear();
                    this.Ch5Sym8.Blocks.Clear();
                    this.Ch5Sym9.Blocks.Clear();
                    this.Ch5Sym10.Blocks.Clear();
                    this.Ch5Sym11.Blocks.Clear();
                    this.Ch5Sym12.Blocks.Clear();
                    this.Ch5Sym13.Blocks.Clear();
                    this.Ch5Sym14.Blocks.Clear();
                    break;
                case 5:
                    this.Ch6Sym0.Blocks.Clear();
                    this.Ch6Sym1.Blocks.Clear();
                    this.Ch6Sym2.Blocks.Clear();
                    this.Ch6Sym3.Blocks.Clear();
                    this.Ch6Sym4.Blocks.Clear();
                    this.Ch6Sym5.Blocks.Clear();
                    this.Ch6Sym6.Blocks.Clear();
                    this.Ch6Sym7.Blocks.Clear();
                    this.Ch6Sym8.Blocks.Clear();
                    this.Ch6Sym9.Blocks.Clear();
                    this.Ch6Sym10.Blocks.Clear();
                    this.Ch6Sym11.Blocks.Clear();
                    this.Ch6Sym12.Blocks.Clear();
                    this.Ch6Sym13.Blocks.Clear();
                    this.Ch6Sym14.Blocks.Clear();
                    break;
                case 6:
                    this.Ch7Sym0.Blocks.Clear();
                    this.Ch7Sym1.Blocks.Clear();
                    this.Ch7Sym2.Blocks.Clear();
                    this.Ch7Sym3.Blocks.Clear();
                    this.Ch7Sym4.Blocks.Clear();
                    this.Ch7Sym5.Blocks.Clear();
                    this.Ch7Sym6.Blocks.Clear();
                    this.Ch7Sym7.Blocks.Clear();
                    this.Ch7Sym8.Blocks.Clear();
                    this.Ch7Sym9.Blocks.Clear();
                    this.Ch7Sym10.Blocks.Clear();
                    this.Ch7Sym11.Blocks.Clear();
                    this.Ch7Sym12.Blocks.Clear();
                    this.Ch7Sym13.Blocks.Clear();
                    this.Ch7Sym14.Blocks.Clear();
                    break;
                // Highest handled index; there is no default branch, so any larger number falls
                // through without effect.
                case 7:
                    this.Ch8Sym0.Blocks.Clear();
                    this.Ch8Sym1.Blocks.Clear();
                    this.Ch8Sym2.Blocks.Clear();
                    this.Ch8Sym3.Blocks.Clear();
                    this.Ch8Sym4.Blocks.Clear();
                    this.Ch8Sym5.Blocks.Clear();
                    this.Ch8Sym6.Blocks.Clear();
                    this.Ch8Sym7.Blocks.Clear();
                    this.Ch8Sym8.Blocks.Clear();
                    this.Ch8Sym9.Blocks.Clear();
                    this.Ch8Sym10.Blocks.Clear();
                    this.Ch8Sym11.Blocks.Clear();
                    this.Ch8Sym12.Blocks.Clear();
                    this.Ch8Sym13.Blocks.Clear();
                    this.Ch8Sym14.Blocks.Clear();
                    break;
            }
        }

        /// <summary>
        /// Sets the channel header cells and the column span of SER for the current
        /// numberOfChannels. Only 1, 2, 4 and 8 are handled; any other count, such as 3, matches no
        /// case and leaves headers and span as they were. The ch1 header is never written here.
        /// Every header from ch2 to ch8 is cleared before it may be refilled, so repeated calls do
        /// not stack labels.
        /// </summary>
        public void UpdateDisplay()
        { 
            // Reads sharedVariables, so SetSharedVariables must have been called first.
            switch (sharedVariables.numberOfChannels)
            {
                case 1:
                    // All headers from ch2 to ch8 are emptied, so labels left over from a larger
                    // earlier layout disappear.
                    this.ch2.Blocks.Clear();
                    this.ch3.Blocks.Clear();
                    this.ch4.Blocks.Clear();
                    this.ch5.Blocks.Clear();
                    this.ch6.Blocks.Clear();
                    this.ch7.Blocks.Clear();
                    this.ch8.Blocks.Clear();
                    // In every case the span equals the channel count plus one; here 1 + 1 = 2.
                    this.SER.ColumnSpan = 2;
                    break;
                // Two channels: only ch2 gets a label, ch3 to ch8 are blanked, and SER spans 2 + 1
                // = 3 columns.
                case 2:
                    this.ch2.Blocks.Clear();
                    // Each label is added right after its own Clear, so it appears exactly once
                    // however often UpdateDisplay runs.
                    this.ch2.Blocks.Add(new Paragraph(new Run("Ch2")));
                    this.ch3.Blocks.Clear();
                    this.ch4.Blocks.Clear();
                    this.ch5.Blocks.Clear();
                    this.ch6.Blocks.Clear();
                    this.ch7.Blocks.Clear();
                    this.ch8.Blocks.Clear();
                    this.SER.ColumnSpan = 3;
                    break;
                // Four channels label ch2 to ch4 and blank ch5 to ch8. This matches SetValues,
                // which fills channels 5 to 8 only when more than four channels are configured.
                case 4:
                    this.ch2.Blocks.Clear();
                    this.ch2.Blocks.Add(new Paragraph(new Run("Ch2")));
                    this.ch3.Blocks.Clear();
                    this.ch3.Blocks.Add(new Paragraph(new Run("Ch3")));
                    this.ch4.Blocks.Clear();
                    this.ch4.Blocks.Add(new Paragraph(new Run("Ch4")));
                    this.ch5.Blocks.Clear();
                    this.ch6.Blocks.Clear();
                    this.ch7.Blocks.Clear();
                    this.ch8.Blocks.Clear();
                    // 4 + 1 = 5 columns.
                    this.SER.ColumnSpan = 5;
                    break;
                // Eight channels label every header from ch2 to ch8.
                case 8:
                    this.ch2.Blocks.Clear();
                    this.ch2.Blocks.Add(new Paragraph(new Run("Ch2")));
                    this.ch3.Blocks.Clear();
                    this.ch3.Blocks.Add(new Paragraph(new Run("Ch3")));
                    this.ch4.Blocks.Clear();
                    this.ch4.Blocks.Add(new Paragraph(new Run("Ch4")));
                    this.ch5.Blocks.Clear();
                    this.ch5.Blocks.Add(new Paragraph(new Run("Ch5")));
                    this.ch6.Blocks.Clear();
                    this.ch6.Blocks.Add(new Paragraph(new Run("Ch6")));
                    this.ch7.Blocks.Clear();
                    this.ch7.Blocks.Add(new Paragraph(new Run("Ch7")));
                    this.ch8.Blocks.Clear();
                    this.ch8.Blocks.Add(new Paragraph(new Run("Ch8")));
                    // 8 + 1 = 9 columns.
                    this.SER.ColumnSpan = 9;
                    break;
            }



        }



    }
}
