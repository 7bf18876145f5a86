// Stand-in for Infragistics.Win.UltraWinProgressBar (not available from any registry): the progress
// bar as the Windows Forms ProgressBar.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	public enum ProgressBarStyle { Default, Continuous, Segmented, SegmentedPartial }

	public class UltraProgressBar : System.Windows.Forms.ProgressBar
	{
		private ProgressBarStyle m_Style = ProgressBarStyle.Default;
		private bool m_TextVisible = true;

		public new ProgressBarStyle Style
		{
			get { return m_Style; }
			set
			{
				m_Style = value;
				base.Style = value == ProgressBarStyle.Continuous ? System.Windows.Forms.ProgressBarStyle.Continuous : System.Windows.Forms.ProgressBarStyle.Blocks;
			}
		}

		/// <summary>Kept only; the Windows Forms bar shows no text.</summary>
		public bool TextVisible { get { return m_TextVisible; } set { m_TextVisible = value; } }
	}
}
