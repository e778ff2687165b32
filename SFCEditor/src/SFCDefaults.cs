/*
 * Holds chart layout defaults (cell size, overall width, action block name, type and time widths,
 * vertical spacing and the selected name) and maps them to short XML attributes. Each attribute
 * carries a DefaultValue so the serializer can omit values equal to that default. Setting
 * __CellWidth overwrites both cell dimensions, so a non-square height only survives if
 * __CellHeight is set after __CellWidth.
 */
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

namespace SFCEditor
{
	/// <summary>
	/// Summary description for SFCDefaults.
	/// </summary>
	public partial class SFCDefaults
	{
		internal Size				CellSize;
		[XmlAttribute("S")][DefaultValue("")]		public string Selected;
		private int		width;
		private	int		abnwidth,	abtypewidth,	abtimewidth;
		private int		vspacing;
		ArrayList	Elements;

		[XmlAttribute("CW")][DefaultValue(SFCEditorControl.DefaultCellSize)]	public int __CellWidth
		{	//	make cell size consistent, allow serialize/deserialize
			get {return CellSize.Width; }
			set 
			{
				CellSize.Width	= value;
				CellSize.Height	= value;
			}
		}

		[XmlAttribute("CH")][DefaultValue(0)]	public int __CellHeight
		{	//	used to determine the default for CellHeight
			// A square cell reports 0, the declared default, so only CW is written; e.g. a 24 by
			// 24 cell gives CH 0, while 24 by 30 gives CH 30.
			get {return (CellSize.Height==CellSize.Width) ? 0 : CellSize.Height;}
			set {CellSize.Height = value;}
		}

		[XmlAttribute("W")][DefaultValue(0)]	public int Width
		{
			get {return width;}
			set {width=value;}
		}

		[XmlAttribute("ABNW")][DefaultValue(SFCEditorControl.DefaultABNameWidth)]	public int ABNWidth
		{
			get {return abnwidth;}
			set {abnwidth=value;}
		}

		[XmlAttribute("TypeW")][DefaultValue(SFCEditorControl.DefaultABQualifierTypeWidth)]	public int ABTypeWidth
		{
			get {return abtypewidth;}
			set {abtypewidth=value;}
		}

		[XmlAttribute("TimeW")][DefaultValue(SFCEditorControl.DefaultABQualifierTimeWidth)]	public int ABTimeWidth
		{
			get {return abtimewidth;}
			set {abtimewidth=value;}
		}

		[XmlAttribute("V")][DefaultValue(SFCEditorControl.DefaultVerticalSpacing)]	public int VSpacing
		{
			get {return vspacing;}
			set {vspacing=value;}
		}


		/// <summary>
		/// The element list is kept in Elements before the SetBest calls run, which go from width
		/// through the three action block widths to vertical spacing.
		/// </summary>
		internal void SetBestDefaults(ArrayList elements)
		{
			Elements	= elements;
			SetBestWidthDefault();
			SetBestABNWidthDefault();
			SetBestABTypeWidthDefault();
			SetBestABTimeWidthDefault();
			SetBestVSpacingDefault();
		}
	}
}
