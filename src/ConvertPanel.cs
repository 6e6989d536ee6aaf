/*
 * A Windows Forms user control that converts stock quote files between a delimited text layout and
 * a binary ".day" record layout. SetParentForm must run first: it takes the Property object shared
 * with the parent form and loads its saved paths, formats and symbol-map choice into the controls,
 * and the event handlers write later changes back to that same object. convertButton_Click loads
 * the optional tab-separated symbol map and lists the files in the chosen input folder. It then
 * picks ConvertTxtToEasyTraderFormat, ConvertTxtToMultiTxtFiles, ConvertTxtToSingleTxtFile or
 * ConvertEasyTraderFileToTxtFile from the input and output format indexes. Text rows are parsed
 * into StockItem objects through AssignField and the positional date and time parsers, and text
 * output is built column by column by MakeOutputLine. Exceptions are prepended to richTextBox1
 * together with a per-batch summary, while the label and progress bar track the current file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;


namespace EasyTraderQuote
{
	/// <summary>
	/// Summary description for ConvertPanel.
	/// </summary>
	public partial class ConvertPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox inputGroupBox;
		private System.Windows.Forms.GroupBox outputGroupBox;
		private DevExpress.XtraEditors.ButtonEdit inputPathButton;
		private DevExpress.XtraEditors.ButtonEdit outputPathButton;
		private System.Windows.Forms.Label inputPathLabel;
		private System.Windows.Forms.Label outputPathLabel;
		/// <summary>
		/// Its SelectedPath is the folder convertButton_Click reads from, so it, not
		/// property.inputPath, decides what gets converted.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private DevExpress.XtraEditors.SimpleButton convertButton;
		private DevExpress.XtraEditors.ComboBoxEdit inputComboBox;
		private System.Windows.Forms.Label inputFormatLabel;
		private DevExpress.XtraEditors.SimpleButton inputTxtFormatButton;
		private DevExpress.XtraEditors.SimpleButton outputTxtFormatButton;
		private DevExpress.XtraEditors.ComboBoxEdit outputComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label convertMsgLabel;

		/// <summary>
		/// Set only by SetParentForm; used to reach the shared Property object.
		/// </summary>
		private Form1 parentForm;
		private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;

		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog2;

		/// <summary>
		/// Shared settings object; every handler reads or writes it, so no handler may run before
		/// SetParentForm assigns it.
		/// </summary>
		private Property property;
		private DevExpress.XtraEditors.CheckEdit symbolMapCheckEdit;
		private DevExpress.XtraEditors.ButtonEdit symbolMapButtonEdit;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		/// <summary>
		/// Captions for the two setup buttons: index 0 in a format combo (EasyTrader Format) shows
		/// etFormatStr and index 1 (TXT Format) shows txtFormatStr.
		/// </summary>
		private string txtFormatStr = "TXT Format Setup";
		private string etFormatStr = "ET Format Setup";

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Maps an upper-cased source symbol to an upper-cased target symbol; it is cleared and
		/// refilled from the map file on every Convert click when the map is enabled.
		/// </summary>
		private Hashtable symbolMap = null;

		public ConvertPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			symbolMap = new Hashtable();
		}

		/// <summary>
		/// Call once after construction, before the user can touch the panel, so that property is
		/// non-null when any handler runs.
		/// </summary>
		public void SetParentForm(Form1 f)
		{
			parentForm = f;
			property = parentForm.Property;

			// Only the dialog falls back to the root of the working folder when the saved folder is
			// gone, so Directory.GetFiles does not throw. property.inputPath keeps its old value
			// until a folder is picked.
			folderBrowserDialog1.SelectedPath = property.inputPath;
			if(!Directory.Exists(property.inputPath))
				folderBrowserDialog1.SelectedPath = Path.GetPathRoot(Directory.GetCurrentDirectory());
			// Counts every file in the folder, not only those with the input extension, so the
			// shown count can differ from the number Convert processes.
			string[] strs = Directory.GetFiles(folderBrowserDialog1.SelectedPath);
			inputPathButton.Text = folderBrowserDialog1.SelectedPath + "(" + strs.Length.ToString() + " files)";

			// The output folder is shown as saved, without any existence check.
			folderBrowserDialog2.SelectedPath = property.outputPath;
			outputPathButton.Text = folderBrowserDialog2.SelectedPath;

			// The index follows the combo item order, so 0 means EasyTrader Format and 1 means TXT
			// Format.
			inputComboBox.SelectedIndex = property.convertInputFormat;
			if(inputComboBox.SelectedIndex == 0)
				inputTxtFormatButton.Text = etFormatStr;
			else
				inputTxtFormatButton.Text = txtFormatStr;

			outputComboBox.SelectedIndex = property.convertOutputFormat;
			if(outputComboBox.SelectedIndex == 0)
				outputTxtFormatButton.Text = etFormatStr;
			else
				outputTxtFormatButton.Text = txtFormatStr;


			symbolMapButtonEdit.Text = property.symbolMapPath;
			// The map path editor is enabled only while the checkbox is ticked, matching
			// symbolMapCheckEdit_CheckedChanged.
			if(property.isUseSymbolMap)
			{
				symbolMapCheckEdit.Checked = true;
				symbolMapButtonEdit.Enabled = true;
			}
			else
			{
				symbolMapCheckEdit.Checked = false;
				symbolMapButtonEdit.Enabled = false;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
			this.inputGroupBox = new System.Windows.Forms.GroupBox();
			this.inputTxtFormatButton = new DevExpress.XtraEditors.SimpleButton();
			this.inputFormatLabel = new System.Windows.Forms.Label();
			this.inputComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.inputPathLabel = new System.Windows.Forms.Label();
			this.inputPathButton = new DevExpress.XtraEditors.ButtonEdit();
			this.outputGroupBox = new System.Windows.Forms.GroupBox();
			this.symbolMapButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.symbolMapCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.outputComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.outputTxtFormatButton = new DevExpress.XtraEditors.SimpleButton();
			this.outputPathLabel = new System.Windows.Forms.Label();
			this.outputPathButton = new DevExpress.XtraEditors.ButtonEdit();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.convertButton = new DevExpress.XtraEditors.SimpleButton();
			this.convertMsgLabel = new System.Windows.Forms.Label();
			this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.folderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.inputGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inputPathButton.Properties)).BeginInit();
			this.outputGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.symbolMapButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.symbolMapCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.outputComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.outputPathButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// inputGroupBox
			// 
			this.inputGroupBox.Controls.Add(this.inputTxtFormatButton);
			this.inputGroupBox.Controls.Add(this.inputFormatLabel);
			this.inputGroupBox.Controls.Add(this.inputComboBox);
			this.inputGroupBox.Controls.Add(this.inputPathLabel);
			this.inputGroupBox.Controls.Add(this.inputPathButton);
			this.inputGroupBox.Location = new System.Drawing.Point(24, 16);
			this.inputGroupBox.Name = "inputGroupBox";
			this.inputGroupBox.Size = new System.Drawing.Size(488, 104);
			this.inputGroupBox.TabIndex = 0;
			this.inputGroupBox.TabStop = false;
			this.inputGroupBox.Text = "Input";
			// 
			// inputTxtFormatButton
			// 
			this.inputTxtFormatButton.Location = new System.Drawing.Point(312, 24);
			this.inputTxtFormatButton.Name = "inputTxtFormatButton";
			this.inputTxtFormatButton.Size = new System.Drawing.Size(120, 24);
			this.inputTxtFormatButton.TabIndex = 4;
			this.inputTxtFormatButton.Text = "TXT Format Setup";
			this.inputTxtFormatButton.Click += new System.EventHandler(this.inputTxtFormatButton_Click);
			// 
			// inputFormatLabel
			// 
			this.inputFormatLabel.Location = new System.Drawing.Point(24, 24);
			this.inputFormatLabel.Name = "inputFormatLabel";
			this.inputFormatLabel.Size = new System.Drawing.Size(88, 24);
			this.inputFormatLabel.TabIndex = 3;
			this.inputFormatLabel.Text = "Input Format:";
			this.inputFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// inputComboBox
			// 
			this.inputComboBox.EditValue = "TXT Format";
			this.inputComboBox.Location = new System.Drawing.Point(128, 24);
			this.inputComboBox.Name = "inputComboBox";
			this.inputComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.inputComboBox.Properties.Items.AddRange(new object[] {
			"EasyTrader Format",
			"TXT Format"});
			this.inputComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.inputComboBox.Size = new System.Drawing.Size(144, 21);
			this.inputComboBox.TabIndex = 2;
			this.inputComboBox.SelectedIndexChanged += new System.EventHandler(this.inputComboBox_SelectedIndexChanged);
			// 
			// inputPathLabel
			// 
			this.inputPathLabel.Location = new System.Drawing.Point(24, 64);
			this.inputPathLabel.Name = "inputPathLabel";
			this.inputPathLabel.Size = new System.Drawing.Size(88, 21);
			this.inputPathLabel.TabIndex = 1;
			this.inputPathLabel.Text = "Input Path:";
			this.inputPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// inputPathButton
			// 
			this.inputPathButton.EditValue = "c:\\";
			this.inputPathButton.Location = new System.Drawing.Point(128, 64);
			this.inputPathButton.Name = "inputPathButton";
			this.inputPathButton.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.inputPathButton.Properties.ReadOnly = true;
			this.inputPathButton.Size = new System.Drawing.Size(304, 21);
			this.inputPathButton.TabIndex = 0;
			this.inputPathButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.inputPathButton_ButtonClick);
			// 
			// outputGroupBox
			// 
			this.outputGroupBox.Controls.Add(this.symbolMapButtonEdit);
			this.outputGroupBox.Controls.Add(this.symbolMapCheckEdit);
			this.outputGroupBox.Controls.Add(this.label1);
			this.outputGroupBox.Controls.Add(this.outputComboBox);
			this.outputGroupBox.Controls.Add(this.outputTxtFormatButton);
			this.outputGroupBox.Controls.Add(this.outputPathLabel);
			this.outputGroupBox.Controls.Add(this.outputPathButton);
			this.outputGroupBox.Location = new System.Drawing.Point(24, 128);
			this.outputGroupBox.Name = "outputGroupBox";
			this.outputGroupBox.Size = new System.Drawing.Size(488, 136);
			this.outputGroupBox.TabIndex = 1;
			this.outputGroupBox.TabStop = false;
			this.outputGroupBox.Text = "Output";
			// 
			// symbolMapButtonEdit
			// 
			this.symbolMapButtonEdit.EditValue = "c:\\";
			this.symbolMapButtonEdit.Location = new System.Drawing.Point(128, 104);
			this.symbolMapButtonEdit.Name = "symbolMapButtonEdit";
			this.symbolMapButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.symbolMapButtonEdit.Size = new System.Drawing.Size(304, 21);
			this.symbolMapButtonEdit.TabIndex = 6;
			this.symbolMapButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.symbolMapButtonEdit_ButtonClick);
			// 
			// symbolMapCheckEdit
			// 
			this.symbolMapCheckEdit.EditValue = false;
			this.symbolMapCheckEdit.Location = new System.Drawing.Point(8, 104);
			this.symbolMapCheckEdit.Name = "symbolMapCheckEdit";
			this.symbolMapCheckEdit.Properties.Caption = "Use symbol map";
			this.symbolMapCheckEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.symbolMapCheckEdit.Size = new System.Drawing.Size(112, 19);
			this.symbolMapCheckEdit.TabIndex = 5;
			this.symbolMapCheckEdit.CheckedChanged += new System.EventHandler(this.symbolMapCheckEdit_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 4;
			this.label1.Text = "Output Format:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// outputComboBox
			// 
			this.outputComboBox.EditValue = "EasyTrader Format";
			this.outputComboBox.Location = new System.Drawing.Point(128, 32);
			this.outputComboBox.Name = "outputComboBox";
			this.outputComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.outputComboBox.Properties.Items.AddRange(new object[] {
			"EasyTrader Format",
			"TXT Format"});
			this.outputComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.outputComboBox.Size = new System.Drawing.Size(144, 21);
			this.outputComboBox.TabIndex = 3;
			this.outputComboBox.SelectedIndexChanged += new System.EventHandler(this.outputComboBox_SelectedIndexChanged);
			// 
			// outputTxtFormatButton
			// 
			this.outputTxtFormatButton.Location = new System.Drawing.Point(312, 32);
			this.outputTxtFormatButton.Name = "outputTxtFormatButton";
			this.outputTxtFormatButton.Size = new System.Drawing.Size(120, 24);
			this.outputTxtFormatButton.TabIndex = 2;
			this.outputTxtFormatButton.Text = "TXT Format Setup";
			this.outputTxtFormatButton.Click += new System.EventHandler(this.outputTxtFormatButton_Click);
			// 
			// outputPathLabel
			// 
			this.outputPathLabel.Location = new System.Drawing.Point(24, 72);
			this.outputPathLabel.Name = "outputPathLabel";
			this.outputPathLabel.Size = new System.Drawing.Size(88, 24);
			this.outputPathLabel.TabIndex = 1;
			this.outputPathLabel.Text = "Output Path:";
			this.outputPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// outputPathButton
			// 
			this.outputPathButton.EditValue = "c:\\";
			this.outputPathButton.Location = new System.Drawing.Point(128, 72);
			this.outputPathButton.Name = "outputPathButton";
			this.outputPathButton.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.outputPathButton.Properties.ReadOnly = true;
			this.outputPathButton.Size = new System.Drawing.Size(304, 21);
			this.outputPathButton.TabIndex = 0;
			this.outputPathButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.outputPathButton_ButtonClick);
			// 
			// convertButton
			// 
			this.convertButton.Location = new System.Drawing.Point(392, 288);
			this.convertButton.Name = "convertButton";
			this.convertButton.Size = new System.Drawing.Size(96, 32);
			this.convertButton.TabIndex = 2;
			this.convertButton.Text = "Convert";
			this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
			// 
			// convertMsgLabel
			// 
			this.convertMsgLabel.Location = new System.Drawing.Point(32, 280);
			this.convertMsgLabel.Name = "convertMsgLabel";
			this.convertMsgLabel.Size = new System.Drawing.Size(296, 24);
			this.convertMsgLabel.TabIndex = 3;
			this.convertMsgLabel.Text = "Ready!";
			this.convertMsgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBarControl1
			// 
			this.progressBarControl1.Location = new System.Drawing.Point(32, 312);
			this.progressBarControl1.Name = "progressBarControl1";
			this.progressBarControl1.Size = new System.Drawing.Size(296, 14);
			this.progressBarControl1.TabIndex = 4;
			this.progressBarControl1.TabStop = false;
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(24, 352);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(488, 136);
			this.richTextBox1.TabIndex = 5;
			this.richTextBox1.Text = "";
			// 
			// ConvertPanel
			// 
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.progressBarControl1);
			this.Controls.Add(this.convertMsgLabel);
			this.Controls.Add(this.convertButton);
			this.Controls.Add(this.outputGroupBox);
			this.Controls.Add(this.inputGroupBox);
			this.Name = "ConvertPanel";
			this.Size = new System.Drawing.Size(544, 504);
			this.inputGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inputComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inputPathButton.Properties)).EndInit();
			this.outputGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.symbolMapButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.symbolMapCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.outputComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.outputPathButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// On OK, shows the new folder with its file count and stores it in property.inputPath; on
		/// cancel nothing changes.
		/// </summary>
		private void inputPathButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				string[] strs = Directory.GetFiles(folderBrowserDialog1.SelectedPath);
				inputPathButton.Text = folderBrowserDialog1.SelectedPath + "(" + strs.Length.ToString() + " files)";
				property.inputPath = folderBrowserDialog1.SelectedPath;
			}
		}

		private void outputPathButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if(folderBrowserDialog2.ShowDialog() == DialogResult.OK)
			{
				// Plain string equality, so the same folder written with different case or a
				// trailing separator passes; on a match property.outputPath keeps its earlier
				// value.
				if(folderBrowserDialog2.SelectedPath == property.inputPath)
				{
					MessageBox.Show("Output directory can not be the same as input directory");
					return;
				}
				outputPathButton.Text = folderBrowserDialog2.SelectedPath;
				property.outputPath = folderBrowserDialog2.SelectedPath;
			}
		}

		/// <summary>
		/// Opens the setup form for the format chosen in the input combo: the ET form without
		/// blocking and the text form modally; the true argument is what the output handler passes
		/// as false.
		/// </summary>
		private void inputTxtFormatButton_Click(object sender, System.EventArgs e)
		{
			if(property.convertInputFormat == 0)
			{
				ETFormatForm f = new ETFormatForm(property, true);
				f.Show();
			}
			else
			{
				TxtFormatForm f = new TxtFormatForm(this, true, property);
				f.ShowDialog();
			}
		}

		private void outputTxtFormatButton_Click(object sender, System.EventArgs e)
		{
			if(property.convertOutputFormat == 0)
			{
				ETFormatForm f = new ETFormatForm(property, false);
				f.Show();
			}
			else
			{
				TxtFormatForm f = new TxtFormatForm(this, false, property);
				f.ShowDialog();
			}
		}

		#region ConvertTxtToEasyTraderFormat

		/// <summary>
		/// Parses one text file fully into StockItem rows, then writes each row as a 40-byte
		/// little-endian record (seven uint values, a uint, two ushort values and a uint) into
		/// "&lt;symbol&gt;.day". outputFileName is the input file's base name and seeds the symbol.
		/// Returns false after logging the exception, true otherwise.
		/// </summary>
		public bool ConvertTxtToEasyTraderFormat(string inputFilePath, string outputDirectory, string outputFileName)
		{
			StreamReader reader = null;
			BinaryWriter writer = null;
			string newFilePath = "";
			try
			{
				reader = new StreamReader(inputFilePath);

				// Each trim runs only when its count is below the length: skipFirstCharInSymbol 2
				// turns "SH600000" into "600000", while a count equal to or above the length
				// leaves the symbol whole instead of emptying it.
				string symbol = outputFileName;
				if(property.inputTxtFormat.isSymbolInFileName)
				{
					if(property.inputTxtFormat.skipFirstCharInSymbol < symbol.Length)
						symbol = symbol.Substring(property.inputTxtFormat.skipFirstCharInSymbol);
					if(property.inputTxtFormat.skipLastCharInSymbol < symbol.Length)
						symbol = symbol.Substring(0, symbol.Length - property.inputTxtFormat.skipLastCharInSymbol);
				}
				string line = "";
				// Skips the header lines; symbolLineInFile is 1-based, so 1 takes the first line,
				// and a value above skipLines is never reached, leaving the file-name symbol in
				// place.
				for(int i=0; i<property.inputTxtFormat.skipLines; i++)
				{
					if((line = reader.ReadLine()) == null)
						break;

					if(!property.inputTxtFormat.isSymbolInFileName && i+1 == property.inputTxtFormat.symbolLineInFile)
					{
						symbol = line.Trim().ToUpper();
						if(property.inputTxtFormat.skipFirstCharInSymbol < symbol.Length)
							symbol = symbol.Substring(property.inputTxtFormat.skipFirstCharInSymbol);
						if(property.inputTxtFormat.skipLastCharInSymbol < symbol.Length)
							symbol = symbol.Substring(0, symbol.Length - property.inputTxtFormat.skipLastCharInSymbol);
					}
				}
				ArrayList list = new ArrayList();
				// Every remaining line becomes a row. Columns past numFields are ignored and
				// missing ones keep their defaults, and an empty line yields one empty field,
				// which throws if it is parsed as a date, failing the whole file.
				while((line = reader.ReadLine()) != null)
				{
					char delimiter = property.inputTxtFormat.delimiter;
					string[] items = line.Split(new char[]{delimiter});
					StockItem item = new StockItem();
					item.symbol = symbol;
					for(int i=0; i<property.inputTxtFormat.numFields && i<items.Length; i++)
					{
						AssignField(item, property.inputTxtFormat.fieldOrder[i], items[i]);
					}
					list.Add(item);
				}
				// Output trimming and symbol mapping are alternatives: when the map is on, the
				// output trim counts are not applied.
				if(!property.isUseSymbolMap)
				{
					if(property.outputTxtFormat.skipFirstCharInSymbol < symbol.Length)
						symbol = symbol.Substring(property.outputTxtFormat.skipFirstCharInSymbol);
					if(property.outputTxtFormat.skipLastCharInSymbol < symbol.Length)
						symbol = symbol.Substring(0, symbol.Length - property.outputTxtFormat.skipLastCharInSymbol);
				}
				else
					symbol = GetMappedSymbol(symbol);

				newFilePath = outputDirectory + "\\" + symbol + ".day";
				// When one input file holds several symbols, no file opens here; the loop below
				// opens one per symbol run.
				if(!property.inputTxtFormat.isSingleFile)
				{
					FileStream fs = new FileStream(newFilePath, FileMode.Create);
					writer = new BinaryWriter(fs);
				}
				
				// rowSymbol starts null, so with isSingleFile the first row always opens a file.
				StockItem sItem = null;
				string rowSymbol = null;
				for(int i=0; i<list.Count; i++)
				{
					sItem = (StockItem)list[i];
					// Here isSingleFile means the input file holds many symbols. A new .day file
					// opens whenever the row symbol differs from the one before it, as read
					// before any trim or mapping, and FileMode.Create overwrites it, so rows of
					// one symbol must be contiguous.
					if(property.inputTxtFormat.isSingleFile && rowSymbol != sItem.symbol)
					{
						if(writer != null)
							writer.Close();
						symbol = rowSymbol = sItem.symbol;
						if(!property.isUseSymbolMap)
						{
							if(property.outputTxtFormat.skipFirstCharInSymbol < symbol.Length)
								symbol = symbol.Substring(property.outputTxtFormat.skipFirstCharInSymbol);
							if(property.outputTxtFormat.skipLastCharInSymbol < symbol.Length)
								symbol = symbol.Substring(0, symbol.Length - property.outputTxtFormat.skipLastCharInSymbol);
						}
						else
							symbol = GetMappedSymbol(symbol);

						newFilePath = outputDirectory + "\\" + symbol + ".day";
						FileStream fs2 = new FileStream(newFilePath, FileMode.Create);
						writer = new BinaryWriter(fs2);
					}
					// The date becomes the eight digits year, month, day read as one number, and
					// the time of day is dropped.
					uint date = Convert.ToUInt32(sItem.date.ToString("yyyyMMdd"));
					// Prices are stored as fixed point times 10000, so "12.34" becomes 123400;
					// Convert.ToUInt32 rounds a fractional product, and a negative or oversized
					// value throws and fails the file.
					uint open = Convert.ToUInt32(Convert.ToDouble(sItem.open) * 10000);
					uint high = Convert.ToUInt32(Convert.ToDouble(sItem.high) * 10000);
					uint low = Convert.ToUInt32(Convert.ToDouble(sItem.low) * 10000);
					uint close = Convert.ToUInt32(Convert.ToDouble(sItem.close) * 10000);
					// The value column is divided by 10000 while volume is unscaled, so
					// "1234567890" is stored as 123457 after rounding.
					uint val = Convert.ToUInt32(Convert.ToDouble(sItem.val) / 10000);
					uint volume = Convert.ToUInt32(Convert.ToDouble(sItem.volume));
					// Four padding fields, always written as zero.
					uint undef = Convert.ToUInt32("0");
					ushort undef1 = Convert.ToUInt16("0");
					ushort undef2 = Convert.ToUInt16("0");
					uint undef3 = Convert.ToUInt32("0");	
					writer.Write(date);
					writer.Write(open);
					writer.Write(high);
					writer.Write(low);
					writer.Write(close);
					writer.Write(val);
					writer.Write(volume);
					writer.Write(undef);
					writer.Write(undef1);
					writer.Write(undef2);
					writer.Write(undef3);
				}
			}
			catch(Exception ex)
			{
				if(reader != null)
					reader.Close();
				if(writer != null)
					writer.Close();
				richTextBox1.Text = ex.ToString() + "\r\n" + richTextBox1.Text;
				return false;
			}
			// reader cannot be null here, because a failed open jumps to the catch block.
			reader.Close();
			if(writer != null)
				writer.Close();
			return true;
		}

		#endregion

		#region ConvertTxtToMultiTxtFile

		/// <summary>
		/// Reads a text file exactly as ConvertTxtToEasyTraderFormat does, but writes text in the
		/// output format, one "&lt;symbol&gt;.&lt;fileExt&gt;" file per symbol, overwriting any
		/// file of that name.
		/// </summary>
		public bool ConvertTxtToMultiTxtFiles(string inputFilePath, string outputDirectory, string outputFileName)
		{
			StreamReader reader = null;
			StreamWriter writer = null;
			string newFilePath = "";
			try
			{
				reader = new StreamReader(inputFilePath);

				string symbol = outputFileName;
				if(property.inputTxtFormat.isSymbolInFileName)
				{
					if(property.inputTxtFormat.skipFirstCharInSymbol < symbol.Length)
						symbol = symbol.Substring(property.inputTxtFormat.skipFirstCharInSymbol);
					if(property.inputTxtFormat.skipLastCharInSymbol < symbol.Length)
						symbol = symbol.Substring(0, symbol.Length - property.inputTxtFormat.skipLastCharInSymbol);
				}
				string line = "";
				for(int i=0; i<property.inputTxtFormat.skipLines; i++)
				{
					if((line = reader.ReadLine()) == null)
						break;

					if(!property.inputTxtFormat.isSymbolInFileName && i+1 == property.inputTxtFormat.symbolLineInFile)
					{
						symbol = line.Trim().ToUpper();
						if(property.inputTxtFormat.skipFirstCharInSymbol < symbol.Length)
							symbol = symbol.Substring(property.inputTxtFormat.skipFirstCharInSymbol);
						if(property.inputTxtFormat.skipLastCharInSymbol < symbol.Length)
							symbol = symbol.Substring(0, symbol.Length - property.inputTxtFormat.skipLastCharInSymbol);
					}
				}
				ArrayList list = new ArrayList();
				while((line = reader.ReadLine()) != null)
				{
					char delimiter = property.inputTxtFormat.delimiter;
					string[] items = line.Split(new char[]{delimiter});
					StockItem item = new StockItem();
					item.symbol = symbol;
					for(int i=0; i<property.inputTxtFormat.numFields && i<items.Length; i++)
					{
						AssignField(item, property.inputTxtFormat.fieldOrder[i], items[i]);
					}
					list.Add(item);
				}
				if(!property.isUseSymbolMap)
				{
					if(property.outputTxtFormat.skipFirstCharInSymbol < symbol.Length)
						symbol = symbol.Substring(property.outputTxtFormat.skipFirstCharInSymbol);
					if(property.outputTxtFormat.skipLastCharInSymbol < symbol.Length)
						symbol = symbol.Substring(0, symbol.Length - property.outputTxtFormat.skipLastCharInSymbol);
				}
				else
					symbol = GetMappedSymbol(symbol);

				// The output extension comes from the output text format, not the input one.
				newFilePath = outputDirectory + "\\" + symbol + "." + property.outputTxtFormat.fileExt;
				if(!property.inputTxtFormat.isSingleFile)
				{
					writer = new StreamWriter(newFilePath, false);
				}
				
				StockItem sItem = null;
				string rowSymbol = null;
				for(int i=0; i<list.Count; i++)
				{
					sItem = (StockItem)list[i];
					// The header block goes out once per output file: at the first row, and again
					// whenever a new symbol run opens a new file.
					bool isNewFile = i == 0;
					if(property.inputTxtFormat.isSingleFile && rowSymbol != sItem.symbol)
					{
						if(writer != null)
							writer.Close();
						symbol = rowSymbol = sItem.symbol;
						if(!property.isUseSymbolMap)
						{
							if(property.outputTxtFormat.skipFirstCharInSymbol < symbol.Length)
								symbol = symbol.Substring(property.outputTxtFormat.skipFirstCharInSymbol);
							if(property.outputTxtFormat.skipLastCharInSymbol < symbol.Length)
								symbol = symbol.Substring(0, symbol.Length - property.outputTxtFormat.skipLastCharInSymbol);
						}
						else
							symbol = GetMappedSymbol(symbol);

						newFilePath = outputDirectory + "\\" + symbol + "." + property.outputTxtFormat.fileExt;
						writer = new StreamWriter(newFilePath, false);
						isNewFile = true;
					}
					// At the top of each file this writes min(skipLines, symbolLineInFile) lines,
					// and line symbolLineInFile holds the symbol. For example, skipLines 3 and
					// symbolLineInFile 2 give a blank line, then the symbol. A symbolLineInFile of
					// 0 writes nothing.
					for(int j=0; isNewFile && j<property.outputTxtFormat.skipLines && j<property.outputTxtFormat.symbolLineInFile; j++)
					{
						if(j == property.outputTxtFormat.symbolLineInFile - 1)
							writer.WriteLine(symbol);
						else
							writer.WriteLine();
					}

					// MakeOutputLine appends a delimiter after every column, and the last one is
					// cut off; numFields must be at least 1, since with 0 the Substring length is
					// -1 and throws.
					string outputLine = "";
					for(int j=0; j<property.outputTxtFormat.numFields; j++)
						outputLine = MakeOutputLine(sItem, property.outputTxtFormat.fieldOrder[j], outputLine);
					outputLine = outputLine.Substring(0, outputLine.Length-1);
					writer.WriteLine(outputLine);
				}
			}
			catch(Exception ex)
			{
				if(reader != null)
					reader.Close();
				if(writer != null)
					writer.Close();
				richTextBox1.Text = ex.ToString() + "\r\n" + richTextBox1.Text;
				return false;
			}
			reader.Close();
			if(writer != null)
				writer.Close();
			return true;
		}

		#endregion

		#region ConvertTxtToSingleTxtFile

		/// <summary>
		/// Merges every input text file into one "&lt;outputFileName&gt;.&lt;fileExt&gt;" file with
		/// no header lines. The first exception stops the batch, returns false and leaves the rows
		/// written so far, with no summary line.
		/// </summary>
		private bool ConvertTxtToSingleTxtFile(string[] inputFiles, string outputDirectory, string outputFileName)
		{
			StreamReader reader = null;
			StreamWriter writer = null;
			int successNum = 0;

			string newFilePath = outputDirectory + "\\" + outputFileName + "." + property.outputTxtFormat.fileExt;
			try
			{
				writer = new StreamWriter(newFilePath, false);
				for(int k=0; k<inputFiles.Length; k++)
				{
					string inputFilePath = inputFiles[k];
					reader = new StreamReader(inputFilePath);
					convertMsgLabel.Text = inputFilePath;
					// The base name is the text before the first '.' in the whole path, then the
					// last path segment: "C:\data\SH600000.txt" gives "SH600000", but a dot in a
					// folder name cuts the name inside that folder.
					string[] strs = inputFilePath.Split(new char[]{'.'});
					strs = strs[0].Split(new char[]{'\\', '/'});
					string symbol = strs[strs.Length-1];
					if(property.inputTxtFormat.isSymbolInFileName)
					{
						if(property.inputTxtFormat.skipFirstCharInSymbol < symbol.Length)
							symbol = symbol.Substring(property.inputTxtFormat.skipFirstCharInSymbol);
						if(property.inputTxtFormat.skipLastCharInSymbol < symbol.Length)
							symbol = symbol.Substring(0, symbol.Length - property.inputTxtFormat.skipLastCharInSymbol);
					}
					string line = "";
					for(int i=0; i<property.inputTxtFormat.skipLines; i++)
					{
						if((line = reader.ReadLine()) == null)
							break;

						if(!property.inputTxtFormat.isSymbolInFileName && i+1 == property.inputTxtFormat.symbolLineInFile)
						{
							symbol = line.Trim().ToUpper();
							if(property.inputTxtFormat.skipFirstCharInSymbol < symbol.Length)
								symbol = symbol.Substring(property.inputTxtFormat.skipFirstCharInSymbol);
							if(property.inputTxtFormat.skipLastCharInSymbol < symbol.Length)
								symbol = symbol.Substring(0, symbol.Length - property.inputTxtFormat.skipLastCharInSymbol);
						}
					}
					// Here the output trim or mapping runs before the rows are parsed, so a symbol
					// column (code 9) written by MakeOutputLine carries the final symbol; the
					// other text converters store the untrimmed symbol in each row.
					if(!property.isUseSymbolMap)
					{
						if(property.outputTxtFormat.skipFirstCharInSymbol < symbol.Length)
							symbol = symbol.Substring(property.outputTxtFormat.skipFirstCharInSymbol);
						if(property.outputTxtFormat.skipLastCharInSymbol < symbol.Length)
							symbol = symbol.Substring(0, symbol.Length - property.outputTxtFormat.skipLastCharInSymbol);
					}
					else
						symbol = GetMappedSymbol(symbol);

					ArrayList list = new ArrayList();
					while((line = reader.ReadLine()) != null)
					{
						char delimiter = property.inputTxtFormat.delimiter;
						string[] items = line.Split(new char[]{delimiter});
						StockItem item = new StockItem();
						item.symbol = symbol;
						for(int i=0; i<property.inputTxtFormat.numFields && i<items.Length; i++)
						{
							AssignField(item, property.inputTxtFormat.fieldOrder[i], items[i]);
						}
						list.Add(item);
					}
					
					StockItem sItem = null;
					for(int i=0; i<list.Count; i++)
					{
						sItem = (StockItem)list[i];
						string outputLine = "";
						for(int j=0; j<property.outputTxtFormat.numFields; j++)
							outputLine = MakeOutputLine(sItem, property.outputTxtFormat.fieldOrder[j], outputLine);
						outputLine = outputLine.Substring(0, outputLine.Length-1);
						writer.WriteLine(outputLine);
					}
					reader.Close();

					successNum++;
					
					// Position is set to the index just finished, so the bar stops one short of
					// Maximum until the caller resets it.
					progressBarControl1.Position = k;
					// Lets the form repaint between files, which also lets other queued clicks run
					// during the conversion.
					Application.DoEvents();
				}
			}
			catch(Exception ex)
			{
				if(reader != null)
					reader.Close();
				if(writer != null)
					writer.Close();
				richTextBox1.Text = ex.ToString() + "\r\n" + richTextBox1.Text;
				return false;
			}
			writer.Close();
			writer = null;
			// When this line is reached every file has succeeded, so failNum is always zero here.
			int failNum = inputFiles.Length - successNum;
			richTextBox1.Text = "Work Done!  " + successNum.ToString() + " files converted sucessfully.  " + failNum.ToString() + " files failed.\r\n" + richTextBox1.Text;
			return true;
		}

		#endregion

		#region ConvertEasyTraderFileToTxtFile

		/// <summary>
		/// Converts each .day file into text: it derives the symbol from the file name, loads the
		/// rows with ReadEasyTraderDayFile, and writes them through MakeOutputLine either into one
		/// combined file or into one file per symbol, as outputTxtFormat.isSingleFile chooses. No
		/// header lines are written.
		/// </summary>
		private bool ConvertEasyTraderFileToTxtFile(string[] inputFiles, string outputDirectory, string outputFileName)
		{
			StreamWriter writer = null;

			int successNum = 0;

			string newFilePath = "";

			try
			{
				//if file will be saved in a single txt file, then create this file before convert.
				newFilePath = outputDirectory + "\\" + outputFileName + "." + property.outputTxtFormat.fileExt;
				if(property.outputTxtFormat.isSingleFile)
					writer = new StreamWriter(newFilePath, false);

				for(int k=0; k<inputFiles.Length; k++)
				{
					string[] strs = inputFiles[k].Split(new char[]{'.'});
					strs = strs[0].Split(new char[]{'\\', '/'});
					string symbol = strs[strs.Length-1];
					// Only the output trim or the map applies, since there is no input text layout
					// to take a symbol from.
					if(!property.isUseSymbolMap)
					{
						if(property.outputTxtFormat.skipFirstCharInSymbol < symbol.Length)
							symbol = symbol.Substring(property.outputTxtFormat.skipFirstCharInSymbol);
						if(property.outputTxtFormat.skipLastCharInSymbol < symbol.Length)
							symbol = symbol.Substring(0, symbol.Length - property.outputTxtFormat.skipLastCharInSymbol);
					}
					else
						symbol = GetMappedSymbol(symbol);

					convertMsgLabel.Text = inputFiles[k];
					Application.DoEvents();
					ArrayList list = ReadEasyTraderDayFile(inputFiles[k], symbol);

					//if files willn't be saved in a single txt file, then create a file for every symbol.
					if(!property.outputTxtFormat.isSingleFile)
					{
						// In per-symbol mode the previous file is closed first; two inputs that
						// end up with the same symbol overwrite each other, because the writer
						// does not append.
						if(writer != null)
							writer.Close();
						newFilePath = outputDirectory + "\\" + symbol + "." + property.outputTxtFormat.fileExt;
						writer = new StreamWriter(newFilePath, false);
					}

				
					StockItem sItem = null;
					for(int i=0; i<list.Count; i++)
					{
						sItem = (StockItem)list[i];
						string outputLine = "";
						for(int j=0; j<property.outputTxtFormat.numFields; j++)
							outputLine = MakeOutputLine(sItem, property.outputTxtFormat.fieldOrder[j], outputLine);
						outputLine = outputLine.Substring(0, outputLine.Length-1);
						writer.WriteLine(outputLine);
					}

					successNum++;
					
					progressBarControl1.Position = k;
					Application.DoEvents();
				}
			}
			catch(Exception ex)
			{
				if(writer != null)
					writer.Close();
				richTextBox1.Text = ex.ToString() + "\r\n" + richTextBox1.Text;
				return false;
			}
			if(writer != null)
				writer.Close();
			writer = null;
			// As in ConvertTxtToSingleTxtFile, any failure returns earlier, so failNum is zero
			// here.
			int failNum = inputFiles.Length - successNum;
			richTextBox1.Text = "Work Done!  " + successNum.ToString() + " files converted sucessfully.  " + failNum.ToString() + " files failed.\r\n" + richTextBox1.Text;
			return true;

		}

		#endregion

		#region AssignField

		/// <summary>
		/// Stores one column into the row by column code. Code 1 merges a time into the date
		/// already held, so the date column must come before the time column in fieldOrder; in the
		/// reverse order the later date resets the time to 16:00. Code 10 and unknown codes drop
		/// the column, and other values are kept as raw, untrimmed text.
		/// </summary>
		private void AssignField(StockItem item, int index, string field)
		{
			switch(index)
			{
				case 0:
					item.date = GetDateTimeFromDate(field, property.inputTxtFormat.dateFormat);
					break;
				case 1:
					item.date = GetDateTimeFromTime(field, property.inputTxtFormat.timeFormat, item.date);
					break;
				case 2:
					item.open = field;
					break;
				case 3:
					item.high = field;
					break;
				case 4:
					item.low = field;
					break;
				case 5:
					item.close = field;
					break;
				case 6:
					item.volume = field;
					break;
				case 7:
					item.preClose = field;
					break;
				case 8:
					item.val = field;
					break;
				case 9:
					item.symbol = field;
					break;
				case 10:  //skip this column
					field = "";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Appends the column text and then the output delimiter; code 10 and unknown codes still
		/// add the delimiter, so they produce an empty column.
		/// </summary>
		private string MakeOutputLine(StockItem item, int index, string line)
		{
			switch(index)
			{
				case 0:
					// Output uses .NET custom format strings, where "MM" is month and "mm" is
					// minute, unlike the case-insensitive positional parser used for input.
					line += item.date.ToString(property.outputTxtFormat.dateFormat);
					break;
				case 1:
					line += item.date.ToString(property.outputTxtFormat.timeFormat);
					break;
				case 2:
					line += item.open;
					break;
				case 3:
					line += item.high;
					break;
				case 4:
					line += item.low;
					break;
				case 5:
					line += item.close;
					break;
				case 6:
					line += item.volume;
					break;
				case 7:
					line += item.preClose;
					break;
				case 8:
					line += item.val;
					break;
				case 9:
					line += item.symbol;
					break;
				case 10:  //skip this column
					line += "";
					break;
				default:
					break;
			}
			line += property.outputTxtFormat.delimiter;
			return line;
		}

		/// <summary>
		/// Positional parser: each character of the lower-cased format picks the input character at
		/// the same index, so "dd.mm.yyyy" reads day from characters 0-1, month from 3-4 and year
		/// from 6-9, and other format characters skip their input character. An input shorter than
		/// the format throws.
		/// </summary>
		private DateTime GetDateTimeFromDate(string date, string format)
		{
			format = format.ToLower();
			StringBuilder sbYear = new StringBuilder();
			StringBuilder sbMonth = new StringBuilder();
			StringBuilder sbDay = new StringBuilder();
			for(int i=0; i<format.Length; i++)
			{
				switch(format[i])
				{
					case 'y':
						sbYear.Append(date[i]);
						break;
					case 'm':
						sbMonth.Append(date[i]);
						break;
					case 'd':
						sbDay.Append(date[i]);
						break;
					default:
						break;
				}
			}
			int year = Convert.ToInt32(sbYear.ToString());
			// A two-digit year pivots at 50, as downloaded dates do: "26" is 2026 and "99" is 1999.
			if(sbYear.Length == 2)
				year = year < 50 ? 2000 + year : 1900 + year;
			// A format lacking any of y, m or d leaves that builder empty, and Convert.ToInt32 of
			// an empty string throws FormatException.
			int month = Convert.ToInt32(sbMonth.ToString());
			int day = Convert.ToInt32(sbDay.ToString());
			// Every parsed date gets the time 16:00:00 unless a later time column replaces it.
			return new System.DateTime(year, month, day, 16, 0, 0);
		}

		/// <summary>
		/// Same positional scheme as GetDateTimeFromDate, keeping the year, month and day of the
		/// given date; hour and minute letters must both appear, or the empty builder throws.
		/// </summary>
		private DateTime GetDateTimeFromTime(string time, string format, DateTime date)
		{
			// After lower-casing, 'm' means minute here. A format without s reads as second 0.
			format = format.ToLower();
			StringBuilder sbHour = new StringBuilder();
			StringBuilder sbMinute = new StringBuilder();
			StringBuilder sbSecond = new StringBuilder();
			for(int i=0; i<format.Length; i++)
			{
				switch(format[i])
				{
					case 'h':
						sbHour.Append(time[i]);
						break;
					case 'm':
						sbMinute.Append(time[i]);
						break;
					case 's':
						sbSecond.Append(time[i]);
						break;
					default:
						break;
				}
			}
			int hour = Convert.ToInt32(sbHour.ToString());
			int minute = Convert.ToInt32(sbMinute.ToString());
			int second = sbSecond.Length > 0 ? Convert.ToInt32(sbSecond.ToString()) : 0;
			return new System.DateTime(date.Year, date.Month, date.Day, hour, minute, second);
		}

		#endregion

		/// <summary>
		/// Looks up the upper-cased symbol; a hit returns the upper-cased target, and a miss
		/// returns the input unchanged, in its original case.
		/// </summary>
		private string GetMappedSymbol(string inputSymbol)
		{
			string symbol = inputSymbol.ToUpper();
			if(symbolMap.ContainsKey(symbol))
				return (string)symbolMap[symbol];
			else
				return inputSymbol;
		}

		/// <summary>
		/// Loads the symbol map when enabled, lists the input files and runs the converter for the
		/// chosen format pair, then resets the progress bar and label.
		/// </summary>
		private void convertButton_Click(object sender, System.EventArgs e)
		{
			if(property.isUseSymbolMap)
			{
				StreamReader reader = null;
				try
				{
					// Cleared and reread on every click, so edits to the map file take effect on
					// the next run.
					symbolMap.Clear();
					reader = new StreamReader(property.symbolMapPath);
					reader.ReadLine();  //skip first line
					string line = "";
					while((line = reader.ReadLine()) != null)
					{
						// Each line needs a tab; a line without one, including an empty line, or a
						// repeated source symbol throws, and the whole conversion is abandoned
						// with a message.
						string[] strs = line.Split(new char[]{'\t'});
						symbolMap.Add(strs[0].ToUpper(), strs[1].ToUpper());
					}
				}
				catch(Exception)
				{
					if(reader != null)
						reader.Close();
					MessageBox.Show("Symbol map file is invalid!");
					return;
				}
				reader.Close();
			}

			// Files are filtered by the input text extension even for EasyTrader input; that
			// branch lists the folder again with "*.day".
			string inputDirectory = folderBrowserDialog1.SelectedPath;
			string[] inputFiles = Directory.GetFiles(inputDirectory, "*." + property.inputTxtFormat.fileExt);

			// Maximum is the file count, and positions are set to the index of each finished file.
			progressBarControl1.Properties.Minimum = 0;
			progressBarControl1.Properties.Maximum = inputFiles.Length;
			progressBarControl1.Position = 0;

			//convert from txt format
			if(property.convertInputFormat == 1)
			{
				//convert from txt format to et format
				if(property.convertOutputFormat == 0)
				{
					int successNum = 0;
					for(int i=0; i<inputFiles.Length; i++)
					{
						// The base name is taken the same way as in ConvertTxtToSingleTxtFile and
						// passed on as the default symbol.
						string[] strs = inputFiles[i].Split(new char[]{'.'});
						strs = strs[0].Split(new char[]{'\\', '/'});
						convertMsgLabel.Text = inputFiles[i];
						Application.DoEvents();
						bool ret = ConvertTxtToEasyTraderFormat(inputFiles[i], property.outputPath, strs[strs.Length-1]);
						progressBarControl1.Position = i;
						if(ret)
							successNum++;
					}
					int failNum = inputFiles.Length - successNum;
					richTextBox1.Text = "Work Done!  " + successNum.ToString() + " files converted sucessfully.  " + failNum.ToString() + " files failed.\r\n" + richTextBox1.Text;
				}
				//convert from txt format to txt format
				else
				{
					// The output format's isSingleFile flag chooses one merged "Output" file over
					// one file per input.
					if(property.outputTxtFormat.isSingleFile)
					{
						// The return value is not used; a failure shows only as the exception text
						// in the log.
						ConvertTxtToSingleTxtFile(inputFiles, property.outputPath, "Output");
					}
					else
					{
						int successNum = 0;
						for(int i=0; i<inputFiles.Length; i++)
						{
							string[] strs = inputFiles[i].Split(new char[]{'.'});
							strs = strs[0].Split(new char[]{'\\', '/'});
							convertMsgLabel.Text = inputFiles[i];
							Application.DoEvents();
							bool ret = ConvertTxtToMultiTxtFiles(inputFiles[i], property.outputPath, strs[strs.Length-1]);
							progressBarControl1.Position = i;
							if(ret)
								successNum++;
						}
						int failNum = inputFiles.Length - successNum;
						richTextBox1.Text = "Work Done!  " + successNum.ToString() + " files converted sucessfully.  " + failNum.ToString() + " files failed.\r\n" + richTextBox1.Text;
					}
				}
			}
			else
			{
				//convert from et format to et format
				if(property.convertOutputFormat == 0)
				{
					// EasyTrader to EasyTrader input leaves everything untouched.
					MessageBox.Show("No need to convert!");
				}
				//convert from et format to txt format
				else
				{
					// The list is rebuilt for .day files, so the bar's Maximum is reset to the new
					// count.
					inputFiles = Directory.GetFiles(inputDirectory, "*.day");
					progressBarControl1.Properties.Maximum = inputFiles.Length;
					ConvertEasyTraderFileToTxtFile(inputFiles, property.outputPath, "Output");
				}
			}
			// Runs after every branch, so the bar and the label return to their idle state.
			progressBarControl1.Position = 0;
			convertMsgLabel.Text = "Ready!";
		}

		#region ComboBox Click Events

		/// <summary>
		/// Keeps the setup button caption in step with the chosen format and saves the index in
		/// property.convertInputFormat, which the setup and convert handlers read.
		/// </summary>
		private void inputComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = inputComboBox.SelectedIndex;
			if(index == 0)
				inputTxtFormatButton.Text = etFormatStr;
			else
				inputTxtFormatButton.Text = txtFormatStr;
			property.convertInputFormat = index;
		}

		/// <summary>
		/// Same as the input combo handler, but saves property.convertOutputFormat.
		/// </summary>
		private void outputComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = outputComboBox.SelectedIndex;
			if(index == 0)
				outputTxtFormatButton.Text = etFormatStr;
			else
				outputTxtFormatButton.Text = txtFormatStr;
			property.convertOutputFormat = index;
		}

		private void symbolMapCheckEdit_CheckedChanged(object sender, System.EventArgs e)
		{
			// The flag is saved at once, so the next Convert click reads and applies the map file.
			property.isUseSymbolMap = symbolMapCheckEdit.Checked;
			if(property.isUseSymbolMap)
				symbolMapButtonEdit.Enabled = true;
			else
				symbolMapButtonEdit.Enabled = false;
		}

		/// <summary>
		/// Stores the first selected file as the map path; its content is not checked until Convert
		/// reads it.
		/// </summary>
		private void symbolMapButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			openFileDialog1.InitialDirectory = "c:\\";
			openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			openFileDialog1.FilterIndex = 1;
			openFileDialog1.RestoreDirectory = true;

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				property.symbolMapPath = openFileDialog1.FileNames[0];
				symbolMapButtonEdit.Text = property.symbolMapPath;
			}
		}

		#endregion
	}
}
