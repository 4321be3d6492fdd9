/*
 * Keeps the main window's Apply button and controls in step with whether the on-screen test
 * settings still match the values stored in SharedVariables. The constructor creates the shared
 * state and starts its tracers, hosts ZedGraph controls inside WindowsFormsHost elements (one
 * BER/SNR graph and one histogram per channel), wires the change handlers and starts the monitor
 * thread. Both change handlers compare the GUI against sharedVariables. On a difference, a 500 ms
 * DispatcherTimer blinks the Apply button and the GUI is disabled. When everything matches, the
 * timer stops and the GUI is enabled again. Both handlers do nothing while not connected.
 */
using System;
using System.Data.OleDb;
using System.Net.Cache;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using MessageBox = System.Windows.MessageBox;

using OBSATIA.Feature_UserControls;
using Xceed.Wpf.Toolkit;
using Separator = System.Windows.Controls.Separator;
using SERTableGui = OBSATIA.Feature_UserControls.UC_SERtable;





namespace OBSATIA
{
    public partial class MainWindow : Window
    {
        #region Version, events and shared variables

        public const string ReleaseVersion = "1.1";
        public const string SvnRevision = "5";

        /// <summary>
        /// Joins the release version with the first run of digits found in SvnRevision, so "1.1"
        /// and "5" give "1.1.r5"; if SvnRevision held no digits, Match.Value is empty and the
        /// result ends in ".r".
        /// </summary>
        public static string VersionAndRevision
        {
            get
            {
                Regex rx = new Regex(@"[0-9]+");
                return ReleaseVersion + ".r" + rx.Match(SvnRevision).Value;
            }
        }

        /// <summary>
        /// Returns only the first run of digits in SvnRevision; the constructor copies this into
        /// sharedVariables.SVNRev.
        /// </summary>
        public static string SVNRevision
        {
            get
            {
                Regex rx = new Regex(@"[0-9]+");
                return rx.Match(SvnRevision).Value;
            }
        }

        public delegate void ClockConfig();

        /// <summary>
        /// The constructor subscribes MainWindow_ClockConfig_Changed to this event.
        /// </summary>
        public event ClockConfig ClockConfig_Changed;


        /// <summary>
        /// Created in the constructor; it holds the connection status and the applied configuration
        /// that both change handlers compare the GUI against.
        /// </summary>
        private SharedVariables sharedVariables;

        #endregion

        #region Graphs

        ZedGraph.ZedGraphControl BERSNRGraph;
        System.Windows.Forms.Integration.WindowsFormsHost BERSNRhost;
        /// <summary>
        /// Sized by sharedVariables.numberOfChannels, but the constructor attaches indices 0 to 7
        /// to fixed grids, so the channel count must be at least 8.
        /// </summary>
        ZedGraph.ZedGraphControl[] Histogramgraph;
        System.Windows.Forms.Integration.WindowsFormsHost[] Histogramhost;

        GraphManager BERSNRgraphManager;
        public GraphManager[] HistogramgraphManager;
        UC_SERtable uc_SERtable;

        ZedGraph.PointPairList points = new ZedGraph.PointPairList();

        #endregion

        #region Classes
        About about = new About();
        #endregion

        #region Variables

        int Divider = 0;

        Thread th_Monitor;

        private bool ConfigurationLoaded;
        
        /// <summary>
        /// Ticks every 500 ms while enabled and toggles the Apply button's look; it is enabled only
        /// while the GUI differs from the applied configuration.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer tm_ApplyButton = new System.Windows.Threading.DispatcherTimer();

        //Bit Rates
        private double dud_BitRate_Minimum = 1.120;
        private double dud_BitRate_Maximum = 29.88;


        #endregion

        #region GUI
        public MainWindow()
        {
            InitializeComponent();

            // The target IP is restored from the saved application settings before the shared
            // state exists.
            tb_IP.Text = OBSATIA.Properties.Settings.Default.IP;

            sharedVariables = new SharedVariables();
            sharedVariables.StartTracers();

            sharedVariables.GUIRev = 2.0;
            // GUIRev is formatted with "0.0", so 2.0 shows as "2.0" in the title.
            this.Title = " ZENBERIO-400 GUI v" + sharedVariables.GUIRev.ToString("0.0") ;
            sharedVariables.SVNRev = SVNRevision;

            sharedVariables.applyDialog = UC_WaitDialog;





            tm_ApplyButton.Tick += Tm_ApplyButton_Tick;
            // The timer starts disabled, so the Apply button does not blink until a handler finds
            // a difference.
            tm_ApplyButton.Interval = new TimeSpan(0, 0, 0, 0, 500);

            tm_ApplyButton.IsEnabled = false;

            //Taps Init
            cb_Advanced_Checked(null, null);

            //------------------------------Init Graphs-------------------------------------

            //BER/SNR Graph
            BERSNRGraph = new ZedGraph.ZedGraphControl();
            BERSNRhost = new System.Windows.Forms.Integration.WindowsFormsHost();
            BERSNRhost.Child = BERSNRGraph;
            // The BER/SNR manager receives the channel count, while each histogram manager below
            // receives a count of 1 and is set up with InitHistogramSingle.
            BERSNRgraphManager = new GraphManager(ref BERSNRGraph, sharedVariables.numberOfChannels);

            //SEr Taps
            uc_SERtable = new UC_SERtable();


            //Histogram
            Histogramgraph = new ZedGraph.ZedGraphControl[sharedVariables.numberOfChannels];
            Histogramhost = new System.Windows.Forms.Integration.WindowsFormsHost[sharedVariables.numberOfChannels];
            HistogramgraphManager = new GraphManager[sharedVariables.numberOfChannels];

            for (int i = 0; i < sharedVariables.numberOfChannels; i++)
            {
                Histogramhost[i] = new System.Windows.Forms.Integration.WindowsFormsHost();
                Histogramgraph[i] = new ZedGraph.ZedGraphControl();
                Histogramhost[i].Child = Histogramgraph[i];
                HistogramgraphManager[i] = new GraphManager(ref Histogramgraph[i], 1);
                HistogramgraphManager[i].InitHistogramSingle();
            }

            //Always in the back
            g_BERSNRGraph.Children.Add(BERSNRhost);
            BERSNRGraph.SendToBack();

            g_SER.Children.Add(uc_SERtable);

            // Histogram hosts are placed by fixed index, one per grid from g_HistoGraph1 to
            // g_HistoGraph8.
            g_HistoGraph1.Children.Add(Histogramhost[0]);
            Histogramgraph[0].SendToBack();

            g_HistoGraph2.Children.Add(Histogramhost[1]);
            Histogramgraph[1].SendToBack();

            g_HistoGraph3.Children.Add(Histogramhost[2]);
            Histogramgraph[2].SendToBack();

            g_HistoGraph4.Children.Add(Histogramhost[3]);
            Histogramgraph[3].SendToBack();

            g_HistoGraph5.Children.Add(Histogramhost[4]);
            Histogramgraph[4].SendToBack();

            g_HistoGraph6.Children.Add(Histogramhost[5]);
            Histogramgraph[5].SendToBack();

            g_HistoGraph7.Children.Add(Histogramhost[6]);
            Histogramgraph[6].SendToBack();

            g_HistoGraph8.Children.Add(Histogramhost[7]);
            Histogramgraph[7].SendToBack();

            // The shared state is handed on only after every graph and host exists, and the
            // all-channels box is checked afterwards.
            SetSharedVariables(ref sharedVariables);
            cb_ChAll.IsChecked = true;

            ClockConfig_Changed += MainWindow_ClockConfig_Changed;

             // All nine configuration controls, including the "All" one, share one handler, which
             // re-checks all eight per-channel controls whichever one raised the event.
             uc_BertConfig1.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
             uc_BertConfig2.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            uc_BertConfig3.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            uc_BertConfig4.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            uc_BertConfig5.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            uc_BertConfig6.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            uc_BertConfig7.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            uc_BertConfig8.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            uc_BertConfigAll.CTLEValue_Changed += Uc_BertConfig_CTLEValue_Changed;
            
            // The monitor thread is started last, once the controls, graphs and shared state are
            // ready.
            InitThreads();

        }


        /// <summary>
        /// Any running monitor thread is stopped first, so only one exists; it is marked background
        /// so it does not keep the process alive when the window closes.
        /// </summary>
        public void InitThreads()
        {
            StopThreads();

            th_Monitor = new Thread(() => { Monitor(); }) { IsBackground = true }; th_Monitor.Start();

        }

        /// <summary>
        /// th_Monitor is null until InitThreads has run once, and Abort is called only on a live
        /// thread.
        /// </summary>
        public void StopThreads()
        {
            if (th_Monitor != null)
                if (th_Monitor.IsAlive)
                    th_Monitor.Abort();

        }

        /// <summary>
        /// Compares each channel's CTLE value and DSP mode with sharedVariables entries 0 to 7,
        /// then the global settings; only when all of them match is the Apply button reset and the
        /// GUI re-enabled.
        /// </summary>
        private void Uc_BertConfig_CTLEValue_Changed()
        {

            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

            if ((uc_BertConfig1.CTLEValue == sharedVariables.CTLEValue[0]) &&
                (uc_BertConfig2.CTLEValue == sharedVariables.CTLEValue[1]) &&
                (uc_BertConfig3.CTLEValue == sharedVariables.CTLEValue[2]) &&
                (uc_BertConfig4.CTLEValue == sharedVariables.CTLEValue[3]) &&
                (uc_BertConfig5.CTLEValue == sharedVariables.CTLEValue[4]) &&
                (uc_BertConfig6.CTLEValue == sharedVariables.CTLEValue[5]) &&
                (uc_BertConfig7.CTLEValue == sharedVariables.CTLEValue[6]) &&
                (uc_BertConfig8.CTLEValue == sharedVariables.CTLEValue[7]) &&
                (uc_BertConfig1.DSPMode == sharedVariables.DSPMode[0]) &&

                (uc_BertConfig2.DSPMode == sharedVariables.DSPMode[1]) &&
                (uc_BertConfig3.DSPMode == sharedVariables.DSPMode[2]) &&
                (uc_BertConfig4.DSPMode == sharedVariables.DSPMode[3]) &&
                (uc_BertConfig5.DSPMode == sharedVariables.DSPMode[4]) &&
                (uc_BertConfig6.DSPMode == sharedVariables.DSPMode[5]) &&
                (uc_BertConfig7.DSPMode == sharedVariables.DSPMode[6]) &&
                (uc_BertConfig8.DSPMode == sharedVariables.DSPMode[7]))
            {
                //All values equal
                double temp = 0;
                // Text that fails to parse leaves temp at 0, so the line-rate check below passes
                // only if lineRate is also 0.
                double.TryParse(dud_BitRate.Text, out temp);

                // Check boxes map unchecked to 0 and checked or indeterminate to 1; the clock
                // source is inverted, with External checked giving 0 and anything else giving 1.
                if ((int)sharedVariables.EyeMode == cb_eyeMode.SelectedIndex)
                    if (sharedVariables.PreCoding == (cbx_PreCoding.IsChecked == false ? 0 : 1))
                        if (sharedVariables.GrayMapping == (cbx_GrayMapping.IsChecked == false ? 0 : 1))
                            if (sharedVariables.FECEnable == (cbx_FEC.IsChecked == false ? 0 : 1))
                                if (sharedVariables.ClockSource == (cbxExternal.IsChecked == true ? 0 : 1))
                                    if (sharedVariables.FECType == cb_FECType.SelectedIndex)
                                        if (sharedVariables.lineRate == temp)
                                        {
                                            //Same config.... nothing to do
                                            bt_Apply.Foreground = Brushes.Transparent;
                                            bt_Apply.FontWeight = FontWeights.Regular;
                                            tm_ApplyButton.IsEnabled = false;

                                            DisableGui(false);

                                            return;
                                        }

             }
             else
             {
                // A per-channel difference starts the blinking and disables the GUI, but the BERT
                // configuration group stays enabled so the user can keep editing.
                tm_ApplyButton.IsEnabled = true;                     
                DisableGui(true);
                gb_BertConfiguration.IsEnabled = true;
                 
             }


          


        }

        /// <summary>
        /// Each tick swaps between transparent/regular and orange/bold, so one full blink takes two
        /// ticks, or 1 s.
        /// </summary>
        private void Tm_ApplyButton_Tick(object sender, EventArgs e)
        {
            if (bt_Apply.Foreground == Brushes.Transparent)
            {
                bt_Apply.Foreground = Brushes.Orange;
                bt_Apply.FontWeight = FontWeights.Bold;
            }
            else
            {
                bt_Apply.Foreground = Brushes.Transparent;
                bt_Apply.FontWeight = FontWeights.Regular;
            }
        }

        /// <summary>
        /// Checks only the global settings (eye mode, pre-coding, Gray mapping, FEC, clock source,
        /// FEC type and line rate), not the per-channel CTLE or DSP values.
        /// </summary>
        private void MainWindow_ClockConfig_Changed()
        {

            if (sharedVariables == null || !sharedVariables.statusConnection)
                return;

                // As in the CTLE handler, unparsable bit-rate text becomes 0 before it is compared
                // with lineRate.
                double temp = 0;
                double.TryParse(dud_BitRate.Text, out temp);

                if ((int)sharedVariables.EyeMode == cb_eyeMode.SelectedIndex)
                    if (sharedVariables.PreCoding == (cbx_PreCoding.IsChecked == false ? 0 : 1))
                        if (sharedVariables.GrayMapping == (cbx_GrayMapping.IsChecked == false ? 0 : 1))
                            if (sharedVariables.FECEnable == (cbx_FEC.IsChecked == false ? 0 : 1))
                                if (sharedVariables.ClockSource == (cbxExternal.IsChecked == true ? 0 : 1))
                                    if (sharedVariables.FECType == cb_FECType.SelectedIndex)
                                        if (sharedVariables.lineRate == temp)
                                        {
                                            //Same config.... nothing to do
                                            tm_ApplyButton.IsEnabled = false;
                                            DisableGui(false);
                                            bt_Apply.Foreground = Brushes.Transparent;
                                            bt_Apply.FontWeight = FontWeights.Regular;

                                            // The GUI is reset first and the per-channel check
                                            // runs after it, so a CTLE or DSP difference can still
                                            // restart the blinking and disable the GUI.
                                            Uc_BertConfig_CTLEValue_Changed(); 

                                        return;
                                        }

                // Reached when any global setting differs; unlike the CTLE handler, this path
                // leaves the BERT configuration group as DisableGui set it.
                tm_ApplyButton.IsEnabled = true;
                DisableGui(true);
        }

        #endregion
    }
}
