/*
 * Drives the Convert tab end to end. Each test writes quote files into its own in folder, starts
 * the main window from saved settings that name the input and output folders and formats, and
 * switches to the second tab. It then clicks Convert and checks the log, the .day records read
 * back by DayRecords, or the lines of the written text files. StartConvert must run before Log or
 * any search in panel, since it sets that field. Later steps change form.Property directly or
 * through the panel's combo boxes and dialogs, then click Convert again on the same window, so
 * files from earlier steps can still be in the out folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EasyTraderQuote.Tests
{
	/// <summary>
	/// The Convert panel on input and output folders of each test's own, with the Property set
	/// as the dialogs set it and the Convert button clicked.
	/// </summary>
	public class ConvertTests : AppTest
	{
		/// <summary>
		/// Both folders sit under the test's working folder, and the constructor creates them
		/// empty, so the file count on the input button covers only the files a test writes.
		/// </summary>
		private string input;
		private string output;
		/// <summary>
		/// Set by StartConvert and null until then.
		/// </summary>
		private ConvertPanel panel;

		public ConvertTests()
		{
			input=Path.Combine(folder,"in");
			output=Path.Combine(folder,"out");
			Directory.CreateDirectory(input);
			Directory.CreateDirectory(output);
		}

		/// <summary>
		/// The format numbers are the ones the convert combo boxes use: the tests write .day files
		/// with output 0, write text with output 1, and read .day files with input 0.
		/// </summary>
		private Form1 StartConvert(int inputFormat, int outputFormat)
		{
			Form1 form=Start(delegate(Property property)
			{
				property.inputPath=input;
				property.outputPath=output;
				property.convertInputFormat=inputFormat;
				property.convertOutputFormat=outputFormat;
			});
			// Tab index 1 holds the Convert panel, and the panel is looked up only after this
			// selection and DoEvents.
			Find<TabControl>(form,"tabControl1").SelectedIndex=1;
			Application.DoEvents();
			panel=Find<ConvertPanel>(form,"convertPanel1");
			return form;
		}

		/// <summary>
		/// form is not used here: the log box is searched inside panel.
		/// </summary>
		private string Log(Form1 form)
		{
			return Find<RichTextBox>(panel,"richTextBox1").Text;
		}

		/// <summary>
		/// Writes records in the layout that DayRecords reads: each uint as four little-endian
		/// bytes, then 12 zero bytes, so seven values make a 40-byte record.
		/// </summary>
		private static void WriteDay(string path, params uint[][] records)
		{
			using(BinaryWriter writer=new BinaryWriter(File.Create(path)))
			{
				foreach(uint[] record in records)
				{
					foreach(uint value in record)
					{
						writer.Write(value);
					}
					writer.Write(new byte[12]);
				}
			}
		}

		[Fact]
		public void ConvertsTxtToEt()
		{
			// Tab-separated date, open, high, low, close and volume. The asserts show prices
			// stored times 10000, so 10.5 becomes 105000 and 10.75 becomes 107500, with 0 in the
			// value slot.
			File.WriteAllText(Path.Combine(input,"ABC.TXT"),"20240102\t10.5\t11\t10\t10.75\t1000\n20240103\t10.75\t12.5\t10.5\t12\t2500\n");
			File.WriteAllText(Path.Combine(input,"XYZ.TXT"),"20240102\t1\t2\t0.5\t1.5\t7\n");
			Form1 form=StartConvert(1,0);
			// The input button shows the folder followed by a count of 2 for the two files written
			// above.
			Assert.Equal(input+"(2 files)",Find<Control>(form,"inputPathButton").Text);
			Click(form,"convertButton");
			Assert.StartsWith("Work Done!  2 files converted sucessfully.  0 files failed.",Log(form));
			Assert.Equal(new uint[]{20240102,105000,110000,100000,107500,0,1000},(uint[])DayRecords(Path.Combine(output,"ABC.day"))[0]);
			Assert.Equal(new uint[]{20240103,107500,125000,105000,120000,0,2500},(uint[])DayRecords(Path.Combine(output,"ABC.day"))[1]);
			// Each input file gets its own .day file, named after the input file.
			Assert.Single(DayRecords(Path.Combine(output,"XYZ.day")));
		}

		[Fact]
		public void ConvertsOneTxtFileOfSeveralSecuritiesToEtPerSecurity()
		{
			// A single comma-separated file holds rows of two securities, with the symbol in the
			// first column and an eighth number at the end of each row.
			File.WriteAllText(Path.Combine(input,"ALL.TXT"),"AAA,20240102,10,11,9,10.5,100,123456789\nAAA,20240103,10,11,9,10.5,100,0\nBBB,20240102,1,2,1,2,5,0\n");
			Form1 form=StartConvert(1,0);
			TxtFormatProperty format=form.Property.inputTxtFormat;
			format.isSingleFile=true;
			format.isSymbolInFileName=false;
			format.delimiter=',';
			format.numFields=8;
			format.fieldOrder=new int[]{9,0,2,3,4,5,6,8,10,10,10,10};
			Click(form,"convertButton");
			// The eighth column's 123456789 lands in the value slot as 12346, which is
			// 123456789/10000 rounded, while the prices are scaled by 10000 as before.
			Assert.Equal(new uint[]{20240102,100000,110000,90000,105000,12346,100},(uint[])DayRecords(Path.Combine(output,"AAA.day"))[0]);
			Assert.Equal(2,DayRecords(Path.Combine(output,"AAA.day")).Count);
			Assert.Single(DayRecords(Path.Combine(output,"BBB.day")));
			// Rows go to files named after their own symbols, so no file takes the input file's
			// name.
			Assert.False(File.Exists(Path.Combine(output,"ALL.day")));

			// A trim of the written symbols still keeps each security's rows in one file, and a
			// text file's symbol line heads it once.
			form.Property.outputTxtFormat.skipFirstCharInSymbol=1;
			Click(form,"convertButton");
			Assert.Equal(2,DayRecords(Path.Combine(output,"AA.day")).Count);
			// Index 1 switches the output to text. The expected rows hold date, open, high, low,
			// close and volume as they were read, without the symbol or the eighth column.
			Find<ComboBox>(form,"outputComboBox").SelectedIndex=1;
			form.Property.outputTxtFormat.skipLines=1;
			form.Property.outputTxtFormat.symbolLineInFile=1;
			Click(form,"convertButton");
			Assert.Equal(new string[]{"AA","20240102\t10\t11\t9\t10.5\t100","20240103\t10\t11\t9\t10.5\t100"},File.ReadAllLines(Path.Combine(output,"AA.TXT")));
		}

		/// <summary>
		/// The expected lines show what these five columns hold: symbol, date, time, open and
		/// close, separated by commas.
		/// </summary>
		private static void CommaDateTimeSymbol(TxtFormatProperty format)
		{
			format.delimiter=',';
			format.dateFormat="MM/dd/yyyy";
			format.timeFormat="HH:mm";
			format.fileExt="csv";
			format.numFields=5;
			format.fieldOrder=new int[]{9,0,1,2,5,10,10,10,10,10,10,10};
		}

		[Fact]
		public void ConvertsTxtToATxtFilePerInputFile()
		{
			// skipLines 1 drops the header row. With yyMMdd dates and HHmm times, 240402 and 0930
			// are written as 04/02/2024 and 09:30.
			File.WriteAllText(Path.Combine(input,"ABC.TXT"),"Date\tTime\tOpen\n240402\t0930\t10.5\t11\t10\t10.75\t1000\n240403\t1600\t1\t2\t1\t2\t5\n");
			Form1 form=StartConvert(1,1);
			form.Property.inputTxtFormat.skipLines=1;
			form.Property.inputTxtFormat.numFields=7;
			form.Property.inputTxtFormat.dateFormat="yyMMdd";
			form.Property.inputTxtFormat.timeFormat="HHmm";
			form.Property.inputTxtFormat.fieldOrder=new int[]{0,1,2,3,4,5,6,10,10,10,10,10};
			CommaDateTimeSymbol(form.Property.outputTxtFormat);
			// Two header lines, the second the symbol, head the file once.
			form.Property.outputTxtFormat.skipLines=2;
			form.Property.outputTxtFormat.symbolLineInFile=2;
			Click(form,"convertButton");
			Assert.StartsWith("Work Done!  1 files converted sucessfully.  0 files failed.",Log(form));
			// The expected file has an empty first line, the symbol line, and then one row per
			// input row, each with its time kept from the input.
			Assert.Equal(new string[]{"","ABC","ABC,04/02/2024,09:30,10.5,10.75","ABC,04/03/2024,16:00,1,2"},File.ReadAllLines(Path.Combine(output,"ABC.csv")));
		}

		[Fact]
		public void ConvertsTxtToOneOutputFile()
		{
			File.WriteAllText(Path.Combine(input,"ABC.TXT"),"20240402\t10.5\t11\t10\t10.75\t1000\n");
			File.WriteAllText(Path.Combine(input,"XYZ.TXT"),"20240403\t1\t2\t0.5\t1.5\t7\n");
			Form1 form=StartConvert(1,1);
			CommaDateTimeSymbol(form.Property.outputTxtFormat);
			form.Property.outputTxtFormat.isSingleFile=true;
			Click(form,"convertButton");
			Assert.StartsWith("Work Done!  2 files converted sucessfully.  0 files failed.",Log(form));
			string[] lines=File.ReadAllLines(Path.Combine(output,"Output.csv"));
			Array.Sort(lines);
			// Rows from both inputs go into one Output.csv, with 16:00 written where the input has
			// no time. The lines are sorted so the assert does not depend on the order in which
			// the files are read.
			Assert.Equal(new string[]{"ABC,04/02/2024,16:00,10.5,10.75","XYZ,04/03/2024,16:00,1,1.5"},lines);
		}

		[Fact]
		public void ConvertsEtToTxtFilePerSymbolAndToOneFile()
		{
			// The first record carries 12 in the value slot and the second carries 0, and prices
			// are stored times 10000.
			WriteDay(Path.Combine(input,"ABC.day"),new uint[]{20240102,105000,110000,100000,107500,12,1000},new uint[]{20240103,107500,125000,105000,120000,0,2500});
			Form1 form=StartConvert(0,1);
			form.Property.outputTxtFormat.numFields=9;
			form.Property.outputTxtFormat.fieldOrder=new int[]{9,0,2,3,4,5,6,7,8,10,10,10};
			Click(form,"convertButton");
			Assert.StartsWith("Work Done!  1 files converted sucessfully.  0 files failed.",Log(form));
			// Prices come back with four decimals and the symbol comes from the file name. The
			// eighth column is empty on the first row and 10.7500, the first row's close, on the
			// second. The ninth column is 120000 where the value slot held 12, and 0 where it held
			// 0.
			Assert.Equal(new string[]{"ABC\t20240102\t10.5000\t11.0000\t10.0000\t10.7500\t1000\t\t120000",
				"ABC\t20240103\t10.7500\t12.5000\t10.5000\t12.0000\t2500\t10.7500\t0"},File.ReadAllLines(Path.Combine(output,"ABC.TXT")));

			// With isSingleFile set, the two rows from ABC and the one from XYZ all go into
			// Output.TXT, three lines in all.
			form.Property.outputTxtFormat.isSingleFile=true;
			WriteDay(Path.Combine(input,"XYZ.day"),new uint[]{20240102,10000,20000,5000,15000,0,7});
			Click(form,"convertButton");
			Assert.StartsWith("Work Done!  2 files converted sucessfully.  0 files failed.",Log(form));
			Assert.Equal(3,File.ReadAllLines(Path.Combine(output,"Output.TXT")).Length);
			Assert.Contains("XYZ\t20240102\t1.0000\t2.0000\t0.5000\t1.5000\t7\t\t0",File.ReadAllLines(Path.Combine(output,"Output.TXT")));

			// ET input with ET output is refused with a message box instead of a run.
			Find<ComboBox>(form,"outputComboBox").SelectedIndex=0;
			Assert.Contains("No need to convert!",WithDialog(delegate { Click(form,"convertButton"); }));
		}

		[Fact]
		public void SymbolMapRenamesTheSymbolsAndAnInvalidMapIsRefused()
		{
			// The map has a header line, then a tab-separated pair of symbols, and the file's
			// symbol is renamed to the pair's second column.
			File.WriteAllText(Path.Combine(input,"abc.TXT"),"20240102\t10.5\t11\t10\t10.75\t1000\n");
			string map=Path.Combine(folder,"map.txt");
			File.WriteAllText(map,"From\tTo\nABC\txyz\n");
			Form1 form=StartConvert(1,0);
			form.Property.symbolMapPath=map;
			// Ticking the box sets isUseSymbolMap on the Property that the window shares.
			Find<CheckBox>(form,"symbolMapCheckEdit").Checked=true;
			Assert.True(form.Property.isUseSymbolMap);
			Click(form,"convertButton");
			Assert.Single(DayRecords(Path.Combine(output,"XYZ.day")));

			// A row with one column makes the map invalid. The run stops before writing anything,
			// as the empty output folder shows.
			File.WriteAllText(map,"From\tTo\nABC\n");
			File.Delete(Path.Combine(output,"XYZ.day"));
			Assert.Contains("Symbol map file is invalid!",WithDialog(delegate { Click(form,"convertButton"); }));
			Assert.Empty(Directory.GetFiles(output));
		}

		[Fact]
		public void ARowThatFailsToConvertCountsItsFileAsFailed()
		{
			File.WriteAllText(Path.Combine(input,"ABC.TXT"),"20240102\t10.5\t11\t10\t10.75\t1000\n");
			// The letters in the date make this row fail to parse, so this whole file is counted
			// as failed.
			File.WriteAllText(Path.Combine(input,"BAD.TXT"),"2024XX02\t10.5\t11\t10\t10.75\t1000\n");
			Form1 form=StartConvert(1,0);
			Click(form,"convertButton");
			// The log's first line holds the counts, and the next line starts with the exception's
			// type name.
			string[] log=Log(form).Split(new string[]{"\r\n"},StringSplitOptions.None);
			Assert.Equal("Work Done!  1 files converted sucessfully.  1 files failed.",log[0]);
			Assert.StartsWith("System.FormatException",log[1]);
		}

		[Fact]
		public void FormatDialogShowsTheExampleAndSetsTheProperty()
		{
			// Comma-separated date, time and four numbers. After the dialog, the record holds 10
			// as low, 10.75 as close and 1000 as volume, with 0 for open and high and the 9
			// dropped.
			File.WriteAllText(Path.Combine(input,"ABC.TXT"),"01/02/2024,09:30:15,9,10,10.75,1000\n");
			Form1 form=StartConvert(1,0);
			TxtFormatProperty format=form.Property.inputTxtFormat;
			WithDialog(delegate { Click(form,"inputTxtFormatButton"); },delegate(Form dialog)
			{
				RichTextBox shown=Find<RichTextBox>(dialog,"exampleRichTextBox");
				// The example box starts from a fixed sample quote, not from the input file.
				Assert.StartsWith("20050406\t24.4700\t24.9400\t24.4500\t24.6700\t78020200\r\n",shown.Text);
				// Each change redraws the example: commas, MM/DD/YYYY dates, and 16:00:00 where
				// the sample has no time.
				Find<ComboBox>(dialog,"delimiterComboBox").SelectedIndex=0;
				Find<ComboBox>(dialog,"dateFormatComboBox").SelectedItem="MM/DD/YYYY";
				Find<ComboBox>(dialog,"timeFormatComboBox").SelectedItem="HH:MM:SS";
				Find<ComboBox>(dialog,"comboBoxEdit2").SelectedIndex=1;
				Find<ComboBox>(dialog,"comboBoxEdit3").SelectedIndex=7;
				Assert.StartsWith("04/06/2005,16:00:00,,24.4500,24.6700,78020200\r\n04/07/2005,16:00:00,24.6700,",shown.Text);

				// A letter is refused by the mask, more than 12 fields by the handler.
				TextBox fields=Find<TextBox>(dialog,"numFieldsTextEdit");
				fields.Text="7x";
				// The box keeps its earlier 6, and the rejected 13 also leaves numFields at 6.
				Assert.Equal("6",fields.Text);
				Assert.Contains("Maximum number is 12",WithDialog(delegate { fields.Text="13"; }));
				Assert.Equal(6,format.numFields);
				// The symbol line must fall within the skipped lines.
				Find<RadioButton>(dialog,"fileSymbolRadioButton").Checked=true;
				Assert.Contains("Symbol line number can not be greater than skip line number!",WithDialog(delegate { Find<TextBox>(dialog,"fileSymbolTextBox").Text="2"; }));
				// The refused line number leaves symbolLineInFile at 0, and choosing the
				// file-symbol option has already turned isSymbolInFileName off.
				Assert.Equal(0,format.symbolLineInFile);
				Assert.False(format.isSymbolInFileName);
				Find<RadioButton>(dialog,"fileNameSymbolRadioButton").Checked=true;
				// A lone "-", let through by the trims' masks, keeps the trims.
				Find<TextBox>(dialog,"fileNameSymbolSkipTextEdit").Text="-";
				Find<TextBox>(dialog,"fileNameSymbolSkipLastTextEdit").Text="-";
				Assert.Equal(0,format.skipFirstCharInSymbol+format.skipLastCharInSymbol);
				// Ended as the user ends it, with its own Close button.
				Find<Button>(dialog,"closeButton").PerformClick();
			});
			// After Close the choices are on the Property: the combo text MM/DD/YYYY is stored as
			// the .NET pattern MM/dd/yyyy, and HH:MM:SS as HH:mm:ss.
			Assert.Equal(',',format.delimiter);
			Assert.Equal("MM/dd/yyyy",format.dateFormat);
			Assert.Equal("HH:mm:ss",format.timeFormat);
			Assert.Equal(new int[]{0,1,7,4,5,6,7,8,10,10,10,10},format.fieldOrder);
			// The main window takes input again, and converts with the new format.
			Assert.True(form.Enabled);
			Click(form,"convertButton");
			Assert.StartsWith("Work Done!  1 files converted sucessfully.  0 files failed.",Log(form));
			// The new field order places the file's columns as described at the top of this test.
			Assert.Equal(new uint[]{20240102,0,0,100000,107500,0,1000},(uint[])DayRecords(Path.Combine(output,"ABC.day"))[0]);
		}

		[Fact]
		public void OutputFormatDialogSetsTheOutputFormatAndLeavesTrimsToTheSymbolMap()
		{
			// No input files are needed, since only the dialog's effect on the two formats is
			// checked.
			Form1 form=StartConvert(1,1);
			Find<CheckBox>(panel,"symbolMapCheckEdit").Checked=true;
			WithDialog(delegate { Click(panel,"outputTxtFormatButton"); },delegate(Form dialog)
			{
				// With the symbol map on, the symbol trim boxes are disabled.
				Assert.False(Find<Control>(dialog,"fileNameSymbolSkipTextEdit").Enabled);
				// The dialog is not closed here, so WithDialog closes it, and the edits made
				// before that are still kept.
				Find<TextBox>(dialog,"fileExTextEdit").Text="csv";
				Find<CheckBox>(dialog,"singleFileCheckBox").Checked=true;
			});
			Assert.Equal("csv",form.Property.outputTxtFormat.fileExt);
			Assert.True(form.Property.outputTxtFormat.isSingleFile);
			// The input format keeps its TXT extension, which shows that the dialog edited only
			// the output format.
			Assert.Equal("TXT",form.Property.inputTxtFormat.fileExt);
		}

		[Fact]
		public void EtFormatSetupShowsTheRecordLayout()
		{
			Form1 form=StartConvert(0,1);
			// With ET input the button is relabelled, and it opens a description of the record
			// layout instead of the text format dialog.
			Assert.Equal("ET Format Setup",Find<Control>(form,"inputTxtFormatButton").Text);
			Assert.Contains("40-byte record",WithDialog(delegate { Click(form,"inputTxtFormatButton"); }));
		}

		[Fact]
		public void OutputFolderRefusesTheInputFolder()
		{
			// Input and output point to the same folder, so choosing OK in the folder browser
			// brings up a warning.
			Form1 form=Start(delegate(Property property) { property.inputPath=input; property.outputPath=input; });
			Find<TabControl>(form,"tabControl1").SelectedIndex=1;
			Application.DoEvents();
			Control outputPath=Find<Control>(form,"outputPathButton");
			// The browse button is the first child control of the path button edit.
			string texts=WithDialog(delegate { ((Button)outputPath.Controls[0]).PerformClick(); },ClickOk);
			Assert.Contains("Output directory can not be the same as input directory",texts);
		}

		[Fact]
		public void AnInputFolderThatIsGoneFallsBackToTheRoot()
		{
			// The saved input path does not exist, so the button shows the drive root followed by
			// a count in parentheses.
			Form1 form=Start(delegate(Property property) { property.inputPath=Path.Combine(folder,"gone"); });
			Assert.StartsWith(Path.GetPathRoot(folder)+"(",Find<Control>(form,"inputPathButton").Text);
		}
	}
}
