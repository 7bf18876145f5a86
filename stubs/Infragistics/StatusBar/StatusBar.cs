// Stand-in for Infragistics.Win.UltraWinStatusBar (not available from any registry): the status bar as
// a Windows Forms StatusStrip whose panels (text, progress bar or hosted control) are reached by key.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum PanelSizingMode { Default, Fixed, Automatic, Spring, Adjustable }
	public enum PanelStyle { Default, Standard, Text, AutoStatusText, Button, StateButton, Control, ControlContainer, Date, Time, KeyState, Progress, ProgressBar, MarqueeProgressBar, Indeterminate, CursorPosition }
	public enum ViewStyle { Standard, Office2000, Office2003, Office2007, VisualStudio2005, XP, Office }

	/// <summary>Margins of the status bar.</summary>
	public class UIElementMargins
	{
		public int Left, Top, Right, Bottom;

		public UIElementMargins(int left, int top, int right, int bottom)
		{
			Left = left; Top = top; Right = right; Bottom = bottom;
		}
	}

	/// <summary>Range and value of a progress panel.</summary>
	public class ProgressBarInfo
	{
		private UltraStatusPanel m_Panel;
		private int m_Minimum, m_Maximum = 100, m_Value;
		/// <summary>
		/// Kept only: the progress item draws no label, where the Infragistics panel can show its
		/// progress text on the bar.
		/// </summary>
		public bool ShowLabel = true;

		internal ProgressBarInfo(UltraStatusPanel panel)
		{
			m_Panel = panel;
		}

		public int Minimum { get { return m_Minimum; } set { m_Minimum = value; m_Panel.Refresh(); } }
		public int Maximum { get { return m_Maximum; } set { m_Maximum = value; m_Panel.Refresh(); } }

		public int Value
		{
			get { return m_Value; }
			set { m_Value = Math.Max(m_Minimum, Math.Min(m_Maximum, value)); m_Panel.Refresh(); }
		}
	}

	/// <summary>Scrolling of a marquee panel's text (kept; the text does not scroll).</summary>
	public class MarqueeInfo
	{
		public int Delay;
		public int MarqueeScrollAmount;
	}

	/// <summary>A panel: a status label, a progress bar or a hosted control, depending on Style.</summary>
	public class UltraStatusPanel : KeyedSubObjectBase
	{
		internal UltraStatusBar m_Bar;
		private string m_Text = "";
		private bool m_Visible = true;
		private int m_Width = 100;
		private PanelSizingMode m_SizingMode = PanelSizingMode.Default;
		private PanelStyle m_Style = PanelStyle.Default;
		private Control m_Control;
		private Appearance m_Appearance;
		private ProgressBarInfo m_ProgressBarInfo;
		private ToolStripItem m_Item;
		private string m_ToolTipText = "";
		private MarqueeInfo m_MarqueeInfo = new MarqueeInfo();

		public UltraStatusPanel()
		{
			m_ProgressBarInfo = new ProgressBarInfo(this);
			Appearance = new Appearance();
		}

		public string Text { get { return m_Text; } set { m_Text = value == null ? "" : value; Refresh(); } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; Refresh(); } }
		public int Width { get { return m_Width; } set { m_Width = value; Refresh(); } }
		public PanelSizingMode SizingMode { get { return m_SizingMode; } set { m_SizingMode = value; Refresh(); } }
		public PanelStyle Style { get { return m_Style; } set { m_Style = value; Rebuild(); } }
		public Control Control { get { return m_Control; } set { m_Control = value; Rebuild(); } }
		public ProgressBarInfo ProgressBarInfo { get { return m_ProgressBarInfo; } }
		public MarqueeInfo MarqueeInfo { get { return m_MarqueeInfo; } }
		public string ToolTipText { get { return m_ToolTipText; } set { m_ToolTipText = value == null ? "" : value; Refresh(); } }

		public Appearance Appearance
		{
			get { return m_Appearance; }
			set
			{
				m_Appearance = value == null ? new Appearance() : value;
				m_Appearance.Changed += new EventHandler(AppearanceChanged);
				Refresh();
			}
		}

		private void AppearanceChanged(object sender, EventArgs e)
		{
			Refresh();
		}

		private bool IsProgress
		{
			get { return m_Style == PanelStyle.Progress || m_Style == PanelStyle.ProgressBar || m_Style == PanelStyle.MarqueeProgressBar || m_Style == PanelStyle.Indeterminate; }
		}

		internal ToolStripItem Item
		{
			get
			{
				if (m_Item == null)
				{
					if (IsProgress)
						m_Item = new ToolStripProgressBar();
					else if ((m_Style == PanelStyle.ControlContainer || m_Style == PanelStyle.Control) && m_Control != null)
						m_Item = new StatusControlHost(m_Control);
					else
						m_Item = new ToolStripStatusLabel();
					m_Item.Name = Key;
					m_Item.AutoSize = false;
					Refresh();
				}
				return m_Item;
			}
		}

		private void Rebuild()
		{
			if (m_Item == null)
				return;
			bool progress = m_Item is ToolStripProgressBar, host = m_Item is ToolStripControlHost;
			if (progress == IsProgress && host == ((m_Style == PanelStyle.ControlContainer || m_Style == PanelStyle.Control) && m_Control != null))
			{
				Refresh();
				return;
			}
			ToolStripItem old = m_Item;
			m_Item = null;
			if (m_Bar != null)
				m_Bar.ReplaceItem(old, Item);
		}

		internal void Refresh()
		{
			if (m_Item == null)
				return;
			m_Item.Visible = m_Visible;
			m_Item.AutoSize = m_SizingMode == PanelSizingMode.Automatic || m_SizingMode == PanelSizingMode.Default;
			if (!m_Item.AutoSize)
				m_Item.Size = new Size(m_Width, 17);
			m_Item.ToolTipText = m_ToolTipText;
			ToolStripStatusLabel l = m_Item as ToolStripStatusLabel;
			if (l != null)
			{
				l.Text = m_Text;
				l.Spring = m_SizingMode == PanelSizingMode.Spring;
				l.TextAlign = ContentAlignment.MiddleLeft;
				l.Image = m_Appearance.GetImage(m_Bar == null ? null : m_Bar.ImageList);
				if (!m_Appearance.ForeColor.IsEmpty)
					l.ForeColor = m_Appearance.ForeColor;
				l.BorderSides = ToolStripStatusLabelBorderSides.All;
				l.BorderStyle = Border3DStyle.SunkenOuter;
			}
			ToolStripProgressBar p = m_Item as ToolStripProgressBar;
			if (p != null)
			{
				p.Style = m_Style == PanelStyle.MarqueeProgressBar || m_Style == PanelStyle.Indeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
				p.Minimum = m_ProgressBarInfo.Minimum;
				p.Maximum = Math.Max(m_ProgressBarInfo.Minimum, m_ProgressBarInfo.Maximum);
				p.Value = Math.Max(p.Minimum, Math.Min(p.Maximum, m_ProgressBarInfo.Value));
			}
		}
	}

	/// <summary>Host of a control panel: the control fills the panel's bounds (the strip gives them
	/// the panel's width and the bar's usable height).</summary>
	internal class StatusControlHost : ToolStripControlHost
	{
		public StatusControlHost(Control c) : base(c)
		{
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			Fit();
		}

		internal void Fit()
		{
			if (Parent != null && Control.Bounds != Bounds)
				Control.Bounds = Bounds;
		}
	}

	/// <summary>Panels of the status bar by index or key (keys compare case-sensitively).</summary>
	public class StatusPanelsCollection : KeyedSubObjectsCollectionBase<UltraStatusPanel>
	{
		private UltraStatusBar m_Bar;

		internal StatusPanelsCollection(UltraStatusBar bar)
		{
			m_Bar = bar;
		}

		public UltraStatusPanel Add(string key)
		{
			UltraStatusPanel p = new UltraStatusPanel();
			p.Key = key;
			return AddItem(p);
		}

		public void AddRange(UltraStatusPanel[] panels)
		{
			foreach (UltraStatusPanel p in panels)
				AddItem(p);
		}

		protected override void OnAdded(UltraStatusPanel item)
		{
			item.m_Bar = m_Bar;
			m_Bar.Items.Add(item.Item);
		}

		protected override void OnRemoved(UltraStatusPanel item)
		{
			m_Bar.Items.Remove(item.Item);
		}
	}

	/// <summary>The status bar.</summary>
	public class UltraStatusBar : StatusStrip
	{
		private StatusPanelsCollection m_Panels;
		private Appearance m_Appearance = new Appearance();
		private ImageList m_ImageList;
		public ViewStyle ViewStyle = ViewStyle.Standard;
		public UIElementBorderStyle BorderStyle = UIElementBorderStyle.Default;
		/// <summary>
		/// ViewStyle, BorderStyle and InterPanelSpacing are stored only; the strip draws as if they
		/// were unset, unlike UltraStatusBar, which draws by them.
		/// </summary>
		public int InterPanelSpacing;

		public UltraStatusBar()
		{
			m_Panels = new StatusPanelsCollection(this);
			SizingGrip = false;
			Dock = DockStyle.Bottom;
		}

		public StatusPanelsCollection Panels { get { return m_Panels; } }

		public DefaultableBoolean SizeGripVisible
		{
			get { return SizingGrip ? DefaultableBoolean.True : DefaultableBoolean.False; }
			set { SizingGrip = value == DefaultableBoolean.True; }
		}

		/// <summary>
		/// Panels pick up a new list only at their next Refresh, not when it is set.
		/// </summary>
		public new ImageList ImageList { get { return m_ImageList; } set { m_ImageList = value; } }

		public Appearance Appearance
		{
			get { return m_Appearance; }
			set
			{
				m_Appearance = value == null ? new Appearance() : value;
				// Only BackColor is copied, once; later changes to this appearance, and its other
				// settings, never reach the strip.
				if (!m_Appearance.BackColor.IsEmpty)
					BackColor = m_Appearance.BackColor;
			}
		}

		/// <summary>Margins; kept as the strip's padding.</summary>
		public new UIElementMargins Padding
		{
			get { return new UIElementMargins(base.Padding.Left, base.Padding.Top, base.Padding.Right, base.Padding.Bottom); }
			set { base.Padding = new Padding(value.Left, value.Top, value.Right, value.Bottom); }
		}

		/// <summary>The form's scaling also widens the fixed panels, as it does the hosted controls.</summary>
		protected override void ScaleCore(float dx, float dy)
		{
			foreach (UltraStatusPanel p in m_Panels)
				if (p.SizingMode == PanelSizingMode.Fixed)
					p.Width = (int)Math.Round(p.Width * dx);
			base.ScaleCore(dx, dy);
			// Sizes a control sets itself while it scales go back to its panel's.
			foreach (ToolStripItem item in Items)
				if (item is StatusControlHost)
					((StatusControlHost)item).Fit();
		}

		internal void ReplaceItem(ToolStripItem old, ToolStripItem item)
		{
			int i = Items.IndexOf(old);
			if (i < 0)
				return;
			Items.RemoveAt(i);
			Items.Insert(i, item);
			if (!(old is ToolStripControlHost))
				old.Dispose();
		}
	}
}
