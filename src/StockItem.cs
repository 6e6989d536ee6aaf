// Both panels call ReadEasyTraderDayFile unqualified.
global using static EasyTraderQuote.StockItem;

using System;
using System.Collections;
using System.IO;

namespace EasyTraderQuote
{
	/// <summary>
	/// One day of quotes. Prices, volume and value are kept as text, as they are read.
	/// </summary>
	public class StockItem
	{
		public string symbol;
		public DateTime date;
		public string open;
		public string high;
		public string low;
		public string close;
		public string volume;
		public string preClose;
		public string val;

		/// <summary>
		/// Reads a .day file: 40-byte records of uint date (yyyyMMdd), open, high, low and close
		/// times 10000, value divided by 10000 and volume, then 12 reserved bytes. Each item takes
		/// the previous record's close as its pre-close, and the time 16:00.
		/// </summary>
		public static ArrayList ReadEasyTraderDayFile(string path, string symbol)
		{
			ArrayList list=new ArrayList();
			BinaryReader reader=new BinaryReader(new FileStream(path,FileMode.Open,FileAccess.Read));
			string preClose="";
			try
			{
				while(reader.BaseStream.Position+40<=reader.BaseStream.Length)
				{
					StockItem item=new StockItem();
					item.symbol=symbol;
					uint date=reader.ReadUInt32();
					item.date=new DateTime((int)(date/10000),(int)(date/100%100),(int)(date%100),16,0,0);
					item.open=PriceText(reader.ReadUInt32());
					item.high=PriceText(reader.ReadUInt32());
					item.low=PriceText(reader.ReadUInt32());
					item.close=PriceText(reader.ReadUInt32());
					item.val=Convert.ToString((ulong)reader.ReadUInt32()*10000);
					item.volume=Convert.ToString(reader.ReadUInt32());
					reader.ReadBytes(12);
					item.preClose=preClose;
					preClose=item.close;
					list.Add(item);
				}
			}
			finally
			{
				reader.Close();
			}
			return list;
		}

		private static string PriceText(uint price)
		{
			return ((decimal)price/10000).ToString("0.0000");
		}
	}
}
