/*
 * Copies the latest measurement state held in `sharedVariables` into the main window's labels and
 * text boxes, and feeds BER and signal-to-noise points to `BERSNRgraphManager` for plotting.
 * `RefreshDisplay` reads only shared state and does nothing while the device is disconnected. Live
 * BER, SNR and FEC results are shown only while tab 0 of `TC_MaintabControl` is selected. The
 * tab-change handler backs this up: it asks the user to stop any running measurement before
 * leaving tab 0, or else sends them back to it. A BER run with a time limit ends from inside
 * `RefreshDisplay` by calling the same BER button handler that the tab-change code uses to stop
 * BER.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ColorControls = System.Windows.Controls;
using ZedGraph;

namespace OBSATIA
{
	public partial class MainWindow: Window
	{
		/// <summary>
		/// Renders one snapshot of `sharedVariables`, in order: device temperature and lock,
		/// transceiver supply readings, BER, SNR, then FEC. Text boxes not touched on a given call
		/// keep their previous text, so stale values stay visible for channels or adapters not
		/// covered by the current branch.
		/// </summary>
		public void RefreshDisplay()
		{
			// With no connection the whole method is skipped, so every field keeps the last value
			// it was given.
			if (sharedVariables.statusConnection)
			{
				#region  Device informatiion
				// Only the third temperature reading is shown, with one decimal, e.g. 41.26
				// becomes "41.3 °C".
				lb_Temp1.Content = sharedVariables.Temperatures[2].ToString("0.0") + " °C";
				
				uc_LockStatus.UpdateTX(sharedVariables.BertTXLock);
				// While FEC runs, the RX indicator reflects FEC alignment instead of the raw BERT
				// receive lock; TX lock is shown in both cases.
				if (!sharedVariables.FECIsRunning) uc_LockStatus.UpdateRX(sharedVariables.BertRXLock);
				else uc_LockStatus.UpdateFECRX(sharedVariables.FECaligned);

				#endregion
				#region  Transceiver information
				// Only the boxes for the currently selected transceiver type are refreshed; any
				// other type's boxes keep their old text. A type without a case here updates
				// nothing.
				switch (sharedVariables.TransType) 
				{
					case TransceiverType.QDD:
						tb_VoltageQDD.Text = sharedVariables.QDDadapter.Voltage.ToString("0.00");
						// When bit 2 of option status byte 4 is set, the VCC current is reported
						// as "N/A" instead of a number. The "0" format rounds to an integer, e.g.
						// 812.6 shows "813".
						tb_VCCCurrentQDD.Text = sharedVariables.FWOptionStatus[4].Bit2 ? "N/A" : sharedVariables.QDDadapter.VCCCurrent.ToString("0");
						tb_IVCC1QDD.Text = sharedVariables.QDDadapter.VCC1Current.ToString("0");
						tb_IVCCTXQDD.Text = sharedVariables.QDDadapter.VCCTXCurrent.ToString("0");
						tb_IVCCRXQDD.Text = sharedVariables.QDDadapter.VCCRXCurrent.ToString("0");
						break;
					case TransceiverType.OSFP:
						tb_VoltageOSFP.Text = sharedVariables.OSFPadapter.Voltage.ToString("0.00");
						tb_VCCCurrentOSFP.Text = sharedVariables.OSFPadapter.VCCCurrent.ToString("0");
						break;
					case TransceiverType.QSFP:
						tb_QSFPCurrent.Text = sharedVariables.QSFPadapter.VCCCurrent.ToString("0.00");
						tb_QSFPVCC1.Text = sharedVariables.QSFPadapter.VCC1.ToString("0.00");
						tb_QSFPVCCTX.Text = sharedVariables.QSFPadapter.VCCTX.ToString("0.00");
						tb_QSFPVCCRX.Text = sharedVariables.QSFPadapter.VCCRX.ToString("0.00");
						break;
					case TransceiverType.SFP:
						tb_SFPCurrent.Text = sharedVariables.SFPadapter.Current.ToString("0.00");
						tb_SFPVCCT.Text = sharedVariables.SFPadapter.VCCT.ToString("0.00");
						tb_SFPVCCR.Text = sharedVariables.SFPadapter.VCCR.ToString("0.00");
						break;
					case TransceiverType.CFP2:
						tb_CFP2Current.Text = sharedVariables.CFP2adapter.Current.ToString("0.00");
						tb_CFP2VCC.Text = sharedVariables.CFP2adapter.VCC.ToString("0.00");
						break;
					case TransceiverType.SFPDD:
						tb_SFPDDVCCR.Text = sharedVariables.SFPDDadapter.VCCR.ToString("0.00");
						tb_SFPDDVCCT.Text = sharedVariables.SFPDDadapter.VCCT.ToString("0.00");
						tb_SFPDD_I_R.Text = sharedVariables.SFPDDadapter.Current_R.ToString("0.00");
						tb_SFPDD_I_T.Text = sharedVariables.SFPDDadapter.Current_T.ToString("0.00");
						break;
				}
				#endregion

				// BER results are drawn only while tab 0 is selected; the tab-change handler keeps
				// tab 0 selected for as long as BER is running.
				if (sharedVariables.BERIsRunning && TC_MaintabControl.SelectedIndex == 0)
				{
					// A timed run ends once the elapsed seconds reach the configured limit. The
					// final time and bit count are written first, then the BER button handler is
					// invoked. This is the same call the tab-change handler makes to stop BER.
					if (sharedVariables.BERTimer && sharedVariables.BERTimerInS <= sharedVariables.timeSpentIns)
					{
						tb_BERTime.Text = sharedVariables.timeSpentIns.ToString();
						// The bit total is divided by 10^9, so 3,000,000,000 bits shows as 3.
						tb_BERTotalBits.Text = (sharedVariables.TotalBits / 1000000000).ToString();
						bt_BER_Click(null,null);
					}
					{
						#region  BER & SNR values display
						// Each BER value is formatted the same way. NaN means "Not Locked", a
						// negative value leaves the box blank, and exactly 0 shows "0". Anything
						// else uses one-digit scientific notation, e.g. 0.00000234 becomes
						// "2.3e-6". Only channel counts of 1, 2, 4 and 8 are handled; any other
						// count leaves all BER boxes unchanged.
						switch (sharedVariables.numberOfChannels)
						{
							case 1:
								tb_BER1.Text = double.IsNaN(sharedVariables.berValues[ 0]) ? "Not Locked" : sharedVariables.berValues[ 0] < 0 ? "" : sharedVariables.berValues[ 0] == 0 ? "0" : sharedVariables.berValues[ 0].ToString("0.0e0");
								break;
							case 2:
								tb_BER1.Text = double.IsNaN(sharedVariables.berValues[ 0]) ? "Not Locked" : sharedVariables.berValues[ 0] < 0 ? "" : sharedVariables.berValues[ 0] == 0 ? "0" : sharedVariables.berValues[ 0].ToString("0.0e0");
								tb_BER2.Text = double.IsNaN(sharedVariables.berValues[ 1]) ? "Not Locked" : sharedVariables.berValues[ 1] < 0 ? "" : sharedVariables.berValues[ 1] == 0 ? "0" : sharedVariables.berValues[ 1].ToString("0.0e0");
								break;
							case 4:
								tb_BER1.Text = double.IsNaN(sharedVariables.berValues[ 0]) ? "Not Locked" : sharedVariables.berValues[ 0] < 0 ? "" : sharedVariables.berValues[ 0] == 0 ? "0" : sharedVariables.berValues[ 0].ToString("0.0e0");
								tb_BER2.Text = double.IsNaN(sharedVariables.berValues[ 1]) ? "Not Locked" : sharedVariables.berValues[ 1] < 0 ? "" : sharedVariables.berValues[ 1] == 0 ? "0" : sharedVariables.berValues[ 1].ToString("0.0e0");
								tb_BER3.Text = double.IsNaN(sharedVariables.berValues[ 2]) ? "Not Locked" : sharedVariables.berValues[ 2] < 0 ? "" : sharedVariables.berValues[ 2] == 0 ? "0" : sharedVariables.berValues[ 2].ToString("0.0e0");
								tb_BER4.Text = double.IsNaN(sharedVariables.berValues[ 3]) ? "Not Locked" : sharedVariables.berValues[ 3] < 0 ? "" : sharedVariables.berValues[ 3] == 0 ? "0" : sharedVariables.berValues[ 3].ToString("0.0e0");
								break;
							case 8:
								tb_BER1.Text = double.IsNaN(sharedVariables.berValues[ 0]) ? "Not Locked" : sharedVariables.berValues[ 0] < 0 ? "" : sharedVariables.berValues[ 0] == 0 ? "0" : sharedVariables.berValues[ 0].ToString("0.0e0");
								tb_BER2.Text = double.IsNaN(sharedVariables.berValues[ 1]) ? "Not Locked" : sharedVariables.berValues[ 1] < 0 ? "" : sharedVariables.berValues[ 1] == 0 ? "0" : sharedVariables.berValues[ 1].ToString("0.0e0");
								tb_BER3.Text = double.IsNaN(sharedVariables.berValues[ 2]) ? "Not Locked" : sharedVariables.berValues[ 2] < 0 ? "" : sharedVariables.berValues[ 2] == 0 ? "0" : sharedVariables.berValues[ 2].ToString("0.0e0");
								tb_BER4.Text = double.IsNaN(sharedVariables.berValues[ 3]) ? "Not Locked" : sharedVariables.berValues[ 3] < 0 ? "" : sharedVariables.berValues[ 3] == 0 ? "0" : sharedVariables.berValues[ 3].ToString("0.0e0");
								tb_BER5.Text = double.IsNaN(sharedVariables.berValues[ 4]) ? "Not Locked" : sharedVariables.berValues[ 4] < 0 ? "" : sharedVariables.berValues[ 4] == 0 ? "0" : sharedVariables.berValues[ 4].ToString("0.0e0");
								tb_BER6.Text = double.IsNaN(sharedVariables.berValues[ 5]) ? "Not Locked" : sharedVariables.berValues[ 5] < 0 ? "" : sharedVariables.berValues[ 5] == 0 ? "0" : sharedVariables.berValues[ 5].ToString("0.0e0");
								tb_BER7.Text = double.IsNaN(sharedVariables.berValues[ 6]) ? "Not Locked" : sharedVariables.berValues[ 6] < 0 ? "" : sharedVariables.berValues[ 6] == 0 ? "0" : sharedVariables.berValues[ 6].ToString("0.0e0");
								tb_BER8.Text = double.IsNaN(sharedVariables.berValues[ 7]) ? "Not Locked" : sharedVariables.berValues[ 7] < 0 ? "" : sharedVariables.berValues[ 7] == 0 ? "0" : sharedVariables.berValues[ 7].ToString("0.0e0");
								break;
						}
						
						// These are written again on every tick, including the tick that ended a
						// timed run above, because this block is not tied to that condition.
						tb_BERTime.Text = sharedVariables.timeSpentIns.ToString();
						tb_BERTotalBits.Text = (sharedVariables.TotalBits / 1000000000).ToString();
						// Every non-negative, non-NaN value is plotted, including zero, with
						// elapsed seconds as the x value. Negative and NaN entries are skipped, so
						// unlocked or blank channels leave gaps rather than points.
						for (int x =0; x < sharedVariables.numberOfChannels; x++)
						{
							if (sharedVariables.berValues[x] >= 0 && sharedVariables.berValues[ x] >= 0 && !double.IsNaN(sharedVariables.berValues[x]))
							{
								BERSNRgraphManager.AddBER(x, sharedVariables.timeSpentIns, sharedVariables.berValues[x]);
							}

						}

						#endregion
					}
				}

				// The SNR section runs all eight channels regardless of `numberOfChannels`, so
				// `DrawResult`, `BertRXLock`, `SNRatioValues` and `SNRatioCount` must each hold at
				// least eight entries.
				if (sharedVariables.SNRIsRunning && TC_MaintabControl.SelectedIndex == 0)
				{
					tb_TotalSNR.Text = sharedVariables.SNRCount.ToString();
					#region  SNR on graph
					// `DrawResult` false blanks the channel's box. Otherwise the value is shown
					// and plotted if the receiver is locked and the value is not the -1.0 marker.
					// With `FECEnable` equal to 1 the lock and marker checks are bypassed, so even
					// -1.0 is shown and plotted.
					if (sharedVariables.DrawResult[0])
					{
						
						if ((sharedVariables.BertRXLock[0] && sharedVariables.SNRatioValues[ 0] != -1.0) || sharedVariables.FECEnable == 1)
						{
							tb_SNR1.Text = sharedVariables.SNRatioValues[0].ToString();
							
							// The x coordinate is the channel's own SNR sample count, not elapsed
							// time, so SNR channels can advance along the axis independently.
							BERSNRgraphManager.AddSignalToNoiseRatio(0, sharedVariables.SNRatioCount[ 0], sharedVariables.SNRatioValues[ 0]);
						}
						else
						{
						
							tb_SNR1.Text = "Not Locked";
						}
					}
					else
						tb_SNR1.Text = "";


				

					if (sharedVariables.DrawResult[1])
					{
						
						if ((sharedVariables.BertRXLock[1] && sharedVariables.SNRatioValues[ 1] != -1.0) || sharedVariables.FECEnable == 1)
						{
							tb_SNR2.Text = sharedVariables.SNRatioValues[1].ToString();
							
							BERSNRgraphManager.AddSignalToNoiseRatio(1, sharedVariables.SNRatioCount[ 1], sharedVariables.SNRatioValues[ 1]);
						}
						else
						{
							tb_SNR2.Text = "Not Locked";
						}
					}
					else
						tb_SNR2.Text = "";


				

					if (sharedVariables.DrawResult[2])
					{
						
						if ((sharedVariables.BertRXLock[2] && sharedVariables.SNRatioValues[ 2] != -1.0) || sharedVariables.FECEnable == 1)
						{
							tb_SNR3.Text = sharedVariables.SNRatioValues[2].ToString();
							
							BERSNRgraphManager.AddSignalToNoiseRatio(2, sharedVariables.SNRatioCount[ 2], sharedVariables.SNRatioValues[ 2]);
						}
						else
						{
							tb_SNR3.Text = "Not Locked";
						}
					}
					else
						tb_SNR3.Text = "";



				

					if (sharedVariables.DrawResult[3])
					{

						if ((sharedVariables.BertRXLock[3] && sharedVariables.SNRatioValues[ 3] != -1.0) || sharedVariables.FECEnable == 1)
						{
							tb_SNR4.Text = sharedVariables.SNRatioValues[3].ToString();
							
							BERSNRgraphManager.AddSignalToNoiseRatio(3, sharedVariables.SNRatioCount[ 3], sharedVariables.SNRatioValues[ 3]);
						}
						else
						{
							tb_SNR4.Text = "Not Locked";
						}
					
					}
					else
						tb_SNR4.Text = "";



				

					if (sharedVariables.DrawResult[4])
					{
						
						if ((sharedVariables.BertRXLock[4] && sharedVariables.SNRatioValues[ 4] != -1.0) || sharedVariables.FECEnable == 1)
						{
							tb_SNR5.Text = sharedVariables.SNRatioValues[4].ToString();
							
							BERSNRgraphManager.AddSignalToNoiseRatio(4, sharedVariables.SNRatioCount[ 4], sharedVariables.SNRatioValues[ 4]);
						}
						else
						{
							tb_SNR5.Text = "Not Locked";
						}
					}
					else
						tb_SNR5.Text = "";


				

					if (sharedVariables.DrawResult[5])
					{
						
						if ((sharedVariables.BertRXLock[5] && sharedVariables.SNRatioValues[ 5] != -1.0) || sharedVariables.FECEnable == 1)
						{
							tb_SNR6.Text = sharedVariables.SNRatioValues[5].ToString();
							
							BERSNRgraphManager.AddSignalToNoiseRatio(5, sharedVariables.SNRatioCount[ 5], sharedVariables.SNRatioValues[ 5]);
						}
						else
						{
							tb_SNR6.Text = "Not Locked";
						}
					}
					else
						tb_SNR6.Text = "";



				

					if (sharedVariables.DrawResult[6])
					{

						// Without the outer parentheses used on other channels this still reads as
						// (locked and valid) or FEC enabled, since `&&` binds tighter than `||`.
						if (sharedVariables.BertRXLock[6] && sharedVariables.SNRatioValues[ 6] != -1.0 || sharedVariables.FECEnable == 1)
						{
							tb_SNR7.Text = sharedVariables.SNRatioValues[6].ToString();
							
							BERSNRgraphManager.AddSignalToNoiseRatio(6, sharedVariables.SNRatioCount[ 6], sharedVariables.SNRatioValues[ 6]);
						}
						else
						{
							tb_SNR7.Text = "Not Locked";
						}
					}
					else
						tb_SNR7.Text = "";




					if (sharedVariables.DrawResult[7])
					{
						
						if (sharedVariables.BertRXLock[7] && sharedVariables.SNRatioValues[ 7] != -1.0 || sharedVariables.FECEnable == 1)
						{
							tb_SNR8.Text = sharedVariables.SNRatioValues[7].ToString();
							
							BERSNRgraphManager.AddSignalToNoiseRatio(7, sharedVariables.SNRatioCount[ 7], sharedVariables.SNRatioValues[ 7]);
						}
						else
						{
							tb_SNR8.Text = "Not Locked";
						}
					}
					else
						tb_SNR8.Text = "";
					
					#endregion
				}

				// FEC results are shown under the same tab-0 condition as BER and SNR.
				if (sharedVariables.FECIsRunning && TC_MaintabControl.SelectedIndex == 0)
				{
					// The first pass clears the per-channel `CheckLock` flag and writes "Not
					// Locked" for every channel whose FEC alignment is 0. Nothing in this method
					// sets the flag back to true, so a cleared channel is skipped by every display
					// branch below.
					if(sharedVariables.FECaligned[0] == 0)
					{
						 sharedVariables.CheckLock[0] = false;
						 tb_FEC1.Text = "Not Locked";
					}
					if (sharedVariables.FECaligned[1] == 0)
					{
						sharedVariables.CheckLock[1] = false;
						tb_FEC2.Text = "Not Locked";
					}
					if (sharedVariables.FECaligned[2] == 0)
					{
						sharedVariables.CheckLock[2] = false;
						tb_FEC3.Text = "Not Locked";
					}
					if (sharedVariables.FECaligned[3] == 0)
					{
						sharedVariables.CheckLock[3] = false;
						tb_FEC4.Text = "Not Locked";
					}
					if (sharedVariables.FECaligned[4] == 0)
					{
						sharedVariables.CheckLock[4] = false;
						tb_FEC5.Text = "Not Locked";
					}
					if (sharedVariables.FECaligned[5] == 0)
					{
						sharedVariables.CheckLock[5] = false;
						tb_FEC6.Text = "Not Locked";
					}
					if (sharedVariables.FECaligned[6] == 0)
					{
						sharedVariables.CheckLock[6] = false;
						tb_FEC7.Text = "Not Locked";
					}
					if (sharedVariables.FECaligned[7] == 0)
					{
						sharedVariables.CheckLock[7] = false;
						tb_FEC8.Text = "Not Locked";
					}
					// The combo box picks which FEC counter is shown. Index 0, or -1 when nothing
					// is selected, shows post-FEC BER; 1 shows corrected counts; 2 shows
					// uncorrected counts. Any other index leaves the FEC boxes as they were.
					if(cb_fecdisplay.SelectedIndex == 0 || cb_fecdisplay.SelectedIndex == -1 )// 0 For Pre FEC
					{
						if(sharedVariables.CheckLock[0])
						{
							// Formatting matches the BER boxes, except there is no NaN test. A
							// negative value is blank and zero is "0". Other values use one-digit
							// scientific form, e.g. 0.000015 shows "1.5e-5".
							tb_FEC1.Text = sharedVariables.FECaligned[0] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 0]   < 0 ? "" : sharedVariables.PostFecBER[ 0] == 0 ? "0" :  sharedVariables.PostFecBER[ 0].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[1])
						{
							tb_FEC2.Text = sharedVariables.FECaligned[1] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 1]   < 0 ? "" : sharedVariables.PostFecBER[ 1] == 0 ? "0" :  sharedVariables.PostFecBER[ 1].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[2])
						{
							tb_FEC3.Text = sharedVariables.FECaligned[2] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 2]   < 0 ? "" : sharedVariables.PostFecBER[ 2] == 0 ? "0" :  sharedVariables.PostFecBER[ 2].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[3])
						{
							tb_FEC4.Text = sharedVariables.FECaligned[3] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 3]   < 0 ? "" : sharedVariables.PostFecBER[ 3] == 0 ? "0" :  sharedVariables.PostFecBER[ 3].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[4])
						{
							tb_FEC5.Text = sharedVariables.FECaligned[4] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 4]  < 0 ? "" : sharedVariables.PostFecBER[ 4] == 0 ? "0" :  sharedVariables.PostFecBER[ 4].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[5])
						{
							tb_FEC6.Text = sharedVariables.FECaligned[5] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 5]  < 0 ? "" : sharedVariables.PostFecBER[ 5] == 0 ? "0" :  sharedVariables.PostFecBER[ 5].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[6])
						{
							tb_FEC7.Text = sharedVariables.FECaligned[6] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 6]  < 0 ? "" : sharedVariables.PostFecBER[ 6] == 0 ? "0" :  sharedVariables.PostFecBER[ 6].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[7])
						{
							tb_FEC8.Text = sharedVariables.FECaligned[7] == 0 ? "Not Locked" : sharedVariables.PostFecBER[ 7]  < 0 ? "" : sharedVariables.PostFecBER[ 7] == 0 ? "0" :  sharedVariables.PostFecBER[ 7].ToString("0.0e0");
						}
					} 
					else if (cb_fecdisplay.SelectedIndex == 1) // 1 for Corrected error.
					{
						// Corrected counts use the same scientific format, so a count of 12345
						// shows as "1.2e4".
						if (sharedVariables.CheckLock[0])
						{
							tb_FEC1.Text = sharedVariables.FECaligned[0] == 0 ? "Not Locked" : sharedVariables.Corrected[0] < 0 ? "" :  sharedVariables.Corrected[0] == 0 ? "0" : sharedVariables.Corrected[0].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[1])
						{
							tb_FEC2.Text = sharedVariables.FECaligned[1] == 0 ? "Not Locked" : sharedVariables.Corrected[1] < 0 ? "" :  sharedVariables.Corrected[1] == 0 ? "0" : sharedVariables.Corrected[1].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[2])
						{
							tb_FEC3.Text = sharedVariables.FECaligned[2] == 0 ? "Not Locked" : sharedVariables.Corrected[2] < 0 ? "" :  sharedVariables.Corrected[2] == 0 ? "0" : sharedVariables.Corrected[2].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[3])
						{
							tb_FEC4.Text = sharedVariables.FECaligned[3] == 0 ? "Not Locked" : sharedVariables.Corrected[3] < 0 ? "" :  sharedVariables.Corrected[3] == 0 ? "0" : sharedVariables.Corrected[3].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[4])
						{
							tb_FEC5.Text = sharedVariables.FECaligned[4] == 0 ? "Not Locked" :  sharedVariables.Corrected[4] < 0 ? "" :  sharedVariables.Corrected[4] == 0 ? "0" : sharedVariables.Corrected[4].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[5])
						{
							tb_FEC6.Text = sharedVariables.FECaligned[5] == 0 ? "Not Locked" : sharedVariables.Corrected[5] < 0 ? "" :  sharedVariables.Corrected[5] == 0 ? "0" : sharedVariables.Corrected[5].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[6])
						{
							tb_FEC7.Text = sharedVariables.FECaligned[6] == 0 ? "Not Locked" : sharedVariables.Corrected[6] < 0 ? "" :  sharedVariables.Corrected[6] == 0 ? "0" : sharedVariables.Corrected[6].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[7])
						{
							tb_FEC8.Text = sharedVariables.FECaligned[7] == 0 ? "Not Locked" : sharedVariables.Corrected[7] < 0 ? "" :  sharedVariables.Corrected[7] == 0 ? "0" : sharedVariables.Corrected[7].ToString("0.0e0");

						}
					}
					else if (cb_fecdisplay.SelectedIndex == 2) // 2 for Uncorrected
					{
						
						// Uncorrected counts follow the same rules as the corrected ones.
						if (sharedVariables.CheckLock[0])
						{
							tb_FEC1.Text = sharedVariables.FECaligned[0] == 0 ? "Not Locked" : sharedVariables.Uncorrected[0] < 0 ? "" :  sharedVariables.Uncorrected[0] == 0 ? "0" : sharedVariables.Uncorrected[0].ToString("0.0e0");
						}
						if (sharedVariables.CheckLock[1])
						{
							tb_FEC2.Text = sharedVariables.FECaligned[1] == 0 ? "Not Locked" : sharedVariables.Uncorrected[1] < 0 ? "" :  sharedVariables.Uncorrected[1] == 0 ? "0" : sharedVariables.Uncorrected[1].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[2])
						{
							tb_FEC3.Text = sharedVariables.FECaligned[2] == 0 ? "Not Locked" : sharedVariables.Uncorrected[2] < 0 ? "" :  sharedVariables.Uncorrected[2] == 0 ? "0" : sharedVariables.Uncorrected[2].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[3])
						{
							tb_FEC4.Text = sharedVariables.FECaligned[3] == 0 ? "Not Locked" : sharedVariables.Uncorrected[3] < 0 ? "" :  sharedVariables.Uncorrected[3] == 0 ? "0" : sharedVariables.Uncorrected[3].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[4])
						{
							tb_FEC5.Text = sharedVariables.FECaligned[4] == 0 ? "Not Locked" : sharedVariables.Uncorrected[4] < 0 ? "" :  sharedVariables.Uncorrected[4] == 0 ? "0" : sharedVariables.Uncorrected[4].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[5])
						{
							tb_FEC6.Text = sharedVariables.FECaligned[5] == 0 ? "Not Locked" : sharedVariables.Uncorrected[5] < 0 ? "" :  sharedVariables.Uncorrected[5] == 0 ? "0" : sharedVariables.Uncorrected[5].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[6])
						{
							tb_FEC7.Text = sharedVariables.FECaligned[6] == 0 ? "Not Locked" : sharedVariables.Uncorrected[6] < 0 ? "" :  sharedVariables.Uncorrected[6] == 0 ? "0" : sharedVariables.Uncorrected[6].ToString("0.0e0");

						}
						if (sharedVariables.CheckLock[7])
						{
							tb_FEC8.Text = sharedVariables.FECaligned[7] == 0 ? "Not Locked" : sharedVariables.Uncorrected[7] < 0 ? "" :  sharedVariables.Uncorrected[7] == 0 ? "0" : sharedVariables.Uncorrected[7].ToString("0.0e0");

						}
					}
					
					// The FEC time and codeword boxes read only index 0 of their arrays, so they
					// show a single value, not per-channel figures.
					tb_FECTime.Text = sharedVariables.BERValue[0].ToString();
					// The codeword total uses one-digit scientific form, e.g. 4,560,000 shows
					// "4.6e6".
					tb_FECTotalBits.Text = sharedVariables.Codewords[0].ToString("0.0e0");
					
					// Post-FEC BER goes onto the same BER graph series as raw BER, indexed by
					// channel and elapsed seconds. Only strictly positive values are plotted;
					// zero, negative and NaN are left out.
					for (int y = 0; y < sharedVariables.numberOfChannels; y++)
					{
						if (sharedVariables.PostFecBER[y] >= 0 && sharedVariables.PostFecBER[ y] > 0 && !double.IsNaN(sharedVariables.PostFecBER[y]))
						{
							BERSNRgraphManager.AddBER(y, sharedVariables.timeSpentIns, sharedVariables.PostFecBER[y]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Guards leaving tab 0 while BER, SNR or FEC is running. Each running measurement gets a
		/// Yes/No prompt: Yes stops it through its button handler and moves to tab 1, whichever tab
		/// was clicked; No reverts to tab 0.
		/// </summary>
		private void TC_MaintabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			#region  Check if need to stop measurement

			// The handler unsubscribes itself so that the `SelectedIndex` assignments below do not
			// re-enter it recursively; it subscribes again at the end.
			TC_MaintabControl.SelectionChanged -= new SelectionChangedEventHandler(TC_MaintabControl_SelectionChanged);

			// The checks run in order and each re-reads the current index. Once a No answer has
			// reset the index to 0, the later checks are skipped. After a Yes has moved to tab 1,
			// the next running measurement is prompted in turn.
			if (sharedVariables.BERIsRunning && TC_MaintabControl.SelectedIndex != 0)
			{
				if (MessageBox.Show("Switching tabs will stop BER", "Warning", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					bt_BER_Click(null, null);
					TC_MaintabControl.SelectedIndex = 1;
				}
				else
				{
					TC_MaintabControl.SelectedIndex = 0;
				}
			}

			// With SNR running as well, answering No here still returns to tab 0 even if BER was
			// already stopped by an earlier Yes.
			if (sharedVariables.SNRIsRunning && TC_MaintabControl.SelectedIndex != 0)
			{
				if (MessageBox.Show("Switching tabs will stop SNR", "Warning", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					bt_SNR_Click(null, null);
					TC_MaintabControl.SelectedIndex = 1;

				}
				else
				{
					TC_MaintabControl.SelectedIndex = 0;

				}
			}

			// FEC is the last check; its outcome decides the tab that stays selected.
			if (sharedVariables.FECIsRunning && TC_MaintabControl.SelectedIndex != 0)
			{
				if (MessageBox.Show("Switching tabs will stop FEC", "Warning", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					bt_FEC_Click(null, null);
					TC_MaintabControl.SelectedIndex = 1;

				}
				else
				{
					TC_MaintabControl.SelectedIndex = 0;
				}
			}

			// Subscribing again restores normal handling for later user tab changes. It must pair
			// with the removal above, or the handler would be attached twice or not at all.
			TC_MaintabControl.SelectionChanged += new SelectionChangedEventHandler(TC_MaintabControl_SelectionChanged);
			#endregion
		}

		/// <summary>
		/// The checked control itself is not inspected. The adapter view is rebuilt from the
		/// transceiver type already stored in shared state.
		/// </summary>
		private void cb_AdapterType_Checked(object sender, RoutedEventArgs e)
		{
			ChangeAdapterType(sharedVariables.TransType);
		}
	}
}
