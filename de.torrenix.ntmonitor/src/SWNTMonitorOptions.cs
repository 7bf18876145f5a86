/*
 * Lets the user view and edit the monitor's communication and application settings in a two-tab
 * dialog. The constructor builds the controls and then replaces their designer captions with
 * strings from the SWNTMonitorRessources singleton. On Load, updateUIOptions copies the settings
 * object held by the SWNTMonitor singleton into the editors, falling back to
 * SWNTMonitorSettings.GetStandard() if that copy throws. The close button writes every editor
 * value back into that same settings object. The default button only refills the editors and
 * changes no stored setting until close is clicked.
 */
namespace de.torrenix.ntmonitor
{
	using System;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// Optionen Fenster
	/// </summary>
	public partial class SWNTMonitorOptions : Form
    {        
		/// <summary>
        /// Erzeuge eine neue Instanz von  SWNTMonitorOptions.
        /// </summary>
		public SWNTMonitorOptions()
		{
			// Must run before init, which overwrites the captions set here and looks up the tabs
			// by the keys "Communication" and "Application" assigned there.
			InitializeComponent();

			//Übersetzungen einbinden
			init();
		}

        #region Komponenten der Benutzerschnittstelle, Inits etc.
        /// <summary>
        /// Initialisierung der Komponenten
        /// </summary>
        private void init()
        {
            //Monitor
            SWNTMonitorRessources ressourceMng = SWNTMonitorRessources.GetInstance();

            //Frm
            this.Text = ressourceMng["AdminOptions.Title"];

            //Tabs                        
            this.ultraTabControl1.Tabs["Communication"].Text = ressourceMng["AdminOptions.Communication"];
            // The tab indexer uses the Key given in InitializeComponent; renaming a key there
            // breaks these lookups.
            this.ultraTabControl1.Tabs["Application"].Text = ressourceMng["AdminOptions.Application"];
            this.ugbCommGeneral.Text = ressourceMng["AdminOptions.Port"];
            this.ugbModemGeneral.Text = ressourceMng["AdminOptions.Modem"];
            this.ugbErrorTolerance.Text = ressourceMng["AdminOptions.ErrorTol"];
            this.ulCommTimeout.Text = ressourceMng["AdminOptions.PortTimeout"];
            this.ulModemTimeout.Text = ressourceMng["AdminOptions.ModemTimeout"];
            this.ulDialTimeout.Text = ressourceMng["AdminOptions.DialTimeout"];
            this.ulHangupTimeout.Text = ressourceMng["AdminOptions.HangupTimeout"];
            this.ulRepeatCount.Text = ressourceMng["AdminOptions.RepeatCount"];
            this.ulPortOpeningTime.Text = ressourceMng["AdminOptions.SettlingTime"];
            this.ulAddressChangeFactor.Text = ressourceMng["AdminOptions.AddressChangeTol"];
            this.ulRepeatPause.Text = ressourceMng["AdminOptions.RepeatPause"];
            this.ulCommandPause.Text = ressourceMng["AdminOptions.CommandPause"];
            this.ulInverterSearchFactor.Text = ressourceMng["AdminOptions.InverterTol"];
            this.ugbOnlineData.Text = ressourceMng["AdminOptions.OnlineData"];
            this.ulOnlineDataLimit.Text = ressourceMng["AdminOptions.ViewEpoch"];
            this.ulBufferLimit.Text = ressourceMng["AdminOptions.DataBuffer"];
            this.cbClearBuffer.Text = ressourceMng["AdminOptions.DeleteOnWrite"];
            this.ugbControl.Text = ressourceMng["AdminOptions.ConnectionControl"];
            this.ulDisconnectAfterIdle.Text = ressourceMng["AdminOptions.DisconnectTime"];
            this.ubClose.Text = ressourceMng["AdminOptions.CloseButton"];
            this.ubDefault.Text = ressourceMng["AdminOptions.DefaultButton"];
            this.ulLanguage.Text = ressourceMng["AdminOptions.LanguageSelect"];
            // The combo items are the localized language names from the resource manager, added in
            // the order English, German, Italian, Spanish. updateUIOptions and ubClose_Click find
            // entries by these same strings rather than by position, so item order does not
            // matter, but the resource keys must match in all three places.
            this.comboLanguage.Items.Clear();
            this.comboLanguage.Items.Add(ressourceMng["AdminOptions.English"]);
            this.comboLanguage.Items.Add(ressourceMng["AdminOptions.German"]);
            this.comboLanguage.Items.Add(ressourceMng["AdminOptions.Italian"]);
            this.comboLanguage.Items.Add(ressourceMng["AdminOptions.Spanish"]);
        }
        #endregion

        #region ResourceCleanUp
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True (Wenn verwaltete Ressourcen sollten bereinigt werden), sonst wird false zurückgegeben</param>
        protected override void Dispose( bool disposing )
		{
			// Only disposes the designer container when called from Dispose(); on finalization,
			// managed objects are left alone and the base class is still called.
			if( disposing )
			{                
				if(components != null)
				{                    
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }
        #endregion

        #region Events
        /// <summary>
        /// Shared by the numeric editors wired to it in InitializeComponent. The message is built
        /// from the sender's own bounds, so one handler serves every range, e.g. 5 and 120 for the
        /// dial timeout.
        /// </summary>
        private void une_ValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            SWNTMonitorRessources ressourceMng = SWNTMonitorRessources.GetInstance(); 
            Infragistics.Win.UltraWinEditors.UltraNumericEditor une = sender as Infragistics.Win.UltraWinEditors.UltraNumericEditor;
            if(une != null)
            {
                string sErr = String.Format(ressourceMng["NumericValidation.Error"], une.MinValue, une.MaxValue);
                MessageBox.Show(this, sErr, ressourceMng["InfoMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Keeps the cursor in the editor with the rejected value, so the user has to
                // correct it before leaving the field.
                e.RetainFocus = true;
                e.Beep = true;
            }
        }
        #endregion

        #region SupportFunctions
        /// <summary>
        /// Returns true only if every assignment completes. If one throws, the remaining fields
        /// keep their previous values, the ones already set stay changed, and false is returned.
        /// </summary>
        private bool updateUIOptions(SWNTMonitorSettings settings)
        {
            bool result = false;
            try
            {
                //Werte übernehmen
                this.uneAddressChangeFactor.Value = settings.AddressChangeFactor;
                this.uneCommandPause.Value = settings.CommandPause;
                this.uneCommTimeout.Value = settings.CommTimeout;
                // The settings store dial and hangup timeouts in milliseconds, while these editors
                // show seconds. For example, 30000 ms is shown as 30; ubClose_Click multiplies by
                // 1000 to convert back.
                this.uneDialTimeout.Value = settings.DialTimeout / 1000;
                this.uneHangupTimeout.Value = settings.HangupTimeout / 1000;
                this.uneInverterSearchFactor.Value = settings.InverterSearchFactor;
                this.uneModemTimeout.Value = settings.ModemTimeout;
                this.uneOnlineDataLimit.Value = settings.OnlineDataLimit;
                this.unePortOpeningTime.Value = settings.PortOpeningTime;
                this.uneRepeatCount.Value = settings.CommandRepeat;
                this.uneRepeatPause.Value = settings.RepeatPause;
                this.uneDisconnectAfterIdle.Value = settings.DisconnectAfterIdle;
                this.uneBufferLimit.Value = settings.OnlineDataBuffer;
                this.cbClearBuffer.Checked = settings.ClearOnlineDataBeforeWrite;

                SWNTMonitorRessources ressourceMng = SWNTMonitorRessources.GetInstance();
                
                // Selects the combo entry whose text equals the localized name of the stored
                // language. If UILanguage matches none of the cases, the current selection is left
                // as it is.
                switch (settings.UILanguage)
                {                    
                    case UI_LANG.GERMAN:
                        this.comboLanguage.SelectedIndex = this.comboLanguage.Items.IndexOf(ressourceMng["AdminOptions.German"]);                        
                        break;
                    case UI_LANG.ENGLISH:
                        this.comboLanguage.SelectedIndex = this.comboLanguage.Items.IndexOf(ressourceMng["AdminOptions.English"]);                        
                        break;
                    case UI_LANG.ITALIAN:
                        this.comboLanguage.SelectedIndex = this.comboLanguage.Items.IndexOf(ressourceMng["AdminOptions.Italian"]);                        
                        break;
                    case UI_LANG.SPANISH:
                        this.comboLanguage.SelectedIndex = this.comboLanguage.Items.IndexOf(ressourceMng["AdminOptions.Spanish"]);                        
                    break;
                }

                 result = true;
            }
            catch
            {
                result = false;
            }            
            return result;
        }

        #endregion
        
        private void SWNTMonitorOptions_Load(object sender, System.EventArgs e)
        {            
            //Die aktuellen Optionen auf dem UI anzeigen
            SWNTMonitor instance = SWNTMonitor.GetInstance();
            // If the current settings cannot be shown, the editors are filled from the standard
            // settings instead. The result of that second call is not checked.
            if (updateUIOptions(instance.MonitorSettings) == false)
            {
                //Defaults setzen.
                updateUIOptions(SWNTMonitorSettings.GetStandard());
            }
            // Attached only after the initial selection is made, so loading the dialog does not
            // show the restart notice. Later calls to updateUIOptions from ubDefault_Click that
            // change the selection will raise it.
            this.comboLanguage.SelectedIndexChanged += new EventHandler(comboLanguage_SelectedValueChanged);
        }        

        /// <summary>
        /// ubClose has DialogResult.OK, so the form closes after this handler runs. The values are
        /// written straight into the live settings object returned by SWNTMonitor.GetInstance();
        /// nothing is cancelled or buffered here.
        /// </summary>
        private void ubClose_Click(object sender, System.EventArgs e)
        {
            SWNTMonitor instance = SWNTMonitor.GetInstance();
            instance.MonitorSettings.AddressChangeFactor = Convert.ToInt32(uneAddressChangeFactor.Value);
            instance.MonitorSettings.CommandPause = Convert.ToInt32(uneCommandPause.Value);
            instance.MonitorSettings.CommTimeout = Convert.ToInt32(uneCommTimeout.Value);
            // Converts seconds back to milliseconds. For example, an entry of 45 is stored as
            // 45000, so the allowed 5–120 s becomes 5000–120000 ms.
            instance.MonitorSettings.DialTimeout =Convert.ToInt32(uneDialTimeout.Value) * 1000;
            instance.MonitorSettings.HangupTimeout = Convert.ToInt32(uneHangupTimeout.Value) * 1000;
            instance.MonitorSettings.InverterSearchFactor = Convert.ToInt32(uneInverterSearchFactor.Value);
            instance.MonitorSettings.ModemTimeout = Convert.ToInt32(uneModemTimeout.Value);
            instance.MonitorSettings.OnlineDataLimit = Convert.ToInt32(uneOnlineDataLimit.Value);
            instance.MonitorSettings.PortOpeningTime = Convert.ToInt32(unePortOpeningTime.Value);
            instance.MonitorSettings.CommandRepeat = Convert.ToInt32(uneRepeatCount.Value);
            instance.MonitorSettings.RepeatPause = Convert.ToInt32(uneRepeatPause.Value);
            instance.MonitorSettings.DisconnectAfterIdle = Convert.ToInt32(uneDisconnectAfterIdle.Value);
            instance.MonitorSettings.OnlineDataBuffer = Convert.ToInt32(uneBufferLimit.Value);
            instance.MonitorSettings.ClearOnlineDataBeforeWrite = cbClearBuffer.Checked;

            // Maps the language by comparing the combo's displayed text with the localized names.
            // If the text matches none of them, UILanguage keeps its previous value.
            string curLanguage = comboLanguage.Text;
            SWNTMonitorRessources ressourceMng = SWNTMonitorRessources.GetInstance();

            if (curLanguage == ressourceMng["AdminOptions.German"])
                instance.MonitorSettings.UILanguage = UI_LANG.GERMAN;            
            else if (curLanguage == ressourceMng["AdminOptions.English"])
                instance.MonitorSettings.UILanguage = UI_LANG.ENGLISH;            
            else if (curLanguage == ressourceMng["AdminOptions.Italian"])
                instance.MonitorSettings.UILanguage = UI_LANG.ITALIAN;            
            else if (curLanguage == ressourceMng["AdminOptions.Spanish"])
                instance.MonitorSettings.UILanguage = UI_LANG.SPANISH;            
        }

        /// <summary>
        /// Shows the standard values in the editors only. The live settings change only when
        /// Schließen is clicked, and a changed language selection triggers the restart notice.
        /// </summary>
        private void ubDefault_Click(object sender, System.EventArgs e)
        {
            updateUIOptions(SWNTMonitorSettings.GetStandard());
        }

        /// <summary>
        /// Only shows the notice. The language itself is stored by ubClose_Click, and the captions
        /// already loaded on this form stay unchanged.
        /// </summary>
        private void comboLanguage_SelectedValueChanged(object sender, EventArgs e)
        {
            SWNTMonitorRessources ressourceMng = SWNTMonitorRessources.GetInstance();
            MessageBox.Show(this, ressourceMng["InfoMessage.ChangeRequireRestart"], ressourceMng["InfoMessage.Title"], MessageBoxButtons.OK, MessageBoxIcon.Information);            
        }
    }    
}
