using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasyTraderQuote.Tests
{
	/// <summary>
	/// Each test runs in a new working folder, where the program keeps its lists, data and
	/// settings, and drives the main window as a user does.
	/// </summary>
	public abstract class AppTest : IDisposable
	{
		protected string folder;
		private string oldFolder;

		protected AppTest()
		{
			oldFolder=Directory.GetCurrentDirectory();
			folder=Path.Combine(Path.GetTempPath(),"etq"+Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Directory.SetCurrentDirectory(folder);
		}

		public virtual void Dispose()
		{
			foreach(Form form in new ArrayList(Application.OpenForms))
			{
				form.Close();
			}
			Directory.SetCurrentDirectory(oldFolder);
			Directory.Delete(folder,true);
		}

		/// <summary>
		/// Saves the settings that Form1 restores, when given, then opens the main window.
		/// </summary>
		protected static Form1 Start(Action<Property> settings)
		{
			if(settings!=null)
			{
				Property property=new Property();
				settings(property);
				using(FileStream fs=new FileStream("EasyTraderQuote.settings",FileMode.Create))
				{
					new BinaryFormatter().Serialize(fs,property);
				}
			}
			Form1 form=new Form1();
			form.Show();
			Application.DoEvents();
			return form;
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			Control[] found=parent.Controls.Find(name,true);
			Assert.True(found.Length>0,name+" not in "+parent.Name+" disposed="+parent.IsDisposed+" controls="+parent.Controls.Count);
			return (T)found[0];
		}

		protected static void Click(Control parent, string name)
		{
			Find<Button>(parent,name).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Runs trigger; each window it opens, modal or not, is handed to onDialog, then closed
		/// unless onDialog gave it a result. Returns the texts that the windows hold.
		/// </summary>
		protected static string WithDialog(Action trigger, Action<Form> onDialog=null)
		{
			ArrayList seen=new ArrayList(Application.OpenForms);
			string texts=null;
			bool busy=false;
			void TakeNewForms()
			{
				foreach(Form form in new ArrayList(Application.OpenForms))
				{
					if(!busy && !seen.Contains(form) && form.Visible)
					{
						busy=true;
						seen.Add(form);
						texts+=Texts(form);
						if(onDialog!=null)
						{
							onDialog(form);
						}
						if(form.DialogResult==DialogResult.None)
						{
							form.Close();
						}
						busy=false;
					}
				}
			}
			System.Windows.Forms.Timer timer=new System.Windows.Forms.Timer();
			timer.Interval=50;
			timer.Tick+=delegate { TakeNewForms(); };
			timer.Start();
			trigger();
			timer.Stop();
			Application.DoEvents();
			TakeNewForms();
			Assert.True(texts!=null,"no window opened");
			return texts;
		}

		/// <summary>
		/// Chooses OK in a dialog such as the folder browser.
		/// </summary>
		protected static void ClickOk(Form dialog)
		{
			foreach(Control control in dialog.Controls)
			{
				if(control.Text=="OK")
				{
					((Button)control).PerformClick();
				}
			}
		}

		/// <summary>
		/// A control's text, its own string fields (a message box keeps its message there) and
		/// its children's texts.
		/// </summary>
		private static string Texts(Control control)
		{
			string texts=control.Text+"\n";
			foreach(FieldInfo field in control.GetType().GetFields(BindingFlags.NonPublic|BindingFlags.Instance))
			{
				if(field.FieldType==typeof(string))
				{
					texts+=field.GetValue(control)+"\n";
				}
			}
			foreach(Control child in control.Controls)
			{
				texts+=Texts(child);
			}
			return texts;
		}

		/// <summary>
		/// Raises a control's key or mouse event as the user's input does.
		/// </summary>
		protected static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method,BindingFlags.NonPublic|BindingFlags.Instance).Invoke(control,new object[]{e});
			Application.DoEvents();
		}

		/// <summary>
		/// The records of a .day file: date, open, high, low, close, value, volume.
		/// </summary>
		protected static ArrayList DayRecords(string path)
		{
			ArrayList records=new ArrayList();
			using(BinaryReader reader=new BinaryReader(File.OpenRead(path)))
			{
				Assert.Equal(0,reader.BaseStream.Length%40);
				while(reader.BaseStream.Position<reader.BaseStream.Length)
				{
					uint[] record=new uint[7];
					for(int i=0;i<7;i++)
					{
						record[i]=reader.ReadUInt32();
					}
					reader.ReadBytes(12);
					records.Add(record);
				}
			}
			return records;
		}
	}
}
