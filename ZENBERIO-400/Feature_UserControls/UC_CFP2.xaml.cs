/*
 * Runs a WPF panel for a CFP2 module. It reads and writes the module's control lines and MDIO
 * registers through sharedVariables.wrapper, keeps the results in sharedVariables.CFP2monitor, and
 * shows them in check boxes, text boxes and status indicators. SetSharedVariables must run first,
 * because most methods use that object without a null check. InitializeCFP2 runs whenever the
 * panel becomes visible; it reads each control line and then the identity strings and per-channel
 * TX disable bits. Monitor is the polling step: it reads status lines and analog values, reacts
 * when MODPRS turns on or off, and queues RefreshDisplay to paint the results. Check box handlers
 * write box states back to the module, and the channel TX disable boxes do a read-modify-write of
 * a single register.
 */
using ML;
using OBSATIA.app_code;
using System;
using System.Windows;
using System.Windows.Controls;

namespace OBSATIA.Feature_UserControls
{
    public partial class UC_CFP2 : UserControl
    {
        /// <summary>
        /// Set only by SetSharedVariables and supplies the connection flag, the wrapper and
        /// CFP2monitor. Monitor, ReadCFP2Info, TXDisable and the register read helpers use it
        /// without a null check, so it must be set before any of them runs.
        /// </summary>
        private SharedVariables sharedVariables;
        /// <summary>
        /// Scratch value for register reads in ReadCFP2Info and TXDisable. The three string readers
        /// and btn_readMDIO_Click declare locals of the same name, which hide this field.
        /// </summary>
        private double tempDouble;

        public UC_CFP2()
        {
            InitializeComponent();
        }

        public void SetSharedVariables(ref SharedVariables shared_variables)
        {
            // Only the object reference is kept, so assigning a new object to the caller's
            // variable later leaves this field unchanged.
            sharedVariables = shared_variables;
        }

        /// <summary>
        /// Does nothing unless shared variables are set and the connection is up. For each of the
        /// nine control lines it calls the wrapper with 0 as the first argument and copies the
        /// value left in the monitor field into the matching check box. The check box handlers make
        /// the same calls with 1 after storing the box state, so both paths share these monitor
        /// fields. It finishes by reading the identity strings and TX disable bits.
        /// </summary>
        public void InitializeCFP2()
        {
            if (sharedVariables != null && sharedVariables.statusConnection)
            {
                sharedVariables.wrapper.CFP2_4054_TXDIS(0, 0, ref sharedVariables.CFP2monitor.TXDIS);
                cb_TXDIS.IsChecked = sharedVariables.CFP2monitor.TXDIS;
                sharedVariables.wrapper.CFP2_4054_LOPWR(0, 0, ref sharedVariables.CFP2monitor.LOPWR);
                cb_LOPWR.IsChecked = sharedVariables.CFP2monitor.LOPWR;
                sharedVariables.wrapper.CFP2_4054_RST(0, 0, ref sharedVariables.CFP2monitor.MODRST);
                cb_MODRST.IsChecked = sharedVariables.CFP2monitor.MODRST;
                sharedVariables.wrapper.CFP2_4054_PORTADD0(0, 0, ref sharedVariables.CFP2monitor.PORTADD0);
                cb_PORTADD0.IsChecked = sharedVariables.CFP2monitor.PORTADD0;
                sharedVariables.wrapper.CFP2_4054_PORTADD1(0, 0, ref sharedVariables.CFP2monitor.PORTADD1);
                cb_PORTADD1.IsChecked = sharedVariables.CFP2monitor.PORTADD1;
                sharedVariables.wrapper.CFP2_4054_PORTADD2(0, 0, ref sharedVariables.CFP2monitor.PORTADD2);
                cb_PORTADD2.IsChecked = sharedVariables.CFP2monitor.PORTADD2;
                sharedVariables.wrapper.CFP2_4054_PRG_CNTL1(0, 0, ref sharedVariables.CFP2monitor.PRGCNTRL1);
                cb_PRGCNTL1.IsChecked = sharedVariables.CFP2monitor.PRGCNTRL1;
                sharedVariables.wrapper.CFP2_4054_PRG_CNTL2(0, 0, ref sharedVariables.CFP2monitor.PRGCNTRL2);
                cb_PRGCNTL2.IsChecked = sharedVariables.CFP2monitor.PRGCNTRL2;
                sharedVariables.wrapper.CFP2_4054_PRG_CNTL3(0, 0, ref sharedVariables.CFP2monitor.PRGCNTRL3);
                cb_PRGCNTL3.IsChecked = sharedVariables.CFP2monitor.PRGCNTRL3;

                // Read CFP2 Information
                ReadCFP2Info();
            }
        }
        /// <summary>
        /// Unchecks the reset, low-power and TX disable boxes, then calls their handlers directly
        /// with a null sender and null args, which those handlers ignore. When connected, this
        /// writes false for each of the three lines. Without a connection the handlers return early
        /// and only the boxes change.
        /// </summary>
        public void InitializeSignals()
        {
            cb_MODRST.IsChecked = false;
            cb_LOPWR.IsChecked = false;
            cb_TXDIS.IsChecked = false;

            cb_RST_Checked(null, null);
            cb_MODLP_Checked(null, null);
            cb_TXDIS_Checked(null, null);
        }
        
        /// <summary>
        /// Has no null or connection check of its own; InitializeCFP2, bt_ReadInfo_Click and
        /// Monitor test the connection before calling it. TrimEnd with no arguments removes only
        /// trailing white space from the three strings.
        /// </summary>
        public void ReadCFP2Info()
        {
            sharedVariables.CFP2monitor.PartNumber = ReadPartNumber().TrimEnd();
            sharedVariables.CFP2monitor.SerialNumber = ReadSerialNumber().TrimEnd();
            sharedVariables.CFP2monitor.VendorName = ReadVendorName().TrimEnd();

            // Bit i of register 0xB013 becomes TXDis[i] for channels 0 to 7, so a value of 5 marks
            // channels 0 and 2. The result arrives in the tempDouble field. A -1 reading, which
            // the MDIO handlers treat as a failure, has every bit set as an int, so all eight
            // entries would become true.
            sharedVariables.wrapper.CFP2_4054_ReadMDIO(0xB013, ref tempDouble);
            for (int i = 0; i < 8; i++)
            {
                sharedVariables.CFP2monitor.TXDis[i] = CheckBitSet((int)tempDouble, i);
            }

            tb_PartNumber.Text = sharedVariables.CFP2monitor.PartNumber;
            tb_SerialNumber.Text = sharedVariables.CFP2monitor.SerialNumber;
            tb_VendorName.Text = sharedVariables.CFP2monitor.VendorName;
            cb_TXDis0.IsChecked = sharedVariables.CFP2monitor.TXDis[0];
            cb_TXDis1.IsChecked = sharedVariables.CFP2monitor.TXDis[1];
            cb_TXDis2.IsChecked = sharedVariables.CFP2monitor.TXDis[2];
            cb_TXDis3.IsChecked = sharedVariables.CFP2monitor.TXDis[3];
            cb_TXDis4.IsChecked = sharedVariables.CFP2monitor.TXDis[4];
            cb_TXDis5.IsChecked = sharedVariables.CFP2monitor.TXDis[5];
            cb_TXDis6.IsChecked = sharedVariables.CFP2monitor.TXDis[6];
            cb_TXDis7.IsChecked = sharedVariables.CFP2monitor.TXDis[7];

        }
        
        /// <summary>
        /// Fills the shared monitor with temperature, the 0xB030 reading, and TX and RX power for
        /// channels 0 to 7, eighteen register reads in all. It changes no controls; RefreshDisplay
        /// shows these values.
        /// </summary>
        public void MonitorCFP2()
        {
            sharedVariables.CFP2monitor.Temperature = CFP2ReadTemperature();
            sharedVariables.CFP2monitor.VCC = CFP2ReadVCC();

            for (int i = 0; i < 8; i++)
            {
                sharedVariables.CFP2monitor.TXPower[i] = ReadTXPower(i);
                sharedVariables.CFP2monitor.RXPower[i] = ReadRXPower(i);
            }
        }
        
        /// <summary>
        /// Reads 16 consecutive registers starting at 0x8021, casts each reading to a byte, and
        /// turns each byte into one character. Formatting a byte as two hex digits and parsing it
        /// back gives the same number: 0x41 becomes "41", then 65, then 'A'. The result is
        /// therefore always 16 characters before trimming.
        /// </summary>
        private string ReadVendorName()
        {
            byte[] vendorNameBytes = new byte[16];
            string ToReturned = "";
            int charCode;

            double tempDouble = 0;
            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.CFP2_4054_ReadMDIO(0x8021 + i, ref tempDouble);
                vendorNameBytes[i] = (byte)tempDouble;
            }

            foreach (byte b in vendorNameBytes)
            {
                charCode = StringIntoValue(b.ToString("X2"));
                ToReturned = ToReturned + System.Convert.ToChar(charCode).ToString();
            }

            return ToReturned;
        }

        /// <summary>
        /// Uses the same scheme as ReadVendorName, over 16 registers starting at 0x8044.
        /// </summary>
        private string ReadSerialNumber()
        {
            byte[] serialNumberBytes = new byte[16];
            string ToReturned = "";
            int charCode;

            double tempDouble = 0;
            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.CFP2_4054_ReadMDIO(0x8044 + i, ref tempDouble);
                serialNumberBytes[i] = (byte)tempDouble;
            }

            foreach (byte b in serialNumberBytes)
            {
                charCode = StringIntoValue(b.ToString("X2"));
                ToReturned = ToReturned + System.Convert.ToChar(charCode).ToString();
            }

            return ToReturned;

        }

        /// <summary>
        /// Uses the same scheme over 16 registers starting at 0x8034; ReadCFP2Info reads this
        /// string first of the three.
        /// </summary>
        private string ReadPartNumber()
        {
            byte[] partNumberBytes = new byte[16];
            string ToReturned = "";
            int charCode;

            double tempDouble = 0;
            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.CFP2_4054_ReadMDIO(0x8034 + i, ref tempDouble);
                partNumberBytes[i] = (byte)tempDouble;
            }

            foreach (byte b in partNumberBytes)
            {
                charCode = StringIntoValue(b.ToString("X2"));
                ToReturned = ToReturned + System.Convert.ToChar(charCode).ToString();
            }

            return ToReturned;
        }

        /// <summary>
        /// Returns the six indicators to neutral and empties the identity, temperature and 0xB030
        /// boxes. It shows "0" in all sixteen power boxes and unchecks the eight channel TX disable
        /// boxes. Only controls change; values in the shared monitor stay as last read.
        /// </summary>
        public void ResetControls()
        {
            l_MODPRS.Fill = Enumerations.statusNeutral;
            l_RXLOS.Fill = Enumerations.statusNeutral;
            l_GLBALRM.Fill = Enumerations.statusNeutral;
            l_PRGALRM1.Fill = Enumerations.statusNeutral;
            l_PRGALRM2.Fill = Enumerations.statusNeutral;
            l_PRGALRM3.Fill = Enumerations.statusNeutral;
            tb_VendorName.Text = "";
            tb_SerialNumber.Text = "";
            tb_PartNumber.Text = "";
            tb_CFP2Temp.Text = "";
            tb_CFP2VCC.Text = "";
            tb_TXPow1.Text = "0";
            tb_TXPow2.Text = "0";
            tb_TXPow3.Text = "0";
            tb_TXPow4.Text = "0";
            tb_TXPow5.Text = "0";
            tb_TXPow6.Text = "0";
            tb_TXPow7.Text = "0";
            tb_TXPow8.Text = "0";
            tb_RXPow1.Text = "0";
            tb_RXPow2.Text = "0";
            tb_RXPow3.Text = "0";
            tb_RXPow4.Text = "0";
            tb_RXPow5.Text = "0";
            tb_RXPow6.Text = "0";
            tb_RXPow7.Text = "0";
            tb_RXPow8.Text = "0";
            cb_TXDis0.IsChecked = false;
            cb_TXDis1.IsChecked = false;
            cb_TXDis2.IsChecked = false;
            cb_TXDis3.IsChecked = false;
            cb_TXDis4.IsChecked = false;
            cb_TXDis5.IsChecked = false;
            cb_TXDis6.IsChecked = false;
            cb_TXDis7.IsChecked = false;

        }
        /// <summary>
        /// Polling step that runs only while connected and while the panel's Visibility is Visible.
        /// It assumes sharedVariables has already been set.
        /// </summary>
        public void Monitor()
        {
            if (sharedVariables.statusConnection && this.Visibility == Visibility.Visible)
            {
                // The previous MODPRS is saved before the new read so the two can be compared
                // below.
                sharedVariables.CFP2monitor.LastMODPRS = sharedVariables.CFP2monitor.MODPRS;
                sharedVariables.wrapper.CFP2_4054_MODPRS(0, ref sharedVariables.CFP2monitor.MODPRS);
                sharedVariables.wrapper.CFP2_4054_RXLOS(0, ref sharedVariables.CFP2monitor.RXLOS);
                sharedVariables.wrapper.CFP2_4054_GLB_ALRM(0, ref sharedVariables.CFP2monitor.GLBALRM);
                sharedVariables.wrapper.CFP2_4054_PRG_ALRM1(0, ref sharedVariables.CFP2monitor.PRGALRM1);
                sharedVariables.wrapper.CFP2_4054_PRG_ALRM2(0, ref sharedVariables.CFP2monitor.PRGALRM2);
                sharedVariables.wrapper.CFP2_4054_PRG_ALRM3(0, ref sharedVariables.CFP2monitor.PRGALRM3);

                MonitorCFP2();

                // When MODPRS goes from false to true, the calling thread sleeps 300 ms before the
                // identity and TX disable bits are read again. When it goes from true to false,
                // the controls are cleared. If MODPRS is unchanged, neither branch runs.
                if (sharedVariables.CFP2monitor.LastMODPRS == false && sharedVariables.CFP2monitor.MODPRS == true)
                {
                    System.Threading.Thread.Sleep(300);
                    ReadCFP2Info();
                }
                if (sharedVariables.CFP2monitor.LastMODPRS == true && sharedVariables.CFP2monitor.MODPRS == false)
                {
                    ResetControls();
                }

                // BeginInvoke queues RefreshDisplay on the panel's dispatcher, so it runs later
                // and Monitor returns without waiting for it.
                this.Dispatcher.BeginInvoke(new Action(() => RefreshDisplay()));
            }
        }

        /// <summary>
        /// MODPRS true shows statusTrue, while RXLOS and the four alarm lines show statusFalse when
        /// true; any line that is false shows statusNeutral. Numbers use "0.00", so 25.5 shows as
        /// "25.50" and 1.2345 as "1.23". Boxes numbered 1 to 8 show array entries 0 to 7.
        /// </summary>
        public void RefreshDisplay()
        {
            if (sharedVariables.statusConnection)
            {
                l_MODPRS.Fill = sharedVariables.CFP2monitor.MODPRS ? Enumerations.statusTrue : Enumerations.statusNeutral;
                l_RXLOS.Fill = sharedVariables.CFP2monitor.RXLOS ? Enumerations.statusFalse : Enumerations.statusNeutral;
                l_GLBALRM.Fill = sharedVariables.CFP2monitor.GLBALRM ? Enumerations.statusFalse : Enumerations.statusNeutral;
                l_PRGALRM1.Fill = sharedVariables.CFP2monitor.PRGALRM1 ? Enumerations.statusFalse : Enumerations.statusNeutral;
                l_PRGALRM2.Fill = sharedVariables.CFP2monitor.PRGALRM2 ? Enumerations.statusFalse : Enumerations.statusNeutral;
                l_PRGALRM3.Fill = sharedVariables.CFP2monitor.PRGALRM3 ? Enumerations.statusFalse : Enumerations.statusNeutral;
                // Monitor Display
                tb_CFP2Temp.Text = sharedVariables.CFP2monitor.Temperature.ToString("0.00");
                tb_CFP2VCC.Text = sharedVariables.CFP2monitor.VCC.ToString("0.00");
                tb_TXPow1.Text = sharedVariables.CFP2monitor.TXPower[0].ToString("0.00");
                tb_TXPow2.Text = sharedVariables.CFP2monitor.TXPower[1].ToString("0.00");
                tb_TXPow3.Text = sharedVariables.CFP2monitor.TXPower[2].ToString("0.00");
                tb_TXPow4.Text = sharedVariables.CFP2monitor.TXPower[3].ToString("0.00");
                tb_TXPow5.Text = sharedVariables.CFP2monitor.TXPower[4].ToString("0.00");
                tb_TXPow6.Text = sharedVariables.CFP2monitor.TXPower[5].ToString("0.00");
                tb_TXPow7.Text = sharedVariables.CFP2monitor.TXPower[6].ToString("0.00");
                tb_TXPow8.Text = sharedVariables.CFP2monitor.TXPower[7].ToString("0.00");
                tb_RXPow1.Text = sharedVariables.CFP2monitor.RXPower[0].ToString("0.00");
                tb_RXPow2.Text = sharedVariables.CFP2monitor.RXPower[1].ToString("0.00");
                tb_RXPow3.Text = sharedVariables.CFP2monitor.RXPower[2].ToString("0.00");
                tb_RXPow4.Text = sharedVariables.CFP2monitor.RXPower[3].ToString("0.00");
                tb_RXPow5.Text = sharedVariables.CFP2monitor.RXPower[4].ToString("0.00");
                tb_RXPow6.Text = sharedVariables.CFP2monitor.RXPower[5].ToString("0.00");
                tb_RXPow7.Text = sharedVariables.CFP2monitor.RXPower[6].ToString("0.00");
                tb_RXPow8.Text = sharedVariables.CFP2monitor.RXPower[7].ToString("0.00");
            }
        }

        /// <summary>
        /// Reads the control lines again each time the panel becomes visible; hiding the panel does
        /// nothing.
        /// </summary>
        private void ucCFP2_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                InitializeCFP2();
            }
        }

        /// <summary>
        /// Lets the user re-read the identity strings and TX disable bits, only while connected.
        /// </summary>
        private void bt_ReadInfo_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            ReadCFP2Info();
        }

        /// <summary>
        /// Reads the register whose hex address is typed in txt_MDIO_RegA, so "B013" gives 0xB013.
        /// Text that is not hex, or is above FFFF, throws while parsing, and the catch shows the
        /// exception in a message box.
        /// </summary>
        private void btn_readMDIO_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            try
            {
                double tempDouble = 0;
                sharedVariables.wrapper.CFP2_4054_ReadMDIO(ushort.Parse(txt_MDIO_RegA.Text, System.Globalization.NumberStyles.HexNumber), ref tempDouble);
                // A result of -1 counts as a failed read: a message is shown, the data box gets
                // "N.A." and ModuleData is left as it was.
                if ((int)tempDouble == -1)
                {
                    MessageBox.Show("Getting register data through MDIO was unsuccessful");
                    txt_MDIO_Data.Text = "N.A.";
                    return;
                }
                sharedVariables.ModuleData = (ushort)tempDouble;

                // X2 gives at least two uppercase hex digits, so 10 shows as "0A" and 0x1234 as
                // "1234".
                txt_MDIO_Data.Text = sharedVariables.ModuleData.ToString("X2");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the hex value in txt_MDIO_Data to the hex address in txt_MDIO_RegA. The value
        /// must fit in 16 bits, so "10000" throws OverflowException. Any exception, from parsing or
        /// from the wrapper call, is caught and shown in a message box.
        /// </summary>
        private void btn_writeMDIO_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int register = int.Parse(txt_MDIO_RegA.Text, System.Globalization.NumberStyles.HexNumber);
                ushort value = ushort.Parse(txt_MDIO_Data.Text, System.Globalization.NumberStyles.HexNumber);
                sharedVariables.wrapper.CFP2_4054_WriteMDIO(register, value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Stores the box state in the shared monitor, then sends it with 1 as the first argument.
        /// It ignores sender and args, which lets InitializeSignals call it with nulls. The eight
        /// handlers below follow the same pattern for their own lines.
        /// </summary>
        private void cb_TXDIS_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.TXDIS = cb_TXDIS.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_TXDIS(1, 0, ref sharedVariables.CFP2monitor.TXDIS);
        }

        private void cb_MODLP_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.LOPWR = cb_LOPWR.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_LOPWR(1, 0, ref sharedVariables.CFP2monitor.LOPWR);
        }

        private void cb_RST_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.MODRST = cb_MODRST.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_RST(1, 0, ref sharedVariables.CFP2monitor.MODRST);
        }

        /// <summary>
        /// Follows the same pattern for PORTADD0; the PORTADD1 and PORTADD2 handlers match it.
        /// </summary>
        private void cb_PortADD0_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.PORTADD0 = cb_PORTADD0.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_PORTADD0(1, 0, ref sharedVariables.CFP2monitor.PORTADD0);
        }

        private void cb_PortADD1_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.PORTADD1 = cb_PORTADD1.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_PORTADD1(1, 0, ref sharedVariables.CFP2monitor.PORTADD1);
        }

        private void cb_PortADD2_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.PORTADD2 = cb_PORTADD2.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_PORTADD2(1, 0, ref sharedVariables.CFP2monitor.PORTADD2);
        }

        /// <summary>
        /// Follows the same pattern for PRGCNTRL1; the next two handlers do the same for PRGCNTRL2
        /// and PRGCNTRL3.
        /// </summary>
        private void cb_PRGCNTL1_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.PRGCNTRL1 = cb_PRGCNTL1.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_PRG_CNTL1(1, 0, ref sharedVariables.CFP2monitor.PRGCNTRL1);
        }

        private void cb_PRGCNTL2_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.PRGCNTRL2 = cb_PRGCNTL2.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_PRG_CNTL2(1, 0, ref sharedVariables.CFP2monitor.PRGCNTRL2);
        }

        private void cb_PRGCNTL3_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }
            sharedVariables.CFP2monitor.PRGCNTRL3 = cb_PRGCNTL3.IsChecked.Value;
            sharedVariables.wrapper.CFP2_4054_PRG_CNTL3(1, 0, ref sharedVariables.CFP2monitor.PRGCNTRL3);
        }
        /// <summary>
        /// Parses hex text with no prefix, so "7F" gives 127; text that is not hex throws
        /// FormatException.
        /// </summary>
        public int StringIntoValue(string textvalue)
        {
            return int.Parse(textvalue, System.Globalization.NumberStyles.HexNumber);
        }
        /// <summary>
        /// Shifts the wanted bit down to position 0 and masks it. For register 6 (binary 110), bit
        /// 1 gives true and bit 0 gives false.
        /// </summary>
        public bool CheckBitSet(int register, int bit)
        {
            register = (register >> bit) & 1;
            if (register != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Shared handler for the eight channel TX disable boxes, choosing the channel by the
        /// sender's Name; a name not listed does nothing. The sender must be a CheckBox for the
        /// cast to work, so unlike the single-line handlers this one cannot be called with null.
        /// </summary>
        private void cb_ChTXDIS_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null || !sharedVariables.statusConnection)
            {
                return;
            }

            string name = ((System.Windows.Controls.CheckBox)sender).Name;
            switch (name)
            {
                case "cb_TXDis0":
                    sharedVariables.CFP2monitor.TXDis[0] = cb_TXDis0.IsChecked.Value;
                    TXDisable(0, sharedVariables.CFP2monitor.TXDis[0]);
                    break;
                case "cb_TXDis1":
                    sharedVariables.CFP2monitor.TXDis[1] = cb_TXDis1.IsChecked.Value;
                    TXDisable(1, sharedVariables.CFP2monitor.TXDis[1]);
                    break;
                case "cb_TXDis2":
                    sharedVariables.CFP2monitor.TXDis[2] = cb_TXDis2.IsChecked.Value;
                    TXDisable(2, sharedVariables.CFP2monitor.TXDis[2]);
                    break;
                case "cb_TXDis3":
                    sharedVariables.CFP2monitor.TXDis[3] = cb_TXDis3.IsChecked.Value;
                    TXDisable(3, sharedVariables.CFP2monitor.TXDis[3]);
                    break;
                case "cb_TXDis4":
                    sharedVariables.CFP2monitor.TXDis[4] = cb_TXDis4.IsChecked.Value;
                    TXDisable(4, sharedVariables.CFP2monitor.TXDis[4]);
                    break;
                case "cb_TXDis5":
                    sharedVariables.CFP2monitor.TXDis[5] = cb_TXDis5.IsChecked.Value;
                    TXDisable(5, sharedVariables.CFP2monitor.TXDis[5]);
                    break;
                case "cb_TXDis6":
                    sharedVariables.CFP2monitor.TXDis[6] = cb_TXDis6.IsChecked.Value;
                    TXDisable(6, sharedVariables.CFP2monitor.TXDis[6]);
                    break;
                case "cb_TXDis7":
                    sharedVariables.CFP2monitor.TXDis[7] = cb_TXDis7.IsChecked.Value;
                    TXDisable(7, sharedVariables.CFP2monitor.TXDis[7]);
                    break;
            }
        }
        /// <summary>
        /// Performs a read-modify-write of register 0xB013 so that only the chosen channel's bit
        /// changes. Reading 0x05, turning channel 1 on gives 0x07, while turning channel 0 off
        /// gives 0x04. A -1 reading shows a message and writes nothing. The read goes through the
        /// tempDouble field, which ReadCFP2Info also uses.
        /// </summary>
        public void TXDisable(ushort channelIdx, bool status)
        {
            sharedVariables.wrapper.CFP2_4054_ReadMDIO(0xB013, ref tempDouble);
            int data = (int)tempDouble;
            if (data == -1)
            {
                MessageBox.Show("Getting register data through MDIO was unsuccessful");
                return;
            }
            if (status)
                data = data | (1 << channelIdx);
            else
                data = data & ~(1 << channelIdx);

            sharedVariables.wrapper.CFP2_4054_WriteMDIO(0xB013, data);
        }

        //Monitoring
        public double CFP2ReadTemperature()
        {
            // Treats register 0xB02F as a signed 16-bit value in units of 1/256. A reading of
            // 0x1980 (6528) gives 25.5, and 0xFF00 gives -256 and then -1.0.
            double Result = 0;
            sharedVariables.wrapper.CFP2_4054_ReadMDIO(0xB02F, ref Result);
            Result = Calculate2sComplement16((ushort)Result);
            Result /= (float)Math.Pow(2, 8);
            return Result;
        }

        public double CFP2ReadVCC()
        {
            // Register 0xB030 is divided by 10, so a reading of 33 returns 3.3.
            double Result = 0;
            sharedVariables.wrapper.CFP2_4054_ReadMDIO(0xB030, ref Result);
            Result /= 10;
            return Result;
        }

        /// <summary>
        /// Converts a 16-bit pattern to its signed value, in the range -32768 to 32767. ~value
        /// works on the value promoted to int, and the ushort cast keeps the low 16 bits of ~value
        /// + 1. For 0xFF00 that is 0x0100, negated to -256; for 0x8000 it is 0x8000, giving -32768.
        /// Values below 0x8000 are returned unchanged.
        /// </summary>
        public int Calculate2sComplement16(ushort value)
        {
            if ((value & 0x8000) != 0)
                return unchecked(-(ushort)((~value) + 1));
            else
                return value;
        }

        /// <summary>
        /// Channel indexes 0 to 7 map to registers 0xA2B0 to 0xA2B7. The raw value is divided by
        /// 10000, so 12345 returns 1.2345.
        /// </summary>
        public double ReadTXPower(int index)
        {
            double ToReturned = 0;
            int RegisterAddress = 0xA2B0 + index;

            sharedVariables.wrapper.CFP2_4054_ReadMDIO(RegisterAddress, ref ToReturned);
            return ToReturned / 10000;
        }
        /// <summary>
        /// Works like ReadTXPower, over registers 0xA2D0 to 0xA2D7.
        /// </summary>
        public double ReadRXPower(int index)
        {
            double ToReturned = 0;
            int RegisterAddress = 0xA2D0 + index;

            sharedVariables.wrapper.CFP2_4054_ReadMDIO(RegisterAddress, ref ToReturned);
            return ToReturned / 10000;
        }
    }
}
