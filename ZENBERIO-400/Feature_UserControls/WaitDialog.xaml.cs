using System;
using System.Windows;
using System.Windows.Controls;

namespace OBSATIA.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for WaitDialog.xaml
    /// </summary>
    public partial class WaitDialog : UserControl
    {
        #region Initialization Methods
        public WaitDialog()
        {
            InitializeComponent();
        }
        #endregion Initialization Methods
        #region Control Methods
        /// <summary>
        /// Reset progress bar.
        /// </summary>
        public void Reset()
        {
            pb_ApplySettings.Value = 0;
            lb_ApplySettings.Content = "Applying Settings...";
        }
        /// <summary>
        /// Update progress bar.
        /// </summary>
        /// <param name="message">Message to be shown in label.</param>
        /// <param name="progress">Progress to be shown in progres bar.</param>
        public void SetMessage(string message, int progress)
        {
            // Progress only accumulates while below 96, so one step can still pass it (95 plus 10
            // gives 105); from 96 on, calls only change the label.
            if (pb_ApplySettings.Value < 96)
            {
                pb_ApplySettings.Value += progress;
            }
            lb_ApplySettings.Content = message + "...";
        }
        #endregion Control Methods
        #region Control Event
        /// <summary>
        /// Fires on both showing and hiding, so each appearance starts from zero with the default
        /// text.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Reset();
        }
        #endregion Control Event
    }
}
