/*
 * Lets the user tick symbol-list files in a lazily loaded folder tree, then downloads daily quotes
 * for each symbol in those lists from one of two quote servers and writes one file per symbol,
 * either as text lines or as fixed binary records. The checked paths live in
 * property.checkedSymbolLists, which the tree handlers keep in step with the node check states and
 * which DownloadCheckedLists reads to pick the files. SetParentForm must be called before
 * downloading or checking nodes, since those paths read property. A download runs on the window's
 * thread: DownloadCheckedLists calls StartDownload for each list, StartDownload calls one Update
 * method per symbol, and that method passes each received row to a write helper. Along the way
 * successNumber, failNumber, errorMsg and viewTable collect results that the view and error-log
 * buttons read later.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using System.Net;
using System.Text;
using System.IO;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Diagnostics;

namespace EasyTraderQuote
{
	/// <summary>
	/// Panel for downloading quote data of the checked symbol lists.
	/// </summary>
	public partial class DownloadDataePanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label msgLabel;
		private System.Windows.Forms.GroupBox viewGroupBox;
		private DevExpress.XtraEditors.SimpleButton viewButton;
		private DevExpress.XtraEditors.TextEdit viewSymbolEdit;
		private Form1 parentForm=null;
		private DevExpress.XtraEditors.SimpleButton downloadButton;
		private System.Windows.Forms.GroupBox quoteServerGroupBox;
		private System.Windows.Forms.GroupBox startGroupBox;
		private System.Windows.Forms.GroupBox toGroupBox;

		/// <summary>
		/// Folder under the current directory that holds the country folders and symbol-list files
		/// shown in the tree.
		/// </summary>
		private string symbolListDir="Symbol_List";
		private string[] symbolfiles;
		/// <summary>
		/// One folder per entry is created under symbolListDir at start-up if it is missing.
		/// </summary>
		private string[] defaultCountries=new string[]{"USA","Canada","Great Britain","Germany","France","Italy","Australia","Belgium","Netherlands","Spain","Swiss","Sweden","Custom"};
		private string outputFilePath;

		private DevExpress.XtraEditors.ComboBoxEdit quoteServerComboBoxEdit;
		private System.Windows.Forms.GroupBox symbolListGroupBox;
		private DevExpress.XtraTreeList.TreeList treeList1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colFullName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colSize;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colAttributes;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colCheck;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ImageList imageList3;

		private Property property;
		/// <summary>
		/// Cleared by the Cancel button; the download loops test it before each list and each
		/// symbol line, so cancelling stops after the symbol in progress.
		/// </summary>
		private bool isDownloading=false;

		private System.Windows.Forms.Label saveFileLabel;
		private DevExpress.XtraEditors.ButtonEdit saveFileButtonEdit;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton viewErrorButton;
		private DevExpress.XtraEditors.DateEdit endDateEdit;
		private DevExpress.XtraEditors.TimeEdit endTimeEdit;
		private DevExpress.XtraEditors.DateEdit startDateEdit;
		private DevExpress.XtraEditors.TimeEdit startTimeEdit;
		private DevExpress.XtraEditors.CheckEdit todayEODCheckEdit;
		/// <summary>
		/// Initialized to true, which selects the binary .day output; false selects .txt text
		/// output. It also decides how viewButton_Click shows a downloaded symbol.
		/// </summary>
		private bool outputEasyTraderFormat=true;
		private DevExpress.XtraEditors.SimpleButton testButton;
		/// <summary>
		/// Holds entries of the form symbol, tab, "failed to download"; a symbol gets one entry per
		/// failing row as well as one for a failed request.
		/// </summary>
		private ArrayList errorMsg=new ArrayList();
		/// <summary>
		/// Counted per symbol rather than per row, reset at the start of each DownloadCheckedLists
		/// run and shown in the summary when it ends.
		/// </summary>
		private int successNumber=0;
		private int failNumber=0;
		/// <summary>
		/// Maps each upper-cased symbol to the first output file written for it in this session, so
		/// viewButton_Click can find it later.
		/// </summary>
		private Hashtable viewTable=new Hashtable();
		private bool hasInit=false;

		public DownloadDataePanel()
		{
			InitializeComponent();
			System.DateTime now=System.DateTime.Now;
			// Both dates are set to today at midnight, replacing the fixed values that
			// InitializeComponent assigns.
			startDateEdit.EditValue = new System.DateTime(now.Year,now.Month,now.Day);
			endDateEdit.EditValue = new System.DateTime(now.Year,now.Month,now.Day);
			colSize.StyleName="Style1";
			// Creates the default country folders and loads the first level of the tree.
			InitRoot();

			// Creates a data folder under the current directory if needed; downloads themselves
			// are written under property.downloadFileSavePath.
			outputFilePath=System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"data";
			if(!System.IO.Directory.Exists(outputFilePath))
			{
				System.IO.Directory.CreateDirectory(outputFilePath);
			}
		}

		/// <summary>
		/// Copies the saved settings from the parent's Property object into the controls; it must
		/// run before any download or tree check, because those paths read property.
		/// </summary>
		public void SetParentForm(Form1 f)
		{
			parentForm=f;
			property=parentForm.Property;
			
			this.saveFileButtonEdit.Text=property.downloadFileSavePath;
			this.quoteServerComboBoxEdit.SelectedIndex=property.downloadServerIndex;
			// When today's end-of-day mode is saved, the date and time editors are disabled and
			// the server is pinned to index 0, matching todayEODCheckEdit_CheckedChanged.
			if(property.isTodayEODQuote)
			{
				this.todayEODCheckEdit.Checked=true;
				this.startDateEdit.Enabled=false;
				this.endDateEdit.Enabled=false;
				this.startTimeEdit.Enabled=false;
				this.endTimeEdit.Enabled=false;
				this.quoteServerComboBoxEdit.SelectedIndex=0;
				this.quoteServerComboBoxEdit.Properties.ReadOnly=true;
			}
			else 
			{
				this.todayEODCheckEdit.Checked=false;
				this.startDateEdit.Enabled=true;
				this.endDateEdit.Enabled=true;
				this.startTimeEdit.Enabled=true;
				this.endTimeEdit.Enabled=true;
				this.quoteServerComboBoxEdit.Properties.ReadOnly=false;
			}

			// The keys are copied into an array first, so entries can be removed without changing
			// the collection that is being enumerated.
			string[] keys=new string[property.checkedSymbolLists.Keys.Count];
			int i=0;
			foreach(string s in property.checkedSymbolLists.Keys)
			{
				keys[i]=s;
				i++;
			}
			for(i=0;i<keys.Length;i++)
			{
				// Any checked path that does not contain the current directory is dropped, for
				// example a path saved while the program ran from another folder.
				if(keys[i].IndexOf(Directory.GetCurrentDirectory())<0)
				{
					property.checkedSymbolLists.Remove(keys[i]);
				}
			}
			string s1="";
			// Expands the checked folders so their saved check states become visible in the tree.
			LoadCheckedItemsInfo(null,ref s1);
		}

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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DownloadDataePanel));
			this.downloadButton = new DevExpress.XtraEditors.SimpleButton();
			this.symbolListGroupBox = new System.Windows.Forms.GroupBox();
			this.treeList1 = new DevExpress.XtraTreeList.TreeList();
			this.colFullName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colAttributes = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colCheck = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.msgLabel = new System.Windows.Forms.Label();
			this.viewGroupBox = new System.Windows.Forms.GroupBox();
			this.viewSymbolEdit = new DevExpress.XtraEditors.TextEdit();
			this.viewButton = new DevExpress.XtraEditors.SimpleButton();
			this.quoteServerGroupBox = new System.Windows.Forms.GroupBox();
			this.quoteServerComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.saveFileLabel = new System.Windows.Forms.Label();
			this.saveFileButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.viewErrorButton = new DevExpress.XtraEditors.SimpleButton();
			this.toGroupBox = new System.Windows.Forms.GroupBox();
			this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.endTimeEdit = new DevExpress.XtraEditors.TimeEdit();
			this.startGroupBox = new System.Windows.Forms.GroupBox();
			this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.startTimeEdit = new DevExpress.XtraEditors.TimeEdit();
			this.todayEODCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.testButton = new DevExpress.XtraEditors.SimpleButton();
			this.symbolListGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
			this.viewGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.viewSymbolEdit.Properties)).BeginInit();
			this.quoteServerGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.quoteServerComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveFileButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
			this.toGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.endTimeEdit.Properties)).BeginInit();
			this.startGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.startTimeEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.todayEODCheckEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// downloadButton
			// 
			this.downloadButton.Location = new System.Drawing.Point(448, 248);
			this.downloadButton.Name = "downloadButton";
			this.downloadButton.Size = new System.Drawing.Size(88, 23);
			this.downloadButton.TabIndex = 27;
			this.downloadButton.Text = "DownLoad";
			this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
			// 
			// symbolListGroupBox
			// 
			this.symbolListGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.symbolListGroupBox.Controls.Add(this.treeList1);
			this.symbolListGroupBox.Location = new System.Drawing.Point(0, 8);
			this.symbolListGroupBox.Name = "symbolListGroupBox";
			this.symbolListGroupBox.Size = new System.Drawing.Size(224, 475);
			this.symbolListGroupBox.TabIndex = 28;
			this.symbolListGroupBox.TabStop = false;
			this.symbolListGroupBox.Text = "Symbol List";
			// 
			// treeList1
			// 
			this.treeList1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeList1.BackgroundImage")));
			this.treeList1.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)(DevExpress.XtraTreeList.BehaviorOptionsFlags.CachedItems));
			this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																									 this.colFullName,
																									 this.colName,
																									 this.colType,
																									 this.colSize,
																									 this.colAttributes,
																									 this.colCheck});
			this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeList1.Location = new System.Drawing.Point(3, 16);
			this.treeList1.MenuOptions = ((DevExpress.XtraTreeList.MenuOptionsFlags)(DevExpress.XtraTreeList.MenuOptionsFlags.UseMenu));
			this.treeList1.Name = "treeList1";
			this.treeList1.SelectImageList = this.imageList1;
			this.treeList1.Size = new System.Drawing.Size(218, 456);
			this.treeList1.StateImageList = this.imageList2;
			this.treeList1.Styles.AddReplace("Preview", new DevExpress.Utils.ViewStyle("Preview", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 6.75F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, true, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top, null, System.Drawing.Color.LavenderBlush, System.Drawing.Color.MediumBlue));
			this.treeList1.Styles.AddReplace("FooterPanel", new DevExpress.Utils.ViewStyle("FooterPanel", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(210)), ((System.Byte)(210)), ((System.Byte)(210))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("GroupButton", new DevExpress.Utils.ViewStyle("GroupButton", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("EvenRow", new DevExpress.Utils.ViewStyle("EvenRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(223)), ((System.Byte)(223))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("TreeLine", new DevExpress.Utils.ViewStyle("TreeLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)))));
			this.treeList1.Styles.AddReplace("PressedColumn", new DevExpress.Utils.ViewStyle("PressedColumn", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold), "HeaderPanel", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseFont, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.treeList1.Styles.AddReplace("HideSelectionRow", new DevExpress.Utils.ViewStyle("HideSelectionRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.DisableAppearanceHideSelection, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128))), System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)))));
			this.treeList1.Styles.AddReplace("GroupFooter", new DevExpress.Utils.ViewStyle("GroupFooter", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(202)), ((System.Byte)(202))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("HorzLine", new DevExpress.Utils.ViewStyle("HorzLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192))), System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)))));
			this.treeList1.Styles.AddReplace("HeaderPanel", new DevExpress.Utils.ViewStyle("HeaderPanel", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("Empty", new DevExpress.Utils.ViewStyle("Empty", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(243)), ((System.Byte)(243)), ((System.Byte)(243))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.treeList1.Styles.AddReplace("VertLine", new DevExpress.Utils.ViewStyle("VertLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192))), System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)))));
			this.treeList1.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.DisableAppearanceHideSelection, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(225))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("OddRow", new DevExpress.Utils.ViewStyle("OddRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("SelectedRow", new DevExpress.Utils.ViewStyle("SelectedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.DisableAppearanceHideSelection, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(10)), ((System.Byte)(138))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.treeList1.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyle("FocusedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.DisableAppearanceHideSelection, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)))));
			this.treeList1.Styles.AddReplace("Row", new DevExpress.Utils.ViewStyle("Row", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.FromArgb(((System.Byte)(243)), ((System.Byte)(243)), ((System.Byte)(243))), System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)))));
			this.treeList1.Styles.AddReplace("Style1", new DevExpress.Utils.ViewStyle("Style1", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseFont, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this.treeList1.TabIndex = 1;
			this.treeList1.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)(((DevExpress.XtraTreeList.ViewOptionsFlags.AutoMinRowHeight | DevExpress.XtraTreeList.ViewOptionsFlags.ShowIndicator) 
				| DevExpress.XtraTreeList.ViewOptionsFlags.FocusCellOnTab)));
			this.treeList1.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.treeList1_CompareNodeValues);
			this.treeList1.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeList1_BeforeExpand);
			this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
			this.treeList1.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList1_GetSelectImage);
			this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
			this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
			this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
			this.treeList1.DoubleClick += new System.EventHandler(this.treeList1_DoubleClick);
			// 
			// colFullName
			// 
			this.colFullName.Caption = "Name";
			this.colFullName.FieldName = "FullName";
			this.colFullName.Name = "colFullName";
			// 
			// colName
			// 
			this.colName.AllNodesSummary = true;
			this.colName.Caption = "List";
			this.colName.FieldName = "Name";
			this.colName.Name = "colName";
			this.colName.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.Count;
			this.colName.SummaryFooterStrFormat = "Files and Folders ({0})";
			this.colName.VisibleIndex = 0;
			this.colName.Width = 250;
			// 
			// colType
			// 
			this.colType.Caption = "Type";
			this.colType.FieldName = "Type";
			this.colType.Name = "colType";
			// 
			// colSize
			// 
			this.colSize.Caption = "Size(Bytes)";
			this.colSize.FieldName = "Size";
			this.colSize.Name = "colSize";
			// 
			// colAttributes
			// 
			this.colAttributes.Caption = "Attributes";
			this.colAttributes.FieldName = "Attributes";
			this.colAttributes.Name = "colAttributes";
			// 
			// colCheck
			// 
			this.colCheck.Caption = "Check";
			this.colCheck.FieldName = "Check";
			this.colCheck.Name = "colCheck";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// msgLabel
			// 
			this.msgLabel.Location = new System.Drawing.Point(240, 280);
			this.msgLabel.Name = "msgLabel";
			this.msgLabel.Size = new System.Drawing.Size(296, 16);
			this.msgLabel.TabIndex = 30;
			this.msgLabel.Text = "Ready!";
			this.msgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// viewGroupBox
			// 
			this.viewGroupBox.Controls.Add(this.viewSymbolEdit);
			this.viewGroupBox.Controls.Add(this.viewButton);
			this.viewGroupBox.Location = new System.Drawing.Point(392, 128);
			this.viewGroupBox.Name = "viewGroupBox";
			this.viewGroupBox.Size = new System.Drawing.Size(144, 80);
			this.viewGroupBox.TabIndex = 32;
			this.viewGroupBox.TabStop = false;
			this.viewGroupBox.Text = "View";
			// 
			// viewSymbolEdit
			// 
			this.viewSymbolEdit.EditValue = "DELL";
			this.viewSymbolEdit.Location = new System.Drawing.Point(32, 16);
			this.viewSymbolEdit.Name = "viewSymbolEdit";
			this.viewSymbolEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.viewSymbolEdit.Size = new System.Drawing.Size(72, 21);
			this.viewSymbolEdit.TabIndex = 1;
			// 
			// viewButton
			// 
			this.viewButton.Location = new System.Drawing.Point(32, 48);
			this.viewButton.Name = "viewButton";
			this.viewButton.Size = new System.Drawing.Size(80, 23);
			this.viewButton.TabIndex = 0;
			this.viewButton.Text = "View Quote";
			this.viewButton.Click += new System.EventHandler(this.viewButton_Click);
			// 
			// quoteServerGroupBox
			// 
			this.quoteServerGroupBox.Controls.Add(this.testButton);
			this.quoteServerGroupBox.Controls.Add(this.quoteServerComboBoxEdit);
			this.quoteServerGroupBox.Location = new System.Drawing.Point(240, 128);
			this.quoteServerGroupBox.Name = "quoteServerGroupBox";
			this.quoteServerGroupBox.Size = new System.Drawing.Size(144, 80);
			this.quoteServerGroupBox.TabIndex = 33;
			this.quoteServerGroupBox.TabStop = false;
			this.quoteServerGroupBox.Text = "Quote Server";
			// 
			// quoteServerComboBoxEdit
			// 
			this.quoteServerComboBoxEdit.EditValue = "MSN.com(Canada,France,Italy,Germany,GB,Spain,USA)";
			this.quoteServerComboBoxEdit.Location = new System.Drawing.Point(16, 16);
			this.quoteServerComboBoxEdit.Name = "quoteServerComboBoxEdit";
			this.quoteServerComboBoxEdit.Properties.AutoComplete = false;
			this.quoteServerComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																															new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.quoteServerComboBoxEdit.Properties.Items.AddRange(new object[] {
																					"Yahoo.com (Worldwide)",
																					"MSN.com (Canada,France,Italy,Germany,GB,Spain,USA)"});
			this.quoteServerComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.quoteServerComboBoxEdit.Size = new System.Drawing.Size(112, 21);
			this.quoteServerComboBoxEdit.TabIndex = 0;
			this.quoteServerComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.quoteServerComboBoxEdit_SelectedIndexChanged);
			// 
			// imageList3
			// 
			this.imageList3.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// saveFileLabel
			// 
			this.saveFileLabel.Location = new System.Drawing.Point(240, 216);
			this.saveFileLabel.Name = "saveFileLabel";
			this.saveFileLabel.Size = new System.Drawing.Size(48, 16);
			this.saveFileLabel.TabIndex = 34;
			this.saveFileLabel.Text = "Save to:";
			this.saveFileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// saveFileButtonEdit
			// 
			this.saveFileButtonEdit.EditValue = "c:\\";
			this.saveFileButtonEdit.Location = new System.Drawing.Point(304, 216);
			this.saveFileButtonEdit.Name = "saveFileButtonEdit";
			this.saveFileButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																														new DevExpress.XtraEditors.Controls.EditorButton()});
			this.saveFileButtonEdit.Properties.ReadOnly = true;
			this.saveFileButtonEdit.Size = new System.Drawing.Size(232, 21);
			this.saveFileButtonEdit.TabIndex = 35;
			this.saveFileButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.saveFileButtonEdit_ButtonClick);
			// 
			// progressBarControl1
			// 
			this.progressBarControl1.Location = new System.Drawing.Point(240, 304);
			this.progressBarControl1.Name = "progressBarControl1";
			this.progressBarControl1.Size = new System.Drawing.Size(296, 8);
			this.progressBarControl1.TabIndex = 36;
			this.progressBarControl1.TabStop = false;
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(240, 320);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(296, 168);
			this.richTextBox1.TabIndex = 37;
			this.richTextBox1.Text = "";
			// 
			// cancelButton
			// 
			this.cancelButton.Enabled = false;
			this.cancelButton.Location = new System.Drawing.Point(344, 248);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 23);
			this.cancelButton.Style = new DevExpress.Utils.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.Color.Red);
			this.cancelButton.TabIndex = 38;
			this.cancelButton.Text = "Cancel Dnld";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// viewErrorButton
			// 
			this.viewErrorButton.Location = new System.Drawing.Point(240, 248);
			this.viewErrorButton.Name = "viewErrorButton";
			this.viewErrorButton.Size = new System.Drawing.Size(88, 23);
			this.viewErrorButton.TabIndex = 39;
			this.viewErrorButton.Text = "Error Log";
			this.viewErrorButton.Click += new System.EventHandler(this.viewErrorButton_Click);
			// 
			// toGroupBox
			// 
			this.toGroupBox.Controls.Add(this.endDateEdit);
			this.toGroupBox.Controls.Add(this.endTimeEdit);
			this.toGroupBox.Location = new System.Drawing.Point(392, 40);
			this.toGroupBox.Name = "toGroupBox";
			this.toGroupBox.Size = new System.Drawing.Size(144, 80);
			this.toGroupBox.TabIndex = 41;
			this.toGroupBox.TabStop = false;
			this.toGroupBox.Text = "To";
			// 
			// endDateEdit
			// 
			this.endDateEdit.EditValue = new System.DateTime(2005, 4, 10, 14, 57, 48, 322);
			this.endDateEdit.Location = new System.Drawing.Point(24, 16);
			this.endDateEdit.Name = "endDateEdit";
			this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.endDateEdit.Size = new System.Drawing.Size(96, 21);
			this.endDateEdit.TabIndex = 5;
			// 
			// endTimeEdit
			// 
			this.endTimeEdit.EditValue = new System.DateTime(2004, 4, 21, 16, 15, 0, 0);
			this.endTimeEdit.Location = new System.Drawing.Point(24, 48);
			this.endTimeEdit.Name = "endTimeEdit";
			this.endTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton()});
			this.endTimeEdit.Properties.UseCtrlIncrement = false;
			this.endTimeEdit.Size = new System.Drawing.Size(96, 21);
			this.endTimeEdit.TabIndex = 3;
			// 
			// startGroupBox
			// 
			this.startGroupBox.Controls.Add(this.startDateEdit);
			this.startGroupBox.Controls.Add(this.startTimeEdit);
			this.startGroupBox.Location = new System.Drawing.Point(240, 40);
			this.startGroupBox.Name = "startGroupBox";
			this.startGroupBox.Size = new System.Drawing.Size(144, 80);
			this.startGroupBox.TabIndex = 40;
			this.startGroupBox.TabStop = false;
			this.startGroupBox.Text = "From";
			// 
			// startDateEdit
			// 
			this.startDateEdit.EditValue = new System.DateTime(2005, 4, 10, 14, 57, 48, 412);
			this.startDateEdit.Location = new System.Drawing.Point(24, 16);
			this.startDateEdit.Name = "startDateEdit";
			this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.startDateEdit.Size = new System.Drawing.Size(96, 21);
			this.startDateEdit.TabIndex = 4;
			// 
			// startTimeEdit
			// 
			this.startTimeEdit.EditValue = new System.DateTime(2004, 4, 21, 8, 0, 0, 0);
			this.startTimeEdit.Location = new System.Drawing.Point(24, 48);
			this.startTimeEdit.Name = "startTimeEdit";
			this.startTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													new DevExpress.XtraEditors.Controls.EditorButton()});
			this.startTimeEdit.Properties.UseCtrlIncrement = false;
			this.startTimeEdit.Size = new System.Drawing.Size(96, 21);
			this.startTimeEdit.TabIndex = 1;
			// 
			// todayEODCheckEdit
			// 
			this.todayEODCheckEdit.EditValue = false;
			this.todayEODCheckEdit.Location = new System.Drawing.Point(240, 16);
			this.todayEODCheckEdit.Name = "todayEODCheckEdit";
			this.todayEODCheckEdit.Properties.Caption = "Today\'s end of day quote";
			this.todayEODCheckEdit.Size = new System.Drawing.Size(280, 19);
			this.todayEODCheckEdit.TabIndex = 42;
			this.todayEODCheckEdit.CheckedChanged += new System.EventHandler(this.todayEODCheckEdit_CheckedChanged);
			// 
			// testButton
			// 
			this.testButton.Location = new System.Drawing.Point(32, 48);
			this.testButton.Name = "testButton";
			this.testButton.Size = new System.Drawing.Size(80, 23);
			this.testButton.TabIndex = 1;
			this.testButton.Text = "Test";
			this.testButton.Click += new System.EventHandler(this.testButton_Click);
			// 
			// DownloadDataePanel
			// 
			this.Controls.Add(this.todayEODCheckEdit);
			this.Controls.Add(this.toGroupBox);
			this.Controls.Add(this.startGroupBox);
			this.Controls.Add(this.viewErrorButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.progressBarControl1);
			this.Controls.Add(this.saveFileButtonEdit);
			this.Controls.Add(this.saveFileLabel);
			this.Controls.Add(this.quoteServerGroupBox);
			this.Controls.Add(this.viewGroupBox);
			this.Controls.Add(this.msgLabel);
			this.Controls.Add(this.symbolListGroupBox);
			this.Controls.Add(this.downloadButton);
			this.Name = "DownloadDataePanel";
			this.Size = new System.Drawing.Size(544, 490);
			this.VisibleChanged += new System.EventHandler(this.DownloadDataePanel_VisibleChanged);
			this.symbolListGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
			this.viewGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.viewSymbolEdit.Properties)).EndInit();
			this.quoteServerGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.quoteServerComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveFileButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
			this.toGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.endTimeEdit.Properties)).EndInit();
			this.startGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.startTimeEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.todayEODCheckEdit.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void DownloadDataePanel_VisibleChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Parses two date forms. In the day-Mon-yy form, "9-Apr-05" gives day 9, April, and 5 &lt;
		/// 50 so 2005, while "15-Mar-99" gives 1999. Otherwise month/day/year is read with the year
		/// used as written, so "4/9/2005" gives 9 April 2005. An unknown month name falls back to
		/// January, and a malformed number or impossible date throws, which the write helpers
		/// catch.
		/// </summary>
		private static System.DateTime GetDate(string dateString)
		{
			int day=1;
			int month=1;
			int year=1000;
			if(dateString.IndexOf('-')>=0)
			{
				string[] sp=dateString.Split("-".ToCharArray());
				day=Convert.ToInt32(sp[0]);
				switch(sp[1])
				{
					case "Jan":	month=1;break;
					case "Feb":	month=2;break;
					case "Mar":	month=3;break;
					case "Apr":	month=4;break;
					case "May":	month=5;break;
					case "Jun":	month=6;break;
					case "Jul":	month=7;break;
					case "Aug":	month=8;break;
					case "Sep":	month=9;break;
					case "Oct":	month=10;break;
					case "Nov":	month=11;break;
					case "Dec":	month=12;break;
					default:	month=1;break;
				}
				year=Convert.ToInt32(sp[2]);
				if(year<50)
				{
					year=2000+year;
				}
				else
				{
					year=1900+year;
				}
			}
			else
			{
				string[] sp=dateString.Split("/".ToCharArray());
				month=Convert.ToInt32(sp[0]);
				day=Convert.ToInt32(sp[1]);
				year=Convert.ToInt32(sp[2]);
			}

			return new System.DateTime(year,month,day);
		}

		/// <summary>
		/// Writes one row as "SYMBOL,yyyyMMdd,open,high,low,close,volume", keeping the price text
		/// as received, and returns the parsed date. Rows whose first field is empty or longer than
		/// 20 characters return DateTime.MinValue without logging, which covers the blank entries
		/// left by splitting a response on \r and \n separately.
		/// </summary>
		private System.DateTime writeYahooQuoteToTxtFile(string symbol, string quoteLine, StreamWriter dataWriter)
		{
			string[] sp;
			try
			{
				sp=quoteLine.Split(",".ToCharArray());
				string dateStr=sp[0];
				if(dateStr.Length<=0||dateStr.Length>20)
				{
					return DateTime.MinValue;
				}
				DateTime dt=GetDate(dateStr);
				string line=symbol+","+dt.ToString("yyyyMMdd")+","+sp[1]+","+sp[2]+","+sp[3]+","+sp[4]+","+sp[5];
				dataWriter.WriteLine(line);
				return dt;
			}
			catch(Exception e)
			{
				// Messages are prepended so the newest one shows at the top of the log box.
				richTextBox1.Text="download quote Error! "+symbol+"  "+quoteLine+" "+e.Message+"\r\n"+richTextBox1.Text;
				AddToErrorMsg(symbol);
				// In today's end-of-day mode this moves one count from success to fail. The caller
				// then increments successNumber, so a failed row leaves the success count
				// unchanged and adds one failure.
				if(property.isTodayEODQuote)
				{
					successNumber--;
					failNumber++;
				}
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Writes one 40-byte little-endian record: seven uint fields (date, open, high, low,
		/// close, amount, volume) followed by a uint, two ushorts and a uint, all zero. Prices are
		/// scaled by 10000 and rounded, so 27.08 becomes 270800, and 9 April 2005 becomes 20050409;
		/// amount is always 0. A negative price, or one above 429496.7295, overflows uint and is
		/// caught and logged as a failed row.
		/// </summary>
		private System.DateTime writeYahooQuoteToEasyTraderFile(string symbol, string quoteLine, BinaryWriter dataWriter)
		{
			string[] sp;
			try
			{
				sp=quoteLine.Split(",".ToCharArray());
				string dateStr=sp[0];
				if(dateStr.Length<=0||dateStr.Length>20)
				{
					return DateTime.MinValue;
				}
				DateTime dt=GetDate(dateStr);
				uint date=Convert.ToUInt32(dt.ToString("yyyyMMdd"));
				uint open=Convert.ToUInt32(Convert.ToDouble(sp[1])*10000);
				uint high=Convert.ToUInt32(Convert.ToDouble(sp[2])*10000);
				uint low=Convert.ToUInt32(Convert.ToDouble(sp[3])*10000);
				uint close=Convert.ToUInt32(Convert.ToDouble(sp[4])*10000);
				uint amount=Convert.ToUInt32(Convert.ToDouble("0.0")/10000);
				uint vol=Convert.ToUInt32(Convert.ToDouble(sp[5]));

				uint reservU=Convert.ToUInt32("0");
				ushort reservT=Convert.ToUInt16("0");
				ushort reservL=Convert.ToUInt16("0");
				uint reservF=Convert.ToUInt32("0");

				dataWriter.Write(date);
				dataWriter.Write(open);
				dataWriter.Write(high);
				dataWriter.Write(low);
				dataWriter.Write(close);
				dataWriter.Write(amount);
				dataWriter.Write(vol);
				dataWriter.Write(reservU);
				dataWriter.Write(reservT);
				dataWriter.Write(reservL);
				dataWriter.Write(reservF);
				return dt;
			}
			catch(Exception e)
			{
				richTextBox1.Text="download quote Error! "+symbol+"  "+quoteLine+" "+e.Message+"\r\n"+richTextBox1.Text;
				AddToErrorMsg(symbol);
				if(property.isTodayEODQuote)
				{
					successNumber--;
					failNumber++;
				}
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Requests the whole date range in one call, passing each month as Month-1 (April as 3)
		/// and the day and year unchanged. The symbol counts as one success even when some rows
		/// fail; only a failed download or decode counts it as failed.
		/// </summary>
		private void UpdateHistoryQuoteFromYahoo(string symbol, WebClient webClient, StreamWriter dataWriter, BinaryWriter binaryWriter, DateTime startDT, DateTime endDT)
		{
			string url="http://ichart.finance.yahoo.com/table.csv?s="+symbol+"&a="+(startDT.Month-1)+"&b="+startDT.Day+"&c="+startDT.Year+"&d="+(endDT.Month-1)+"&e="+endDT.Day+"&f="+endDT.Year+"&g=d&ignore=.csv";
			try
			{
				byte[] csvByte=webClient.DownloadData(url);
				string csv=System.Text.Encoding.ASCII.GetString(csvByte);
				// Splitting on "\r\n".ToCharArray() splits on each character, so CRLF endings
				// leave empty entries between rows; the write helpers skip these because their
				// date field is empty.
				string[] lines=csv.Split("\r\n".ToCharArray());
				string sym=symbol.ToUpper();
				// Index 0 is never written, and rows are written from the last received back to
				// the second.
				for(int i=lines.Length-1;i>0;i--)
				{
					//line=Date,Open,High,Low,Close,Volume,Adj Close
					if(outputEasyTraderFormat)
					{
						writeYahooQuoteToEasyTraderFile(sym,lines[i],binaryWriter);
					}
					else
					{
						writeYahooQuoteToTxtFile(sym,lines[i],dataWriter);
					}
				}
				successNumber++;
			}
			catch(Exception e)
			{
				AddToErrorMsg(symbol);
				failNumber++;
				richTextBox1.Text="download quote Error! "+symbol+" "+e.Message+"\r\n"+richTextBox1.Text;
			}
		}

		/// <summary>
		/// Requests one current quote row and rearranges it into the
		/// Date,Open,High,Low,Close,Volume order that the write helpers expect, using the last
		/// price as the close; the start and end dates are not used.
		/// </summary>
		private void UpdateEODQuoteFromYahoo(string symbol, WebClient webClient, StreamWriter dataWriter, BinaryWriter binaryWriter, DateTime startDT, DateTime endDT)
		{
			string url="http://finance.yahoo.com/d/quotes.csv?s="+symbol+"&f=sl1d1t1c1ohgv&e=.csv";
			string outputLine="";
			try
			{
				byte[] csvByte=webClient.DownloadData(url);
				string csv=System.Text.Encoding.ASCII.GetString(csvByte);
				string[] lines=csv.Split("\r\n".ToCharArray());
				// Fields by index are 0 symbol, 1 last price, 2 quoted date, 3 time, 4 change, 5
				// open, 6 high, 7 low, 8 volume; sp2[1] is the date with its quotes removed, and
				// the output takes fields 2, 5, 6, 7, 1, 8 in that order.
				string line=lines[0];
				//line format = "sl1d1t1c1ohgv" Yahoo finance.
				//in line:  (1) "MSFT",27.080,  4/9/2005,  4:00pm,   +.220,   26.900,     27.110,     27.190,    61211504
				string[] sp=line.Split(",".ToCharArray());
				//(2) ,4:00pm,   +.220,   26.900,     27.110,     27.190,    61211504
				string[] sp2=sp[2].Split("\"".ToCharArray());
				//(3) 4/9/2005
				outputLine=sp2[1]+","+sp[5]+","+sp[6]+","+sp[7]+","+sp[1]+","+sp[8];
				if(outputEasyTraderFormat)
				{
					writeYahooQuoteToEasyTraderFile(symbol.ToUpper(),outputLine,binaryWriter);
				}
				else
				{
					writeYahooQuoteToTxtFile(symbol.ToUpper(),outputLine,dataWriter);
				}
				successNumber++;
			}
			catch(Exception e)
			{
				AddToErrorMsg(symbol);
				failNumber++;
				richTextBox1.Text="download quote Error! "+symbol+" "+e.Message+"\r\n"+richTextBox1.Text;
			}
		}

		/// <summary>
		/// Fetches rows in slices of at most three years. The end date is capped at today. A start
		/// date after today is rejected with an "All symbol" entry in errorMsg and no failure
		/// count. However many slices there are, the symbol counts one success, after its first
		/// slice that downloads.
		/// </summary>
		private void UpdateHistoryQuoteFromMSN(string symbol, WebClient webClient, StreamWriter dataWriter, BinaryWriter binaryWriter, DateTime startDT, DateTime endDT)
		{
			System.DateTime today=DateTime.Now;
			// The start is accepted when it falls on or before today, comparing year, then month,
			// then day.
			if(startDT.Year<today.Year||(startDT.Year==today.Year&&startDT.Month<today.Month)||(startDT.Year==today.Year&&startDT.Month==today.Month&&startDT.Day<=today.Day))
			{
				if(endDT>today)
				{
					endDT=today;
				}
				// hasAnyQuote makes the first successful slice the only one that increments
				// successNumber.
				bool hasAnyQuote=true;
				//the MSN only supply historical 3 years data per request
				{
					//decide the search range is less than 3 years (srange is in months)
					int srange=(endDT.Year-startDT.Year)*12+endDT.Month-startDT.Month;
					// from_yy and from_yy2 are the slice's start month and year, and to_m2 and
					// to_yy2 its end month and year; srange is the span in months, so March 2004
					// to November 2005 gives (2005-2004)*12+11-3 = 20.
					int from_yy=0;
					int from_yy2=0;
					int to_yy2=0;
					int to_m2=0;
					bool quit=false;
					// One request covers at most three years, so longer ranges are fetched in
					// slices. For a start in June 2000 and an end in November 2008 the requests
					// are 6/2000 to 5/2003, 6/2003 to 5/2006 and 6/2006 to 11/2008; a start in
					// January gives slices from January to December. After that the next slice
					// would start past the end and the loop ends.
					if(srange>=36) //if range >3 years
					{
						//month=1
						if(startDT.Month==1)
						{
							// A January start takes three whole calendar years, for example
							// January 2000 to December 2002.
							to_yy2=startDT.Year+2;
							to_m2=12;
							from_yy2=startDT.Year;
							from_yy=1;
		
						}
						else
						{
							// Any other start month ends one month earlier three years later, so a
							// September 2001 start ends at August 2004.
							to_yy2=startDT.Year+3;
							to_m2=startDT.Month-1;
							from_yy2=startDT.Year;
							from_yy=startDT.Month;
						}
					}
					else
					{
						to_yy2=endDT.Year;
						to_m2=endDT.Month;
						from_yy2=startDT.Year;
						from_yy=startDT.Month;
						// quit forces one pass when the range fits in a single request, even when
						// the start month falls after the end month and the loop test alone fails.
						quit=true;
					}
					
					// Compares the slice start with endDT as year*12+month, so the loop stops once
					// a slice would begin after endDT's month.
					while(from_yy2*12+from_yy<=endDT.Year*12+endDT.Month||quit)
					{
						quit=false;
						string url="http://data.moneycentral.msn.com/scripts/chrtsrv.dll?Symbol="+symbol
							+"&FileDownload=&C1=2&C2=&C5="+from_yy+"&C6="+from_yy2+"&C7="+to_m2
							+"&C8="+to_yy2+"&C9=0&CE=0&CF=1&D3=0&D5=1";

						char[] splitstr={'\r','\n'};
                            
						try
						{
							byte[] csvByte=webClient.DownloadData(url);
							string csv=System.Text.Encoding.ASCII.GetString(csvByte);
							string[] lines=csv.Split(splitstr);
							string sym=symbol.ToUpper();
							// The first twelve lines, indices 0 to 11, are never written, and the
							// remaining rows are written from the last received upward.
							for(int j=lines.Length-1;j>11;j--)
							{
								//line=Date,Open,High,Low,Close,Volume
								if(outputEasyTraderFormat)
								{
									writeMSNQuoteToEasyTraderFile(sym,lines[j],binaryWriter);
								}
								else
								{
									writeMSNQuoteToTxtFile(sym,lines[j],dataWriter);
								}
							}
							//next quote
							srange=(endDT.Year-from_yy2-3)*12+endDT.Month-from_yy;
							//if the range is large than 3 years
							if(srange>=36)
							{
								// The next slice starts three years later in the same start month.
								// It also ends three years later while at least 36 months remain,
								// and otherwise it ends at endDT. From June 2000 to November 2008,
								// the second pass gives srange (2008-2003-3)*12+11-6 = 29, so the
								// third slice ends at November 2008.
								from_yy2+=3;
								to_yy2+=3;
							}
							else
							{
								from_yy2+=3;
								to_yy2=endDT.Year;
								to_m2=endDT.Month;
							}
							if(hasAnyQuote)
							{
								successNumber++;
								hasAnyQuote=false;
							}

						}
						catch(Exception e)
						{
							// A failure is logged and counted only when the failing slice reaches
							// endDT's month. If an earlier slice fails, the loop moves on to the next
							// one.
							if(to_yy2==endDT.Year&&to_m2==endDT.Month)
							{
								AddToErrorMsg(symbol);
								failNumber++;
								hasAnyQuote=false;
								richTextBox1.Text="download quote Error! "+symbol+" "+e.Message+"\r\n"+richTextBox1.Text;
							}
							//next quote
							srange=(endDT.Year-from_yy2-3)*12+endDT.Month-from_yy;
							//if the range is large than 3 years
							if(srange>=36)
							{
								from_yy2+=3;
								to_yy2+=3;
							}
							else
							{
								from_yy2+=3;
								to_yy2=endDT.Year;
								to_m2=endDT.Month;
							}
						}
					}
				}
			}
			else
			{
				AddToErrorMsg("All symbol");
				richTextBox1.Text="download quote Error! Start day is not valid!\r\n"+richTextBox1.Text;
			}
		}

		/// <summary>
		/// Uses the same text layout, skip rule and failure handling as writeYahooQuoteToTxtFile,
		/// for rows from the MSN history request.
		/// </summary>
		private System.DateTime writeMSNQuoteToTxtFile(string symbol, string quoteLine, StreamWriter dataWriter)
		{
			string[] sp;
			try
			{
				sp=quoteLine.Split(",".ToCharArray());
				string dateStr=sp[0];
				if(dateStr.Length<=0||dateStr.Length>20)
				{
					return DateTime.MinValue;
				}
				DateTime dt=GetDate(dateStr);
				string line=symbol+","+dt.ToString("yyyyMMdd")+","+sp[1]+","+sp[2]+","+sp[3]+","+sp[4]+","+sp[5];
				dataWriter.WriteLine(line);
				return dt;
			}
			catch(Exception e)
			{
				richTextBox1.Text="download quote Error! "+symbol+"  "+quoteLine+" "+e.Message+"\r\n"+richTextBox1.Text;
				AddToErrorMsg(symbol);
				if(property.isTodayEODQuote)
				{
					successNumber--;
					failNumber++;
				}
				return DateTime.MinValue;
			}
		}
		
		/// <summary>
		/// Writes the same 40-byte record as writeYahooQuoteToEasyTraderFile, with the same
		/// scaling, skip rule and failure handling.
		/// </summary>
		private System.DateTime writeMSNQuoteToEasyTraderFile(string symbol, string quoteLine, BinaryWriter dataWriter)
		{
			string[] sp;
			try
			{
				sp=quoteLine.Split(",".ToCharArray());
				string dateStr=sp[0];
				if(dateStr.Length<=0||dateStr.Length>20)
				{
					return DateTime.MinValue;
				}
				DateTime dt=GetDate(dateStr);
				uint date=Convert.ToUInt32(dt.ToString("yyyyMMdd"));
				uint open=Convert.ToUInt32(Convert.ToDouble(sp[1])*10000);
				uint high=Convert.ToUInt32(Convert.ToDouble(sp[2])*10000);
				uint low=Convert.ToUInt32(Convert.ToDouble(sp[3])*10000);
				uint close=Convert.ToUInt32(Convert.ToDouble(sp[4])*10000);
				uint amount=Convert.ToUInt32(Convert.ToDouble("0.0")/10000);
				uint vol=Convert.ToUInt32(Convert.ToDouble(sp[5]));

				uint reservU=Convert.ToUInt32("0");
				ushort reservT=Convert.ToUInt16("0");
				ushort reservL=Convert.ToUInt16("0");
				uint reservF=Convert.ToUInt32("0");

				dataWriter.Write(date);
				dataWriter.Write(open);
				dataWriter.Write(high);
				dataWriter.Write(low);
				dataWriter.Write(close);
				dataWriter.Write(amount);
				dataWriter.Write(vol);
				dataWriter.Write(reservU);
				dataWriter.Write(reservT);
				dataWriter.Write(reservL);
				dataWriter.Write(reservF);
				return dt;
			}
			catch(Exception e)
			{
				richTextBox1.Text="download quote Error! "+symbol+"  "+quoteLine+" "+e.Message+"\r\n"+richTextBox1.Text;
				AddToErrorMsg(symbol);
				if(property.isTodayEODQuote)
				{
					successNumber--;
					failNumber++;
				}
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Reads one tab-separated symbol list, skipping its first line; each later line gives the
		/// symbol, its Yahoo symbol and its MSN symbol. Each symbol is downloaded into its own file
		/// under downloadFileSavePath, then the list's parent folder name, then the list name
		/// without extension, so a list at ...\USA\tech.txt saves into
		/// downloadFileSavePath\USA\tech. An exception outside the per-symbol handlers, such as an
		/// unreadable list, closes the open files and ends only this list.
		/// </summary>
		private void StartDownload(string symbolListFile)
		{
			StreamWriter dataWriter=null;
			BinaryWriter binaryWriter=null;
			StreamReader sr=null;
			try
			{
				WebClient webClient=new WebClient();
				sr=new StreamReader(symbolListFile);
				//if there is no data dir then create one
				DirectoryInfo tradeDirInfo=Directory.GetParent(symbolListFile);
				string fileSavePath=property.downloadFileSavePath+"\\"+tradeDirInfo.Name+"\\"+Path.GetFileNameWithoutExtension(symbolListFile);
				if(!Directory.Exists(fileSavePath))
				{
					System.IO.Directory.CreateDirectory(fileSavePath);
				}

				// tot starts at 1 for the skipped first line, so the reported number is the line's
				// position in the file.
				int tot=1;
                
				string line="";string yahooSym="";string symbol="";string msnSym="";
				string[] sp=null;

				line=sr.ReadLine();//ignore first line
				// isDownloading is tested before each line, so Cancel takes effect between
				// symbols.
				while((line=sr.ReadLine())!=null && isDownloading)
				{
					tot++;
					if(line.Length==0) continue;
					sp=line.Split("\t".ToCharArray());
					// Lines with fewer than three fields are reported and skipped without
					// advancing the progress bar.
					if(sp.Length<3)
					{
						richTextBox1.Text=symbolListFile+" line: "+tot+" is not in a valid format!\r\n"+richTextBox1.Text;
						if(dataWriter!=null) dataWriter.Close();
						if(binaryWriter!=null) binaryWriter.Close();
						continue;
					}
					symbol=sp[0];yahooSym=sp[1];msnSym=sp[2];
					msgLabel.Text="Working on ... "+symbol;
					progressBarControl1.Position += 1;
					// DoEvents lets the label, the progress bar and the Cancel button respond
					// while the download holds the window's thread.
					Application.DoEvents();

					string outputFile="";
					if(!outputEasyTraderFormat)
					{
						outputFile=fileSavePath+System.IO.Path.DirectorySeparatorChar+symbol+".txt";
						// Each symbol gets a fresh writer, and an existing file of the same name
						// is overwritten.
						dataWriter=new System.IO.StreamWriter(outputFile);
						// Only the first file written for a symbol is kept; a later list with the
						// same symbol does not replace it.
						if(!viewTable.ContainsKey(symbol.ToUpper()))
						{
							viewTable.Add(symbol.ToUpper(),outputFile);		
						}
					}
					else
					{
						//Open file for eazyTrader format
						outputFile=fileSavePath+System.IO.Path.DirectorySeparatorChar+symbol+".day";

						FileStream fs=new FileStream(outputFile,System.IO.FileMode.Create);
						binaryWriter=new BinaryWriter(fs);
						if(!viewTable.ContainsKey(symbol.ToUpper()))
						{
							viewTable.Add(symbol.ToUpper(),outputFile);		
						}
					}
					//Process the quote download condition
					//START DOWNLOAD
					//1 . Yahoo Server
					if(quoteServerComboBoxEdit.SelectedIndex == 0)
					{
						//if choose todayEOQ quote
						if(property.isTodayEODQuote)
						{
							// Index 0 is the Yahoo entry in the combo box and index 1 the MSN
							// entry; the date range comes from the two date editors.
							UpdateEODQuoteFromYahoo(yahooSym,webClient,dataWriter,binaryWriter,startDateEdit.DateTime,endDateEdit.DateTime);
						}
						//History Quote
						else
						{
							UpdateHistoryQuoteFromYahoo(yahooSym,webClient,dataWriter,binaryWriter,startDateEdit.DateTime,endDateEdit.DateTime);
						}
					}
					//2 . MSN
					else if(quoteServerComboBoxEdit.SelectedIndex == 1)
					{
						// MSN requests use the third column of the list line.
						UpdateHistoryQuoteFromMSN(msnSym,webClient,dataWriter,binaryWriter,startDateEdit.DateTime,endDateEdit.DateTime);
					}

					// Writers are closed after each symbol, so each output file is flushed before
					// the next one opens.
					if(dataWriter!=null) dataWriter.Close();
					if(binaryWriter!=null) binaryWriter.Close();
				}
				sr.Close();
			}
			catch(Exception e)
			{
				if(dataWriter!=null) dataWriter.Close();
				if(binaryWriter!=null) binaryWriter.Close();
				if(sr!=null) sr.Close();
				richTextBox1.Text=e.Message+"\r\n"+richTextBox1.Text;
			}
		}

		/// <summary>
		/// Counts the nonempty lines after the first, the same lines StartDownload reads, to size
		/// the progress bar; an unreadable file counts as 0.
		/// </summary>
		private int CountLines(string symbolListFile)
		{
			int tot=0;
			try
			{
				StreamReader sr=new StreamReader(symbolListFile);
				string line="";
				line=sr.ReadLine();//ignore first line
				while((line=sr.ReadLine())!=null)
				{
					if(line.Length>0)
					{
						tot++;
					}
				}
				sr.Close();
			}
			catch(Exception)
			{
			}
			return tot;
		}

		/// <summary>
		/// Downloads every checked path that exists as a file; checked folders are skipped because
		/// File.Exists is false for them. The progress bar maximum is the sum of CountLines over
		/// those files. Counters and errorMsg are reset before the first list, so the closing
		/// summary covers this run only.
		/// </summary>
		private void DownloadCheckedLists()
		{
			ArrayList aList=new ArrayList();
			CheckedItemsInfo(aList);
			isDownloading=true;
			cancelButton.Enabled=true;
			if( isDownloading)
			{
				downloadButton.Enabled=false;
				msgLabel.ForeColor=System.Drawing.Color.Green;
				this.richTextBox1.Text="New download start .... \r\n\r\n"+this.richTextBox1.Text;
				int tot=0;
				for(int i=0;i<aList.Count;i++)
				{
					if(isDownloading==false) break;
					tot=tot+CountLines((string)(aList[i]));
				}

				progressBarControl1.Properties.Minimum=0;
				progressBarControl1.Properties.Maximum=tot;

				errorMsg.Clear();
				successNumber=0;
				failNumber=0;

				for(int i=0;i<aList.Count;i++)
				{
					if(isDownloading==false) break;
					StartDownload((string)(aList[i]));
				}

				// If isDownloading is still true, no cancel happened; it is reset here so the next
				// click starts cleanly, whereas after a cancel the Cancel handler has already
				// cleared it.
				if(isDownloading)
				{
					downloadButton.Enabled=true;
					cancelButton.Enabled=false;
					msgLabel.ForeColor=System.Drawing.Color.Red;
					progressBarControl1.Position=0;
					msgLabel.Text="Download done!";
					isDownloading=false;
				}
				else
				{
					downloadButton.Enabled=true;
					cancelButton.Enabled=false;
					msgLabel.ForeColor=System.Drawing.Color.Red;
					progressBarControl1.Position=0;
					msgLabel.Text="Download canceled!";
				}
				richTextBox1.Text="Number of successful download = "+successNumber+"\r\n"+"Number of failed download = "+failNumber+"\r\n"+richTextBox1.Text;
			}
		}

		private void downloadButton_Click(object sender, System.EventArgs e)
		{
			// The download runs on the window's thread. StartDownload calls Application.DoEvents
			// once per symbol, so a click on Cancel can clear isDownloading while it is in progress.
			DownloadCheckedLists();
			
		}

		/// <summary>
		/// Looks up the trimmed, upper-cased symbol in viewTable. Text files are opened with the
		/// shell's Open verb. Binary files are read back through ReadEasyTraderDayFile and shown as
		/// tab-separated rows in an ErrorLogForm window titled with the symbol.
		/// </summary>
		private void viewButton_Click(object sender, System.EventArgs e)
		{
			string symbol=this.viewSymbolEdit.Text.Trim().ToUpper();
			if(!viewTable.ContainsKey(symbol))
			{
				// An empty table means nothing has been downloaded in this session, which gets a
				// different message from an unknown symbol.
				if(viewTable.Keys.Count==0)
				{
					MessageBox.Show("You need to download first, then view the downloaded file.");
				}
				else
				{
					MessageBox.Show("No such symbol '"+symbol+"'");
				}
				return;
			}
			if(!outputEasyTraderFormat)
			{
				System.Diagnostics.Process p=new System.Diagnostics.Process();
				p.StartInfo.FileName=(string)viewTable[symbol];
				p.StartInfo.Verb="Open";
				p.StartInfo.WindowStyle=System.Diagnostics.ProcessWindowStyle.Normal;
				p.Start();
			}
			else
			{
				ArrayList daylines=ReadEasyTraderDayFile((string)viewTable[symbol],symbol);
				StockItem item=null;
				System.Text.StringBuilder sb=new System.Text.StringBuilder();
				for(int i=0;i<daylines.Count;i++)
				{
					item=(StockItem)daylines[i];
					sb.Append(item.date.ToString("MM/dd/yyyy")+"\t");
					sb.Append(item.open+"\t");
					sb.Append(item.high+"\t");
					sb.Append(item.low+"\t");
					sb.Append(item.close+"\t");
					sb.Append(item.volume+"\r\n");
				}
				ErrorLogForm viewform=new ErrorLogForm(sb.ToString());
				viewform.Text=symbol;
				viewform.Show();
			}
		}

		private void AddToErrorMsg(string symbol)
		{
			this.errorMsg.Add(symbol+"\tfailed to download");
		}

		/// <summary>
		/// True when the folder has any file or subfolder; InitFolders uses it to decide whether a
		/// folder node can expand. An inaccessible folder throws, and InitFolders catches this and
		/// skips that folder.
		/// </summary>
		private bool HasFiles(string path)
		{
			string[] files=Directory.GetFiles(path);
			if(files.Length>0) return true;
			files=Directory.GetDirectories(path);
			if(files.Length>0) return true;
			return false;
		}

		/// <summary>
		/// Appends one node per subfolder of path under pNode, then the files through InitFiles,
		/// all inside one unbound load. Values follow the column order FullName, Name, Type, Size,
		/// Attributes, Check, and new nodes take the check state passed in, so the children of a
		/// checked folder start checked.
		/// </summary>
		private void InitFolders(string path,TreeListNode pNode,CheckState check)
		{
			this.treeList1.BeginUnboundLoad();
			try
			{
				TreeListNode node;
				DirectoryInfo info;

				string[] folders=Directory.GetDirectories(path);

				foreach(string folder in folders)
				{
					try
					{
						info=new DirectoryInfo(folder);
						node=this.treeList1.AppendNode(new object[]{folder,info.Name,"Folder",null,info.Attributes,check},pNode);
						node.HasChildren=this.HasFiles(folder);
						if(node.HasChildren)
						{
							// Data=true marks a folder whose children are not loaded yet;
							// treeList1_BeforeExpand loads them on the first expand and clears the
							// mark.
							node.Data=true;
						}
					}
					catch
					{

					}
				}
			}		
			catch
			{

			}
			InitFiles(path,pNode,check);
			this.treeList1.EndUnboundLoad();
		}
		/// <summary>
		/// Appends one node per file with its size, and checks any file already in
		/// checkedSymbolLists. Those checks run after all files are added, so SetCheckedParentNodes
		/// sees every sibling when it sets the parent's state.
		/// </summary>
		private void InitFiles(string path,TreeListNode pNode,CheckState check)
		{
			TreeListNode node;
			FileInfo info;
			ArrayList checkedNodes=new ArrayList();
			try
			{
				string[] files=Directory.GetFiles(path);
				foreach(string file in files)
				{
					info=new FileInfo(file);
					node=this.treeList1.AppendNode(new object[]{file,info.Name,"File",info.Length,info.Attributes,check},pNode);
					if(this.property.checkedSymbolLists.ContainsKey(file))
					{
						checkedNodes.Add(node);
					}
					node.HasChildren=false;
				}
				for(int i=0;i<checkedNodes.Count;i++)
				{
					node=(TreeListNode)(checkedNodes[i]);
					node.SetValue("Check",CheckState.Checked);
					this.SetCheckedParentNodes(node,CheckState.Checked);
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Walks the tree depth first from pnode, or from the top level when pnode is null, and
		/// expands each folder whose full path is in checkedSymbolLists. Expanding lets
		/// treeList1_BeforeExpand load the folder's children before the recursion visits them, so
		/// checked folders nested inside checked folders open too.
		/// </summary>
		private void LoadCheckedItemsInfo(TreeListNode pnode,ref string s)
		{
			TreeListNodes nodes=pnode!=null?pnode.Nodes:this.treeList1.Nodes;
			foreach(TreeListNode node in nodes)
			{
				if(node.GetDisplayText("Type")=="Folder" && property.checkedSymbolLists.ContainsKey(node.GetDisplayText("FullName")))
				{
					node.Expanded=true;
				}

				LoadCheckedItemsInfo(node,ref s);
			}
		}

		/// <summary>
		/// Fills aList with the checked keys that name existing files, in the collection's
		/// enumeration order.
		/// </summary>
		private void CheckedItemsInfo(ArrayList aList)
		{
			foreach(string key in property.checkedSymbolLists.Keys)
			{
				if(File.Exists(key))
				{
					aList.Add(key);
				}
			}
		}

		/// <summary>
		/// Adds a node per logical drive, marked for lazy loading like a folder; it gets the
		/// fallback image because its Type is neither Folder nor File.
		/// </summary>
		private void InitDrives()
		{
			treeList1.BeginUnboundLoad();
			try
			{
				TreeListNode node;
				string[] drives=Directory.GetLogicalDrives();
				foreach(string drive in drives)
				{
					node=this.treeList1.AppendNode(new object[]{drive,drive,"Logical Driver",null,null,CheckState.Unchecked},null);
					node.HasChildren=true;
					node.Data=true;
				}
			}		
			catch
			{
			}
			this.treeList1.EndUnboundLoad();
		}
		/// <summary>
		/// Creates each named folder under symbolListDir in the current directory and leaves
		/// existing ones alone; CreateDirectory also creates symbolListDir itself when it is
		/// missing.
		/// </summary>
		private void CreateDefaultFolders(string[] countries)
		{
			string curDir=Directory.GetCurrentDirectory();
			string symDir=curDir+Path.DirectorySeparatorChar+symbolListDir;
			for(int i=0;i<countries.Length;i++)
			{
				string dir=symDir+Path.DirectorySeparatorChar+countries[i];
				if(!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}
			}
		}
		private void InitRoot()
		{
			CreateDefaultFolders(defaultCountries);
			string rootFolder=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+symbolListDir;
			InitFolders(rootFolder,null,CheckState.Unchecked);
		}

		/// <summary>
		/// Picks imageList1 indices: 0 for a closed folder, 1 for an open folder, 2 for a file and
		/// 3 for anything else, such as a drive.
		/// </summary>
		private void treeList1_GetSelectImage(object sender, GetSelectImageEventArgs e)
		{
			if(e.Node.GetDisplayText("Type")=="Folder")
			{
				e.NodeImageIndex=e.Node.Expanded?1:0;
			}
			else if(e.Node.GetDisplayText("Type")=="File")
			{
				e.NodeImageIndex=2;
			}
			else
			{
				e.NodeImageIndex=3;
			}
		}

		/// <summary>
		/// State images come from imageList2: 0 unchecked, 1 checked, 2 indeterminate.
		/// </summary>
		private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
		{
			// The cast needs every node to hold a CheckState in its Check column, which each
			// AppendNode call supplies.
			CheckState state=(CheckState)e.Node.GetValue("Check");
			if(state==CheckState.Unchecked)
			{
				e.NodeImageIndex=0;
			}
			else if(state==CheckState.Checked)
			{
				e.NodeImageIndex=1;
			}
			else
			{
				e.NodeImageIndex=2;
			}
		}

		/// <summary>
		/// Space toggles the focused node's check. Enter opens a file with the shell's Open verb,
		/// or toggles the expansion of a node that has children; failures to open are ignored.
		/// </summary>
		private void treeList1_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData==Keys.Space)
			{
				this.SetCheckedNode(treeList1.FocusedNode);
			}
			if(e.KeyData==Keys.Enter)
			{
				if(treeList1.FocusedNode.GetDisplayText("Type")=="File")
				{
					try
					{
						Process process=new Process();
						process.StartInfo.FileName=this.treeList1.FocusedNode.GetDisplayText("FullName");
						process.StartInfo.Verb="Open";
						process.StartInfo.WindowStyle=ProcessWindowStyle.Normal;
						process.Start();
					}
					catch
					{
					}
				}
				else
				{
					if(treeList1.FocusedNode.HasChildren)
					{
						treeList1.FocusedNode.Expanded=!treeList1.FocusedNode.Expanded;
					}
				}
			}
		}

		/// <summary>
		/// Unchecked or Indeterminate becomes Checked and the node's path is added to
		/// checkedSymbolLists; Checked becomes Unchecked and the path is removed. The new state is
		/// then pushed down to all loaded descendants and up through the ancestors inside one
		/// BeginUpdate/EndUpdate pair, so the tree redraws once.
		/// </summary>
		private void SetCheckedNode(TreeListNode node)
		{
			CheckState state=(CheckState)node.GetValue("Check");
			if ((state == CheckState.Indeterminate) || (state == CheckState.Unchecked))
			{
				state=CheckState.Checked;
				if(!this.property.checkedSymbolLists.ContainsKey(node.GetDisplayText("FullName")))
				{
					// Only the keys are read elsewhere; the stored value is a placeholder.
					this.property.checkedSymbolLists.Add(node.GetDisplayText("FullName"),"dummy");
				}
			}				
			else
			{
				state=CheckState.Unchecked;
				this.property.checkedSymbolLists.Remove(node.GetDisplayText("FullName"));
			}
			treeList1.BeginUpdate();
			node.SetValue("Check",state);
			
			this.SetCheckedChildNodes(node,state);	
			this.SetCheckedParentNodes(node,state);
			treeList1.EndUpdate();
					
		}
		/// <summary>
		/// Applies check to every loaded descendant, depth first, and adds or removes each path in
		/// checkedSymbolLists to match. Children not yet loaded take the parent's state later, when
		/// treeList1_BeforeExpand loads them.
		/// </summary>
		private void SetCheckedChildNodes(TreeListNode node,CheckState check)
		{
			for (int i=0;i<node.Nodes.Count;i++)
			{
				node.Nodes[i].SetValue("Check",check);
				if(check==CheckState.Checked)
				{
					if(!this.property.checkedSymbolLists.ContainsKey(node.Nodes[i].GetDisplayText("FullName")))
					{
						this.property.checkedSymbolLists.Add(node.Nodes[i].GetDisplayText("FullName"),"dummy");
					}
				}
				else
				{
					this.property.checkedSymbolLists.Remove(node.Nodes[i].GetDisplayText("FullName"));
				}
				
				SetCheckedChildNodes(node.Nodes[i],check);
			}
		}
		/// <summary>
		/// Gives the parent the state check when every child holds it, and Indeterminate otherwise.
		/// The parent's path stays in checkedSymbolLists unless the result is Unchecked, so
		/// checking one of three unchecked files makes the folder Indeterminate and adds its path.
		/// The recursion passes the original check, so each ancestor is compared against that state
		/// rather than against its child's new state.
		/// </summary>
		private void SetCheckedParentNodes(TreeListNode node,CheckState check)
		{
			if (node.ParentNode != null) 
			{
				bool b = false;
				for(int i = 0; i < node.ParentNode.Nodes.Count; i++) 
				{
					if (!check.Equals(node.ParentNode.Nodes[i].GetValue("Check"))) 
					{
						b = !b;
						break;
					}
				}
				node.ParentNode.SetValue("Check",b?CheckState.Indeterminate:check);
				if((CheckState)(node.ParentNode.GetValue("Check"))==CheckState.Unchecked)
				{
					this.property.checkedSymbolLists.Remove(node.ParentNode.GetDisplayText("FullName"));
				}
				else
				{
					if(!this.property.checkedSymbolLists.ContainsKey(node.ParentNode.GetDisplayText("FullName")))
					{
						this.property.checkedSymbolLists.Add(node.ParentNode.GetDisplayText("FullName"),"dummy");
					}
				}
				SetCheckedParentNodes(node.ParentNode,check);
			}
		}

		/// <summary>
		/// Sorts folders ahead of every other type in both directions by flipping the result with
		/// the sort order; nodes of the same Type are left to the default comparison.
		/// </summary>
		private void treeList1_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
		{
			string s1=e.Node1.GetDisplayText("Type");
			string s2=e.Node2.GetDisplayText("Type");
			if(s1!=s2)
			{
				if(s1=="Folder")
				{
					e.Result=e.SortOrder==SortOrder.Ascending?-1:1;
				}
				else
				{
					e.Result=e.SortOrder==SortOrder.Ascending?1:-1;
				}
			}
		}

		/// <summary>
		/// Loads a node's children the first time it expands and passes its check state down; Data
		/// is then cleared, so later expansions do not append the same children again.
		/// </summary>
		private void treeList1_BeforeExpand(object sender, BeforeExpandEventArgs e)
		{
			if(e.Node.Data!=null)
			{
				Cursor currentCursor=Cursor.Current;
				Cursor.Current=Cursors.WaitCursor;
				this.InitFolders(e.Node.GetDisplayText("FullName"),e.Node,(CheckState)e.Node.GetValue("Check"));
				e.Node.Data=null;
				Cursor.Current=currentCursor;
			}
		}

		private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
		}

		/// <summary>
		/// A left click on a node's select image toggles its check, as Space does.
		/// </summary>
		private void treeList1_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Left)
			{
				TreeListHitInfo info=this.treeList1.GetHitInfo(new Point(e.X,e.Y));
				if(info.HitInfoType==HitInfoType.SelectImage)
				{
					SetCheckedNode(info.Node);
				}
			}
		}

		/// <summary>
		/// A double-clicked file is opened with the shell's Open verb; errors are ignored.
		/// </summary>
		private void treeList1_DoubleClick(object sender, System.EventArgs e)
		{
			if(treeList1.FocusedNode.GetDisplayText("Type")=="File")
			{
				try
				{
					Process process=new Process();
					process.StartInfo.FileName=this.treeList1.FocusedNode.GetDisplayText("FullName");
					process.StartInfo.Verb="Open";
					process.StartInfo.WindowStyle=ProcessWindowStyle.Normal;
					process.Start();
				}
				catch
				{
				}
			}
		}

		private void saveFileButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if(this.folderBrowserDialog1.ShowDialog()==DialogResult.OK)
			{
				// The chosen folder is stored in property, where StartDownload reads it as the
				// output root.
				this.saveFileButtonEdit.Text=folderBrowserDialog1.SelectedPath;
				property.downloadFileSavePath=folderBrowserDialog1.SelectedPath;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			isDownloading=false;
		}

		private void todayEODCheckEdit_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stores the mode and enables or disables the editors. Today's end-of-day quotes are
			// fetched only through index 0, so the server list is pinned there and made read-only.
			property.isTodayEODQuote=this.todayEODCheckEdit.Checked;
			if(property.isTodayEODQuote)
			{
				this.startDateEdit.Enabled=false;
				this.endDateEdit.Enabled=false;
				this.startTimeEdit.Enabled=false;
				this.endTimeEdit.Enabled=false;
				this.quoteServerComboBoxEdit.SelectedIndex=0;
				this.quoteServerComboBoxEdit.Properties.ReadOnly=true;
			}
			else 
			{
				this.startDateEdit.Enabled=true;
				this.endDateEdit.Enabled=true;
				this.startTimeEdit.Enabled=true;
				this.endTimeEdit.Enabled=true;
				this.quoteServerComboBoxEdit.Properties.ReadOnly=false;
			}

		}

		/// <summary>
		/// Shows the collected failures one per line, or "No error!" when there are none, in a
		/// non-modal window.
		/// </summary>
		private void viewErrorButton_Click(object sender, System.EventArgs e)
		{
			string allerrors="";
			for(int i=0;i<errorMsg.Count;i++)
			{
				allerrors=allerrors+(string)errorMsg[i]+"\r\n";
			}
			if(errorMsg.Count==0)
				allerrors="No error!";
			ErrorLogForm form=new ErrorLogForm(allerrors);
			form.Show();
		}

		private void quoteServerComboBoxEdit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the choice; this also runs when code changes SelectedIndex, as in
			// SetParentForm and the end-of-day handler.
			property.downloadServerIndex=quoteServerComboBoxEdit.SelectedIndex;
		}

		private void TestQuoteServer()
		{
			DateTime now=System.DateTime.Now;

			WebClient webClient=new WebClient();
			if(quoteServerComboBoxEdit.SelectedIndex == 0)
			{
				// Months are passed as Month-1, as in the history download.
				string yhUrl="http://ichart.finance.yahoo.com/table.csv?s=MSFT&a="+(now.Month-1)+"&b="+1+"&c="+now.Year+"&d="+(now.Month-1)+"&e="+now.Day+"&f="+now.Year+"&g=d&ignore=.csv";
				string eodUrl="http://finance.yahoo.com/d/quotes.csv?s=MSFT&f=sl1d1t1c1ohgv&e=.csv";

				string outputLine="";
				try
				{
					byte[] csvByte=webClient.DownloadData(eodUrl);
					string csv=System.Text.Encoding.ASCII.GetString(csvByte);
					string[] lines=csv.Split("\r\n".ToCharArray());
					string line=lines[0];
					//line format = "sl1d1t1c1ohgv" Yahoo finance.
					//in line:  (1) "MSFT",27.080,  4/9/2005,  4:00pm,   +.220,   26.900,     27.110,     27.190,    61211504
					string[] sp=line.Split(",".ToCharArray());
					//(2) ,4:00pm,   +.220,   26.900,     27.110,     27.190,    61211504
					string[] sp2=sp[2].Split("\"".ToCharArray());
					//(3) 4/9/2005
					outputLine="Yahoo: lastest EOD: "+sp2[1]+"\r\n";

					csvByte=webClient.DownloadData(yhUrl);
					csv=System.Text.Encoding.ASCII.GetString(csvByte);
					lines=csv.Split("\r\n".ToCharArray());
					line=lines[1];
					sp=line.Split(",".ToCharArray());
					outputLine=outputLine+"Yahoo: lastest historical: "+sp[0]+"\r\n";

					richTextBox1.Text=outputLine +richTextBox1.Text;
				}
				catch(Exception)
				{
				}
			}
			else
			{
				// The MSN test uses the current month and year as both the start and the end of
				// the range.
				string msnUrl="http://data.moneycentral.msn.com/scripts/chrtsrv.dll?Symbol=MSFT&FileDownload=&C1=2&C2=&C5="
					+now.Month+"&C6="+now.Year+"&C7="+now.Month+"&C8="+now.Year+"&C9=0&CE=0&CF=1&D3=0&D5=1";
				char[] splitstr={'\r','\n'};
				string outputLine="";
				try
				{
					byte[] csvByte=webClient.DownloadData(msnUrl);
					string csv=System.Text.Encoding.ASCII.GetString(csvByte);
					string[] lines=csv.Split(splitstr);
					string line=lines[12];
					string[] sp=line.Split(",".ToCharArray());
					outputLine="MSN: lastest historical: "+sp[0]+"\r\n";

					richTextBox1.Text=outputLine +richTextBox1.Text;
				}
				catch(Exception)
				{
				}
			}
		}
		private void testButton_Click(object sender, System.EventArgs e)
		{
			TestQuoteServer();
		}
	}
}
