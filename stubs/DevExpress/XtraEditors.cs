// Stand-in for the DevExpress XtraEditors controls that EasyTraderQuote uses: each is a thin
// class over the matching Windows Forms control, with only the members the program calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines
	{
		Ellipsis,
		Combo
	}

	public enum TextEditStyles
	{
		Standard,
		DisableTextEditor
	}

	public class EditorButton
	{
		public ButtonPredefines Kind;

		public EditorButton() : this(ButtonPredefines.Ellipsis)
		{
		}

		public EditorButton(ButtonPredefines kind)
		{
			Kind=kind;
		}
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public EditorButton Button;

		public ButtonPressedEventArgs(EditorButton button)
		{
			Button=button;
		}
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType
	{
		None,
		RegEx
	}

	public class MaskProperties
	{
		public string EditMask="";
		public MaskType MaskType=MaskType.None;
	}
}

namespace DevExpress.XtraEditors
{
	/// <summary>
	/// The settings object behind each editor's Properties. Buttons are kept as given.
	/// </summary>
	public class EditProperties : ISupportInitialize
	{
		public ArrayList Buttons=new ArrayList();
		public bool UseCtrlIncrement=true;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class TextEditProperties : EditProperties
	{
		private TextBox owner;
		public MaskProperties MaskData=new MaskProperties();

		public TextEditProperties(TextBox owner)
		{
			this.owner=owner;
		}

		public CharacterCasing CharacterCasing
		{
			get { return owner.CharacterCasing; }
			set { owner.CharacterCasing=value; }
		}

		public bool ReadOnly
		{
			get { return owner.ReadOnly; }
			set { owner.ReadOnly=value; }
		}
	}

	public class ComboBoxEditProperties : EditProperties
	{
		private ComboBox owner;
		public bool AutoComplete=true;

		public ComboBoxEditProperties(ComboBox owner)
		{
			this.owner=owner;
		}

		public ComboBox.ObjectCollection Items
		{
			get { return owner.Items; }
		}

		public TextEditStyles TextEditStyle
		{
			get { return owner.DropDownStyle==ComboBoxStyle.DropDownList?TextEditStyles.DisableTextEditor:TextEditStyles.Standard; }
			set { owner.DropDownStyle=value==TextEditStyles.DisableTextEditor?ComboBoxStyle.DropDownList:ComboBoxStyle.DropDown; }
		}

		/// <summary>
		/// A read-only box takes no choice from the user; code can still set SelectedIndex.
		/// </summary>
		public bool ReadOnly
		{
			// Here read-only disables the box, which greys it out. A DevExpress editor set
			// ReadOnly stays enabled and focusable and only refuses edits.
			get { return !owner.Enabled; }
			set { owner.Enabled=!value; }
		}
	}

	public class CheckEditProperties : EditProperties
	{
		private CheckBox owner;

		public CheckEditProperties(CheckBox owner)
		{
			this.owner=owner;
		}

		public string Caption
		{
			get { return owner.Text; }
			set { owner.Text=value; }
		}
	}

	public class ProgressBarProperties : EditProperties
	{
		private ProgressBar owner;

		public ProgressBarProperties(ProgressBar owner)
		{
			this.owner=owner;
		}

		public int Minimum
		{
			get { return owner.Minimum; }
			set { owner.Minimum=value; }
		}

		public int Maximum
		{
			get { return owner.Maximum; }
			set { owner.Maximum=value; }
		}
	}

	public class SimpleButton : Button
	{
		public DevExpress.Utils.ViewStyle Style;
	}

	public class TextEdit : TextBox
	{
		private TextEditProperties properties;
		private string acceptedText="";
		public event EventHandler EditValueChanged;

		public TextEdit()
		{
			properties=new TextEditProperties(this);
		}

		public TextEditProperties Properties
		{
			get { return properties; }
		}

		public object EditValue
		{
			get { return Text; }
			set { Text=Convert.ToString(value); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// A RegEx mask refuses text that does not match it whole, and the last accepted text
			// comes back. Empty text passes, so that a box can be cleared and typed again.
			if(properties!=null && properties.MaskData.MaskType==MaskType.RegEx && Text.Length>0
				&& !Regex.IsMatch(Text,"^(?:"+properties.MaskData.EditMask+")$"))
			{
				// DevExpress's RegEx mask lets the user type a partial entry that can still grow
				// into a match. This one reverts any keystroke that leaves the text unmatched, so
				// a pattern such as \d{4} refuses the first typed digit.
				Text=acceptedText;
				SelectionStart=Text.Length;
				return;
			}
			acceptedText=Text;
			base.OnTextChanged(e);
			if(EditValueChanged!=null)
			{
				EditValueChanged(this,e);
			}
		}
	}

	/// <summary>
	/// A text box with a button at its right end that raises ButtonClick.
	/// </summary>
	public class ButtonEdit : TextEdit
	{
		/// <summary>
		/// One fixed "..." button is shown whatever Properties.Buttons holds. DevExpress ButtonEdit
		/// draws one button for each entry there.
		/// </summary>
		private Button button=new Button();
		public event ButtonPressedEventHandler ButtonClick;

		public ButtonEdit()
		{
			button.Text="...";
			button.Width=22;
			button.Dock=DockStyle.Right;
			button.Cursor=Cursors.Default;
			button.Click+=new EventHandler(button_Click);
			Controls.Add(button);
		}

		private void button_Click(object sender, EventArgs e)
		{
			if(ButtonClick!=null)
			{
				EditorButton editorButton=Properties.Buttons.Count>0?(EditorButton)Properties.Buttons[0]:null;
				ButtonClick(this,new ButtonPressedEventArgs(editorButton));
			}
		}
	}

	public class ComboBoxEdit : ComboBox
	{
		private ComboBoxEditProperties properties;

		public ComboBoxEdit()
		{
			properties=new ComboBoxEditProperties(this);
		}

		public ComboBoxEditProperties Properties
		{
			get { return properties; }
		}

		public object EditValue
		{
			get { return SelectedItem; }
			// A value not in Items gives index -1 and clears the selection. DevExpress
			// ComboBoxEdit keeps and shows such a value.
			set { SelectedIndex=Items.IndexOf(value); }
		}
	}

	public class CheckEdit : CheckBox
	{
		private CheckEditProperties properties;

		public CheckEdit()
		{
			properties=new CheckEditProperties(this);
		}

		public CheckEditProperties Properties
		{
			get { return properties; }
		}

		public object EditValue
		{
			get { return Checked; }
			set { Checked=Convert.ToBoolean(value); }
		}
	}

	public class ProgressBarControl : ProgressBar
	{
		private ProgressBarProperties properties;

		public ProgressBarControl()
		{
			properties=new ProgressBarProperties(this);
		}

		public ProgressBarProperties Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Kept within Minimum and Maximum.
		/// </summary>
		public int Position
		{
			get { return Value; }
			set { Value=Math.Max(Minimum,Math.Min(Maximum,value)); }
		}
	}

	public class DateEdit : DateTimePicker
	{
		private EditProperties properties=new EditProperties();

		public DateEdit()
		{
			Format=DateTimePickerFormat.Short;
		}

		public EditProperties Properties
		{
			get { return properties; }
		}

		public object EditValue
		{
			get { return Value; }
			set { Value=Convert.ToDateTime(value); }
		}

		public System.DateTime DateTime
		{
			get { return Value; }
			set { Value=value; }
		}
	}

	public class TimeEdit : DateEdit
	{
		public TimeEdit()
		{
			Format=DateTimePickerFormat.Time;
			ShowUpDown=true;
		}
	}
}
