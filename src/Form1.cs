/*
 * Hosts the Download and Convert panels on two tabs and gives each panel a reference to this form
 * once the controls exist. Main runs the form as the application's window, and the settings are
 * read with BinaryFormatter and written back with it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace EasyTraderQuote
{
	/// <summary>
	/// The main window: the Download and Convert panels share its Property, which is restored
	/// from the settings file in the working folder at start and saved there at close.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage downloadTabPage;
		private System.Windows.Forms.TabPage convertTabPage;
		private DownloadDataePanel downloadDataePanel1;
		private ConvertPanel convertPanel1;

		private string settingsFile="EasyTraderQuote.settings";
		private Property property;

		public Form1()
		{
			// Loaded before InitializeComponent, so Property is already set when SetParentForm
			// hands the panels this form.
			property=LoadProperty();
			InitializeComponent();
			// Needs the panel instances that InitializeComponent creates.
			downloadDataePanel1.SetParentForm(this);
			convertPanel1.SetParentForm(this);
		}

		public Property Property
		{
			get { return property; }
		}

		/// <summary>
		/// No settings file, or one that can't be read, gives the defaults.
		/// </summary>
		private Property LoadProperty()
		{
			try
			{
				FileStream fs=new FileStream(settingsFile,FileMode.Open,FileAccess.Read);
				try
				{
					// A file whose content is not a Property makes the cast throw. Like a missing
					// file or a format error, that falls to the catch and gives the defaults.
					return (Property)new BinaryFormatter().Deserialize(fs);
				}
				finally
				{
					fs.Close();
				}
			}
			catch(Exception)
			{
				return new Property();
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.downloadTabPage = new System.Windows.Forms.TabPage();
			this.downloadDataePanel1 = new EasyTraderQuote.DownloadDataePanel();
			this.convertTabPage = new System.Windows.Forms.TabPage();
			this.convertPanel1 = new EasyTraderQuote.ConvertPanel();
			this.tabControl1.SuspendLayout();
			this.downloadTabPage.SuspendLayout();
			this.convertTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.downloadTabPage);
			this.tabControl1.Controls.Add(this.convertTabPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(560, 540);
			this.tabControl1.TabIndex = 0;
			// 
			// downloadTabPage
			// 
			this.downloadTabPage.Controls.Add(this.downloadDataePanel1);
			this.downloadTabPage.Name = "downloadTabPage";
			this.downloadTabPage.TabIndex = 0;
			this.downloadTabPage.Text = "Download";
			// 
			// downloadDataePanel1
			// 
			this.downloadDataePanel1.Location = new System.Drawing.Point(0, 0);
			this.downloadDataePanel1.Name = "downloadDataePanel1";
			this.downloadDataePanel1.Size = new System.Drawing.Size(544, 490);
			this.downloadDataePanel1.TabIndex = 0;
			// 
			// convertTabPage
			// 
			this.convertTabPage.Controls.Add(this.convertPanel1);
			this.convertTabPage.Name = "convertTabPage";
			this.convertTabPage.TabIndex = 1;
			this.convertTabPage.Text = "Convert";
			// 
			// convertPanel1
			// 
			this.convertPanel1.Location = new System.Drawing.Point(0, 0);
			this.convertPanel1.Name = "convertPanel1";
			this.convertPanel1.Size = new System.Drawing.Size(544, 504);
			this.convertPanel1.TabIndex = 0;
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(560, 540);
			this.Controls.Add(this.tabControl1);
			this.Name = "Form1";
			this.Text = "EasyTraderQuote";
			this.Closed += new System.EventHandler(this.Form1_Closed);
			this.tabControl1.ResumeLayout(false);
			this.downloadTabPage.ResumeLayout(false);
			this.convertTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void Form1_Closed(object sender, System.EventArgs e)
		{
			// FileMode.Create replaces any earlier file, and LoadProperty reads this same
			// serialized object back at the next start.
			FileStream fs=new FileStream(settingsFile,FileMode.Create);
			try
			{
				new BinaryFormatter().Serialize(fs,property);
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// Windows Forms runs its message loop and common dialogs on a single-threaded apartment
		/// thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}
