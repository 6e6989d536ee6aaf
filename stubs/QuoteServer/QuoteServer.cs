// Stand-in for the quote servers that EasyTraderQuote downloads from. It listens on 127.0.0.1 as
// the program's HTTP proxy, so the request line carries the full URL, and answers from a folder
// of <SYMBOL>.csv files (daily rows of date yyyy-MM-dd, open, high, low, close, volume) in the
// forms that the program parses. A symbol with no file gets 404.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuoteServer
{
	public class QuoteServer
	{
		private TcpListener listener;
		private string dataFolder;

		public QuoteServer(int port, string dataFolder)
		{
			this.dataFolder=dataFolder;
			listener=new TcpListener(IPAddress.Loopback,port);
			listener.Start();
		}

		/// <summary>
		/// The port listened on; a port of 0 given to the constructor picks a free one.
		/// </summary>
		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		public void Start()
		{
			Thread thread=new Thread(new ThreadStart(Run));
			thread.IsBackground=true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Stop();
		}

		public void Run()
		{
			try
			{
				while(true)
				{
					TcpClient client=listener.AcceptTcpClient();
					try
					{
						Answer(client.GetStream());
					}
					catch(IOException)
					{
					}
					client.Close();
				}
			}
			catch(SocketException)
			{
				// Stop ends the loop.
			}
		}

		private void Answer(NetworkStream stream)
		{
			StreamReader reader=new StreamReader(stream,Encoding.ASCII);
			string requestLine=reader.ReadLine();
			string header;
			while((header=reader.ReadLine())!=null && header.Length>0)
			{
			}
			string body=null;
			try
			{
				body=Quote(new Uri(requestLine.Split(' ')[1]));
			}
			catch(Exception)
			{
			}
			string status=body==null?"404 Not Found":"200 OK";
			byte[] content=Encoding.ASCII.GetBytes(body==null?"Not found":body);
			byte[] head=Encoding.ASCII.GetBytes("HTTP/1.1 "+status+"\r\nContent-Type: text/plain\r\nContent-Length: "+content.Length+"\r\nConnection: close\r\n\r\n");
			stream.Write(head,0,head.Length);
			stream.Write(content,0,content.Length);
			stream.Flush();
		}

		/// <summary>
		/// The answer to one URL, or null when there is none.
		/// </summary>
		public string Quote(Uri url)
		{
			Hashtable query=new Hashtable();
			foreach(string pair in url.Query.TrimStart('?').Split('&'))
			{
				string[] kv=pair.Split('=');
				query[kv[0]]=kv.Length>1?Uri.UnescapeDataString(kv[1]):"";
			}
			CultureInfo inv=CultureInfo.InvariantCulture;
			StringBuilder sb=new StringBuilder();
			if(url.Host=="ichart.finance.yahoo.com")
			{
				// Months are 0-based in a to c (start) and d to f (end).
				DateTime start=new DateTime(Number(query,"c"),Number(query,"a")+1,Number(query,"b"));
				DateTime end=new DateTime(Number(query,"f"),Number(query,"d")+1,Number(query,"e"));
				ArrayList rows=Rows((string)query["s"],start,end);
				sb.Append("Date,Open,High,Low,Close,Volume,Adj Close\n");
				for(int i=rows.Count-1;i>=0;i--)
				{
					string[] row=(string[])rows[i];
					sb.Append(Day(row).ToString("d-MMM-yy",inv)+","+row[1]+","+row[2]+","+row[3]+","+row[4]+","+row[5]+","+row[4]+"\n");
				}
				return sb.ToString();
			}
			if(url.Host=="finance.yahoo.com")
			{
				string symbol=(string)query["s"];
				ArrayList rows=Rows(symbol,DateTime.MinValue,DateTime.MaxValue);
				string[] last=(string[])rows[rows.Count-1];
				double change=rows.Count>1?Price(last[4])-Price(((string[])rows[rows.Count-2])[4]):0;
				return "\""+symbol.ToUpper()+"\","+last[4]+",\""+Day(last).ToString("M/d/yyyy",inv)+"\",\"4:00pm\","
					+change.ToString("+0.00;-0.00;0.00",inv)+","+last[1]+","+last[2]+","+last[3]+","+last[5]+"\r\n";
			}
			if(url.Host=="data.moneycentral.msn.com")
			{
				// From the first day of month C5 in year C6 to the last day of month C7 in year C8.
				DateTime start=new DateTime(Number(query,"C6"),Number(query,"C5"),1);
				DateTime end=new DateTime(Number(query,"C8"),Number(query,"C7"),1).AddMonths(1).AddDays(-1);
				// It supplies three years a request at most: a longer request loses its earliest rows.
				if(end.AddYears(-3)>=start)
				{
					start=end.AddYears(-3).AddDays(1);
				}
				ArrayList rows=Rows((string)query["Symbol"],start,end);
				sb.Append("Stock quote history\r\n"+((string)query["Symbol"]).ToUpper()+"\r\n"
					+start.ToString("M/d/yyyy",inv)+" - "+end.ToString("M/d/yyyy",inv)+"\r\n\r\nDaily\r\nDate,Open,High,Low,Close,Volume\r\n");
				for(int i=rows.Count-1;i>=0;i--)
				{
					string[] row=(string[])rows[i];
					sb.Append(Day(row).ToString("M/d/yyyy",inv)+","+row[1]+","+row[2]+","+row[3]+","+row[4]+","+row[5]+"\r\n");
				}
				return sb.ToString();
			}
			return null;
		}

		/// <summary>
		/// The symbol's rows from start to end, oldest first. A missing file throws.
		/// </summary>
		private ArrayList Rows(string symbol, DateTime start, DateTime end)
		{
			ArrayList rows=new ArrayList();
			foreach(string line in File.ReadAllLines(Path.Combine(dataFolder,symbol.ToUpper()+".csv")))
			{
				string[] row=line.Trim().Split(',');
				DateTime day;
				if(row.Length>=6 && DateTime.TryParseExact(row[0],"yyyy-MM-dd",CultureInfo.InvariantCulture,DateTimeStyles.None,out day)
					&& day>=start.Date && day<=end)
				{
					rows.Add(row);
				}
			}
			rows.Sort(new RowComparer());
			return rows;
		}

		private class RowComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return string.CompareOrdinal(((string[])x)[0],((string[])y)[0]);
			}
		}

		private static DateTime Day(string[] row)
		{
			return DateTime.ParseExact(row[0],"yyyy-MM-dd",CultureInfo.InvariantCulture);
		}

		private static double Price(string text)
		{
			return double.Parse(text,CultureInfo.InvariantCulture);
		}

		private static int Number(Hashtable query, string name)
		{
			return Convert.ToInt32((string)query[name]);
		}

		/// <summary>
		/// QuoteServer PORT DATA_FOLDER: serves until it is stopped.
		/// </summary>
		public static void Main(string[] args)
		{
			QuoteServer server=new QuoteServer(Convert.ToInt32(args[0]),args[1]);
			Console.WriteLine("Quote server stand-in on 127.0.0.1:"+server.Port+", data in "+args[1]);
			server.Run();
		}
	}
}
