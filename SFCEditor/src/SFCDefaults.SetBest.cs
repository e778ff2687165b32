using System.Collections;
using System.Drawing;

namespace SFCEditor
{
	/// <summary>
	/// Second half of SFCDefaults: the starting values and the SetBest methods. Each SetBest
	/// method takes the most common value in Elements, so that the elements which match it can
	/// leave the attribute out of the XML. They run before SerializingOut is set, so the element
	/// getters still return raw values.
	/// </summary>
	public partial class SFCDefaults
	{
		/// <summary>
		/// Starts at the [DefaultValue]s, because an attribute left out on save leaves the field as
		/// constructed when the XML is read back. Width alone starts at the default element width:
		/// it is written whenever it is not 0, and elements read from ST, which carries no sizes,
		/// take their width from it.
		/// </summary>
		public SFCDefaults()
		{
			CellSize = new Size(SFCEditorControl.DefaultCellSize, SFCEditorControl.DefaultCellSize);
			width = SFCEditorControl.DefaultElementWidth;
			abnwidth = SFCEditorControl.DefaultABNameWidth;
			abtypewidth = SFCEditorControl.DefaultABQualifierTypeWidth;
			abtimewidth = SFCEditorControl.DefaultABQualifierTimeWidth;
			vspacing = SFCEditorControl.DefaultVerticalSpacing;
		}

		/// <summary>
		/// Returns the value counted most often, the first one reached on a tie, or fallback when
		/// nothing was counted.
		/// </summary>
		private static int MostCommon(ArrayList values, int fallback)
		{
			Hashtable counts = new Hashtable();
			int best = fallback;
			int bestCount = 0;
			foreach (int v in values)
			{
				int count = (counts.ContainsKey(v) ? (int)counts[v] : 0) + 1;
				counts[v] = count;
				if (count > bestCount)
				{
					best = v;
					bestCount = count;
				}
			}
			return best;
		}

		/// <summary>
		/// Width of steps and transitions.
		/// </summary>
		private void SetBestWidthDefault()
		{
			ArrayList values = new ArrayList();
			foreach (SFCElement el in Elements)
			{
				if (el is SFCStep || el is SFCTransition)
				{
					values.Add(el.Rect.Width);
				}
			}
			width = MostCommon(values, 0);
		}

		/// <summary>
		/// The action-block column widths are kept by the steps; 0 there means "use the default"
		/// and is not counted.
		/// </summary>
		private void SetBestABNWidthDefault()
		{
			ArrayList values = new ArrayList();
			foreach (SFCElement el in Elements)
			{
				if (el is SFCStep && ((SFCStep)el).ABNameWidth != 0)
				{
					values.Add(((SFCStep)el).ABNameWidth);
				}
			}
			abnwidth = MostCommon(values, SFCEditorControl.DefaultABNameWidth);
		}

		private void SetBestABTypeWidthDefault()
		{
			ArrayList values = new ArrayList();
			foreach (SFCElement el in Elements)
			{
				if (el is SFCStep && ((SFCStep)el).QualifierTypeWidth != 0)
				{
					values.Add(((SFCStep)el).QualifierTypeWidth);
				}
			}
			abtypewidth = MostCommon(values, SFCEditorControl.DefaultABQualifierTypeWidth);
		}

		private void SetBestABTimeWidthDefault()
		{
			ArrayList values = new ArrayList();
			foreach (SFCElement el in Elements)
			{
				if (el is SFCStep && ((SFCStep)el).QualifierTimeWidth != 0)
				{
					values.Add(((SFCStep)el).QualifierTimeWidth);
				}
			}
			abtimewidth = MostCommon(values, SFCEditorControl.DefaultABQualifierTimeWidth);
		}

		/// <summary>
		/// The gap is measured top to top, as SFCElement.Y compares it: the element's Y minus the
		/// Y of its first input. Only elements below a first input that is saved with them are
		/// counted, as only those can leave Y out; convergences always write their Y.
		/// </summary>
		private void SetBestVSpacingDefault()
		{
			ArrayList values = new ArrayList();
			foreach (SFCElement el in Elements)
			{
				if (el.FirstInput != null && !el.Convergence && Elements.Contains(el.FirstInput) &&
					el.Rect.Y > el.FirstInput.Rect.Y)
				{
					values.Add(el.Rect.Y - el.FirstInput.Rect.Y);
				}
			}
			vspacing = MostCommon(values, SFCEditorControl.DefaultVerticalSpacing);
		}
	}
}
