// Stand-in for Infragistics.Win.Misc (not available from any registry): label, button and group box
// as the Windows Forms controls that do the same work, showing their Appearance.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public enum GroupBoxBorderStyle { Default, Rectangular3D, RectangularInset, Rounded, Rounded2, RectangularSolid, Header, None }

	/// <summary>A label showing an appearance (colours, alignment, image by index of ImageList).</summary>
	public class UltraLabel : Label
	{
		private Appearance m_Appearance;
		private ImageList m_ImageList;
		private bool m_WrapText = true;
		private Color m_BorderColor = Color.Empty;

		public UltraLabel()
		{
			Appearance = new Appearance();
		}

		public Appearance Appearance
		{
			get { return m_Appearance; }
			set
			{
				if (m_Appearance != null)
					m_Appearance.Changed -= new EventHandler(AppearanceChanged);
				m_Appearance = value == null ? new Appearance() : value;
				m_Appearance.Changed += new EventHandler(AppearanceChanged);
				AppearanceChanged(this, EventArgs.Empty);
			}
		}

		public new ImageList ImageList
		{
			get { return m_ImageList; }
			set { m_ImageList = value; AppearanceChanged(this, EventArgs.Empty); }
		}

		public bool WrapText
		{
			get { return m_WrapText; }
			set { m_WrapText = value; }
		}

		public new Color BorderColor
		{
			get { return m_BorderColor; }
			set { m_BorderColor = value; }
		}

		private void AppearanceChanged(object sender, EventArgs e)
		{
			AppearanceHelper.Apply(m_Appearance, this, m_ImageList);
		}
	}

	/// <summary>A push button showing an appearance.</summary>
	public class UltraButton : Button
	{
		private Appearance m_Appearance;
		private ImageList m_ImageList;
		private bool m_SupportThemes = true;

		public UltraButton()
		{
			Appearance = new Appearance();
		}

		public Appearance Appearance
		{
			get { return m_Appearance; }
			set
			{
				if (m_Appearance != null)
					m_Appearance.Changed -= new EventHandler(AppearanceChanged);
				m_Appearance = value == null ? new Appearance() : value;
				m_Appearance.Changed += new EventHandler(AppearanceChanged);
				AppearanceChanged(this, EventArgs.Empty);
			}
		}

		public new ImageList ImageList
		{
			get { return m_ImageList; }
			set { m_ImageList = value; AppearanceChanged(this, EventArgs.Empty); }
		}

		public bool SupportThemes
		{
			get { return m_SupportThemes; }
			set { m_SupportThemes = value; }
		}

		private void AppearanceChanged(object sender, EventArgs e)
		{
			AppearanceHelper.Apply(m_Appearance, this, m_ImageList);
		}
	}

	/// <summary>A group box showing an appearance.</summary>
	public class UltraGroupBox : GroupBox
	{
		private Appearance m_Appearance;
		private GroupBoxBorderStyle m_BorderStyle = GroupBoxBorderStyle.Default;
		private bool m_SupportThemes = true;

		public UltraGroupBox()
		{
			Appearance = new Appearance();
		}

		public Appearance Appearance
		{
			get { return m_Appearance; }
			set
			{
				if (m_Appearance != null)
					m_Appearance.Changed -= new EventHandler(AppearanceChanged);
				m_Appearance = value == null ? new Appearance() : value;
				m_Appearance.Changed += new EventHandler(AppearanceChanged);
				AppearanceChanged(this, EventArgs.Empty);
			}
		}

		public GroupBoxBorderStyle BorderStyle
		{
			get { return m_BorderStyle; }
			set { m_BorderStyle = value; }
		}

		public bool SupportThemes
		{
			get { return m_SupportThemes; }
			set { m_SupportThemes = value; }
		}

		private void AppearanceChanged(object sender, EventArgs e)
		{
			AppearanceHelper.Apply(m_Appearance, this, null);
		}
	}
}
