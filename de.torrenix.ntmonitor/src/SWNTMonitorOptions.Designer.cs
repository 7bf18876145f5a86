namespace de.torrenix.ntmonitor
{
    partial class SWNTMonitorOptions
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneCommTimeout;
        private Infragistics.Win.Misc.UltraLabel ulCommTimeout;
        private Infragistics.Win.Misc.UltraLabel ulModemTimeout;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneModemTimeout;
        private Infragistics.Win.Misc.UltraLabel ulDialTimeout;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneDialTimeout;
        private Infragistics.Win.Misc.UltraLabel ulHangupTimeout;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneHangupTimeout;
        private Infragistics.Win.Misc.UltraLabel ulPortOpeningTime;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor unePortOpeningTime;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneRepeatCount;
        private Infragistics.Win.Misc.UltraLabel ulCommandPause;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneCommandPause;
        private Infragistics.Win.Misc.UltraLabel ulRepeatPause;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneRepeatPause;
        private Infragistics.Win.Misc.UltraLabel ulInverterSearchFactor;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneInverterSearchFactor;
        private Infragistics.Win.Misc.UltraLabel ulAddressChangeFactor;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneAddressChangeFactor;
        private Infragistics.Win.Misc.UltraGroupBox ugbOnlineData;
        private Infragistics.Win.Misc.UltraLabel ulOnlineDataLimit;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneOnlineDataLimit;
        private Infragistics.Win.Misc.UltraButton ubClose;
        private Infragistics.Win.Misc.UltraGroupBox ugbControl;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneDisconnectAfterIdle;
        private Infragistics.Win.Misc.UltraLabel ulDisconnectAfterIdle;
        private Infragistics.Win.Misc.UltraButton ubDefault;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneBufferLimit;
        private Infragistics.Win.Misc.UltraLabel ulBufferLimit;
        private System.Windows.Forms.CheckBox cbClearBuffer;
        private Infragistics.Win.Misc.UltraGroupBox ugbCommGeneral;
        private Infragistics.Win.Misc.UltraGroupBox ugbModemGeneral;
        private Infragistics.Win.Misc.UltraGroupBox ugbErrorTolerance;
        private Infragistics.Win.Misc.UltraLabel ulRepeatCount;
        private System.Windows.Forms.ComboBox comboLanguage;
        private Infragistics.Win.Misc.UltraLabel ulLanguage;

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ugbModemGeneral = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulDialTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.uneDialTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.uneHangupTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulHangupTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.uneModemTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulModemTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.ugbCommGeneral = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulCommTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.uneCommTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ugbErrorTolerance = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulAddressChangeFactor = new Infragistics.Win.Misc.UltraLabel();
            this.uneAddressChangeFactor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulInverterSearchFactor = new Infragistics.Win.Misc.UltraLabel();
            this.uneInverterSearchFactor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulPortOpeningTime = new Infragistics.Win.Misc.UltraLabel();
            this.unePortOpeningTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulRepeatCount = new Infragistics.Win.Misc.UltraLabel();
            this.uneRepeatCount = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulCommandPause = new Infragistics.Win.Misc.UltraLabel();
            this.uneCommandPause = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulRepeatPause = new Infragistics.Win.Misc.UltraLabel();
            this.uneRepeatPause = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ugbOnlineData = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbClearBuffer = new System.Windows.Forms.CheckBox();
            this.ulBufferLimit = new Infragistics.Win.Misc.UltraLabel();
            this.uneBufferLimit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulOnlineDataLimit = new Infragistics.Win.Misc.UltraLabel();
            this.uneOnlineDataLimit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ugbControl = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.comboLanguage = new System.Windows.Forms.ComboBox();
            this.ulDisconnectAfterIdle = new Infragistics.Win.Misc.UltraLabel();
            this.uneDisconnectAfterIdle = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ubClose = new Infragistics.Win.Misc.UltraButton();
            this.ubDefault = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbModemGeneral)).BeginInit();
            this.ugbModemGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneDialTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneHangupTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneModemTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbCommGeneral)).BeginInit();
            this.ugbCommGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneCommTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbErrorTolerance)).BeginInit();
            this.ugbErrorTolerance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneAddressChangeFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneInverterSearchFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unePortOpeningTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneRepeatCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneCommandPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneRepeatPause)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbOnlineData)).BeginInit();
            this.ugbOnlineData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneBufferLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneOnlineDataLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbControl)).BeginInit();
            this.ugbControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneDisconnectAfterIdle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ugbModemGeneral);
            this.ultraTabPageControl1.Controls.Add(this.ugbCommGeneral);
            this.ultraTabPageControl1.Controls.Add(this.ugbErrorTolerance);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(476, 294);
            // 
            // ugbModemGeneral
            // 
            this.ugbModemGeneral.Controls.Add(this.ulDialTimeout);
            this.ugbModemGeneral.Controls.Add(this.uneDialTimeout);
            this.ugbModemGeneral.Controls.Add(this.uneHangupTimeout);
            this.ugbModemGeneral.Controls.Add(this.ulHangupTimeout);
            this.ugbModemGeneral.Controls.Add(this.uneModemTimeout);
            this.ugbModemGeneral.Controls.Add(this.ulModemTimeout);
            this.ugbModemGeneral.Location = new System.Drawing.Point(176, 16);
            this.ugbModemGeneral.Name = "ugbModemGeneral";
            this.ugbModemGeneral.Size = new System.Drawing.Size(288, 128);
            this.ugbModemGeneral.SupportThemes = false;
            this.ugbModemGeneral.TabIndex = 1;
            this.ugbModemGeneral.Text = "Modem";
            // 
            // ulDialTimeout
            // 
            this.ulDialTimeout.AutoSize = true;
            this.ulDialTimeout.Location = new System.Drawing.Point(24, 80);
            this.ulDialTimeout.Name = "ulDialTimeout";
            this.ulDialTimeout.Size = new System.Drawing.Size(102, 14);
            this.ulDialTimeout.TabIndex = 4;
            this.ulDialTimeout.Text = "Timeout Wählen [s]";
            // 
            // uneDialTimeout
            // 
            this.uneDialTimeout.Location = new System.Drawing.Point(24, 96);
            this.uneDialTimeout.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneDialTimeout.MaskInput = "nnn";
            this.uneDialTimeout.MaxValue = 120;
            this.uneDialTimeout.MinValue = 5;
            this.uneDialTimeout.Name = "uneDialTimeout";
            this.uneDialTimeout.Size = new System.Drawing.Size(100, 21);
            this.uneDialTimeout.TabIndex = 1;
            this.uneDialTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // uneHangupTimeout
            // 
            this.uneHangupTimeout.Location = new System.Drawing.Point(160, 96);
            this.uneHangupTimeout.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneHangupTimeout.MaskInput = "nnn";
            this.uneHangupTimeout.MaxValue = 120;
            this.uneHangupTimeout.MinValue = 5;
            this.uneHangupTimeout.Name = "uneHangupTimeout";
            this.uneHangupTimeout.Size = new System.Drawing.Size(100, 21);
            this.uneHangupTimeout.TabIndex = 2;
            this.uneHangupTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulHangupTimeout
            // 
            this.ulHangupTimeout.AutoSize = true;
            this.ulHangupTimeout.Location = new System.Drawing.Point(160, 80);
            this.ulHangupTimeout.Name = "ulHangupTimeout";
            this.ulHangupTimeout.Size = new System.Drawing.Size(108, 14);
            this.ulHangupTimeout.TabIndex = 5;
            this.ulHangupTimeout.Text = "Timeout Auflegen [s]";
            // 
            // uneModemTimeout
            // 
            this.uneModemTimeout.Location = new System.Drawing.Point(24, 40);
            this.uneModemTimeout.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneModemTimeout.MaskInput = "nnnn";
            this.uneModemTimeout.MaxValue = 3000;
            this.uneModemTimeout.MinValue = 100;
            this.uneModemTimeout.Name = "uneModemTimeout";
            this.uneModemTimeout.Size = new System.Drawing.Size(100, 21);
            this.uneModemTimeout.TabIndex = 0;
            this.uneModemTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulModemTimeout
            // 
            this.ulModemTimeout.AutoSize = true;
            this.ulModemTimeout.Location = new System.Drawing.Point(24, 24);
            this.ulModemTimeout.Name = "ulModemTimeout";
            this.ulModemTimeout.Size = new System.Drawing.Size(110, 14);
            this.ulModemTimeout.TabIndex = 3;
            this.ulModemTimeout.Text = "Timeout Modem [ms]";
            // 
            // ugbCommGeneral
            // 
            this.ugbCommGeneral.Controls.Add(this.ulCommTimeout);
            this.ugbCommGeneral.Controls.Add(this.uneCommTimeout);
            this.ugbCommGeneral.Location = new System.Drawing.Point(16, 16);
            this.ugbCommGeneral.Name = "ugbCommGeneral";
            this.ugbCommGeneral.Size = new System.Drawing.Size(144, 128);
            this.ugbCommGeneral.SupportThemes = false;
            this.ugbCommGeneral.TabIndex = 0;
            this.ugbCommGeneral.Text = "Serieller Port";
            // 
            // ulCommTimeout
            // 
            this.ulCommTimeout.AutoSize = true;
            this.ulCommTimeout.Location = new System.Drawing.Point(16, 24);
            this.ulCommTimeout.Name = "ulCommTimeout";
            this.ulCommTimeout.Size = new System.Drawing.Size(93, 14);
            this.ulCommTimeout.TabIndex = 1;
            this.ulCommTimeout.Text = "Timeout Port [ms]";
            // 
            // uneCommTimeout
            // 
            this.uneCommTimeout.Location = new System.Drawing.Point(16, 40);
            this.uneCommTimeout.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneCommTimeout.MaskInput = "nnnn";
            this.uneCommTimeout.MaxValue = 1000;
            this.uneCommTimeout.MinValue = 20;
            this.uneCommTimeout.Name = "uneCommTimeout";
            this.uneCommTimeout.Size = new System.Drawing.Size(100, 21);
            this.uneCommTimeout.TabIndex = 0;
            this.uneCommTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ugbErrorTolerance
            // 
            this.ugbErrorTolerance.Controls.Add(this.ulAddressChangeFactor);
            this.ugbErrorTolerance.Controls.Add(this.uneAddressChangeFactor);
            this.ugbErrorTolerance.Controls.Add(this.ulInverterSearchFactor);
            this.ugbErrorTolerance.Controls.Add(this.uneInverterSearchFactor);
            this.ugbErrorTolerance.Controls.Add(this.ulPortOpeningTime);
            this.ugbErrorTolerance.Controls.Add(this.unePortOpeningTime);
            this.ugbErrorTolerance.Controls.Add(this.ulRepeatCount);
            this.ugbErrorTolerance.Controls.Add(this.uneRepeatCount);
            this.ugbErrorTolerance.Controls.Add(this.ulCommandPause);
            this.ugbErrorTolerance.Controls.Add(this.uneCommandPause);
            this.ugbErrorTolerance.Controls.Add(this.ulRepeatPause);
            this.ugbErrorTolerance.Controls.Add(this.uneRepeatPause);
            this.ugbErrorTolerance.Location = new System.Drawing.Point(16, 152);
            this.ugbErrorTolerance.Name = "ugbErrorTolerance";
            this.ugbErrorTolerance.Size = new System.Drawing.Size(448, 128);
            this.ugbErrorTolerance.SupportThemes = false;
            this.ugbErrorTolerance.TabIndex = 2;
            this.ugbErrorTolerance.Text = "Fehlertoleranz";
            // 
            // ulAddressChangeFactor
            // 
            this.ulAddressChangeFactor.AutoSize = true;
            this.ulAddressChangeFactor.Location = new System.Drawing.Point(288, 24);
            this.ulAddressChangeFactor.Name = "ulAddressChangeFactor";
            this.ulAddressChangeFactor.Size = new System.Drawing.Size(134, 14);
            this.ulAddressChangeFactor.TabIndex = 8;
            this.ulAddressChangeFactor.Text = "Adressänderung Toleranz";
            // 
            // uneAddressChangeFactor
            // 
            this.uneAddressChangeFactor.Location = new System.Drawing.Point(288, 40);
            this.uneAddressChangeFactor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneAddressChangeFactor.MaskInput = "nn";
            this.uneAddressChangeFactor.MaxValue = 10;
            this.uneAddressChangeFactor.MinValue = 1;
            this.uneAddressChangeFactor.Name = "uneAddressChangeFactor";
            this.uneAddressChangeFactor.Size = new System.Drawing.Size(100, 21);
            this.uneAddressChangeFactor.TabIndex = 2;
            this.uneAddressChangeFactor.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulInverterSearchFactor
            // 
            this.ulInverterSearchFactor.AutoSize = true;
            this.ulInverterSearchFactor.Location = new System.Drawing.Point(288, 72);
            this.ulInverterSearchFactor.Name = "ulInverterSearchFactor";
            this.ulInverterSearchFactor.Size = new System.Drawing.Size(112, 14);
            this.ulInverterSearchFactor.TabIndex = 11;
            this.ulInverterSearchFactor.Text = "Inverter Suchtoleranz";
            // 
            // uneInverterSearchFactor
            // 
            this.uneInverterSearchFactor.Location = new System.Drawing.Point(288, 88);
            this.uneInverterSearchFactor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneInverterSearchFactor.MaskInput = "nn";
            this.uneInverterSearchFactor.MaxValue = 10;
            this.uneInverterSearchFactor.MinValue = 1;
            this.uneInverterSearchFactor.Name = "uneInverterSearchFactor";
            this.uneInverterSearchFactor.Size = new System.Drawing.Size(100, 21);
            this.uneInverterSearchFactor.TabIndex = 5;
            this.uneInverterSearchFactor.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulPortOpeningTime
            // 
            this.ulPortOpeningTime.AutoSize = true;
            this.ulPortOpeningTime.Location = new System.Drawing.Point(160, 24);
            this.ulPortOpeningTime.Name = "ulPortOpeningTime";
            this.ulPortOpeningTime.Size = new System.Drawing.Size(104, 14);
            this.ulPortOpeningTime.TabIndex = 7;
            this.ulPortOpeningTime.Text = "Einschwingzeit [ms]";
            // 
            // unePortOpeningTime
            // 
            this.unePortOpeningTime.Location = new System.Drawing.Point(160, 40);
            this.unePortOpeningTime.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.unePortOpeningTime.MaskInput = "nnnn";
            this.unePortOpeningTime.MaxValue = 5000;
            this.unePortOpeningTime.MinValue = 100;
            this.unePortOpeningTime.Name = "unePortOpeningTime";
            this.unePortOpeningTime.Size = new System.Drawing.Size(100, 21);
            this.unePortOpeningTime.TabIndex = 1;
            this.unePortOpeningTime.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulRepeatCount
            // 
            this.ulRepeatCount.AutoSize = true;
            this.ulRepeatCount.Location = new System.Drawing.Point(16, 24);
            this.ulRepeatCount.Name = "ulRepeatCount";
            this.ulRepeatCount.Size = new System.Drawing.Size(126, 14);
            this.ulRepeatCount.TabIndex = 6;
            this.ulRepeatCount.Text = "Wiederholungsversuche";
            // 
            // uneRepeatCount
            // 
            this.uneRepeatCount.Location = new System.Drawing.Point(16, 40);
            this.uneRepeatCount.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneRepeatCount.MaskInput = "nn";
            this.uneRepeatCount.MaxValue = 10;
            this.uneRepeatCount.MinValue = 1;
            this.uneRepeatCount.Name = "uneRepeatCount";
            this.uneRepeatCount.Size = new System.Drawing.Size(100, 21);
            this.uneRepeatCount.TabIndex = 0;
            this.uneRepeatCount.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulCommandPause
            // 
            this.ulCommandPause.AutoSize = true;
            this.ulCommandPause.Location = new System.Drawing.Point(160, 72);
            this.ulCommandPause.Name = "ulCommandPause";
            this.ulCommandPause.Size = new System.Drawing.Size(122, 14);
            this.ulCommandPause.TabIndex = 10;
            this.ulCommandPause.Text = "Kommando Pause [ms]";
            // 
            // uneCommandPause
            // 
            this.uneCommandPause.Location = new System.Drawing.Point(160, 88);
            this.uneCommandPause.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneCommandPause.MaskInput = "nnnn";
            this.uneCommandPause.MaxValue = 3000;
            this.uneCommandPause.MinValue = 0;
            this.uneCommandPause.Name = "uneCommandPause";
            this.uneCommandPause.Size = new System.Drawing.Size(100, 21);
            this.uneCommandPause.TabIndex = 4;
            this.uneCommandPause.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulRepeatPause
            // 
            this.ulRepeatPause.AutoSize = true;
            this.ulRepeatPause.Location = new System.Drawing.Point(16, 72);
            this.ulRepeatPause.Name = "ulRepeatPause";
            this.ulRepeatPause.Size = new System.Drawing.Size(134, 14);
            this.ulRepeatPause.TabIndex = 9;
            this.ulRepeatPause.Text = "Pause Wiederholung [ms]";
            // 
            // uneRepeatPause
            // 
            this.uneRepeatPause.Location = new System.Drawing.Point(16, 88);
            this.uneRepeatPause.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneRepeatPause.MaskInput = "nnnn";
            this.uneRepeatPause.MaxValue = 3000;
            this.uneRepeatPause.MinValue = 20;
            this.uneRepeatPause.Name = "uneRepeatPause";
            this.uneRepeatPause.Size = new System.Drawing.Size(100, 21);
            this.uneRepeatPause.TabIndex = 3;
            this.uneRepeatPause.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ugbOnlineData);
            this.ultraTabPageControl2.Controls.Add(this.ugbControl);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(476, 294);
            // 
            // ugbOnlineData
            // 
            this.ugbOnlineData.Controls.Add(this.cbClearBuffer);
            this.ugbOnlineData.Controls.Add(this.ulBufferLimit);
            this.ugbOnlineData.Controls.Add(this.uneBufferLimit);
            this.ugbOnlineData.Controls.Add(this.ulOnlineDataLimit);
            this.ugbOnlineData.Controls.Add(this.uneOnlineDataLimit);
            this.ugbOnlineData.Location = new System.Drawing.Point(32, 16);
            this.ugbOnlineData.Name = "ugbOnlineData";
            this.ugbOnlineData.Size = new System.Drawing.Size(384, 152);
            this.ugbOnlineData.SupportThemes = false;
            this.ugbOnlineData.TabIndex = 0;
            this.ugbOnlineData.Text = "Online Daten";
            // 
            // cbClearBuffer
            // 
            this.cbClearBuffer.Location = new System.Drawing.Point(192, 88);
            this.cbClearBuffer.Name = "cbClearBuffer";
            this.cbClearBuffer.Size = new System.Drawing.Size(160, 24);
            this.cbClearBuffer.TabIndex = 4;
            this.cbClearBuffer.Text = "Löschen vor Schreiben";
            // 
            // ulBufferLimit
            // 
            this.ulBufferLimit.AutoSize = true;
            this.ulBufferLimit.Location = new System.Drawing.Point(192, 32);
            this.ulBufferLimit.Name = "ulBufferLimit";
            this.ulBufferLimit.Size = new System.Drawing.Size(63, 14);
            this.ulBufferLimit.TabIndex = 3;
            this.ulBufferLimit.Text = "Datenpuffer";
            // 
            // uneBufferLimit
            // 
            this.uneBufferLimit.Location = new System.Drawing.Point(192, 48);
            this.uneBufferLimit.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneBufferLimit.MaskInput = "nnnnnn";
            this.uneBufferLimit.MaxValue = 100000;
            this.uneBufferLimit.MinValue = 1000;
            this.uneBufferLimit.Name = "uneBufferLimit";
            this.uneBufferLimit.Size = new System.Drawing.Size(112, 21);
            this.uneBufferLimit.TabIndex = 2;
            this.uneBufferLimit.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ulOnlineDataLimit
            // 
            this.ulOnlineDataLimit.AutoSize = true;
            this.ulOnlineDataLimit.Location = new System.Drawing.Point(16, 32);
            this.ulOnlineDataLimit.Name = "ulOnlineDataLimit";
            this.ulOnlineDataLimit.Size = new System.Drawing.Size(126, 14);
            this.ulOnlineDataLimit.TabIndex = 1;
            this.ulOnlineDataLimit.Text = "Darstellungszeitraum [s]";
            // 
            // uneOnlineDataLimit
            // 
            this.uneOnlineDataLimit.Location = new System.Drawing.Point(16, 48);
            this.uneOnlineDataLimit.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneOnlineDataLimit.MaskInput = "nnn";
            this.uneOnlineDataLimit.MaxValue = 600;
            this.uneOnlineDataLimit.MinValue = 20;
            this.uneOnlineDataLimit.Name = "uneOnlineDataLimit";
            this.uneOnlineDataLimit.Size = new System.Drawing.Size(112, 21);
            this.uneOnlineDataLimit.TabIndex = 0;
            this.uneOnlineDataLimit.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.une_ValidationError);
            // 
            // ugbControl
            // 
            this.ugbControl.Controls.Add(this.ulLanguage);
            this.ugbControl.Controls.Add(this.comboLanguage);
            this.ugbControl.Controls.Add(this.ulDisconnectAfterIdle);
            this.ugbControl.Controls.Add(this.uneDisconnectAfterIdle);
            this.ugbControl.Location = new System.Drawing.Point(32, 184);
            this.ugbControl.Name = "ugbControl";
            this.ugbControl.Size = new System.Drawing.Size(384, 96);
            this.ugbControl.SupportThemes = false;
            this.ugbControl.TabIndex = 2;
            this.ugbControl.Text = "Steuerung";
            // 
            // ulLanguage
            // 
            this.ulLanguage.AutoSize = true;
            this.ulLanguage.Location = new System.Drawing.Point(192, 32);
            this.ulLanguage.Name = "ulLanguage";
            this.ulLanguage.Size = new System.Drawing.Size(104, 14);
            this.ulLanguage.TabIndex = 3;
            this.ulLanguage.Text = "Sprache auswählen";
            // 
            // comboLanguage
            // 
            this.comboLanguage.Location = new System.Drawing.Point(192, 48);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new System.Drawing.Size(160, 21);
            this.comboLanguage.TabIndex = 2;
            this.comboLanguage.Text = "comboBox1";
            // 
            // ulDisconnectAfterIdle
            // 
            this.ulDisconnectAfterIdle.AutoSize = true;
            this.ulDisconnectAfterIdle.Location = new System.Drawing.Point(16, 32);
            this.ulDisconnectAfterIdle.Name = "ulDisconnectAfterIdle";
            this.ulDisconnectAfterIdle.Size = new System.Drawing.Size(119, 14);
            this.ulDisconnectAfterIdle.TabIndex = 1;
            this.ulDisconnectAfterIdle.Text = "Verbindung trennen [s]";
            // 
            // uneDisconnectAfterIdle
            // 
            this.uneDisconnectAfterIdle.Location = new System.Drawing.Point(16, 48);
            this.uneDisconnectAfterIdle.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.uneDisconnectAfterIdle.MaskInput = "nnnnn";
            this.uneDisconnectAfterIdle.MaxValue = 10000;
            this.uneDisconnectAfterIdle.MinValue = 10;
            this.uneDisconnectAfterIdle.Name = "uneDisconnectAfterIdle";
            this.uneDisconnectAfterIdle.Size = new System.Drawing.Size(112, 21);
            this.uneDisconnectAfterIdle.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(16, 8);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(480, 320);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.Key = "Communication";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Kommunikation";
            ultraTab2.Key = "Application";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Anwendung";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(476, 294);
            // 
            // ubClose
            // 
            this.ubClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubClose.Location = new System.Drawing.Point(424, 352);
            this.ubClose.Name = "ubClose";
            this.ubClose.TabIndex = 1;
            this.ubClose.Text = "&Schließen";
            this.ubClose.Click += new System.EventHandler(this.ubClose_Click);
            // 
            // ubDefault
            // 
            this.ubDefault.Location = new System.Drawing.Point(336, 352);
            this.ubDefault.Name = "ubDefault";
            this.ubDefault.TabIndex = 2;
            this.ubDefault.Text = "S&tandard";
            this.ubDefault.Click += new System.EventHandler(this.ubDefault_Click);
            // 
            // SWNTMonitorOptions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(520, 389);
            this.ControlBox = false;
            this.Controls.Add(this.ubDefault);
            this.Controls.Add(this.ubClose);
            this.Controls.Add(this.ultraTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SWNTMonitorOptions";
            this.Text = "Optionen";
            this.Load += new System.EventHandler(this.SWNTMonitorOptions_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugbModemGeneral)).EndInit();
            this.ugbModemGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uneDialTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneHangupTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneModemTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbCommGeneral)).EndInit();
            this.ugbCommGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uneCommTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbErrorTolerance)).EndInit();
            this.ugbErrorTolerance.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uneAddressChangeFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneInverterSearchFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unePortOpeningTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneRepeatCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneCommandPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneRepeatPause)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugbOnlineData)).EndInit();
            this.ugbOnlineData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uneBufferLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneOnlineDataLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbControl)).EndInit();
            this.ugbControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uneDisconnectAfterIdle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
