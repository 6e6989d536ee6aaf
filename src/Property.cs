using System;
using System.Collections;
using System.IO;

namespace EasyTraderQuote
{
	/// <summary>
	/// The settings that both panels share. Form1 restores it at start and saves it at close.
	/// </summary>
	[Serializable]
	public class Property
	{
		public string inputPath=Directory.GetCurrentDirectory();
		public string outputPath=Directory.GetCurrentDirectory();
		// 0 is the EasyTrader format and 1 the TXT format, as in the panel's combo boxes.
		public int convertInputFormat=1;
		public int convertOutputFormat=0;
		public string symbolMapPath="";
		public bool isUseSymbolMap=false;
		public TxtFormatProperty inputTxtFormat=new TxtFormatProperty();
		public TxtFormatProperty outputTxtFormat=new TxtFormatProperty();
		public string downloadFileSavePath=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"data";
		public int downloadServerIndex=0;
		public bool isTodayEODQuote=false;
		// Full paths of the checked symbol lists and folders; only the keys are read.
		public Hashtable checkedSymbolLists=new Hashtable();
	}

	/// <summary>
	/// One text format, as TxtFormatForm sets it.
	/// </summary>
	[Serializable]
	public class TxtFormatProperty
	{
		public bool isSingleFile=false;
		public int numFields=6;
		public int skipLines=0;
		public string fileExt="TXT";
		// Field codes are the items of the field order combos: 0 Date, 1 Time, 2 Open, 3 High,
		// 4 Low, 5 Close, 6 Volume, 7 Pre Close, 8 Value, 9 Symbol, 10 Skip.
		public int[] fieldOrder=new int[]{0,2,3,4,5,6,7,8,10,10,10,10};
		public string dateFormat="yyyyMMdd";
		public string timeFormat="HHmm";
		public char delimiter='\t';
		public bool isSymbolInFileName=true;
		public int symbolLineInFile=0;
		public int skipFirstCharInSymbol=0;
		public int skipLastCharInSymbol=0;
	}
}
