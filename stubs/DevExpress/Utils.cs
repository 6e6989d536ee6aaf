// Stand-in for the DevExpress.Utils style types: a ViewStyle keeps the values it is given.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
	[Flags]
	public enum StyleOptions
	{
		None=0,
		UseBackColor=1,
		UseForeColor=2,
		UseFont=4,
		DisableAppearanceHideSelection=8
	}

	public enum HorzAlignment
	{
		Default,
		Near,
		Center,
		Far
	}

	public enum VertAlignment
	{
		Default,
		Top,
		Center,
		Bottom
	}

	public class ViewStyle
	{
		public string Name;
		public Font Font;
		public StyleOptions Options;
		public HorzAlignment HAlignment;
		public VertAlignment VAlignment;
		public Color BackColor;
		public Color ForeColor;

		public ViewStyle(string name, string parentName, Font font, string baseName, StyleOptions options, bool option1, bool option2, bool option3, HorzAlignment hAlignment, VertAlignment vAlignment, Image image, Color backColor, Color foreColor)
		{
			Name=name;
			Font=font;
			Options=options;
			HAlignment=hAlignment;
			VAlignment=vAlignment;
			BackColor=backColor;
			ForeColor=foreColor;
		}
	}
}
