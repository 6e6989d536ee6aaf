/*
 * A dialog that edits the text-file layout for quotes, working on either the input or the output
 * format held in a Property object. The constructor picks that format object (txtProp) and copies
 * its values into the controls. Every change handler then writes its control's value straight back
 * into txtProp, and most of them rebuild a three-row preview. The preview comes from three fixed
 * sample rows, which are parsed before the controls are loaded, because loading the controls
 * already fires the handlers that draw the preview.
 */
namespace EasyTraderQuote
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;

	public partial class TxtFormatForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.GroupBox fieldOrderGroupBox;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
		private System.Windows.Forms.CheckBox singleFileCheckBox;
		private System.Windows.Forms.Label numFieldsLabel;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit3;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit4;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit5;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit6;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit7;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit8;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit9;
		private DevExpress.XtraEditors.ComboBoxEdit dateFormatComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit timeFormatComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit delimiterComboBox;
		private System.Windows.Forms.Label dateFormatLabel;
		private System.Windows.Forms.Label timeFormatLabel;
		private System.Windows.Forms.Label delimiterLabel;
		private System.Windows.Forms.RichTextBox exampleRichTextBox;
		private System.Windows.Forms.Label exampleLabel;
		private System.Windows.Forms.Label skipLineLabel;
		private System.Windows.Forms.Label skipLineLabel2;
		private ConvertPanel parentPanel = null;
		private DevExpress.XtraEditors.SimpleButton closeButton;
		private System.Windows.Forms.Label fileExtLabel;
		private DevExpress.XtraEditors.TextEdit fileExTextEdit;
		private DevExpress.XtraEditors.TextEdit skipLineTextEdit;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit10;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit11;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit12;
		
		/// <summary>
		/// Holds both the input and the output text formats, plus the symbol-map setting that the
		/// constructor checks.
		/// </summary>
		private Property property = null;
		private DevExpress.XtraEditors.TextEdit numFieldsTextEdit;
		/// <summary>
		/// The format object being edited, chosen by isInput. The handlers change it in place while
		/// the dialog is open, so there is no separate apply step.
		/// </summary>
		private TxtFormatProperty txtProp = null;

		/// <summary>
		/// Preview rows built from sampleText. The symbols are set in the constructor, and preClose
		/// is chained from the row before.
		/// </summary>
		private StockItem sItem1 = null;
		private StockItem sItem2 = null;
		private System.Windows.Forms.GroupBox symbolGroupBox;
		private System.Windows.Forms.Label fileNameLabel;
		private DevExpress.XtraEditors.TextEdit fileNameSymbolSkipTextEdit;
		private System.Windows.Forms.Label fileNameLabel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton fileNameSymbolRadioButton;
		private System.Windows.Forms.RadioButton fileSymbolRadioButton;
		private DevExpress.XtraEditors.TextEdit fileSymbolTextBox;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.TextEdit fileNameSymbolSkipLastTextEdit;
		private System.Windows.Forms.Label label4;
		private bool isInput = true;

		/// <summary>
		/// Comma-separated rows in the layout ParseText expects: M/D/YYYY date, open, high, low,
		/// close, volume and value.
		/// </summary>
		private string[] sampleText = {"04/06/2005,24.4700,24.9400,24.4500,24.6700,78020200,0.00",
										  "04/07/2005,24.6600,25.1300,24.6300,25.1000,77451504,0.00",
										  "04/08/2005,25.0700,25.2500,24.9100,24.9400,47956300,0.00"
									  };
		private StockItem sItem3 = null;
		private System.ComponentModel.Container components = null;

		
		public TxtFormatForm(ConvertPanel parentPanel,
		                     bool isInput,
		                     Property prop)
		{
			// The rows must exist before any control value is set below, because those assignments
			// raise change events that call ShowSampleText. Row 2's preClose becomes row 1's close
			// (24.6700), and row 3's becomes 24.9400.
			sItem1 = ParseText(sampleText[0]);
			sItem1.symbol = "MSFT";
			sItem2 = ParseText(sampleText[1]);
			sItem2.preClose = sItem1.close;
			sItem2.symbol = "MSFT";
			sItem3 = ParseText(sampleText[2]);
			sItem3.preClose = sItem2.close;
			sItem3.symbol = "MSFT";
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.parentPanel = parentPanel;
			this.isInput = isInput;
			property = prop;
			txtProp = null;
			
			// True edits the input format; false edits the output format.
			if(isInput)
			{
				txtProp = property.inputTxtFormat;
			}
			else
			{
				txtProp = property.outputTxtFormat;
			}
			// The designer leaves the box unchecked, and setting Checked to the value it already
			// has raises no CheckedChanged. So the enable state is applied directly below rather
			// than left to the handler.
			singleFileCheckBox.Checked = false;
			if(txtProp.isSingleFile)
			{
				singleFileCheckBox.Checked = true;
			}
			if(singleFileCheckBox.Checked)
			{
				fileNameSymbolRadioButton.Enabled = false;
				fileSymbolRadioButton.Enabled = false;
				fileSymbolTextBox.Enabled = false;
			}
			else
			{
				fileNameSymbolRadioButton.Enabled = true;
				fileSymbolRadioButton.Enabled = true;
				fileSymbolTextBox.Enabled = true;
			}
			
			// numFields and skipLines are loaded before the field combos and before
			// fileSymbolTextBox. Setting these texts fires the handlers, and fileSymbolTextBox's
			// handler checks its value against txtProp.skipLines, so skipLines must already hold
			// the stored value.
			numFieldsTextEdit.Text = Convert.ToString(txtProp.numFields);
			skipLineTextEdit.Text = Convert.ToString(txtProp.skipLines);
			fileExTextEdit.Text = txtProp.fileExt;
			// Each stored index is a position in the combo's item list (0 Date through 10 Skip),
			// the same numbering GetField switches on. Setting it fires the handler, which writes
			// back the same value.
			comboBoxEdit1.SelectedIndex = txtProp.fieldOrder[0];
			comboBoxEdit2.SelectedIndex = txtProp.fieldOrder[1];
			comboBoxEdit3.SelectedIndex = txtProp.fieldOrder[2];
			comboBoxEdit4.SelectedIndex = txtProp.fieldOrder[3];
			comboBoxEdit5.SelectedIndex = txtProp.fieldOrder[4];
			comboBoxEdit6.SelectedIndex = txtProp.fieldOrder[5];
			comboBoxEdit7.SelectedIndex = txtProp.fieldOrder[6];
			comboBoxEdit8.SelectedIndex = txtProp.fieldOrder[7];
			comboBoxEdit9.SelectedIndex = txtProp.fieldOrder[8];
			comboBoxEdit10.SelectedIndex = txtProp.fieldOrder[9];
			comboBoxEdit11.SelectedIndex = txtProp.fieldOrder[10];
			comboBoxEdit12.SelectedIndex = txtProp.fieldOrder[11];
			// Stored formats use lower-case and mixed-case .NET specifiers, as in "MM/dd/yyyy".
			// Upper-casing them rebuilds the item text ("MM/DD/YYYY") so the combo can find the
			// matching entry.
			dateFormatComboBox.SelectedItem = txtProp.dateFormat.ToUpper();
			timeFormatComboBox.SelectedItem = txtProp.timeFormat.ToUpper();
			// The first four list entries are descriptive labels, so those characters are mapped
			// to their indices by hand. This is the reverse of
			// delimiterComboBox_SelectedIndexChanged.
			if(txtProp.delimiter == ',')
			{
				delimiterComboBox.SelectedIndex = 0;
			}
			else if(txtProp.delimiter == '\t')
			{
				delimiterComboBox.SelectedIndex = 1;
			}
			else if(txtProp.delimiter == ' ')
			{
				delimiterComboBox.SelectedIndex = 2;
			}
			else if(txtProp.delimiter == ';')
			{
				delimiterComboBox.SelectedIndex = 3;
			}
			else
			{
				// Any other delimiter is selected by its own one-character text, for example '|'
				// selects the "|" entry.
				delimiterComboBox.SelectedItem = Convert.ToString(txtProp.delimiter);
			}
			
			if(txtProp.isSymbolInFileName)
			{
				fileNameSymbolRadioButton.Checked = true;
			}
			else
			{
				fileSymbolRadioButton.Checked = true;
			}

			// The three symbol edits are loaded as text, and each assignment passes through its
			// change handler.
			fileSymbolTextBox.Text = txtProp.symbolLineInFile.ToString();
			fileNameSymbolSkipTextEdit.Text = txtProp.skipFirstCharInSymbol.ToString();
			fileNameSymbolSkipLastTextEdit.Text = txtProp.skipLastCharInSymbol.ToString();

			// When editing the output format with the symbol map turned on, the skip-first and
			// skip-last character counts cannot be edited.
			if(property.isUseSymbolMap && (!isInput))
			{
				fileNameSymbolSkipTextEdit.Enabled = false;
				fileNameSymbolSkipLastTextEdit.Enabled = false;
			}
			else
			{
				fileNameSymbolSkipTextEdit.Enabled = true;
				fileNameSymbolSkipLastTextEdit.Enabled = true;
			}

			CenterToScreen();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.fieldOrderGroupBox = new System.Windows.Forms.GroupBox();
			this.comboBoxEdit12 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit11 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit10 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit9 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit8 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit7 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit6 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit5 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit4 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit3 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.singleFileCheckBox = new System.Windows.Forms.CheckBox();
			this.numFieldsLabel = new System.Windows.Forms.Label();
			this.dateFormatComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.timeFormatComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.delimiterComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.dateFormatLabel = new System.Windows.Forms.Label();
			this.timeFormatLabel = new System.Windows.Forms.Label();
			this.delimiterLabel = new System.Windows.Forms.Label();
			this.exampleRichTextBox = new System.Windows.Forms.RichTextBox();
			this.exampleLabel = new System.Windows.Forms.Label();
			this.skipLineLabel = new System.Windows.Forms.Label();
			this.skipLineLabel2 = new System.Windows.Forms.Label();
			this.closeButton = new DevExpress.XtraEditors.SimpleButton();
			this.fileExtLabel = new System.Windows.Forms.Label();
			this.fileExTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.skipLineTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.numFieldsTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.symbolGroupBox = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.fileNameSymbolSkipLastTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.fileSymbolTextBox = new DevExpress.XtraEditors.TextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.fileNameLabel2 = new System.Windows.Forms.Label();
			this.fileNameSymbolSkipTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.fileNameLabel = new System.Windows.Forms.Label();
			this.fileSymbolRadioButton = new System.Windows.Forms.RadioButton();
			this.fileNameSymbolRadioButton = new System.Windows.Forms.RadioButton();
			this.fieldOrderGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit12.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit11.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit10.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit9.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit8.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit7.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateFormatComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeFormatComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.delimiterComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileExTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.skipLineTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFieldsTextEdit.Properties)).BeginInit();
			this.symbolGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileNameSymbolSkipLastTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSymbolTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileNameSymbolSkipTextEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.ForeColor = System.Drawing.Color.Blue;
			this.titleLabel.Location = new System.Drawing.Point(16, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(160, 24);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "ASCII FILE FORMAT";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fieldOrderGroupBox
			// 
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit12);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit11);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit10);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit9);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit8);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit7);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit6);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit5);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit4);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit3);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit2);
			this.fieldOrderGroupBox.Controls.Add(this.comboBoxEdit1);
			this.fieldOrderGroupBox.Location = new System.Drawing.Point(16, 168);
			this.fieldOrderGroupBox.Name = "fieldOrderGroupBox";
			this.fieldOrderGroupBox.Size = new System.Drawing.Size(440, 120);
			this.fieldOrderGroupBox.TabIndex = 1;
			this.fieldOrderGroupBox.TabStop = false;
			this.fieldOrderGroupBox.Text = "Field Order";
			// 
			// comboBoxEdit12
			// 
			this.comboBoxEdit12.EditValue = "Skip";
			this.comboBoxEdit12.Location = new System.Drawing.Point(335, 88);
			this.comboBoxEdit12.Name = "comboBoxEdit12";
			this.comboBoxEdit12.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit12.Properties.Items.AddRange(new object[] {
																																 "Date",
																																 "Time",
																																 "Open",
																																 "High",
																																 "Low",
																																 "Close",
																																 "Volume",
																																 "Pre Close",
																																 "Value",
																																 "Symbol",
																																 "Skip"});
			this.comboBoxEdit12.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit12.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit12.TabIndex = 11;
			this.comboBoxEdit12.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit12_SelectedIndexChanged);
			// 
			// comboBoxEdit11
			// 
			this.comboBoxEdit11.EditValue = "Skip";
			this.comboBoxEdit11.Location = new System.Drawing.Point(226, 88);
			this.comboBoxEdit11.Name = "comboBoxEdit11";
			this.comboBoxEdit11.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit11.Properties.Items.AddRange(new object[] {
																																 "Date",
																																 "Time",
																																 "Open",
																																 "High",
																																 "Low",
																																 "Close",
																																 "Volume",
																																 "Pre Close",
																																 "Value",
																																 "Symbol",
																																 "Skip"});
			this.comboBoxEdit11.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit11.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit11.TabIndex = 10;
			this.comboBoxEdit11.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit11_SelectedIndexChanged);
			// 
			// comboBoxEdit10
			// 
			this.comboBoxEdit10.EditValue = "Skip";
			this.comboBoxEdit10.Location = new System.Drawing.Point(117, 88);
			this.comboBoxEdit10.Name = "comboBoxEdit10";
			this.comboBoxEdit10.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit10.Properties.Items.AddRange(new object[] {
																																 "Date",
																																 "Time",
																																 "Open",
																																 "High",
																																 "Low",
																																 "Close",
																																 "Volume",
																																 "Pre Close",
																																 "Value",
																																 "Symbol",
																																 "Skip"});
			this.comboBoxEdit10.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit10.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit10.TabIndex = 9;
			this.comboBoxEdit10.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit10_SelectedIndexChanged);
			// 
			// comboBoxEdit9
			// 
			this.comboBoxEdit9.EditValue = "Skip";
			this.comboBoxEdit9.Location = new System.Drawing.Point(8, 88);
			this.comboBoxEdit9.Name = "comboBoxEdit9";
			this.comboBoxEdit9.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit9.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit9.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit9.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit9.TabIndex = 8;
			this.comboBoxEdit9.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit9_SelectedIndexChanged);
			// 
			// comboBoxEdit8
			// 
			this.comboBoxEdit8.EditValue = "Value";
			this.comboBoxEdit8.Location = new System.Drawing.Point(335, 56);
			this.comboBoxEdit8.Name = "comboBoxEdit8";
			this.comboBoxEdit8.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit8.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit8.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit8.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit8.TabIndex = 7;
			this.comboBoxEdit8.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit8_SelectedIndexChanged);
			// 
			// comboBoxEdit7
			// 
			this.comboBoxEdit7.EditValue = "Pre Close";
			this.comboBoxEdit7.Location = new System.Drawing.Point(226, 56);
			this.comboBoxEdit7.Name = "comboBoxEdit7";
			this.comboBoxEdit7.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit7.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit7.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit7.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit7.TabIndex = 6;
			this.comboBoxEdit7.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit7_SelectedIndexChanged);
			// 
			// comboBoxEdit6
			// 
			this.comboBoxEdit6.EditValue = "Volume";
			this.comboBoxEdit6.Location = new System.Drawing.Point(117, 56);
			this.comboBoxEdit6.Name = "comboBoxEdit6";
			this.comboBoxEdit6.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit6.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit6.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit6.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit6.TabIndex = 5;
			this.comboBoxEdit6.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit6_SelectedIndexChanged);
			// 
			// comboBoxEdit5
			// 
			this.comboBoxEdit5.EditValue = "Close";
			this.comboBoxEdit5.Location = new System.Drawing.Point(8, 56);
			this.comboBoxEdit5.Name = "comboBoxEdit5";
			this.comboBoxEdit5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit5.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit5.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit5.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit5.TabIndex = 4;
			this.comboBoxEdit5.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit5_SelectedIndexChanged);
			// 
			// comboBoxEdit4
			// 
			this.comboBoxEdit4.EditValue = "Low";
			this.comboBoxEdit4.Location = new System.Drawing.Point(335, 24);
			this.comboBoxEdit4.Name = "comboBoxEdit4";
			this.comboBoxEdit4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit4.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit4.TabIndex = 3;
			this.comboBoxEdit4.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit4_SelectedIndexChanged);
			// 
			// comboBoxEdit3
			// 
			this.comboBoxEdit3.EditValue = "High";
			this.comboBoxEdit3.Location = new System.Drawing.Point(226, 24);
			this.comboBoxEdit3.Name = "comboBoxEdit3";
			this.comboBoxEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit3.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit3.TabIndex = 2;
			this.comboBoxEdit3.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit3_SelectedIndexChanged);
			// 
			// comboBoxEdit2
			// 
			this.comboBoxEdit2.EditValue = "Open";
			this.comboBoxEdit2.Location = new System.Drawing.Point(117, 24);
			this.comboBoxEdit2.Name = "comboBoxEdit2";
			this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit2.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit2.TabIndex = 1;
			this.comboBoxEdit2.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit2_SelectedIndexChanged);
			// 
			// comboBoxEdit1
			// 
			this.comboBoxEdit1.EditValue = "Date";
			this.comboBoxEdit1.Location = new System.Drawing.Point(8, 24);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																					new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
																																"Date",
																																"Time",
																																"Open",
																																"High",
																																"Low",
																																"Close",
																																"Volume",
																																"Pre Close",
																																"Value",
																																"Symbol",
																																"Skip"});
			this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit1.Size = new System.Drawing.Size(96, 21);
			this.comboBoxEdit1.TabIndex = 0;
			this.comboBoxEdit1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
			// 
			// singleFileCheckBox
			// 
			this.singleFileCheckBox.Location = new System.Drawing.Point(16, 24);
			this.singleFileCheckBox.Name = "singleFileCheckBox";
			this.singleFileCheckBox.Size = new System.Drawing.Size(200, 21);
			this.singleFileCheckBox.TabIndex = 2;
			this.singleFileCheckBox.Text = "Single file with multiple securities";
			this.singleFileCheckBox.CheckedChanged += new System.EventHandler(this.singleFileCheckBox_CheckedChanged);
			// 
			// numFieldsLabel
			// 
			this.numFieldsLabel.Location = new System.Drawing.Point(240, 24);
			this.numFieldsLabel.Name = "numFieldsLabel";
			this.numFieldsLabel.Size = new System.Drawing.Size(96, 21);
			this.numFieldsLabel.TabIndex = 3;
			this.numFieldsLabel.Text = "Number of fields:";
			this.numFieldsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateFormatComboBox
			// 
			this.dateFormatComboBox.EditValue = "YYYYMMDD";
			this.dateFormatComboBox.Location = new System.Drawing.Point(16, 320);
			this.dateFormatComboBox.Name = "dateFormatComboBox";
			this.dateFormatComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateFormatComboBox.Properties.Items.AddRange(new object[] {
																																 "MM/DD/YY",
																																 "DD/MM/YY",
																																 "YY/MM/DD",
																																 "MMDDYY",
																																 "DDMMYY",
																																 "YYMMDD",
																																 "MM/DD/YYYY",
																																 "DD/MM/YYYY",
																																 "YYYY/MM/DD",
																																 "MMDDYYYY",
																																 "DDMMYYYY",
																																 "YYYYMMDD",
																																 "MM-DD-YY",
																																 "DD-MM-YY",
																																 "YY-MM-DD",
																																 "MM-DD-YYYY",
																																 "DD-MM-YYYY",
																																 "YYYY-MM-DD"});
			this.dateFormatComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.dateFormatComboBox.Size = new System.Drawing.Size(112, 21);
			this.dateFormatComboBox.TabIndex = 5;
			this.dateFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.dateFormatComboBox_SelectedIndexChanged);
			// 
			// timeFormatComboBox
			// 
			this.timeFormatComboBox.EditValue = "HHMM";
			this.timeFormatComboBox.Location = new System.Drawing.Point(152, 320);
			this.timeFormatComboBox.Name = "timeFormatComboBox";
			this.timeFormatComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.timeFormatComboBox.Properties.Items.AddRange(new object[] {
																																 "HH:MM",
																																 "HHMM",
																																 "HH:MM:SS",
																																 "HHMMSS"});
			this.timeFormatComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.timeFormatComboBox.Size = new System.Drawing.Size(112, 21);
			this.timeFormatComboBox.TabIndex = 6;
			this.timeFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.timeFormatComboBox_SelectedIndexChanged);
			// 
			// delimiterComboBox
			// 
			this.delimiterComboBox.EditValue = "TAB";
			this.delimiterComboBox.Location = new System.Drawing.Point(288, 320);
			this.delimiterComboBox.Name = "delimiterComboBox";
			this.delimiterComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.delimiterComboBox.Properties.Items.AddRange(new object[] {
																																	"COMMA(,)",
																																	"TAB",
																																	"SPACE( )",
																																	"SEMICOLUMN(;)",
																																	"@",
																																	"#",
																																	"$",
																																	"%",
																																	"&",
																																	"*",
																																	"~",
																																	"+",
																																	"-",
																																	"!",
																																	"=",
																																	"|",
																																	":",
																																	"/",
																																	"?",
																																	"<",
																																	">",
																																	"."});
			this.delimiterComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.delimiterComboBox.Size = new System.Drawing.Size(112, 21);
			this.delimiterComboBox.TabIndex = 7;
			this.delimiterComboBox.SelectedIndexChanged += new System.EventHandler(this.delimiterComboBox_SelectedIndexChanged);
			// 
			// dateFormatLabel
			// 
			this.dateFormatLabel.Location = new System.Drawing.Point(16, 296);
			this.dateFormatLabel.Name = "dateFormatLabel";
			this.dateFormatLabel.Size = new System.Drawing.Size(112, 21);
			this.dateFormatLabel.TabIndex = 8;
			this.dateFormatLabel.Text = "Date format";
			// 
			// timeFormatLabel
			// 
			this.timeFormatLabel.Location = new System.Drawing.Point(152, 296);
			this.timeFormatLabel.Name = "timeFormatLabel";
			this.timeFormatLabel.Size = new System.Drawing.Size(112, 21);
			this.timeFormatLabel.TabIndex = 9;
			this.timeFormatLabel.Text = "Time format";
			// 
			// delimiterLabel
			// 
			this.delimiterLabel.Location = new System.Drawing.Point(288, 296);
			this.delimiterLabel.Name = "delimiterLabel";
			this.delimiterLabel.Size = new System.Drawing.Size(112, 21);
			this.delimiterLabel.TabIndex = 10;
			this.delimiterLabel.Text = "Delimiter";
			// 
			// exampleRichTextBox
			// 
			this.exampleRichTextBox.Location = new System.Drawing.Point(16, 384);
			this.exampleRichTextBox.Name = "exampleRichTextBox";
			this.exampleRichTextBox.ReadOnly = true;
			this.exampleRichTextBox.Size = new System.Drawing.Size(440, 112);
			this.exampleRichTextBox.TabIndex = 11;
			this.exampleRichTextBox.Text = "";
			// 
			// exampleLabel
			// 
			this.exampleLabel.Location = new System.Drawing.Point(16, 360);
			this.exampleLabel.Name = "exampleLabel";
			this.exampleLabel.Size = new System.Drawing.Size(112, 16);
			this.exampleLabel.TabIndex = 12;
			this.exampleLabel.Text = "Example:";
			// 
			// skipLineLabel
			// 
			this.skipLineLabel.Location = new System.Drawing.Point(16, 48);
			this.skipLineLabel.Name = "skipLineLabel";
			this.skipLineLabel.Size = new System.Drawing.Size(48, 21);
			this.skipLineLabel.TabIndex = 13;
			this.skipLineLabel.Text = "Skip first";
			this.skipLineLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// skipLineLabel2
			// 
			this.skipLineLabel2.Location = new System.Drawing.Point(136, 48);
			this.skipLineLabel2.Name = "skipLineLabel2";
			this.skipLineLabel2.Size = new System.Drawing.Size(64, 21);
			this.skipLineLabel2.TabIndex = 15;
			this.skipLineLabel2.Text = "line(s)";
			this.skipLineLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(328, 504);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(96, 24);
			this.closeButton.TabIndex = 16;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// fileExtLabel
			// 
			this.fileExtLabel.Location = new System.Drawing.Point(240, 48);
			this.fileExtLabel.Name = "fileExtLabel";
			this.fileExtLabel.Size = new System.Drawing.Size(96, 21);
			this.fileExtLabel.TabIndex = 17;
			this.fileExtLabel.Text = "File Extension:";
			this.fileExtLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fileExTextEdit
			// 
			this.fileExTextEdit.EditValue = "TXT";
			this.fileExTextEdit.Location = new System.Drawing.Point(352, 48);
			this.fileExTextEdit.Name = "fileExTextEdit";
			this.fileExTextEdit.Size = new System.Drawing.Size(40, 21);
			this.fileExTextEdit.TabIndex = 19;
			this.fileExTextEdit.EditValueChanged += new System.EventHandler(this.fileExTextEdit_EditValueChanged);
			// 
			// skipLineTextEdit
			// 
			this.skipLineTextEdit.EditValue = "0";
			this.skipLineTextEdit.Location = new System.Drawing.Point(80, 48);
			this.skipLineTextEdit.Name = "skipLineTextEdit";
			// 
			// skipLineTextEdit.Properties
			// 
			this.skipLineTextEdit.Properties.MaskData.EditMask = "[0-9]+";
			this.skipLineTextEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.skipLineTextEdit.Size = new System.Drawing.Size(40, 21);
			this.skipLineTextEdit.TabIndex = 20;
			this.skipLineTextEdit.EditValueChanged += new System.EventHandler(this.skipLineTextEdit_EditValueChanged);
			// 
			// numFieldsTextEdit
			// 
			this.numFieldsTextEdit.EditValue = "6";
			this.numFieldsTextEdit.Location = new System.Drawing.Point(352, 24);
			this.numFieldsTextEdit.Name = "numFieldsTextEdit";
			// 
			// numFieldsTextEdit.Properties
			// 
			this.numFieldsTextEdit.Properties.MaskData.EditMask = "[0-9]+";
			this.numFieldsTextEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.numFieldsTextEdit.Size = new System.Drawing.Size(40, 21);
			this.numFieldsTextEdit.TabIndex = 21;
			this.numFieldsTextEdit.EditValueChanged += new System.EventHandler(this.numFieldsTextEdit_EditValueChanged);
			// 
			// symbolGroupBox
			// 
			this.symbolGroupBox.Controls.Add(this.label3);
			this.symbolGroupBox.Controls.Add(this.fileNameSymbolSkipLastTextEdit);
			this.symbolGroupBox.Controls.Add(this.label4);
			this.symbolGroupBox.Controls.Add(this.fileSymbolTextBox);
			this.symbolGroupBox.Controls.Add(this.label2);
			this.symbolGroupBox.Controls.Add(this.label1);
			this.symbolGroupBox.Controls.Add(this.fileNameLabel2);
			this.symbolGroupBox.Controls.Add(this.fileNameSymbolSkipTextEdit);
			this.symbolGroupBox.Controls.Add(this.fileNameLabel);
			this.symbolGroupBox.Controls.Add(this.fileSymbolRadioButton);
			this.symbolGroupBox.Controls.Add(this.fileNameSymbolRadioButton);
			this.symbolGroupBox.Location = new System.Drawing.Point(16, 80);
			this.symbolGroupBox.Name = "symbolGroupBox";
			this.symbolGroupBox.Size = new System.Drawing.Size(440, 80);
			this.symbolGroupBox.TabIndex = 22;
			this.symbolGroupBox.TabStop = false;
			this.symbolGroupBox.Text = "Symbol";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(320, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 11;
			this.label3.Text = "characters in symbol";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fileNameSymbolSkipLastTextEdit
			// 
			this.fileNameSymbolSkipLastTextEdit.EditValue = "0";
			this.fileNameSymbolSkipLastTextEdit.Location = new System.Drawing.Point(280, 48);
			this.fileNameSymbolSkipLastTextEdit.Name = "fileNameSymbolSkipLastTextEdit";
			// 
			// fileNameSymbolSkipLastTextEdit.Properties
			// 
			this.fileNameSymbolSkipLastTextEdit.Properties.MaskData.EditMask = "[-0-9]+";
			this.fileNameSymbolSkipLastTextEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.fileNameSymbolSkipLastTextEdit.Size = new System.Drawing.Size(32, 21);
			this.fileNameSymbolSkipLastTextEdit.TabIndex = 10;
			this.fileNameSymbolSkipLastTextEdit.EditValueChanged += new System.EventHandler(this.fileNameSymbolSkipLastTextEdit_EditValueChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(224, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 9;
			this.label4.Text = "Skip last";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fileSymbolTextBox
			// 
			this.fileSymbolTextBox.EditValue = "0";
			this.fileSymbolTextBox.Location = new System.Drawing.Point(328, 16);
			this.fileSymbolTextBox.Name = "fileSymbolTextBox";
			// 
			// fileSymbolTextBox.Properties
			// 
			this.fileSymbolTextBox.Properties.MaskData.EditMask = "[0-9]+";
			this.fileSymbolTextBox.Properties.MaskData.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.fileSymbolTextBox.Size = new System.Drawing.Size(32, 21);
			this.fileSymbolTextBox.TabIndex = 8;
			this.fileSymbolTextBox.EditValueChanged += new System.EventHandler(this.fileSymbolTextBox_EditValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(368, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 24);
			this.label2.TabIndex = 7;
			this.label2.Text = "lines";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(264, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 24);
			this.label1.TabIndex = 5;
			this.label1.Text = "In first";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fileNameLabel2
			// 
			this.fileNameLabel2.Location = new System.Drawing.Point(104, 48);
			this.fileNameLabel2.Name = "fileNameLabel2";
			this.fileNameLabel2.Size = new System.Drawing.Size(128, 16);
			this.fileNameLabel2.TabIndex = 4;
			this.fileNameLabel2.Text = "characters in symbol";
			this.fileNameLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fileNameSymbolSkipTextEdit
			// 
			this.fileNameSymbolSkipTextEdit.EditValue = "0";
			this.fileNameSymbolSkipTextEdit.Location = new System.Drawing.Point(64, 48);
			this.fileNameSymbolSkipTextEdit.Name = "fileNameSymbolSkipTextEdit";
			// 
			// fileNameSymbolSkipTextEdit.Properties
			// 
			this.fileNameSymbolSkipTextEdit.Properties.MaskData.EditMask = "[-0-9]+";
			this.fileNameSymbolSkipTextEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.fileNameSymbolSkipTextEdit.Size = new System.Drawing.Size(32, 21);
			this.fileNameSymbolSkipTextEdit.TabIndex = 3;
			this.fileNameSymbolSkipTextEdit.EditValueChanged += new System.EventHandler(this.fileNameSymbolSkipTextEdit_EditValueChanged);
			// 
			// fileNameLabel
			// 
			this.fileNameLabel.Location = new System.Drawing.Point(8, 48);
			this.fileNameLabel.Name = "fileNameLabel";
			this.fileNameLabel.Size = new System.Drawing.Size(48, 16);
			this.fileNameLabel.TabIndex = 2;
			this.fileNameLabel.Text = "Skip first";
			this.fileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fileSymbolRadioButton
			// 
			this.fileSymbolRadioButton.Location = new System.Drawing.Point(120, 16);
			this.fileSymbolRadioButton.Name = "fileSymbolRadioButton";
			this.fileSymbolRadioButton.Size = new System.Drawing.Size(136, 24);
			this.fileSymbolRadioButton.TabIndex = 1;
			this.fileSymbolRadioButton.Text = "In first # line of text file";
			// 
			// fileNameSymbolRadioButton
			// 
			this.fileNameSymbolRadioButton.Checked = true;
			this.fileNameSymbolRadioButton.Location = new System.Drawing.Point(8, 16);
			this.fileNameSymbolRadioButton.Name = "fileNameSymbolRadioButton";
			this.fileNameSymbolRadioButton.Size = new System.Drawing.Size(88, 24);
			this.fileNameSymbolRadioButton.TabIndex = 0;
			this.fileNameSymbolRadioButton.TabStop = true;
			this.fileNameSymbolRadioButton.Text = "In file name";
			this.fileNameSymbolRadioButton.CheckedChanged += new System.EventHandler(this.fileNameSymbolRadioButton_CheckedChanged);
			// 
			// TxtFormatForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 541);
			this.Controls.Add(this.symbolGroupBox);
			this.Controls.Add(this.numFieldsTextEdit);
			this.Controls.Add(this.skipLineTextEdit);
			this.Controls.Add(this.fileExTextEdit);
			this.Controls.Add(this.fileExtLabel);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.skipLineLabel2);
			this.Controls.Add(this.skipLineLabel);
			this.Controls.Add(this.exampleLabel);
			this.Controls.Add(this.exampleRichTextBox);
			this.Controls.Add(this.delimiterLabel);
			this.Controls.Add(this.timeFormatLabel);
			this.Controls.Add(this.dateFormatLabel);
			this.Controls.Add(this.delimiterComboBox);
			this.Controls.Add(this.timeFormatComboBox);
			this.Controls.Add(this.dateFormatComboBox);
			this.Controls.Add(this.numFieldsLabel);
			this.Controls.Add(this.singleFileCheckBox);
			this.Controls.Add(this.fieldOrderGroupBox);
			this.Controls.Add(this.titleLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TxtFormatForm";
			this.Text = "ASCII File Format";
			this.fieldOrderGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit12.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit11.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit10.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit9.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit8.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit7.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateFormatComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeFormatComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.delimiterComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileExTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.skipLineTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFieldsTextEdit.Properties)).EndInit();
			this.symbolGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fileNameSymbolSkipLastTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileSymbolTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileNameSymbolSkipTextEdit.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Edits are already in txtProp, so closing the dialog writes nothing more.
		/// </summary>
		private void closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
			this.Dispose();
		}
		
		/// <summary>
		/// Each field combo N stores its item index into fieldOrder[N-1], so the twelve combos
		/// cover fieldOrder[0] to fieldOrder[11].
		/// </summary>
		private void comboBoxEdit1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[0] = comboBoxEdit1.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[1] = comboBoxEdit2.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[2] = comboBoxEdit3.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[3] = comboBoxEdit4.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[4] = comboBoxEdit5.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[5] = comboBoxEdit6.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit7_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[6] = comboBoxEdit7.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit8_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[7] = comboBoxEdit8.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit9_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[8] = comboBoxEdit9.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit10_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[9] = comboBoxEdit10.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit11_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[10] = comboBoxEdit11.SelectedIndex;
			ShowSampleText();
		}
		
		private void comboBoxEdit12_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtProp.fieldOrder[11] = comboBoxEdit12.SelectedIndex;
			ShowSampleText();
		}
		
		/// <summary>
		/// A single file holding many securities disables the choice of where the symbol comes
		/// from. The skip-character edits keep their own enable state.
		/// </summary>
		private void singleFileCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			txtProp.isSingleFile = singleFileCheckBox.Checked;
			if(singleFileCheckBox.Checked)
			{
				fileNameSymbolRadioButton.Enabled = false;
				fileSymbolRadioButton.Enabled = false;
				fileSymbolTextBox.Enabled = false;
			}
			else
			{
				fileNameSymbolRadioButton.Enabled = true;
				fileSymbolRadioButton.Enabled = true;
				fileSymbolTextBox.Enabled = true;
			}
			
			ShowSampleText();
		}
		
		/// <summary>
		/// The RegEx mask allows only digits, so Convert.ToInt32 receives digits only. Empty text
		/// while typing leaves numFields unchanged.
		/// </summary>
		private void numFieldsTextEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			string fieldNum = numFieldsTextEdit.Text.Trim();
			if(fieldNum.Length > 0)
			{
				int n = Convert.ToInt32(fieldNum);
				// Twelve is the number of fieldOrder slots that the combos fill. A larger value
				// shows a message and is not stored, so the preview keeps the old count.
				if(n > 12)
				{
					MessageBox.Show("Maximum number is 12");
					return;
				}
				txtProp.numFields = n;
				ShowSampleText();
			}
		}
		
		/// <summary>
		/// The preview does not use skipLines, so the preview is not redrawn here.
		/// </summary>
		private void skipLineTextEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			string skipLines = skipLineTextEdit.Text.Trim();
			if(skipLines.Length > 0)
			{
				txtProp.skipLines = Convert.ToInt32(skipLines);
			}
		}
		
		private void fileExTextEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			txtProp.fileExt = fileExTextEdit.Text;
		}
		
		private void dateFormatComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string dateFormat = (string)(dateFormatComboBox.SelectedItem);
			// ToLower turns "DD" and "YYYY" into the .NET day and year specifiers. "mm" is then
			// raised back to "MM" because lower-case means minutes. For example, "MM/DD/YYYY"
			// becomes "MM/dd/yyyy", which renders the first sample as 04/06/2005.
			dateFormat = dateFormat.ToLower().Replace("mm", "MM");
			txtProp.dateFormat = dateFormat;
			ShowSampleText();
		}
		
		private void timeFormatComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string timeFormat = (string)(timeFormatComboBox.SelectedItem);
			// "HH:MM:SS" is stored as "HH:mm:ss", since "MM" is the month in DateTime.ToString. The
			// constructor upper-cases it back to find the item.
			timeFormat = timeFormat.Replace("MM", "mm").Replace("SS", "ss");
			txtProp.timeFormat = timeFormat;
			ShowSampleText();
		}
		
		/// <summary>
		/// Indices 0 to 3 are labelled entries, as in the constructor. Every later entry's text is
		/// exactly the delimiter character, so its first character is used.
		/// </summary>
		private void delimiterComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int sIndex = delimiterComboBox.SelectedIndex;
			char delimiter = '\t';
			if(sIndex == 0)
			{
				delimiter = ',';
			}
			else if(sIndex == 1)
			{
				delimiter = '\t';
			}
			else if(sIndex == 2)
			{
				delimiter = ' ';
			}
			else if(sIndex == 3)
			{
				delimiter = ';';
			}
			else
			{
				string selItem = (string)(delimiterComboBox.SelectedItem);
				delimiter = selItem[0];
			}
			
			txtProp.delimiter = delimiter;
			ShowSampleText();
		}
		
		/// <summary>
		/// Reads a sample row: M/D/YYYY date (at 16:00), open, high, low, close, volume, value.
		/// </summary>
		private static StockItem ParseText(string text)
		{
			string[] items = text.Split(new char[]{','});
			string[] dateParts = items[0].Split(new char[]{'/'});
			StockItem item = new StockItem();
			// The date parts are month, day and year in that order, so "04/06/2005" becomes 6
			// April 2005 at 16:00. With "HHmm", that time renders as "1600".
			item.date = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[0]), Convert.ToInt32(dateParts[1]), 16, 0, 0);
			item.open = items[1];
			item.high = items[2];
			item.low = items[3];
			item.close = items[4];
			item.volume = items[5];
			item.val = items[6];
			return item;
		}
		
		/// <summary>
		/// Maps a field-order index to the text for one sample row. Dates and times are formatted
		/// with the stored .NET format strings. Index 10 (Skip), and any index with no case, yields
		/// an empty field.
		/// </summary>
		private string GetField(StockItem item, int index)
		{
			string field = "";
			switch(index)
			{
				case 0: //date
					field = item.date.ToString(txtProp.dateFormat);
					break;
				case 1: //time
					field = item.date.ToString(txtProp.timeFormat);
					break;
				case 2: //open
					field = item.open;
					break;
				case 3: //high
					field = item.high;
					break;
				case 4: //low
					field = item.low;
					break;
				case 5: //close
					field = item.close;
					break;
				case 6: //volume
					field = item.volume;
					break;
				case 7: //preClose
					field = item.preClose;
					break;
				case 8: //value
					field = item.val;
					break;
				case 9: //symbol
					field = item.symbol;
					break;
				case 10: //skip
					field = "";
					break;
			}
			return field;
		}
		
		/// <summary>
		/// Builds one line per sample row from the first numFields entries of fieldOrder. The
		/// delimiter goes between fields but not after the last one.
		/// </summary>
		private void ShowSampleText()
		{
			string itemStr1 = "";
			string itemStr2 = "";
			string itemStr3 = "";

			int j;
			//Init field
			j = 0;
			// With numFields 6, default order and a comma, row 1 is
			// "04/06/2005,24.4700,24.9400,24.4500,24.6700,78020200". When numFields is 1 or less,
			// the loop is skipped and only fieldOrder[0] is shown.
			while(j < (txtProp.numFields - 1))
			{
				itemStr1 += GetField(sItem1, txtProp.fieldOrder[j]) + txtProp.delimiter;
				itemStr2 += GetField(sItem2, txtProp.fieldOrder[j]) + txtProp.delimiter;
				itemStr3 += GetField(sItem3, txtProp.fieldOrder[j]) + txtProp.delimiter;
				j++;
			}
			// j now indexes the last field, which is added without a trailing delimiter.
			itemStr1 += GetField(sItem1, txtProp.fieldOrder[j]);
			itemStr2 += GetField(sItem2, txtProp.fieldOrder[j]);
			itemStr3 += GetField(sItem3, txtProp.fieldOrder[j]);

			itemStr1 += "\r\n";
			itemStr2 += "\r\n";
			itemStr3 += "\r\n";
			
			exampleRichTextBox.Text = itemStr1 + itemStr2 + itemStr3;
		}
		
		/// <summary>
		/// Only this button has a handler. Checking the other radio button unchecks this one, which
		/// raises this event with Checked false.
		/// </summary>
		private void fileNameSymbolRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(fileNameSymbolRadioButton.Checked)
			{
				txtProp.isSymbolInFileName = true;
			}
			else
			{
				txtProp.isSymbolInFileName = false;
			}
		}
		
		private void fileSymbolTextBox_EditValueChanged(object sender, System.EventArgs e)
		{
			string symbolLine = fileSymbolTextBox.Text.Trim();
			if(symbolLine.Length > 0)
			{
				int n = Convert.ToInt32(symbolLine);
				// The symbol line must lie within the skipped header lines. For example, with
				// skipLines 2, a value of 3 is rejected.
				if (n >  txtProp.skipLines)
				{
					MessageBox.Show(n.ToString() + " > " + txtProp.skipLines.ToString() + ".  Symbol line number can not be greater than skip line number!");
					// Restoring the text raises this handler again with the stored value, which
					// then passes the check.
					fileSymbolTextBox.Text = txtProp.symbolLineInFile.ToString();
					return;
				}
				
				txtProp.symbolLineInFile = n;
			}
		}
		
		private void fileNameSymbolSkipTextEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			string skipChar = fileNameSymbolSkipTextEdit.Text.Trim();
			int n;
			// The mask lets a lone "-" through while a number is typed; it keeps the previous value.
			if(skipChar.Length > 0 && Int32.TryParse(skipChar, out n))
			{
				txtProp.skipFirstCharInSymbol = n;
			}
		}

		private void fileNameSymbolSkipLastTextEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			string skipChar = fileNameSymbolSkipLastTextEdit.Text.Trim();
			int n;
			// Same rule as the skip-first edit: text that is not a number leaves the stored count
			// unchanged.
			if(skipChar.Length > 0 && Int32.TryParse(skipChar, out n))
			{
				txtProp.skipLastCharInSymbol = n;
			}		
		}
	}
}
