/*
 * Displays one caller-supplied string in a read-only rich text box that fills the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyTraderQuote
{
	/// <summary>
	/// Shows a text read-only: the error log, or a decoded quote file.
	/// </summary>
	public class ErrorLogForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox logRichTextBox;

		public ErrorLogForm(string text)
		{
			InitializeComponent();
			// Set after InitializeComponent, which creates the box and first sets its Text to
			// empty.
			logRichTextBox.Text=text;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.logRichTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// logRichTextBox
			// 
			this.logRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logRichTextBox.Name = "logRichTextBox";
			this.logRichTextBox.ReadOnly = true;
			this.logRichTextBox.TabIndex = 0;
			this.logRichTextBox.Text = "";
			// 
			// ErrorLogForm
			// 
			this.ClientSize = new System.Drawing.Size(480, 360);
			this.Controls.Add(this.logRichTextBox);
			this.Name = "ErrorLogForm";
			this.Text = "Error Log";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
