using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Text.RegularExpressions;
namespace de.torrenix.ntmonitor {
    /// <summary>
    /// Zusatzklasse für NTMonitor V1.0.0
    /// Infragistics UltraWinGrid Control wird dabei als User Control umschlossen
    /// Hilfreiche Methoden werden mit implementiert
    /// !!!Erfordert installierte Version 5.1 Service Release 5.2 von Infragistics!!!
    /// </summary>
    public class SWNTGrid : System.Windows.Forms.UserControl {
        private UltraGrid ugTable;
        /// <summary>
        /// Report der UltraGrid als Excel XLS Dokument abspeichern, der vollen Pfad dazu müssen
        /// sie angeben
        /// </summary>
        /// <param name="excelPath">Kompletter Pfad incl. Dateiname, falls nicht exisitiert, wird dieser erstellt</param>
        /// <returns>true wenn fehlerfrei</returns>
        public bool ExcelExport(string excelPath) {
            bool ok=false;
            // A new exporter is created for each call; the file is written from the grid's current
            // layout, so hidden columns and sort order carry over.
            Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter exp=new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
            try {
                // Any error, such as a locked file or a bad path, is caught and reported only as
                // false.
                exp.Export(this.ugTable, excelPath);
                ok=true;
            }
            catch (Exception) {
            }
            return ok;
        }

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Konstruktor
        /// </summary>
        public SWNTGrid() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        } // public SWNTGrid()

        /// <summary>
        /// Gibt die Anzahl an Kopfzeilen mit an, legt die gewünschte Anzahl an Header-Zeilen fest
        /// </summary>
        /// <param name="lines">Anzahl an Zeilen, default =1</param>
        public void SetHeaderLines(int lines) {
            try {
                // Without a DataSource there are no bands yet, so the call does nothing.
                if (this.DataSource!=null) {
                    this.ugTable.DisplayLayout.Bands[0].ColHeaderLines=lines;
                }
            }
            catch(Exception) {
            }

        } // public void SetHeaderLines(int lines)

        /// <summary>
        /// Formatiert eine bestimmte Spalte
        /// </summary>
        /// <param name="ColumnName">Name der Spalte</param>
        /// <param name="Provider">Gewählter Formatierer</param>
        /// <param name="Format">String mit der Formatierung notfalls leer ("")</param>
        public void SetColumnFormat(string ColumnName,IFormatProvider Provider,string Format) {
            UltraGridColumn uc=null;
            try {
                if (this.DataSource!=null) {
                    // Exists is checked first so that an unknown column name does nothing instead
                    // of throwing.
                    if (this.ugTable.DisplayLayout.Bands[0].Columns.Exists(ColumnName)) {
                        uc=this.ugTable.DisplayLayout.Bands[0].Columns[ColumnName];
                    }
                    if (uc!=null) {
                        uc.FormatInfo=Provider;
                        // An empty string is valid here and leaves only the provider to format the
                        // column.
                        uc.Format=Format;
                    }
                }
            }
            catch(Exception) {
            }

        }  // public void SetColumnFormat(string ColumnName,IFormatProvider Provider,string Format)

        /// <summary>
        /// Spalte in den Tabellenanzeige mit einschließen oder ausschließen (andere Anzeige z.B. in Excel)
        /// </summary>
        /// <param name="ColumnName">Name der Spalte</param>
        /// <param name="Include">true wenn einschließen, false wenn auszuschließen</param>
        public void IncludeColumn(string ColumnName, bool Include) {
            UltraGridColumn uc=null;
            try {
                if (this.DataSource!=null) {
                    if (this.ugTable.DisplayLayout.Bands[0].Columns.Exists(ColumnName)) {
                        uc=this.ugTable.DisplayLayout.Bands[0].Columns[ColumnName];
                    }
                    if (uc!=null) {
                        // Hiding only affects the display; the column stays in the bound data.
                        uc.Hidden=!Include;
                    }
                }
            }
            catch(Exception) {
            }

        }  // public void IncludeColumn(string ColumnName, bool Include)

        /// <summary>
        /// Spalten an das Ende schieben deren Name mit dem gesuchten Regularausdruck übereinstimmt
        /// </summary>
        /// <param name="colNamePattern">Spaltenname muss diesem Pattern entsprechen</param>
        public void MoveMatchingColsToEnd(string colNamePattern) {
            UltraGridColumn uc;
            // Without any bands there is nothing to reorder and the call does nothing.
            if(this.ugTable.DisplayLayout.Bands.Count>0) {
                string pat=colNamePattern;
                //
                // Check each column to see if its name matches the regular expression.
                //
                foreach (UltraGridColumn uc1 in this.ugTable.DisplayLayout.Bands[0].Columns) {
                    uc=uc1;
                    // Look for the regular expression in the column name.
                    Regex r = new Regex(pat);
                    // Matches against the header caption, which is not always the column key.
                    Match m = r.Match(uc.Header.Caption);
                    if (m.Success) {
                        // Every match is given the last position in turn, so each later match
                        // pushes the earlier ones left. With columns A,B,C,D and matches A and C,
                        // the order becomes B,D,A,C.
                        uc.Header.VisiblePosition=(this.ugTable.DisplayLayout.Bands[0].Columns.Count-1);
                    }
                }
            }
        }  // MoveMatchingColsToEnd(string colName)


        /// <summary>
        /// DataSource, hier sollte eine DataTable oder ein DataSet ausreichen
        /// </summary>
        public object DataSource{
            get{
                return (this.ugTable.DataSource);
            }
            set{
                // DataMember is cleared before the new source is set, so a member name from an
                // earlier DataSet cannot be applied to the new object.
                this.ugTable.DataMember="";
                this.ugTable.DataSource = value;
                // Rebinds and reapplies the column defaults every time a source is assigned,
                // including null; configure swallows the errors that follow from an empty binding.
                configure();
            }
        } // public object DataSource{

        /// <summary>
        /// Aktualisiert bzw. erstellt die DataBindings neu
        /// </summary>
        public void DataBind() {
            configure();
        } //public void DataBind()

        /// <summary>
        /// Hilfsmethode, setzt die Spalten, efolgt nach der Zuweisung der DataSource
        /// </summary>
        private void configure() {
            try {
                this.ugTable.DataBind();
                UltraGridBand ugb=this.ugTable.DisplayLayout.Bands[0];
                if (ugb!=null) {
                    if ((ugb.SortedColumns.Count==0) && (ugb.Columns.Count>0)) {
                        // Without any sort the first column gets a descending indicator, so a
                        // fresh binding always shows some sort order. An existing sort is left as
                        // it is.
                        ugb.Columns[0].SortIndicator=SortIndicator.Descending;
                    }
                    // DBNull cells are shown as empty text instead of the grid's default null
                    // text.
                    ugb.Override.NullText="";
                }
                // Replaces the CellSelect set at design time, so a click always selects the whole
                // row.
                this.ugTable.DisplayLayout.Override.CellClickAction=CellClickAction.RowSelect;
                this.ugTable.DisplayLayout.Override.WrapHeaderText=Infragistics.Win.DefaultableBoolean.False;
            }
            catch(Exception) {
            }
        } // private void configure()
        /// <summary>
        /// Setzen des Sortierkriteriums, Default ist alleine dieses, eine Mehrfachselektion ist möglich, true leert die alte Selektion vorher
        /// </summary>
        /// <param name="ColumnName">Spaltenname</param>
        /// <param name="Sorting">Sortierrichtung vom Typ SortIndicator</param>
        /// <param name="Override">Letzte Selektion wird überschrieben, false möglich, default=true</param>
        public void SetSorted(string ColumnName,SortIndicator Sorting,bool Override) {
            UltraGridBand ugb=null;
            if (this.ugTable.DisplayLayout.Bands.Count>0) {
                ugb=this.ugTable.DisplayLayout.Bands[0];
            }
            if (ugb!=null) {
                if (Override) {
                    // With Override the previous sort columns are cleared first, so only this
                    // column stays sorted; otherwise it is added to the multi-column sort.
                    ugb.SortedColumns.Clear();
                }
                // Throws if ColumnName does not exist in band 0; unlike the other setters this
                // method has no catch.
                ugb.Columns[ColumnName].SortIndicator=Sorting;
            }
        } // public void SetSorted(string ColumnName,SortIndicator Sorting, bool Override)

        /// <summary>
        /// Anzahl an Datensätzen, ist nur == Anzahl, wenn Change-Tracking deaktiviert wurde
        /// </summary>
        public int Count {
            get {
                // Counts the grid rows of the top level, not the records of the source.
                return this.ugTable.Rows.Count;
            }
        } // public int Count

        /// <summary>
        /// Resourcen wieder freigeben
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.ugTable = new UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ugTable)).BeginInit();

            this.SuspendLayout();
            // 
            // ugTable
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugTable.DisplayLayout.Appearance = appearance1;
            this.ugTable.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugTable.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ugTable.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugTable.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ugTable.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugTable.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugTable.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ugTable.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
            this.ugTable.DisplayLayout.MaxColScrollRegions = 1;
            this.ugTable.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugTable.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugTable.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ugTable.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugTable.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ugTable.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ugTable.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugTable.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ugTable.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugTable.DisplayLayout.Override.CellAppearance = appearance8;
            this.ugTable.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.ugTable.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ugTable.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ugTable.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ugTable.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugTable.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ugTable.DisplayLayout.Override.RowAppearance = appearance11;
            this.ugTable.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugTable.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ugTable.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugTable.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugTable.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugTable.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ugTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugTable.Location = new System.Drawing.Point(0, 0);
            this.ugTable.Name = "ugTable";
            this.ugTable.Size = new System.Drawing.Size(504, 480);
            this.ugTable.TabIndex = 0;
            this.ugTable.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugTable_InitializeRow);
            // 
            // SWNTGrid
            // 
            this.Controls.Add(this.ugTable);
            this.Name = "SWNTGrid";
            this.Size = new System.Drawing.Size(504, 480);
            ((System.ComponentModel.ISupportInitialize)(this.ugTable)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void ugTable_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e) {
            try {
                // Bands[0] can throw here while the grid is still empty; the catch below keeps row
                // initialisation from failing on that.
                UltraGridBand ugb=this.ugTable.DisplayLayout.Bands[0];
                //
                // Damit neue Werte in die Sortierung einfließen
                //
                if (ugb.SortedColumns.Count>0) {
                    // Re-sorts after each initialised row so that changed or new values land in
                    // the right place under the active sort; skipped when nothing is sorted.
                    ugb.SortedColumns.RefreshSort(false);
                }
            
            }
            catch(Exception) {
            }
        }
        // private void ugTable_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)

        /// <summary>
        /// Zeilen hintergrundmäßig im Wechsel darstellen, z.B. im Schachbrettmuster
        /// </summary>
        /// <param name="Enabled">An- oder Abwählen</param>
        /// <param name="FG">Vordergrundfarbe der am.im Wechsel markierten Zeilen</param>
        /// <param name="BG">Hintergrundfarbe der am/im Wechsel markierten Zeilen</param>
        public void SetAlternateRows(bool Enabled, System.Drawing.Color FG,System.Drawing.Color BG) {
            if (Enabled) {
                this.ugTable.DisplayLayout.Override.RowAlternateAppearance.BackColor=BG;
                this.ugTable.DisplayLayout.Override.RowAlternateAppearance.ForeColor=FG;
            }
            else {
                // Setting null resets the alternate row appearance, so the row colours fall back
                // to the normal RowAppearance.
                this.ugTable.DisplayLayout.Override.RowAlternateAppearance=null;
            }
        } // public void SetAlternateRows(bool Enabled, System.Drawing.Color FG,System.Drawing.Color BG)
        /// <summary>
        /// Anpassung von Spaltenbreite und horiz. Tabelleninhalt an die vorhandenen Spalten
        /// </summary>
        public AutoFitStyle AutoFitStyle {
            get{
                return (this.ugTable.DisplayLayout.AutoFitStyle);
            }
            set{
                this.ugTable.DisplayLayout.AutoFitStyle=value;
            }
        } // public AutoFitStyle AutoFitStyle

        /// <summary>
        /// Update-Modus des Grids vor dem Ändern von Grid-Eigenschaften aktivieren
        /// </summary>
        public void GridBeginUpdate() {
            // The IsUpdating guard means nested calls do not stack, so one GridEndUpdate always
            // ends the update mode.
            if (!this.ugTable.IsUpdating) {
                this.ugTable.BeginUpdate();
            }
        } //public void GridBeginUpdate()


        /// <summary>
        /// Update-Modus des Grids vor dem Ändern von Grid-Eigenschaften beenden
        /// </summary>
        public void GridEndUpdate() {
            if (this.ugTable.IsUpdating) {
                this.ugTable.EndUpdate();
            }
        } //public void GridEndUpdate()


        /// <summary>
        /// Breite aller Spalten an den Inhalt anpassen
        /// </summary>
        /// <param name="Auto">true beim Aufruf einschalten und unbedingt bei Abschalten false übergeben</param>
        public void AutoSizeAllColumns(bool Auto) {
            try {
                if (this.DataSource!=null) {
                    if (Auto) {
                        // Column autofit is switched off first so that the content-based widths
                        // set below are not stretched again to fill the grid.
                        this.AutoFitStyle=AutoFitStyle.None;
                    }
                    if (this.ugTable.DisplayLayout.Bands.Count>0) {
                        UltraGridColumn uc;
                        foreach (UltraGridColumn uc1 in this.ugTable.DisplayLayout.Bands[0].Columns) {
                            uc=uc1;
                            // Hidden columns keep their width and mode.
                            if (!uc.Hidden) {
                                if (Auto) {
                                    uc.AutoSizeMode=ColumnAutoSizeMode.AllRowsInBand;
                                    // Width is measured from the rows now visible only, which
                                    // keeps the call fast on large tables.
                                    uc.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                                }
                                else {
                                    // Turning auto mode off leaves AutoFitStyle at None; the host
                                    // has to restore it itself if needed.
                                    uc.AutoSizeMode=ColumnAutoSizeMode.None;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception) {
            }
        } // public void AutoSizeAllColumns(bool Auto)
    }
}
