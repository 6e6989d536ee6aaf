/*
 * Checks that the download and convert panels work on the window's one Property and that their
 * settings survive a restart. A settings file that cannot be read gives the defaults: a save path
 * of data under the working folder, and the working folder for both convert paths. Choices made in
 * either panel land on the Property, and closing the window saves them for the next Start(null).
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EasyTraderQuote.Tests
{
	public class MainWindowTests : AppTest
	{
		[Fact]
		public void StartsBothPanelsOnOnePropertyAndRestoresItsSettings()
		{
			// The content is not a serialized Property, yet the window still starts, with
			// defaults.
			File.WriteAllText("EasyTraderQuote.settings","not settings");
			Form1 form=Start(null);
			Assert.Equal(Path.Combine(folder,"data"),form.Property.downloadFileSavePath);
			Assert.Equal(form.Property.downloadFileSavePath,Find<Control>(form,"saveFileButtonEdit").Text);
			Assert.Equal(folder,Find<Control>(form,"outputPathButton").Text);
			Assert.Equal(folder+"(1 files)",Find<Control>(form,"inputPathButton").Text);

			Find<ComboBox>(form,"quoteServerComboBoxEdit").SelectedIndex=1;
			Find<ComboBox>(form,"outputComboBox").SelectedIndex=1;
			Assert.Equal(1,form.Property.downloadServerIndex);
			Assert.Equal(1,form.Property.convertOutputFormat);
			form.Close();

			form=Start(null);
			Assert.Equal(1,form.Property.downloadServerIndex);
			Assert.Equal(1,Find<ComboBox>(form,"quoteServerComboBoxEdit").SelectedIndex);
			Assert.Equal("TXT Format Setup",Find<Control>(form,"outputTxtFormatButton").Text);
			Find<CheckBox>(form,"todayEODCheckEdit").Checked=true;
			form.Close();

			// The end-of-day box comes back, with the first server locked.
			form=Start(null);
			Assert.True(Find<CheckBox>(form,"todayEODCheckEdit").Checked);
			Assert.Equal(0,Find<ComboBox>(form,"quoteServerComboBoxEdit").SelectedIndex);
			Assert.False(Find<ComboBox>(form,"quoteServerComboBoxEdit").Enabled);
		}
	}
}
