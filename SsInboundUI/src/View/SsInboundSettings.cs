/*
 * A single settings dialog for the inbound service. When it loads, it copies the live
 * Options.Instance into its controls. Key filters and linked text boxes then shape what the user
 * can enter. On OK it builds a new Options object from the controls, validates and saves it, and
 * then makes it the live instance and passes its radio list to the controller. If any step of OK
 * throws, ValidateForm marks each bad control with the ErrorProvider and the dialog stays open.
 * Cancel only hides the form. Because every caller shares one instance, whatever is left in the
 * controls is still there the next time it is shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SsInboundUI.Properties;
using SsInboundController;
using System.Drawing;
using System.Text.RegularExpressions;

namespace SsInboundUI.View
{
    public partial class SsInboundSettings : Form
    {
        /// <summary>
        /// Backing field for Instance. It stays null until the first access and is never reset in
        /// this class.
        /// </summary>
        private static SsInboundSettings _instance;

        
        /// <summary>
        /// Lazily creates the form on first access. Every later access returns that same object, so
        /// control values and list items from an earlier showing remain unless Load or Restore
        /// Defaults overwrites them.
        /// </summary>
        public static SsInboundSettings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SsInboundSettings();
                }
                return _instance;
            }
        }
        /// <summary>
        /// The constructor is private, so the form can only be obtained through Instance.
        /// </summary>
        private SsInboundSettings()
        {
            InitializeComponent();
        }

        #region EventHandlers

        /// <summary>
        /// Interval and individual radio buttons share gbRadioRange, so checking one unchecks the
        /// other and both handlers fire. This one enables the first and last spinners only while
        /// interval mode is checked.
        /// </summary>
        private void IntervalRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton btn = (RadioButton)sender;
            nudFirstRadio.Enabled = btn.Checked;
            nudLastRadio.Enabled = btn.Checked;
        }

        /// <summary>
        /// Enables the entry box and the list only in individual mode. The remove button is always
        /// disabled here, because it should come back only after the user clicks an item in the
        /// list (lvRadio_ItemActivate).
        /// </summary>
        private void IndividualRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton btn = (RadioButton)sender;
            tbIndividual.Enabled = btn.Checked;
            lvRadio.Enabled = btn.Checked;
            btnIndividualSubtract.Enabled = false;
            
        }

        /// <summary>
        /// The add button is enabled only while the entry box has text, so a click never adds an
        /// empty item to lvRadio.
        /// </summary>
        private void tbIndividual_TextChange(object sender, EventArgs e)
        {
            if (tbIndividual.Text.Length > 0)
            {
                btnIndividualPlus.Enabled = true;
            }
            else
            {
                btnIndividualPlus.Enabled = false;
            }
        }

        /// <summary>
        /// Shared by all five colour buttons; the sender tells which one was clicked. The button's
        /// BackColor is the only place the chosen colour is kept, and OnButtonOkClicked reads it
        /// back. The dialog opens on the current colour, and cancelling it leaves the button
        /// unchanged.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            colorDialog.Color = btn.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                btn.BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// Puts every control back to its built-in default. Load also calls it with null arguments
        /// when no options exist or loading fails. Setting rbInterval.Checked fires the radio
        /// handlers only if the state actually changes; otherwise the enabled states stay as they
        /// were.
        /// </summary>
        private void RestoreDefaultsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearErrors();
            // Cleared rather than defaulted, so the user must type a host address before OK can
            // succeed.
            tbMnisIp.Text = "";
            tbMNISPort.Text = "5000";
            tbBindPort.Text = "4001";
            tbCAIID.Text = "12";
            rbMetric.Checked = true;
            rbSignal.Checked = true;
            rbInterval.Checked = true;
            nudFirstRadio.Value = 1;
            nudLastRadio.Value = 2;
            // Text is set as well as Value. If the user had emptied a spinner's box, Value alone
            // would not refresh it, and OK and the validators treat an empty Text as missing.
            nudFirstRadio.Text = "1";
            nudLastRadio.Text = "2";
            tbIndividual.Text = "";
            lvRadio.Items.Clear();
            // The defaults give a During time of 0h 10m 0s and an Every time of 0h 0m 20s. These
            // satisfy ValidateIntervals: Every is shorter than During, During is at least 20 s,
            // and Every is at least 5 s.
            nudRSSIDuringH.Value = 0;
            nudRSSIDuringM.Value = 10;
            nudRSSIDuringS.Value = 0;
            nudRSSIEveryH.Value = 0;
            nudRSSIEveryM.Value = 0;
            nudRSSIEveryS.Value = 20;
            nudRSSIDuringH.Text = "0";
            nudRSSIDuringM.Text = "10";
            nudRSSIDuringS.Text = "0";
            nudRSSIEveryH.Text = "0";
            nudRSSIEveryM.Text = "0";
            nudRSSIEveryS.Text = "20";
            cbProcWithoutGPS.Checked = false;
            // The range boxes hold dBm magnitudes; the "-" labels beside them make 115 read as
            // -115 dBm. The begin boxes also get their text through the TextChanged mirrors, but
            // they are set here as well. Together the values give the strictly descending
            // boundaries 115 > 110 > 105 > 100 that the RSSI range checks require.
            tbRange0.Text = "115";
            tbRange1Begin.Text = "115";
            tbRange1End.Text = "110";
            tbRange2Begin.Text = "110";
            tbRange2End.Text = "105";
            tbRange3Begin.Text = "105";
            tbRange3End.Text = "100";
            tbRange4.Text = "100";
            // Default colours come from constants on the Options model, not from the colours set
            // in the designer.
            btnColor0.BackColor = SsInboundController.Model.Options.DEFAULT_VALUE_RANGE0;
            btnColor1.BackColor = SsInboundController.Model.Options.DEFAULT_VALUE_RANGE1;
            btnColor2.BackColor = SsInboundController.Model.Options.DEFAULT_VALUE_RANGE2;
            btnColor3.BackColor = SsInboundController.Model.Options.DEFAULT_VALUE_RANGE3;
            btnColor4.BackColor = SsInboundController.Model.Options.DEFAULT_VALUE_RANGE4;
        }

        /// <summary>
        /// Clears the error glyph on every control that a validator can mark. The begin boxes and
        /// tbRange4 are not listed because they only mirror other boxes and are never marked.
        /// </summary>
        private void ClearErrors()
        {
            errorProvider.SetError(tbMnisIp, string.Empty);
            errorProvider.SetError(tbRange0, string.Empty);
            errorProvider.SetError(tbRange1End, string.Empty);
            errorProvider.SetError(tbRange2End, string.Empty);
            errorProvider.SetError(tbRange3End, string.Empty);
            errorProvider.SetError(tbRange4, string.Empty);
            errorProvider.SetError(nudRSSIEveryS, string.Empty);
            errorProvider.SetError(nudRSSIDuringS, string.Empty);
            errorProvider.SetError(nudLastRadio, string.Empty);
            errorProvider.SetError(lvRadio, string.Empty);
            errorProvider.SetError(tbBindPort, string.Empty);
            errorProvider.SetError(tbCAIID, string.Empty);
            errorProvider.SetError(tbMNISPort, string.Empty);
        }

        /// <summary>
        /// Fills the controls from Options.Instance. Any throw ends in the catch, which shows the
        /// message and falls back to defaults. That includes a stored value outside a spinner's
        /// Minimum or Maximum, because NumericUpDown.Value throws for those. For example, a
        /// FirstRadioIndex of 0 is below nudFirstRadio's Minimum of 1.
        /// </summary>
        private void SsInboundSettings_Load(object sender, EventArgs e)
        {
            try
            {
                ClearErrors();
                if (SsInboundController.Model.Options.Instance != null)
                {
                    tbMnisIp.Text = SsInboundController.Model.Options.Instance.MnisIp;
                    tbBindPort.Text = SsInboundController.Model.Options.Instance.LocationServerPort.ToString();
                    tbMNISPort.Text = SsInboundController.Model.Options.Instance.MnisPort.ToString();
                    tbCAIID.Text = SsInboundController.Model.Options.Instance.CaiId.ToString();
                    if (SsInboundController.Model.Options.Instance.MeasurementSystem == SsInboundController.Model.MEASUREMENT_SYSTEM.METRIC)
                    {
                        rbMetric.Checked = true;
                    }
                    else
                    {
                        rbEnglish.Checked = true;
                    }
                    if (SsInboundController.Model.Options.Instance.LatLonFormat == SsInboundController.Model.COORDINATE_FORMAT.SIGNAL)
                    {
                        rbSignal.Checked = true;
                    }
                    else
                    {
                        rbNSEW.Checked = true;
                    }
                    // In individual mode the stored list goes into lvRadio and the interval
                    // spinners are disabled directly. Checking the radio fires CheckedChanged only
                    // if its state actually changes, so the spinners could otherwise stay enabled.
                    if (SsInboundController.Model.Options.Instance.RadioRangeFormat == SsInboundController.Model.RADIO_RANGE_FORMAT.INDIVIDUAL)
                    {
                        rbIndividual.Checked = true;
                        nudFirstRadio.Enabled = false;
                        nudLastRadio.Enabled = false;
                        tbIndividual.Text = "";
                        lvRadio.Items.Clear();
                        // Each entry is cast to int by the foreach. An entry of another type
                        // throws InvalidCastException, which the outer catch turns into the
                        // defaults path.
                        foreach (int val in SsInboundController.Model.Options.Instance.IndividualListRadios)
                        {
                            lvRadio.Items.Add(new ListViewItem(val.ToString()));
                        }
                    }
                    else
                    {
                        // Interval mode disables every individual-mode control explicitly, for the
                        // same reason: the radio handlers may not fire.
                        rbInterval.Checked = true;
                        this.btnIndividualPlus.Enabled = false;
                        this.lvRadio.Enabled = false;
                        this.btnIndividualSubtract.Enabled = false;
                        this.tbIndividual.Enabled = false;
                        nudFirstRadio.Value = SsInboundController.Model.Options.Instance.FirstRadioIndex;
                        nudLastRadio.Value = SsInboundController.Model.Options.Instance.LastRadioIndex;
                        nudFirstRadio.Text = SsInboundController.Model.Options.Instance.FirstRadioIndex.ToString();
                        nudLastRadio.Text = SsInboundController.Model.Options.Instance.LastRadioIndex.ToString();
                        // The list is emptied so no stale individual IDs are shown. In interval
                        // mode SetRadioList ignores these items anyway.
                        lvRadio.Items.Clear();
                    }
 
                    nudRSSIDuringH.Value = SsInboundController.Model.Options.Instance.ReceivingRssiDuringHours;
                    nudRSSIDuringM.Value = SsInboundController.Model.Options.Instance.ReceivingRssiDuringMinutes;
                    nudRSSIDuringS.Value = SsInboundController.Model.Options.Instance.ReceivingRssiDuringSeconds;
                    nudRSSIDuringH.Text = SsInboundController.Model.Options.Instance.ReceivingRssiDuringHours.ToString();
                    nudRSSIDuringM.Text = SsInboundController.Model.Options.Instance.ReceivingRssiDuringMinutes.ToString();
                    nudRSSIDuringS.Text = SsInboundController.Model.Options.Instance.ReceivingRssiDuringSeconds.ToString();
                    nudRSSIEveryH.Value = SsInboundController.Model.Options.Instance.ReceivingRssiEveryHours;
                    nudRSSIEveryM.Value = SsInboundController.Model.Options.Instance.ReceivingRssiEveryMinutes;
                    nudRSSIEveryS.Value = SsInboundController.Model.Options.Instance.ReceivingRssiEverySeconds;
                    nudRSSIEveryH.Text = SsInboundController.Model.Options.Instance.ReceivingRssiEveryHours.ToString();
                    nudRSSIEveryM.Text = SsInboundController.Model.Options.Instance.ReceivingRssiEveryMinutes.ToString();
                    nudRSSIEveryS.Text = SsInboundController.Model.Options.Instance.ReceivingRssiEverySeconds.ToString();
                    cbProcWithoutGPS.Checked = SsInboundController.Model.Options.Instance.IndoorSurvey;
                    btnColor0.BackColor = SsInboundController.Model.Options.Instance.Range0Color;
                    btnColor1.BackColor = SsInboundController.Model.Options.Instance.Range1Color;
                    btnColor2.BackColor = SsInboundController.Model.Options.Instance.Range2Color;
                    btnColor3.BackColor = SsInboundController.Model.Options.Instance.Range3Color;
                    btnColor4.BackColor = SsInboundController.Model.Options.Instance.Range4Color;
                    tbRange0.Text = SsInboundController.Model.Options.Instance.Range0.ToString();
                    tbRange1Begin.Text = SsInboundController.Model.Options.Instance.Range1Begin.ToString();
                    tbRange1End.Text = SsInboundController.Model.Options.Instance.Range1End.ToString();
                    tbRange2Begin.Text = SsInboundController.Model.Options.Instance.Range2Begin.ToString();
                    tbRange2End.Text = SsInboundController.Model.Options.Instance.Range2End.ToString();
                    tbRange3Begin.Text = SsInboundController.Model.Options.Instance.Range3Begin.ToString();
                    tbRange3End.Text = SsInboundController.Model.Options.Instance.Range3End.ToString();
                    tbRange4.Text = SsInboundController.Model.Options.Instance.Range4.ToString();
                    // Runs after the controls are filled. If the stored options fail here, the
                    // catch replaces everything just loaded with defaults.
                    SsInboundController.Model.Options.Instance.Validate();
                }
                else
                {
                    // No live options yet, so the form opens with the built-in defaults.
                    RestoreDefaultsLinkLabel_LinkClicked(null,null);
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format(Resources.ERROR_UNABLE_TO_LOAD_SETTINGS, ex.Message), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.RestoreDefaultsLinkLabel_LinkClicked(null, null);
            }      
        }

        /// <summary>
        /// Builds a fresh Options object from the controls instead of editing the live one. Any
        /// exception, whether from parsing, the empty-field check, SetRadioList, Validate or
        /// SaveSettings, goes to the catch.
        /// </summary>
        protected virtual void OnButtonOkClicked(object sender, System.EventArgs e)
        {
            try
            {
                SsInboundController.Model.Options new_setting = new SsInboundController.Model.Options();

                #region SETTING NEW OPTIONS

                new_setting.MnisIp = tbMnisIp.Text;
                // Convert.ToUInt16 throws FormatException for empty or non-numeric text and
                // OverflowException above 65535. Both end in ValidateForm.
                new_setting.MnisPort = Convert.ToUInt16(tbMNISPort.Text);
                new_setting.CaiId = Convert.ToUInt16(tbCAIID.Text);
                // Compares against the live options to set the changed flags. If Options.Instance
                // is null the access throws, and the inner catch marks both as changed instead of
                // failing the save.
                try
                {
                    if (SsInboundController.Model.Options.Instance.MnisIp != tbMnisIp.Text)
                    {
                        new_setting.MnisIpChanged = true;
                    }
                    else
                    {
                        new_setting.MnisIpChanged = false;
                    }

                    // Example: the live port is 5000 and the box holds "5000", so MnisPortChanged
                    // is false.
                    if (SsInboundController.Model.Options.Instance.MnisPort != Convert.ToUInt16(tbMNISPort.Text))
                    {
                        new_setting.MnisPortChanged = true;
                    }
                    else
                    {
                        new_setting.MnisPortChanged = false;
                    }
                }
                catch(Exception) { 
                    new_setting.MnisIpChanged = true;
                    new_setting.MnisPortChanged = true;
                }
               
             
                // Same pattern for the bind port: it is parsed first, then compared with the live
                // value, and treated as changed if that comparison throws.
                new_setting.LocationServerPort = Convert.ToUInt16(tbBindPort.Text);
                try
                {
                    if (SsInboundController.Model.Options.Instance.LocationServerPort != new_setting.LocationServerPort)
                    {
                        new_setting.BindPortChanged = true;
                    }
                    else
                    {
                        new_setting.BindPortChanged = false;
                    }
                }
                catch (Exception) { 
                new_setting.BindPortChanged = true;
                }
                
                // US is stored as MEASUREMENT_SYSTEM.ENGLISH whenever Metric is not checked.
                new_setting.MeasurementSystem = rbMetric.Checked ? SsInboundController.Model.MEASUREMENT_SYSTEM.METRIC : SsInboundController.Model.MEASUREMENT_SYSTEM.ENGLISH;
                try
                {
                    if (new_setting.MeasurementSystem != SsInboundController.Model.Options.Instance.MeasurementSystem)
                        new_setting.MeasurementSystemChanged = true;
                    else
                        new_setting.MeasurementSystemChanged = false;
                }catch (Exception)
                {
                    new_setting.MeasurementSystemChanged = true;
                }
                // HEMISPHERE is stored whenever the "+/-" radio is not checked.
                new_setting.LatLonFormat = rbSignal.Checked ? SsInboundController.Model.COORDINATE_FORMAT.SIGNAL : SsInboundController.Model.COORDINATE_FORMAT.HEMISPHERE;

                // INDIVIDUAL is stored whenever the interval radio is not checked.
                new_setting.RadioRangeFormat = rbInterval.Checked ? SsInboundController.Model.RADIO_RANGE_FORMAT.INTERVAL : SsInboundController.Model.RADIO_RANGE_FORMAT.INDIVIDUAL;
                // A spinner whose box was emptied still reports its last Value, so the Text is
                // checked instead. The bare Exception exists only to route into ValidateForm,
                // which marks the empty fields.
                if (string.IsNullOrEmpty(nudFirstRadio.Text) || string.IsNullOrEmpty(nudLastRadio.Text) || string.IsNullOrEmpty(nudRSSIDuringH.Text) ||
                    string.IsNullOrEmpty(nudRSSIDuringM.Text) || string.IsNullOrEmpty(nudRSSIDuringS.Text) ||
                    string.IsNullOrEmpty(nudRSSIEveryH.Text) || string.IsNullOrEmpty(nudRSSIEveryM.Text) || string.IsNullOrEmpty(nudRSSIEveryS.Text))
                {
                    throw new Exception();
                }
                // The spinners' Maximum of 16777215 fits in an int, so these casts cannot
                // overflow.
                new_setting.FirstRadioIndex = (int)nudFirstRadio.Value;
                new_setting.LastRadioIndex = (int)nudLastRadio.Value;
                new_setting.ReceivingRssiDuringHours = (int)nudRSSIDuringH.Value;
                new_setting.ReceivingRssiDuringMinutes = (int)nudRSSIDuringM.Value;
                new_setting.ReceivingRssiDuringSeconds = (int)nudRSSIDuringS.Value;
                new_setting.ReceivingRssiEveryHours = (int)nudRSSIEveryH.Value;
                new_setting.ReceivingRssiEveryMinutes = (int)nudRSSIEveryM.Value;
                new_setting.ReceivingRssiEverySeconds = (int)nudRSSIEveryS.Value;
               
                
                // Derives the radio ID list from the chosen mode. In individual mode it throws on
                // an empty list or an invalid item, which sends control to ValidateForm.
                new_setting.IndividualListRadios = SetRadioList(new_setting.RadioRangeFormat, new_setting.FirstRadioIndex, new_setting.LastRadioIndex, lvRadio.Items);

                new_setting.IndoorSurvey = cbProcWithoutGPS.Checked;
                new_setting.Range0Color = btnColor0.BackColor;
                new_setting.Range1Color = btnColor1.BackColor;
                new_setting.Range2Color = btnColor2.BackColor;
                new_setting.Range3Color = btnColor3.BackColor;
                new_setting.Range4Color = btnColor4.BackColor;
                // An empty box makes Int32.Parse throw FormatException. The begin boxes and
                // tbRange4 always hold copies of the neighbouring end boxes.
                new_setting.Range0 = Int32.Parse(tbRange0.Text);
                new_setting.Range1Begin = Int32.Parse(tbRange1Begin.Text);
                new_setting.Range1End = Int32.Parse(tbRange1End.Text);
                new_setting.Range2Begin = Int32.Parse(tbRange2Begin.Text);
                new_setting.Range2End = Int32.Parse(tbRange2End.Text);
                new_setting.Range3Begin = Int32.Parse(tbRange3Begin.Text);
                new_setting.Range3End = Int32.Parse(tbRange3End.Text);
                new_setting.Range4 = Int32.Parse(tbRange4.Text);
                #endregion

                #region VALIDATE FORM

                // Set to None before Validate and SaveSettings, so a throw in either leaves a
                // modal dialog open. Only the assignment of OK at the end closes it.
                DialogResult = System.Windows.Forms.DialogResult.None;
                new_setting.Validate();
                // Order matters here. Options.Instance and the controller's radio list are replaced
                // only after Validate and SaveSettings both return, so a failed save leaves the
                // live options as they were.
                new_setting.SaveSettings();
                SsInboundController.Model.Options.Instance = new_setting;
                SsInboundController.ControllerSSIB.SsibController.Instance.SetRadioList(new_setting.IndividualListRadios);
                // For a modal dialog, this closes it and reports success to the caller of
                // ShowDialog.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;

                #endregion

            }
            catch (Exception)
            {
                // The exception itself is not shown. The user's only feedback comes from the error
                // glyphs that ValidateForm sets.
                ValidateForm();
            }
        }

        /// <summary>
        /// Builds the radio ID list. In interval mode it holds every integer from StartIndex to
        /// EndIndex inclusive: 1 and 3 give [1, 2, 3], and 5 and 3 give an empty list without
        /// throwing. In individual mode each list item is parsed to an int. It throws on
        /// non-numeric text, on 0, on any value above 2^24 - 1 = 16777215, or when the list is
        /// empty.
        /// </summary>
        public ArrayList SetRadioList(SsInboundController.Model.RADIO_RANGE_FORMAT RadioRangeFormat, int StartIndex, int EndIndex, ListView.ListViewItemCollection listViewItemCollection)
        {
            var list = new System.Collections.ArrayList();
            list.Clear();
            if (RadioRangeFormat == SsInboundController.Model.RADIO_RANGE_FORMAT.INTERVAL)
            {
                for (int value = StartIndex; value <= EndIndex; value++)
                {
                    list.Add(value);
                }
            }
            else
            {
                try
                {
                    foreach (ListViewItem item in listViewItemCollection)
                    {
                        // The entry box allows 8 characters, so "99999999" can be added, but it
                        // exceeds 16777215 and is rejected here. The int is compared with the
                        // double returned by Math.Pow.
                        if (Convert.ToInt32(item.Text) > Math.Pow(2, 24) - 1 || Convert.ToInt32(item.Text) == 0)
                        {
                            throw new Exception();
                        }
                        list.Add(Convert.ToInt32(item.Text));
                    }

                }
                catch (Exception)
                {
                    throw;
                }
                // Checked after the loop, so an empty individual list fails even though the loop
                // itself finds nothing wrong.
                if (listViewItemCollection.Count == 0)
                {
                    throw new Exception();
                }
            }
            return list;
        }
        /// <summary>
        /// Clears all glyphs, then runs every check without stopping at the first failure, so all
        /// bad fields are marked at once. Each check marks only its own control.
        /// </summary>
        private void ValidateForm()
        {
            ClearErrors();

            ValidateRSSIRange0();
            ValidateRSSIRange1();
            ValidateRSSIRange2();
            ValidateRSSIRange3();
            ValidateMnisIp();
            ValidateMnisPort();
            ValidateBindPort();
            ValidateCaiId();
            ValidateRadioSelectedOneByOne();
            ValidateRadioIntervalSelected();
            ValidateIntervals();
        }

        /// <summary>
        /// The CAI value must parse and fall between 1 and 255 inclusive. Empty or non-numeric text
        /// lands in the catch and is marked the same way.
        /// </summary>
        private bool ValidateCaiId()
        {
            {
                bool isValid=true;
                try
                {
                    Int32 cai_id = Convert.ToInt32(tbCAIID.Text);
                    if (cai_id < 1 || cai_id > 255)
                    {
                        errorProvider.SetError(tbCAIID, Resources.FIELD_CAI_ID);
                        isValid = false;
                    }
                    else
                    {
                        errorProvider.SetError(tbCAIID, string.Empty);
                    }

                }
                catch (Exception)
                {
                    errorProvider.SetError(tbCAIID, Resources.FIELD_CAI_ID);
                    isValid = false;
                }
                return isValid;
            }
        }
        /// <summary>
        /// The bind port must parse and fall between 1 and 65535 inclusive. For example, "0" and
        /// "70000" are both marked.
        /// </summary>
        private bool ValidateBindPort()
        {
            bool isValid = true;
            try
            {
                Int32 bindPort = Convert.ToInt32(tbBindPort.Text);
                if (bindPort < 1 || bindPort > 65535)
                {
                    errorProvider.SetError(tbBindPort, Resources.FIELD_BIND_PORT);
                    isValid = false;
                }
                else
                {
                    errorProvider.SetError(tbBindPort, string.Empty);
                }

            }
            catch (Exception)
            {
                errorProvider.SetError(tbBindPort, Resources.FIELD_BIND_PORT);
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// Same 1 to 65535 rule for the MNIS port.
        /// </summary>
        private bool ValidateMnisPort()
        {
            bool isValid = true;
            try
            {
                Int32 mnisPort = Convert.ToInt32(tbMNISPort.Text);
                if (mnisPort < 1 || mnisPort > 65535)
                {
                    errorProvider.SetError(tbMNISPort, Resources.FIELD_MNIS_PORT);
                    isValid = false;
                }
                else
                {
                    errorProvider.SetError(tbMNISPort, string.Empty);
                }

            }
            catch (Exception)
            {
                errorProvider.SetError(tbMNISPort, Resources.FIELD_MNIS_PORT);
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// The address check itself is done by SsInboundController.Util.IsValidIP. This method only
        /// shows or clears the glyph.
        /// </summary>
        private bool ValidateMnisIp()
        {
            bool isValid = true;

            if (!SsInboundController.Util.IsValidIP(tbMnisIp.Text))
            {
                errorProvider.SetError(tbMnisIp, Resources.ERROR_INVALID_IP_ADDRESS);
                isValid = false;
            }
            else
            {
                errorProvider.SetError(tbMnisIp, string.Empty);
            }
            return isValid;
        }

        /// <summary>
        /// The boxes hold magnitudes, so negating them gives dBm. Range0 must be weaker than every
        /// later boundary: -R0 must be less than -R1End, -R2End and -R3End. With 115 and 110, -115
        /// &lt; -110 passes; with 110 and 110 the values are equal and tbRange0 is marked. The
        /// message is filled with tbRange1End's text and 999.
        /// </summary>
        private void ValidateRSSIRange0()
        {
            try
            {
                if (-Int32.Parse(tbRange0.Text) >= -Int32.Parse(tbRange1End.Text) ||
                    -Int32.Parse(tbRange0.Text) >= -Int32.Parse(tbRange2End.Text) ||
                    -Int32.Parse(tbRange0.Text) >= -Int32.Parse(tbRange3End.Text))
                {
                    errorProvider.SetError(tbRange0, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, tbRange1End.Text, 999));
                }
                else
                {
                    errorProvider.SetError(tbRange0, string.Empty);
                }
            }
            catch (FormatException)
            {
                errorProvider.SetError(tbRange0, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, tbRange1End.Text, 999));
            }
        }

        /// <summary>
        /// Requires both the During and Every times to be complete. Every must be strictly shorter
        /// than During, compared hours first, then minutes, then seconds, and equal times are
        /// rejected. The glyphs go only on the two seconds spinners.
        /// </summary>
        private void ValidateIntervals()
        {
            try
            {
                // If both groups have an empty field, both seconds spinners are marked and the
                // method returns at once.
                if (string.IsNullOrEmpty(nudRSSIEveryH.Text) ||
                    string.IsNullOrEmpty(nudRSSIEveryM.Text) ||
                    string.IsNullOrEmpty(nudRSSIEveryS.Text))
                {
                    if (string.IsNullOrEmpty(nudRSSIDuringH.Text) ||
                        string.IsNullOrEmpty(nudRSSIDuringM.Text) ||
                        string.IsNullOrEmpty(nudRSSIDuringS.Text))
                    {
                        errorProvider.SetError(nudRSSIDuringS, Resources.FIELD_INTERVALS);
                        errorProvider.SetError(nudRSSIEveryS, Resources.FIELD_INTERVALS);
                        return;
                    }
                }
                if (string.IsNullOrEmpty(nudRSSIEveryH.Text) ||
                    string.IsNullOrEmpty(nudRSSIEveryM.Text) ||
                    string.IsNullOrEmpty(nudRSSIEveryS.Text))
                {
                    errorProvider.SetError(nudRSSIDuringS, string.Empty);
                    errorProvider.SetError(nudRSSIEveryS, Resources.FIELD_INTERVALS);
                }
                else
                {
                    if (string.IsNullOrEmpty(nudRSSIDuringH.Text) ||
                        string.IsNullOrEmpty(nudRSSIDuringM.Text) ||
                        string.IsNullOrEmpty(nudRSSIDuringS.Text))
                    {
                        errorProvider.SetError(nudRSSIDuringS, Resources.FIELD_INTERVALS);
                        errorProvider.SetError(nudRSSIEveryS, string.Empty);
                    }
                    else
                    {
                        // Minutes and seconds are limited to 0–59, so comparing the fields one
                        // after another matches comparing total seconds. For example, Every
                        // 0:09:59 against During 0:10:00 passes, while Every 0:10:00 against
                        // During 0:10:00 fails.
                        if ((nudRSSIEveryH.Value > nudRSSIDuringH.Value) ||
                            (nudRSSIEveryH.Value == nudRSSIDuringH.Value && nudRSSIEveryM.Value > nudRSSIDuringM.Value) ||
                            (nudRSSIDuringH.Value == nudRSSIEveryH.Value && nudRSSIEveryM.Value == nudRSSIDuringM.Value &&
                            nudRSSIEveryS.Value > nudRSSIDuringS.Value) ||
                            (nudRSSIDuringH.Value == nudRSSIEveryH.Value && nudRSSIEveryM.Value == nudRSSIDuringM.Value &&
                            nudRSSIEveryS.Value == nudRSSIDuringS.Value))
                        {
                            errorProvider.SetError(nudRSSIDuringS, Resources.FIELD_INTERVALS);
                            errorProvider.SetError(nudRSSIEveryS, Resources.FIELD_INTERVALS);
                        }
                        else
                        {
                            // Minimums apply only when hours and minutes are both zero: During
                            // must be at least 20 s and Every at least 5 s. During 0:00:15 marks
                            // During, and Every 0:00:03 marks Every. During 0:01:00 passes because
                            // its minutes are not zero.
                            if (nudRSSIDuringH.Value == 0 && nudRSSIDuringM.Value == 0 && nudRSSIDuringS.Value < 20 &&
                                    nudRSSIEveryH.Value == 0 && nudRSSIEveryM.Value == 0 && nudRSSIEveryS.Value < 5)
                            {
                                errorProvider.SetError(nudRSSIDuringS, Resources.FIELD_INTERVALS);
                                errorProvider.SetError(nudRSSIEveryS, Resources.FIELD_INTERVALS);
                            }
                            else if (nudRSSIDuringH.Value == 0 && nudRSSIDuringM.Value == 0 && nudRSSIDuringS.Value < 20)
                            {
                                errorProvider.SetError(nudRSSIDuringS, Resources.FIELD_INTERVALS);
                                errorProvider.SetError(nudRSSIEveryS, string.Empty);
                            }
                            else if (nudRSSIEveryH.Value == 0 && nudRSSIEveryM.Value == 0 && nudRSSIEveryS.Value < 5)
                            {
                                errorProvider.SetError(nudRSSIDuringS, string.Empty);
                                errorProvider.SetError(nudRSSIEveryS, Resources.FIELD_INTERVALS);
                            }
                            else
                            {
                                errorProvider.SetError(nudRSSIDuringS, string.Empty);
                                errorProvider.SetError(nudRSSIEveryS, string.Empty);
                            }
                        }
                    }
                }
            }
            catch (FormatException)
            {
                errorProvider.SetError(nudRSSIDuringS, Resources.FIELD_INTERVALS);
                errorProvider.SetError(nudRSSIEveryS, Resources.FIELD_INTERVALS);
            }
        }

        /// <summary>
        /// In individual mode an empty list is an error. The item checks run in either mode and
        /// stop at the first bad item. Items are at most 8 digits, so Convert.ToUInt32 cannot
        /// overflow; non-numeric text raises the caught FormatException.
        /// </summary>
        private void ValidateRadioSelectedOneByOne()
        {
            try
            {
                errorProvider.SetError(lvRadio, string.Empty);
                if (lvRadio.Items.Count == 0 && rbIndividual.Checked)
                {
                    errorProvider.SetError(lvRadio, Resources.FIELD_RADIO_RANGE);
                }
                foreach (ListViewItem item in lvRadio.Items)
                {
                    if (Convert.ToUInt32(item.Text) > Math.Pow(2, 24) - 1 || Convert.ToUInt32(item.Text) == 0)
                    {
                        errorProvider.SetError(lvRadio, Resources.FIELD_RADIO_RANGE);
                        return;
                    }
                }
            }
            catch (System.FormatException)
            {
                errorProvider.SetError(lvRadio, Resources.FIELD_RADIO_RANGE);
            }
        }

        /// <summary>
        /// Marks nudLastRadio in interval mode when a box is empty or First is greater than Last.
        /// For example, 5 to 3 is marked, while 3 to 3, a single radio, passes.
        /// </summary>
        private void ValidateRadioIntervalSelected()
        {
            try
            {
                if ((nudFirstRadio.Value > nudLastRadio.Value || string.IsNullOrEmpty(nudFirstRadio.Text) || string.IsNullOrEmpty(nudLastRadio.Text)) && rbInterval.Checked)
                {
                    errorProvider.SetError(nudLastRadio, Resources.FIELD_RADIO_RANGE);
                }
                else
                {
                    errorProvider.SetError(nudLastRadio, string.Empty);
                }
            }
            catch (FormatException)
            {
                errorProvider.SetError(nudLastRadio, Resources.FIELD_RADIO_RANGE);
            }
        }

        private void ValidateRSSIRange1()
        {

            try
            {
                if (-Int32.Parse(tbRange0.Text) >= -Int32.Parse(tbRange1End.Text) ||
                    -Int32.Parse(tbRange1End.Text) >= -Int32.Parse(tbRange2End.Text) ||
                    -Int32.Parse(tbRange1End.Text) >= -Int32.Parse(tbRange3End.Text))
                {
                    errorProvider.SetError(tbRange1End, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, tbRange2End.Text, tbRange0.Text));
                }
                else
                {
                    errorProvider.SetError(tbRange1End, string.Empty);
                }
            }
            catch (FormatException)
            {
                errorProvider.SetError(tbRange1End, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, tbRange2End.Text, tbRange0.Text));
            }
        }

        private void ValidateRSSIRange2()
        {

            try
            {
                if (-Int32.Parse(tbRange0.Text) >= -Int32.Parse(tbRange2End.Text) ||
                    -Int32.Parse(tbRange1End.Text) >= -Int32.Parse(tbRange2End.Text) ||
                    -Int32.Parse(tbRange2End.Text) >= -Int32.Parse(tbRange3End.Text))
                {
                    errorProvider.SetError(tbRange2End, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, tbRange3End.Text, tbRange1End.Text));
                }
                else
                {
                    errorProvider.SetError(tbRange2End, string.Empty);
                }
            }
            catch (FormatException)
            {
                errorProvider.SetError(tbRange2End, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, tbRange3End.Text, tbRange1End.Text));
            }
        }

        private void ValidateRSSIRange3()
        {
            try
            {
                if (-Int32.Parse(tbRange0.Text) >= -Int32.Parse(tbRange3End.Text) ||
                    -Int32.Parse(tbRange1End.Text) >= -Int32.Parse(tbRange3End.Text) ||
                    -Int32.Parse(tbRange2End.Text) >= -Int32.Parse(tbRange3End.Text))
                {
                    errorProvider.SetError(tbRange3End, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, 0, tbRange2End.Text));
                }
                else
                {
                    errorProvider.SetError(tbRange3End, string.Empty);
                }
            }
            catch (FormatException)
            {
                errorProvider.SetError(tbRange3End, string.Format(Resources.ERROR_INVALID_RSSI_RANGE, 0, tbRange2End.Text));
            }
        }

        /// <summary>
        /// Swallows every key except Backspace, Enter and characters that Int32.TryParse reads as a
        /// number on their own, which are the ASCII digits. A lone '-' or '+' does not parse, so
        /// both are blocked.
        /// </summary>
        private void IgnoreInvalidKey(object sender, KeyPressEventArgs e)
        {
            int val = 0;
            e.Handled = !((e.KeyChar == (char)Keys.Back) || (e.KeyChar == (char)Keys.Enter) || (Int32.TryParse(e.KeyChar.ToString(), out val)));
        }

        /// <summary>
        /// Used for the host IP box: allows '.' in addition to the keys IgnoreInvalidKey accepts.
        /// </summary>
        private void CheckKeyIpAddress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
            {
                IgnoreInvalidKey(sender, e);
            }
        }

        /// <summary>
        /// Each end box copies its text into the disabled begin box of the next range, so
        /// neighbouring ranges always share one boundary. Typing 108 into tbRange1End sets
        /// tbRange2Begin to 108, and tbRange3End likewise feeds tbRange4.
        /// </summary>
        private void tbRange0_TextChanged(object sender, EventArgs e)
        {
            tbRange1Begin.Text = tbRange0.Text;
        }

        private void tbRange1End_TextChanged(object sender, EventArgs e)
        {
            tbRange2Begin.Text = tbRange1End.Text;
        }

        private void tbRange2End_TextChanged(object sender, EventArgs e)
        {
            tbRange3Begin.Text = tbRange2End.Text;
        }

        private void tbRange3End_TextChanged(object sender, EventArgs e)
        {
            tbRange4.Text = tbRange3End.Text;
        }

        /// <summary>
        /// Keeps US checked as the opposite of Metric whenever Metric changes, including when
        /// Metric is set programmatically in Load or Restore Defaults.
        /// </summary>
        private void MetricRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.rbEnglish.Checked = !this.rbMetric.Checked;
        }

        #region btnCancel stuff
        /// <summary>
        /// Only hides the form. The instance and whatever was typed into it stay alive, and the
        /// live options are not touched. The button's own DialogResult of Cancel supplies the
        /// result for a modal showing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
        #endregion

        /// <summary>
        /// The regex is a negated character class. It lets through digits, backspace, space, '+'
        /// and '^'; any other character, such as '-' or a letter, is swallowed.
        /// </summary>
        private void Numeric_KeyPressed(object sender, KeyPressEventArgs e)
        {
            if (Regex.IsMatch(e.KeyChar.ToString(), @"[^0-9^ + \b ]"))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds the typed ID unless an item with exactly the same text already exists, then clears
        /// the box either way. The comparison is on text, so "7" and "07" both get added.
        /// </summary>
        private void btnIndividualPlus_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvRadio.Items)
            {
                if (item.Text == tbIndividual.Text)
                {
                    tbIndividual.Text = "";
                    return;
                }
            }
            ListViewItem newItem = new ListViewItem(tbIndividual.Text);
            lvRadio.Items.Add(newItem);
            tbIndividual.Text = "";
        }

        /// <summary>
        /// Runs when focus leaves the list. It disables the remove button unless focus has moved to
        /// that button, so clicking the button after selecting an item still works.
        /// </summary>
        private void btnIndividualSubtractDisable(object sender, EventArgs e)
        {
            if (!btnIndividualSubtract.Focused)
            {
                btnIndividualSubtract.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the selected items. If nothing is selected, a message box says so and the list
        /// is left unchanged.
        /// </summary>
        private void btnIndividualSubtract_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItem = this.lvRadio.SelectedItems;
            if (selectedItem.Count > 0)
            {
                foreach (ListViewItem item in selectedItem)
                {
                    lvRadio.Items.Remove(item);
                }
            }
            else
            {
                MessageBox.Show("None Radio ID was selected!");
            }
        }

        /// <summary>
        /// The list uses one-click activation, so a single click on an item is enough to enable the
        /// remove button.
        /// </summary>
        private void lvRadio_ItemActivate(object sender, EventArgs e)
        {
            btnIndividualSubtract.Enabled = true;
        }

        /// <summary>
        /// Disables the remove button again once no item is selected, so it cannot be clicked with
        /// an empty selection.
        /// </summary>
        private void lvRadio_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (lvRadio.SelectedItems.Count == 0)
            {
                this.btnIndividualSubtract.Enabled = false;
            }
        }
        #endregion

    }
  }
