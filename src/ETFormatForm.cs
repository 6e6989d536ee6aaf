/*
 * Shows a fixed text that describes the 40-byte .day record, with a Close button. The constructor
 * only builds the controls and sets the caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyTraderQuote
{
	/// <summary>
	/// The EasyTrader format has no settings, so this window only shows the .day record layout.
	/// </summary>
	public class ETFormatForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label layoutLabel;
		private DevExpress.XtraEditors.SimpleButton closeButton;

		public ETFormatForm(Property prop, bool isInput)
		{
			InitializeComponent();
			// isInput only picks the caption. The layout text is the same for input and output.
			this.Text=isInput?"ET Format Setup (Input)":"ET Format Setup (Output)";
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.layoutLabel = new System.Windows.Forms.Label();
			this.closeButton = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// layoutLabel
			// 
			this.layoutLabel.Location = new System.Drawing.Point(16, 16);
			this.layoutLabel.Name = "layoutLabel";
			this.layoutLabel.Size = new System.Drawing.Size(328, 176);
			this.layoutLabel.TabIndex = 0;
			this.layoutLabel.Text = "A .day file holds one 40-byte record a day, little-endian:\r\n\r\n"
				+ "date\tuint\tyyyyMMdd\r\n"
				+ "open\tuint\tprice x 10000\r\n"
				+ "high\tuint\tprice x 10000\r\n"
				+ "low\tuint\tprice x 10000\r\n"
				+ "close\tuint\tprice x 10000\r\n"
				+ "value\tuint\tvalue / 10000\r\n"
				+ "volume\tuint\r\n"
				+ "reserved\t12 bytes";
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(264, 200);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(80, 24);
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// ETFormatForm
			// 
			this.ClientSize = new System.Drawing.Size(360, 236);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.layoutLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ETFormatForm";
			this.ResumeLayout(false);
		}
		#endregion

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
