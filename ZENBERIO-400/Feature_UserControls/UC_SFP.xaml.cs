/*
 * Monitors an SFP module over I2C and lets the user poke its registers, with all hardware access
 * going through sharedVariables.wrapper and all readings kept in sharedVariables.SFPmonitor.
 * SetSharedVariables must run before anything else, since most methods dereference
 * sharedVariables. Monitor polls the status lines, refreshes the live measurements via MonitorSFP,
 * reloads the identity strings when the module appears and clears the display when it is removed.
 * Checkbox handlers push TXDIS/RS0/RS1 to the module, and the register panel keeps ModuleAddress,
 * ModuleData and ModulePage in sync with its text boxes before raw reads and writes. Pages are
 * selected by writing register 127 through SFPSetPage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Drawing.Imaging;

using System.Data.OleDb;
using Microsoft.Win32;
using System.IO.Ports;

using OBSATIA.app_code;

namespace OBSATIA.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for UC_SFP.xaml
    /// </summary>
    ///
    public partial class UC_SFP : UserControl
    {

        #region shared variables

        private SharedVariables sharedVariables;

        #endregion

        #region local variables
        
        /// <summary>
        /// Paired with index: the defaults 0xA0 and 0 match the rb_A0h case of
        /// rb_slaveAddress_Click.
        /// </summary>
        private int slaveAddress = 0xA0;
        private Double tempDouble = 0;

        /// <summary>
        /// Device selector passed as the first argument to the raw register ReadI2C/WriteI2C calls;
        /// 0 is set for A0, 1 for A2 and for any other address typed into tb_slaveadd.
        /// </summary>
        private int index = 0;
        
        #endregion

        public UC_SFP()
        {
            this.InitializeComponent();
        }

        #region class public methods

        /// <summary>
        /// Stores the shared instance every other method reads and writes, so it must be called
        /// before Monitor, the handlers or the read helpers are used.
        /// </summary>
        public void SetSharedVariables(ref SharedVariables shared_variables)
        {
            sharedVariables = shared_variables;
        }

        /// <summary>
        /// Pulls the current TXDIS, RS0 and RS1 states from the module into SFPmonitor and mirrors
        /// them on the checkboxes. The first wrapper argument is 0 here, against 1 in the checkbox
        /// handlers that send the value; nothing happens when sharedVariables is unset or
        /// disconnected.
        /// </summary>
        public void InitializeSFP()
        {
            if (sharedVariables != null)
            {
                if (sharedVariables.statusConnection == true)
                {
                    sharedVariables.wrapper.SFP_4054_TXDIS(0, 0, ref sharedVariables.SFPmonitor.TXDIS);

                    cb_TXDIS.IsChecked = sharedVariables.SFPmonitor.TXDIS;

                    sharedVariables.wrapper.SFP_4054_RS0(0, 0, ref sharedVariables.SFPmonitor.RS0);

                    cb_RS0.IsChecked = sharedVariables.SFPmonitor.RS0;

                    sharedVariables.wrapper.SFP_4054_RS1(0, 0, ref sharedVariables.SFPmonitor.RS1);

                    cb_RS1.IsChecked = sharedVariables.SFPmonitor.RS1;
                }
            }
        }

        /// <summary>
        /// Clears the three checkboxes and calls each handler directly so the false values are also
        /// sent to the module; with a null or disconnected sharedVariables the handlers return
        /// before touching hardware.
        /// </summary>
        public void InitializeSignals()
        {
            cb_TXDIS.IsChecked = false;
            cb_RS0.IsChecked = false;
            cb_RS1.IsChecked = false;
            
            cb_TXDIS_Checked(null, null);
            cb_RS0_Checked(null, null);
            cb_RS1_Checked(null, null);
        }

        /// <summary>
        /// One polling pass: does nothing when disconnected or hidden. sharedVariables must already
        /// be set, since it is read without a null check.
        /// </summary>
        public void Monitor()
        {
            if (sharedVariables.statusConnection == false) return;

            if (this.Visibility == Visibility.Visible)
            {
                // The previous presence flag must be saved before MODPRS is re-read, otherwise the
                // insert/remove edges below could never be seen.
                sharedVariables.SFPmonitor.LastMODPRS = sharedVariables.SFPmonitor.MODPRS;

                sharedVariables.wrapper.SFP_4054_TXFault(0, ref sharedVariables.SFPmonitor.TXFAULT);
                sharedVariables.wrapper.SFP_4054_MODPRS(0, ref sharedVariables.SFPmonitor.MODPRS);
                sharedVariables.wrapper.SFP_4054_LOS(0, ref sharedVariables.SFPmonitor.RXLOS);

                MonitorSFP();

                // Rising edge (absent to present): waits 300 ms, then reads part number, serial
                // number and vendor name once per insertion.
                if (sharedVariables.SFPmonitor.LastMODPRS == false && sharedVariables.SFPmonitor.MODPRS == true)
                {
                    Thread.Sleep(300);

                    ReadSFPInfo();
                }

                // Falling edge (present to absent) blanks the status lights and
                // identity/measurement boxes.
                if (sharedVariables.SFPmonitor.LastMODPRS == true && sharedVariables.SFPmonitor.MODPRS == false)
                {
                    ResetControls();
                }

                // Display update is queued on the control's dispatcher rather than run inline.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    RefreshDisplay();
                }));
            }
        }

        /// <summary>
        /// Reads temperature, voltage, TX and RX power from the module and VCCT, VCCR and current
        /// sense from the adapter into SharedVariables; nothing is displayed here.
        /// </summary>
        public void MonitorSFP()
        {
            sharedVariables.SFPmonitor.Temperature = SFPReadTemperature();

            sharedVariables.SFPmonitor.Voltage = SFPReadVoltage();

            sharedVariables.wrapper.SFP_4054_VCCT(0, ref sharedVariables.SFPadapter.VCCT);
            sharedVariables.wrapper.SFP_4054_VCCR(0, ref sharedVariables.SFPadapter.VCCR);
            sharedVariables.wrapper.SFP_4054_Current_Sense(0, ref sharedVariables.SFPadapter.Current);

            sharedVariables.SFPmonitor.TXPower = ReadTXPower();
            sharedVariables.SFPmonitor.RXPower = ReadRXPower();
        }

        /// <summary>
        /// Reads the three 16-byte identity fields, strips trailing spaces and shows them; also
        /// triggered by bt_ReadInfo.
        /// </summary>
        public void ReadSFPInfo()
        {
            sharedVariables.SFPmonitor.PartNumber = ReadPartNumber().TrimEnd();
            sharedVariables.SFPmonitor.SerialNumber = ReadSerialNumber().TrimEnd();
            sharedVariables.SFPmonitor.VendorName = ReadVendorName().TrimEnd();

            tb_PartNumber.Text = sharedVariables.SFPmonitor.PartNumber;
            tb_SerialNumber.Text = sharedVariables.SFPmonitor.SerialNumber;
            tb_VendorName.Text = sharedVariables.SFPmonitor.VendorName;
        }

        public void RefreshDisplay()
        {
            if (sharedVariables.statusConnection == true)
            {
                // TX fault and RX loss of signal light up as statusFalse, module present lights up
                // as statusTrue; any false flag shows neutral.
                elps_TXFault.Fill = sharedVariables.SFPmonitor.TXFAULT == true ? Enumerations.statusFalse : Enumerations.statusNeutral;
                elps_MODPRS.Fill = sharedVariables.SFPmonitor.MODPRS == true ? Enumerations.statusTrue : Enumerations.statusNeutral;
                elps_RXLOS.Fill = sharedVariables.SFPmonitor.RXLOS == true ? Enumerations.statusFalse : Enumerations.statusNeutral;

                tb_modTemp.Text = sharedVariables.SFPmonitor.Temperature.ToString("0.00");
                tb_modVoltage.Text = sharedVariables.SFPmonitor.Voltage.ToString("0.00");
                tb_TXPow1.Text = sharedVariables.SFPmonitor.TXPower.ToString("0.00");
                tb_RXPow1.Text = sharedVariables.SFPmonitor.RXPower.ToString("0.00");
            }
        }

        /// <summary>
        /// Shared with Monitor's removal edge; TX/RX power text is left as it was.
        /// </summary>
        public void ResetControls()
        {
            elps_TXFault.Fill = Enumerations.statusNeutral;
            elps_MODPRS.Fill = Enumerations.statusNeutral;
            elps_RXLOS.Fill = Enumerations.statusNeutral;
          
            tb_VendorName.Text = "";
            tb_SerialNumber.Text = "";
            tb_PartNumber.Text = "";
            tb_modTemp.Text = "";
            tb_modVoltage.Text = "";
        }
        #endregion

        #region class private methods

        /// <summary>
        /// Each time the control becomes visible the TXDIS/RS0/RS1 states are re-read so the
        /// checkboxes match the module.
        /// </summary>
        private void ucSFP_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible == true)
            {
                InitializeSFP();
            }
        }
     
        private void cb_TXDIS_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null) return;
            if (sharedVariables.statusConnection == false) return;

            // Convert.ToBoolean maps an unset (null) IsChecked to false.
            sharedVariables.SFPmonitor.TXDIS = Convert.ToBoolean(cb_TXDIS.IsChecked);

            sharedVariables.wrapper.SFP_4054_TXDIS(1, 0, ref sharedVariables.SFPmonitor.TXDIS);
        }

        private void cb_RS0_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null) return;
            if (sharedVariables.statusConnection == false) return;

            sharedVariables.SFPmonitor.RS0 = Convert.ToBoolean(cb_RS0.IsChecked);

            sharedVariables.wrapper.SFP_4054_RS0(1, 0, ref sharedVariables.SFPmonitor.RS0);
        }

        private void cb_RS1_Checked(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null) return;
            if (sharedVariables.statusConnection == false) return;

            sharedVariables.SFPmonitor.RS1 = Convert.ToBoolean(cb_RS1.IsChecked);

            sharedVariables.wrapper.SFP_4054_RS1(1, 0, ref sharedVariables.SFPmonitor.RS1);
        }
        private void rb_slaveAddress_Click(object sender, RoutedEventArgs e)
        {
          
            // rb_other only blanks the text box so the user can type an address; slaveAddress and
            // index keep their previous values until b_setSlaveAd is pressed.
            switch ((sender as RadioButton).Name)
            {
                case "rb_A0h":
                    tb_slaveadd.Text = "A0";
                    slaveAddress = 0xA0;
                    index = 0;
                    break;
                case "rb_A2h":
                    tb_slaveadd.Text = "A2";
                    slaveAddress = 0xA2;
                    index = 1;
                    break;
                case "rb_other":
                    tb_slaveadd.Text = " ";
                    break;
                default:
                    tb_slaveadd.Text = "Select a slave address";
                    break;
            }
          
            // Page controls apply only when the address is not A0; "rb_other" leaves blank text
            // and so enables them.
            if ((tb_slaveadd.Text.Trim() == "A0") || (tb_slaveadd.Text.Trim() == "a0"))
            {
                rb_UpperPage00.IsEnabled = false;
                rb_UpperPage01.IsEnabled = false;
                rb_UpperPage02.IsEnabled = false;
                rb_none.IsEnabled = false;
                tb_PageNum.IsEnabled = false;
                bt_SetPage.IsEnabled = false;
            }
            else
            {
                rb_UpperPage00.IsEnabled = true;
                rb_UpperPage01.IsEnabled = true;
                rb_UpperPage02.IsEnabled = true;
                rb_none.IsEnabled = true;
                tb_PageNum.IsEnabled = true;
                bt_SetPage.IsEnabled = true;
            }
        }

        private void bt_ReadInfo_Click(object sender, RoutedEventArgs e)
        {
            ReadSFPInfo();
        }

        /// <summary>
        /// Every page choice first restores the placeholder text and locks the page box; the three
        /// fixed pages are written to the module straight away through SFPSetPage, while rb_none
        /// only unlocks the box for a typed page number.
        /// </summary>
        private void rb_Page_Checked(object sender, RoutedEventArgs e)
        {
            tb_PageNum.Text = "Please enter page number";
            // disable textbox to enter number when upper page selected 
            tb_PageNum.IsEnabled = false;
                  
            switch ((sender as RadioButton).Name)
            {
                case "rb_UpperPage00":
                    //set to page 0
                    sharedVariables.ModulePage = 0;

                    SFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage01":
                    //set to page 1
                    sharedVariables.ModulePage = 1;

                    SFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_UpperPage02":
                   //set to page 2
                    sharedVariables.ModulePage = 2;

                    SFPSetPage(sharedVariables.ModulePage);
                    break;
                case "rb_none":
                     //enable textbox to enter number when u select none as upperpage
                    tb_PageNum.IsEnabled = true;
                    break;
            }
                      
        }

        /// <summary>
        /// Clears the placeholder only, so a number the user already entered is kept on refocus.
        /// </summary>
        private void tb_PageNum_GotFocus(object sender, RoutedEventArgs e)
        {
            if (tb_PageNum.Text == "Please enter page number")
                tb_PageNum.Text = "";
        }

        /// <summary>
        /// Decimal parse; the placeholder or other non-numbers leave ModulePage unchanged. The
        /// value is only stored here and is sent by bt_SetPage or before an index-1 read/write.
        /// </summary>
        private void tb_PageNum_LostFocus(object sender, RoutedEventArgs e)
        {
            int currentValue = 0;
            if (Int32.TryParse(tb_PageNum.Text, out currentValue))
                sharedVariables.ModulePage = (ushort)currentValue;
        }

        private void bt_SetPage_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null) return;
            if (sharedVariables.statusConnection == false) return;
            
            sharedVariables.wrapper.SFP_4054_WriteI2C(1, 127, sharedVariables.ModulePage);
        }

        /// <summary>
        /// Decimal address: a valid number is stored (a negative one wraps through the ushort cast,
        /// e.g. -1 becomes 65535), anything else, including empty text, is replaced by the last
        /// stored address with the caret put at the end.
        /// </summary>
        private void tb_Address_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sharedVariables != null)
            {
                int value = 0;

                if (Int32.TryParse(tb_Address.Text, out value) == true)
                {
                    sharedVariables.ModuleAddress = (ushort)value;
                }
                else
                {
                    tb_Address.Text = sharedVariables.ModuleAddress.ToString();
                    tb_Address.SelectionStart = tb_Address.Text.Length;
                }
            }
        }

        /// <summary>
        /// Hex data entry: "1f" is stored as 31 and shown back as "1F"; invalid or empty text
        /// reverts to the previous ModuleData, so the box is never left empty. Values above FFFF
        /// are truncated by the ushort cast.
        /// </summary>
        private void tb_Data_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sharedVariables == null) return;

            int value = 0;

            if (Int32.TryParse(tb_Data.Text, System.Globalization.NumberStyles.HexNumber, null, out value) == true)
            {
                sharedVariables.ModuleData = (ushort)value;

                tb_Data.Text = sharedVariables.ModuleData.ToString("X2");
                tb_Data.SelectionStart = tb_Data.Text.Length;
            }
            else
            {
                tb_Data.Text = sharedVariables.ModuleData.ToString("X2");
                tb_Data.SelectionStart = tb_Data.Text.Length;
            }
        }

        private void b_ReadData_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null) return;
            if (sharedVariables.statusConnection == false) return;


             // For the non-A0 device the stored page is written to register 127 first, so the read
             // hits the page held in ModulePage.
             if  (  index == 1) 
            {
                SFPSetPage(sharedVariables.ModulePage);
            }
      
              Double value = 0;

            sharedVariables.wrapper.SFP_4054_ReadI2C(index, sharedVariables.ModuleAddress, ref value);

            // The register value arrives as a double and is truncated to ushort before being shown
            // as at least two hex digits.
            sharedVariables.ModuleData = (ushort)value;

            tb_Data.Text = sharedVariables.ModuleData.ToString("X2");
        
        }

        /// <summary>
        /// Same page-then-access order as b_ReadData_Click, writing ModuleData to ModuleAddress on
        /// the selected device.
        /// </summary>
        private void b_WriteData_Click(object sender, RoutedEventArgs e)
        {
            if (sharedVariables == null) return;
            if (sharedVariables.statusConnection == false) return;

                if (index == 1 )
                {
                    SFPSetPage(sharedVariables.ModulePage);
                }
   
                sharedVariables.wrapper.SFP_4054_WriteI2C(index, sharedVariables.ModuleAddress, sharedVariables.ModuleData);
         
      }

        /// <summary>
        /// Parses the typed address as one hex byte (e.g. "A2" gives 0xA2); text that does not fit
        /// a byte shows the prompt and changes nothing.
        /// </summary>
        private void b_setSlaveAd_Click(object sender, RoutedEventArgs e)
        {
          byte address;
          if (!Byte.TryParse(tb_slaveadd.Text.Trim(), System.Globalization.NumberStyles.HexNumber, null, out address))
            {
              MessageBox.Show("Enter a slave address.", "SFP", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            return;
            }

         slaveAddress = address;
          
            
            // Only "A0"/"a0" selects device 0 with page controls locked; any other valid byte,
            // e.g. "50", selects device 1 and unlocks them.
            if ((tb_slaveadd.Text.Trim() == "A0") || (tb_slaveadd.Text.Trim() == "a0"))
            {
                index = 0;
                rb_UpperPage00.IsEnabled = false;
                rb_UpperPage01.IsEnabled = false;
                rb_UpperPage02.IsEnabled = false;
                rb_none.IsEnabled = false;
                tb_PageNum.IsEnabled = false;
                bt_SetPage.IsEnabled = false;
            }
            else
            {
                index = 1;
                rb_UpperPage00.IsEnabled = true;
                rb_UpperPage01.IsEnabled = true;
                rb_UpperPage02.IsEnabled = true;
                rb_none.IsEnabled = true;
                tb_PageNum.IsEnabled = true;
                bt_SetPage.IsEnabled = true;
            }
          
           

        }

        #endregion

        /// <summary>
        /// Selects the page by writing it to register 127 of device 1; no connection check is made
        /// here.
        /// </summary>
        public void SFPSetPage( int page)
        { 
        sharedVariables.wrapper.SFP_4054_WriteI2C(1, 127, page); 
        }

        /// <summary>
        /// Reads registers 96 (high byte) and 97 (low byte) of device 1 as a signed 16-bit value
        /// scaled by 1/256. Example: 0x19, 0x80 gives 0x1980 = 6528, so 25.5; 0xFF, 0x00 gives
        /// -256, so -1.0.
        /// </summary>
        public Double SFPReadTemperature()
        {
           
            Double MSB = 0;
            Double LSB = 0;

            int ms = 0;
            int ls = 0;

            sharedVariables.wrapper.SFP_4054_ReadI2C(1, 96, ref MSB);
            sharedVariables.wrapper.SFP_4054_ReadI2C(1, 97, ref LSB);

            ms = (int)MSB;
            ls = (int)LSB;

            return Calculate2sComplement16((ushort)ms, (ushort)ls) / 256.0;
        }

        /// <summary>
        /// Registers 98/99 of device 1 as unsigned 16-bit in units of 1/10000: 0x80, 0xE8 gives
        /// 33000, so 3.3.
        /// </summary>
        public Double SFPReadVoltage()
        {
           Double MSB = 0;
           Double LSB = 0;

           sharedVariables.wrapper.SFP_4054_ReadI2C(1, 98, ref MSB);
           sharedVariables.wrapper.SFP_4054_ReadI2C(1, 99, ref LSB);

           Double Voltage = (MSB * 256 + LSB) / 10000;

            return Voltage;
        }

        /// <summary>
        /// Registers 102/103 of device 1, unsigned 16-bit divided by 10000, as in SFPReadVoltage.
        /// </summary>
        public Double ReadTXPower()
        {
            Double MSB = 0;
            Double LSB = 0;

            sharedVariables.wrapper.SFP_4054_ReadI2C(1, 102, ref MSB);
            sharedVariables.wrapper.SFP_4054_ReadI2C(1, 103, ref LSB);

            return (MSB * 256 + LSB) / 10000;
        }

        /// <summary>
        /// Registers 104/105 of device 1, scaled the same way as ReadTXPower.
        /// </summary>
        public Double ReadRXPower()
        {
            Double MSB = 0;
            Double LSB = 0;

            sharedVariables.wrapper.SFP_4054_ReadI2C(1, 104, ref MSB);
            sharedVariables.wrapper.SFP_4054_ReadI2C(1, 105, ref LSB);

            return (MSB * 256 + LSB) / 10000;
        }

        /// <summary>
        /// Reads 16 bytes from device 0 starting at register 40 and turns each into one character.
        /// The hex format/parse round trip returns the same byte, so 0x41 becomes 'A'; trailing
        /// padding is removed by the caller, ReadSFPInfo.
        /// </summary>
        public string ReadPartNumber()
        {
            byte[] values = new byte[16];
            string strtemp = "";
            string newstr = "";
            int result;

            Double temp = 0;

            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.SFP_4054_ReadI2C(0, 40 + i, ref temp);
            values[i] = (byte)temp;
            }

                foreach (byte value in values)
            {
                strtemp += value.ToString("X2");

                result = StringIntoValue(value.ToString("X2"));

                newstr += Convert.ToChar(result).ToString();
            }

            newstr.TrimEnd();

            return newstr;
        }

        /// <summary>
        /// Same 16-byte character decoding as ReadPartNumber, starting at register 0x44 (68) of
        /// device 0.
        /// </summary>
        public string ReadSerialNumber()
        {
            byte[] values = new byte[16];
            string strtemp = "";
            string newstr = "";
            int result;

            Double temp = 0;

            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.SFP_4054_ReadI2C(0, 0x44 + i, ref temp);

                values[i] = (byte)temp;
            }

            foreach (byte value in values)
            {
                strtemp += value.ToString("X2");

                result = StringIntoValue(value.ToString("X2"));

                newstr += Convert.ToChar(result).ToString();
            }

            newstr.TrimEnd();

            return newstr;
        }

        /// <summary>
        /// Same 16-byte character decoding as ReadPartNumber, starting at register 20 of device 0.
        /// </summary>
        public string ReadVendorName()
        {
            byte[] values = new byte[16];
            string strtemp = "";
            string newstr = "";
            int result;
            Double temp = 0;

            for (int i = 0; i < 16; i++)
            {
                sharedVariables.wrapper.SFP_4054_ReadI2C(0, 20 + i, ref temp);
                values[i] = (byte)temp;
            }

            foreach (byte value in values)
            {
                strtemp += value.ToString("X2");

                result = StringIntoValue(value.ToString("X2"));

                newstr += Convert.ToChar(result).ToString();
            }

            newstr.TrimEnd();

            return newstr;
        }

        /// <summary>
        /// Combines two bytes into a signed 16-bit value. When bit 15 is set, ~value + 1 is
        /// computed as int and cast back to ushort to get the magnitude, then negated: 0xFF00 gives
        /// 0x0100, returned as -256.
        /// </summary>
        public int Calculate2sComplement16(ushort MSB, ushort LSB)
        {
            ushort value = (ushort)((MSB << 8) + LSB);

            if ((value & 0x8000) != 0)
            {
                return (-(ushort)(~value + 1));
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Throws FormatException on non-hex text; callers only pass output of ToString("X2").
        /// </summary>
        public int StringIntoValue(string textvalue)
        {
            return Int32.Parse(textvalue, System.Globalization.NumberStyles.HexNumber);
        }


    }

}
