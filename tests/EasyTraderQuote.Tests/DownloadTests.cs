/*
 * Exercises the Download tab against a local QuoteServer that answers from one csv file per symbol
 * in the test's quotes folder. The constructor starts the server with port 0, reads back its Port
 * and sets WebRequest.DefaultWebProxy to it, so HTTP requests that use the default proxy reach it.
 * Dispose restores the proxy and stops the server before the base class closes the windows and
 * deletes the folder. Each test writes a Tech.txt list under Symbol_List/USA and checks it on the
 * started window. It then sets the dates, clicks Download, and reads the log, the status label and
 * the .day files.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EasyTraderQuote.Tests
{
	/// <summary>
	/// The Download panel against the quote-server stand-in, started on a free loopback port
	/// with each test's own data.
	/// </summary>
	public class DownloadTests : AppTest
	{
		private QuoteServer.QuoteServer server;
		/// <summary>
		/// Captured at construction so Dispose can put it back. The proxy is process-wide, and the
		/// assembly attribute runs the tests one at a time.
		/// </summary>
		private IWebProxy oldProxy=WebRequest.DefaultWebProxy;
		private string quotes;
		private string list;

		public DownloadTests()
		{
			quotes=Path.Combine(folder,"quotes");
			Directory.CreateDirectory(quotes);
			server=new QuoteServer.QuoteServer(0,quotes);
			server.Start();
			WebRequest.DefaultWebProxy=new WebProxy("127.0.0.1",server.Port);
			Directory.CreateDirectory(Path.Combine(folder,"Symbol_List","USA"));
			list=Path.Combine(folder,"Symbol_List","USA","Tech.txt");
			// A header line, then each symbol's name followed by its symbol on each of the two
			// servers, separated by tabs.
			File.WriteAllText(list,"Name\tYahoo\tMSN\r\nMSFT\tMSFT\tMSFT\r\nDELL\tDELL\tDELL\r\n");
		}

		public override void Dispose()
		{
			WebRequest.DefaultWebProxy=oldProxy;
			server.Stop();
			base.Dispose();
		}

		private void Quotes(string symbol, params string[] rows)
		{
			// Each row is date, open, high, low, close and volume.
			File.WriteAllLines(Path.Combine(quotes,symbol+".csv"),rows);
		}

		private Form1 StartChecked()
		{
			Form1 form=Start(null);
			// The list's path is the key. These tests only look at keys, so the value does not
			// matter.
			form.Property.checkedSymbolLists.Add(list,"dummy");
			return form;
		}

		private static void Dates(Form1 form, DateTime from, DateTime to)
		{
			Find<DevExpress.XtraEditors.DateEdit>(form,"startDateEdit").DateTime=from;
			Find<DevExpress.XtraEditors.DateEdit>(form,"endDateEdit").DateTime=to;
		}

		private static string Download(Form1 form)
		{
			Click(form,"downloadButton");
			return Log(form);
		}

		private static string Log(Form1 form)
		{
			return Find<RichTextBox>(form,"richTextBox1").Text;
		}

		private string DayFile(string symbol)
		{
			// Files are saved by default under data in the working folder, then the list's country
			// and list name.
			return Path.Combine(folder,"data","USA","Tech",symbol+".day");
		}

		[Fact]
		public void DownloadsHistoryFromTheFirstServer()
		{
			Quotes("MSFT","2024-03-04,10.00,11.00,9.50,10.50,1000","2024-03-05,10.50,12.25,10.25,12.00,2000",
				"2024-03-06,12.00,12.50,11.75,12.10,3000","2024-03-08,12.10,12.20,11.00,11.25,4000");
			Quotes("DELL","2024-03-05,50.00,51.00,49.00,50.50,700");
			Form1 form=StartChecked();
			// Save to: the folder chosen in the dialog is used, and kept.
			string saveTo=Path.Combine(folder,"saved");
			Directory.CreateDirectory(saveTo);
			Control panel=Find<Control>(form,"downloadDataePanel1");
			((FolderBrowserDialog)panel.GetType().GetField("folderBrowserDialog1",BindingFlags.NonPublic|BindingFlags.Instance).GetValue(panel)).SelectedPath=saveTo;
			WithDialog(delegate { ((Button)Find<Control>(form,"saveFileButtonEdit").Controls[0]).PerformClick(); },ClickOk);
			Assert.Equal(saveTo,Find<Control>(form,"saveFileButtonEdit").Text);
			// March 5 to 6 keeps two of MSFT's four rows, since March 4 and March 8 fall outside.
			Dates(form,new DateTime(2024,3,5),new DateTime(2024,3,6));
			string log=Download(form);
			Assert.StartsWith("Number of successful download = 2\r\nNumber of failed download = 0",log);
			Assert.Equal("Download done!",Find<Label>(form,"msgLabel").Text);
			ArrayList records=DayRecords(Path.Combine(saveTo,"USA","Tech","MSFT.day"));
			Assert.Equal(2,records.Count);
			// Prices are stored times 10000, and the value slot is 0.
			Assert.Equal(new uint[]{20240305,105000,122500,102500,120000,0,2000},(uint[])records[0]);
			Assert.Equal(new uint[]{20240306,120000,125000,117500,121000,0,3000},(uint[])records[1]);
			Assert.Single(DayRecords(Path.Combine(saveTo,"USA","Tech","DELL.day")));
			form.Close();
			// A new window reads the save folder back from the settings saved when the first
			// window closed.
			Assert.Equal(saveTo,Start(null).Property.downloadFileSavePath);
		}

		[Fact]
		public void DownloadsTodaysEndOfDayQuote()
		{
			Quotes("MSFT","2024-03-04,10.00,11.00,9.50,10.50,1000","2024-03-05,10.50,12.25,10.25,12.00,2000");
			Quotes("DELL","2024-03-05,50.00,51.00,49.00,50.50,700");
			Form1 form=StartChecked();
			// Server 1 is chosen first. Ticking the end-of-day box then forces index 0 and
			// disables both the server box and the start date.
			Find<ComboBox>(form,"quoteServerComboBoxEdit").SelectedIndex=1;
			Find<CheckBox>(form,"todayEODCheckEdit").Checked=true;
			Assert.True(form.Property.isTodayEODQuote);
			Assert.Equal(0,form.Property.downloadServerIndex);
			Assert.False(Find<ComboBox>(form,"quoteServerComboBoxEdit").Enabled);
			Assert.False(Find<Control>(form,"startDateEdit").Enabled);
			Download(form);
			// No dates are set, and MSFT's first record is its latest row, March 5.
			Assert.Equal(new uint[]{20240305,105000,122500,102500,120000,0,2000},(uint[])DayRecords(DayFile("MSFT"))[0]);
			Assert.Single(DayRecords(DayFile("DELL")));
		}

		[Fact]
		public void DownloadsMoreThanThreeYearsFromTheSecondServerInSlices()
		{
			string[] rows=new string[60];
			for(int i=0;i<rows.Length;i++)
			{
				// Sixty monthly rows from 2019-01-15, with volumes 1 to 60.
				rows[i]=new DateTime(2019,1,15).AddMonths(i).ToString("yyyy-MM-dd")+",1.00,2.00,0.50,1.50,"+(i+1);
			}
			Quotes("MSFT",rows);
			Quotes("DELL",rows[0]);
			Form1 form=StartChecked();
			Find<ComboBox>(form,"quoteServerComboBoxEdit").SelectedIndex=1;
			// June 10, 2019 to August 20, 2023 holds the rows from 2019-06-15, the sixth row with
			// volume 6, up to 2023-08-15, which makes 51 rows.
			Dates(form,new DateTime(2019,6,10),new DateTime(2023,8,20));
			string log=Download(form);
			// DELL has no row in the range: the download still succeeds, with an empty file.
			Assert.StartsWith("Number of successful download = 2\r\n",log);
			ArrayList records=DayRecords(DayFile("MSFT"));
			Assert.Equal(51,records.Count);
			for(int i=0;i<records.Count;i++)
			{
				uint[] record=(uint[])records[i];
				Assert.Equal(Convert.ToUInt32(new DateTime(2019,6,15).AddMonths(i).ToString("yyyyMMdd")),record[0]);
				Assert.Equal((uint)(i+6),record[6]);
			}
			Assert.Equal(new uint[]{20190615,10000,20000,5000,15000,0,6},(uint[])records[0]);
			Assert.Empty(DayRecords(DayFile("DELL")));

			// A start in January, past three years or ending three years on, loses neither end.
			Dates(form,new DateTime(2019,1,10),new DateTime(2023,8,20));
			// From January 10, 2019 the count becomes 56, adding the first five months. Ending on
			// December 20, 2022 instead gives 48 rows, from 2019-01-15 to 2022-12-15.
			Download(form);
			Assert.Equal(56,DayRecords(DayFile("MSFT")).Count);
			Dates(form,new DateTime(2019,1,10),new DateTime(2022,12,20));
			Download(form);
			Assert.Equal(48,DayRecords(DayFile("MSFT")).Count);
			Assert.Equal(20190115u,((uint[])DayRecords(DayFile("MSFT"))[0])[0]);
		}

		[Fact]
		public void CancelStopsAfterTheCurrentSymbol()
		{
			Quotes("MSFT","2024-03-05,10.50,12.25,10.25,12.00,2000");
			Quotes("DELL","2024-03-05,50.00,51.00,49.00,50.50,700");
			Form1 form=StartChecked();
			Dates(form,new DateTime(2024,3,1),new DateTime(2024,3,31));
			// The click on Cancel Dnld waits in the window's queue, as a user's click does, until
			// the run's own DoEvents takes it while the first symbol is under way.
			form.BeginInvoke(new MethodInvoker(Find<Button>(form,"cancelButton").PerformClick));
			string log=Download(form);
			Assert.Equal("Download canceled!",Find<Label>(form,"msgLabel").Text);
			// MSFT finishes and counts as a success, DELL is never fetched and gets no file, and
			// the Download button is usable again.
			Assert.StartsWith("Number of successful download = 1\r\nNumber of failed download = 0\r\n",log);
			Assert.Single(DayRecords(DayFile("MSFT")));
			Assert.False(File.Exists(DayFile("DELL")));
			Assert.True(Find<Button>(form,"downloadButton").Enabled);
		}

		[Fact]
		public void ViewQuoteDecodesTheDownloadedFile()
		{
			Quotes("MSFT","2024-03-04,10.00,11.00,9.50,10.50,1000","2024-03-05,10.50,12.25,10.25,12.00,2000");
			Quotes("DELL","2024-03-05,50.00,51.00,49.00,50.50,700");
			Form1 form=StartChecked();
			// Before any download, View shows a message that a download is needed.
			Assert.Contains("You need to download first",WithDialog(delegate { Click(form,"viewButton"); }));
			Dates(form,new DateTime(2024,3,1),new DateTime(2024,3,31));
			Download(form);
			// The lower-case entry finds MSFT. The window text starts with MSFT, then lists each
			// record with MM/dd/yyyy dates and four-decimal prices.
			Find<TextBox>(form,"viewSymbolEdit").Text="msft";
			string view=WithDialog(delegate { Click(form,"viewButton"); });
			Assert.StartsWith("MSFT\n03/04/2024\t10.0000\t11.0000\t9.5000\t10.5000\t1000\r\n03/05/2024\t10.5000\t12.2500\t10.2500\t12.0000\t2000\r\n",view);
			Find<TextBox>(form,"viewSymbolEdit").Text="IBM";
			Assert.Contains("No such symbol 'IBM'",WithDialog(delegate { Click(form,"viewButton"); }));
		}

		[Fact]
		public void ErrorLogListsTheFailedSymbols()
		{
			Quotes("MSFT","2024-03-05,10.50,12.25,10.25,12.00,2000");
			File.WriteAllText(list,"Name\tYahoo\tMSN\r\nMSFT\tMSFT\tMSFT\r\nBAD\tBAD\r\nNONE\tNONE\tNONE\r\n");
			Form1 form=StartChecked();
			Assert.Contains("No error!",WithDialog(delegate { Click(form,"viewErrorButton"); }));
			Dates(form,new DateTime(2024,3,1),new DateTime(2024,3,31));
			string log=Download(form);
			Assert.StartsWith("Number of successful download = 1\r\nNumber of failed download = 1\r\n",log);
			Assert.Contains(list+" line: 3 is not in a valid format!",log);
			Assert.Contains("download quote Error! NONE",log);
			string errors=WithDialog(delegate { Click(form,"viewErrorButton"); });
			Assert.Contains("NONE\tfailed to download",errors);
			// The error view lists NONE but not MSFT, which downloaded.
			Assert.DoesNotContain("MSFT",errors);
		}

		[Fact]
		public void TestPrintsTheLatestDatesOfEachServer()
		{
			// Rows dated 40 days ago and today. Test reports today as the latest date: in M/d/yyyy
			// for end of day, and as invariant d-MMM-yy for Yahoo's history.
			DateTime today=DateTime.Today;
			Quotes("MSFT",today.AddDays(-40).ToString("yyyy-MM-dd")+",1.00,2.00,0.50,1.50,10",
				today.ToString("yyyy-MM-dd")+",1.50,2.00,1.00,1.75,20");
			Form1 form=Start(null);
			Click(form,"testButton");
			string date=today.Month+"/"+today.Day+"/"+today.Year;
			Assert.StartsWith("Yahoo: lastest EOD: "+date+"\r\nYahoo: lastest historical: "
				+today.ToString("d-MMM-yy",System.Globalization.CultureInfo.InvariantCulture)+"\r\n",Log(form));
			Find<ComboBox>(form,"quoteServerComboBoxEdit").SelectedIndex=1;
			Click(form,"testButton");
			Assert.StartsWith("MSN: lastest historical: "+date+"\r\n",Log(form));
		}
	}
}
