// Stand-in for Infragistics.Win.UltraWinDock (not available from any registry): the dock manager keeps
// its panes by key; each pane's control sits in a plain docked panel (DockableWindow) with a caption,
// which the manager lays out, maximizes and restores.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }
	public enum ChildPaneStyle { Default, HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup }
	public enum PaneDoubleClickAction { Default, None, ToggleDockState, Maximize, MaximizeOnly, Close }
	public enum DockAreaLayoutStyle { FillContainer, ResizeAsPossible, ResizeContainer }

	/// <summary>What a pane allows (kept; panes of the stand-in cannot be dragged or floated).</summary>
	public class DockablePaneSettings
	{
		public DefaultableBoolean AllowClose = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDragging = DefaultableBoolean.Default;
		public DefaultableBoolean AllowFloating = DefaultableBoolean.Default;
		public DefaultableBoolean AllowMaximize = DefaultableBoolean.Default;
		public DefaultableBoolean AllowMinimize = DefaultableBoolean.Default;
		public DefaultableBoolean AllowPin = DefaultableBoolean.Default;
		public DefaultableBoolean ShowCaption = DefaultableBoolean.Default;
		public PaneDoubleClickAction DoubleClickAction = PaneDoubleClickAction.Default;
	}

	/// <summary>Base of panes.</summary>
	public abstract class DockablePaneBase : KeyedSubObjectBase
	{
		internal UltraDockManager m_Manager;
		internal DockAreaPane m_Area;
		private DockablePaneSettings m_Settings = new DockablePaneSettings();
		private DockablePaneSettings m_DefaultPaneSettings = new DockablePaneSettings();
		public string Text = "";
		public Size Size;

		public DockablePaneSettings Settings { get { return m_Settings; } }
		public DockablePaneSettings DefaultPaneSettings { get { return m_DefaultPaneSettings; } }
		public UltraDockManager Manager { get { return m_Manager; } }

		public virtual bool Maximized { get { return false; } set { } }
		public virtual void Activate() { }
		public virtual void Dock(bool activate) { }
		public virtual void Pin() { Dock(false); }
		public virtual void Close() { }
		public virtual void Show() { Dock(false); }
	}

	/// <summary>A pane that shows one control.</summary>
	public class DockableControlPane : DockablePaneBase
	{
		private Control m_Control;
		private bool m_Maximized;
		private bool m_Closed;
		public Rectangle OriginalControlBounds;
		public Size FlyoutSize;

		public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
		{
		}

		public DockableControlPane(string key, string text, Control control)
		{
			Key = key;
			Text = text;
			m_Control = control;
		}

		public Control Control { get { return m_Control; } set { m_Control = value; } }

		/// <summary>The panel the control sits in.</summary>
		internal Control Window
		{
			get { return m_Control == null ? null : (m_Control.Parent is DockableWindow ? m_Control.Parent : m_Control); }
		}

		public bool Closed { get { return m_Closed; } }
		public bool IsVisible { get { return !m_Closed && Window != null && Window.Visible; } }

		/// <summary>Shows only this pane in its dock area; false shows all panes of the area again.</summary>
		public override bool Maximized
		{
			get { return m_Maximized; }
			set
			{
				m_Maximized = value;
				if (m_Area != null)
				{
					if (value)
						foreach (DockablePaneBase p in m_Area.Panes)
							if (p != this && p is DockableControlPane)
								((DockableControlPane)p).m_Maximized = false;
					m_Area.Layout();
				}
			}
		}

		public override void Activate()
		{
			if (m_Closed)
				Show();
			if (m_Control != null)
				m_Control.Focus();
			if (m_Manager != null)
				m_Manager.m_ActivePane = this;
		}

		/// <summary>Docks the pane back into its area (it is shown).</summary>
		public override void Dock(bool activate)
		{
			m_Closed = false;
			if (m_Area != null)
				m_Area.Layout();
			if (activate)
				Activate();
		}

		public override void Close()
		{
			m_Closed = true;
			m_Maximized = false;
			if (m_Area != null)
				m_Area.Layout();
		}

	}

	public class DockablePanesCollection : KeyedSubObjectsCollectionBase<DockablePaneBase>
	{
		private DockAreaPane m_Area;

		internal DockablePanesCollection(DockAreaPane area)
		{
			m_Area = area;
		}

		public void AddRange(DockablePaneBase[] panes)
		{
			foreach (DockablePaneBase p in panes)
				AddItem(p);
		}

		protected override void OnAdded(DockablePaneBase item)
		{
			item.m_Area = m_Area;
			item.m_Manager = m_Area.m_Manager;
		}
	}

	/// <summary>A dock area (left, bottom, ...) holding panes.</summary>
	public class DockAreaPane : DockablePaneBase
	{
		private DockablePanesCollection m_Panes;
		private DockedLocation m_Location;
		public ChildPaneStyle ChildPaneStyle = ChildPaneStyle.Default;
		public Guid DockedBefore;
		public Size UnfilledSize;

		public DockAreaPane(DockedLocation location, Guid id)
		{
			m_Location = location;
			m_Panes = new DockablePanesCollection(this);
		}

		public DockAreaPane(DockedLocation location) : this(location, Guid.NewGuid())
		{
		}

		public DockedLocation DockedLocation { get { return m_Location; } }

		/// <summary>Shows all panes of the area.</summary>
		public override void Dock(bool activate)
		{
			foreach (DockablePaneBase p in m_Panes)
				p.Dock(false);
		}

		public override void Close()
		{
			foreach (DockablePaneBase p in m_Panes)
				p.Close();
		}
		public DockablePanesCollection Panes { get { return m_Panes; } }

		/// <summary>Lays out the windows of the panes: a maximized pane fills the area alone; otherwise
		/// the first shown pane fills and the others dock below it (horizontal split) or beside it.</summary>
		internal void Layout()
		{
			DockableControlPane max = null;
			List<DockableControlPane> shown = new List<DockableControlPane>();
			foreach (DockablePaneBase p in m_Panes)
			{
				DockableControlPane cp = p as DockableControlPane;
				if (cp == null || cp.Window == null)
					continue;
				if (cp.Maximized && !cp.Closed)
					max = cp;
				if (!cp.Closed)
					shown.Add(cp);
			}
			foreach (DockablePaneBase p in m_Panes)
			{
				DockableControlPane cp = p as DockableControlPane;
				if (cp == null || cp.Window == null)
					continue;
				Control w = cp.Window;
				bool visible = !cp.Closed && (max == null || max == cp);
				w.Visible = visible;
				if (!visible)
					continue;
				if (max == cp || shown.IndexOf(cp) == 0)
					w.Dock = DockStyle.Fill;
				else
				{
					bool vertical = ChildPaneStyle == ChildPaneStyle.VerticalSplit;
					w.Dock = vertical ? DockStyle.Right : DockStyle.Bottom;
					if (vertical && cp.Size.Width > 0)
						w.Width = Math.Max(w.Width, cp.Size.Width);
				}
				w.SendToBack();
			}
			if (shown.Count > 0 && (max != null ? max : shown[0]).Window != null)
				(max != null ? max : shown[0]).Window.BringToFront();
		}
	}

	public class DockAreasCollection : KeyedSubObjectsCollectionBase<DockAreaPane>
	{
		private UltraDockManager m_Manager;

		internal DockAreasCollection(UltraDockManager manager)
		{
			m_Manager = manager;
		}

		public void AddRange(DockAreaPane[] areas)
		{
			foreach (DockAreaPane a in areas)
				AddItem(a);
		}

		protected override void OnAdded(DockAreaPane item)
		{
			item.m_Manager = m_Manager;
			foreach (DockablePaneBase p in item.Panes)
				p.m_Manager = m_Manager;
		}
	}

	/// <summary>All control panes by key.</summary>
	public class DockableControlPanesCollection
	{
		private UltraDockManager m_Manager;

		internal DockableControlPanesCollection(UltraDockManager manager)
		{
			m_Manager = manager;
		}

		public DockableControlPane this[string key]
		{
			get
			{
				DockableControlPane p = m_Manager.PaneFromKey(key) as DockableControlPane;
				if (p == null)
					throw new ArgumentException("Key not found: '" + key + "'", "key");
				return p;
			}
		}

		public int Count { get { return m_Manager.AllControlPanes().Count; } }
	}

	/// <summary>The dock manager component.</summary>
	public class UltraDockManager : Component, ISupportInitialize
	{
		private DockAreasCollection m_DockAreas;
		private DockablePaneSettings m_DefaultPaneSettings = new DockablePaneSettings();
		private Control m_HostControl;
		internal DockableControlPane m_ActivePane;
		public DockAreaLayoutStyle LayoutStyle = DockAreaLayoutStyle.FillContainer;
		public bool ShowCloseButton = true;
		public bool ShowDisabledButtons = true;
		public bool ShowMaximizeButton;
		public bool ShowMinimizeButton;

		public UltraDockManager()
		{
			m_DockAreas = new DockAreasCollection(this);
		}

		public UltraDockManager(IContainer container) : this()
		{
			container.Add(this);
		}

		public DockAreasCollection DockAreas { get { return m_DockAreas; } }
		public DockablePaneSettings DefaultPaneSettings { get { return m_DefaultPaneSettings; } }
		public Control HostControl { get { return m_HostControl; } set { m_HostControl = value; } }
		public DockableControlPanesCollection ControlPanes { get { return new DockableControlPanesCollection(this); } }

		/// <summary>The pane last activated, or the one holding the focused control.</summary>
		public DockableControlPane ActivePane
		{
			get
			{
				foreach (DockableControlPane p in AllControlPanes())
					if (p.Control != null && p.Control.ContainsFocus)
						return p;
				return m_ActivePane;
			}
		}

		internal List<DockableControlPane> AllControlPanes()
		{
			List<DockableControlPane> l = new List<DockableControlPane>();
			foreach (DockAreaPane a in m_DockAreas)
				foreach (DockablePaneBase p in a.Panes)
					if (p is DockableControlPane)
						l.Add((DockableControlPane)p);
			return l;
		}

		/// <summary>The pane (dock area or control pane) with that key, or null.</summary>
		public DockablePaneBase PaneFromKey(string key)
		{
			foreach (DockAreaPane a in m_DockAreas)
			{
				if (a.Key == key)
					return a;
				foreach (DockablePaneBase p in a.Panes)
					if (p.Key == key)
						return p;
			}
			return null;
		}

		/// <summary>Gives each pane window a caption and lays out the areas.</summary>
		public void EndInit()
		{
			foreach (DockableControlPane p in AllControlPanes())
			{
				Control w = p.Window;
				if (p.Control == null || w == p.Control)
					continue;
				p.Control.Dock = DockStyle.Fill;
				if (p.m_Area.DefaultPaneSettings.ShowCaption != DefaultableBoolean.False && p.Settings.ShowCaption != DefaultableBoolean.False)
				{
					Label caption = new Label();
					caption.Text = p.Text;
					caption.Dock = DockStyle.Top;
					caption.Height = 18;
					caption.BackColor = SystemColors.InactiveCaption;
					caption.ForeColor = SystemColors.InactiveCaptionText;
					caption.TextAlign = ContentAlignment.MiddleLeft;
					w.Controls.Add(caption);
					p.Control.BringToFront();
				}
			}
			foreach (DockAreaPane a in m_DockAreas)
				a.Layout();
		}

		public void BeginInit()
		{
		}
	}

	/// <summary>The docked area panel on the host form (docked by the designer).</summary>
	public class WindowDockingArea : Panel
	{
		private UltraDockManager m_Owner;
		public UltraDockManager Owner { get { return m_Owner; } set { m_Owner = value; } }
	}

	/// <summary>The panel a pane's control sits in.</summary>
	public class DockableWindow : Panel
	{
		private UltraDockManager m_Owner;
		public UltraDockManager Owner { get { return m_Owner; } set { m_Owner = value; } }
	}

	/// <summary>Area of unpinned pane tabs (empty: panes of the stand-in stay pinned).</summary>
	public class UnpinnedTabArea : Control
	{
		private UltraDockManager m_Owner;
		public UltraDockManager Owner { get { return m_Owner; } set { m_Owner = value; } }
	}

	/// <summary>Fly-out area of unpinned panes (hidden: panes of the stand-in stay pinned).</summary>
	public class AutoHideControl : Control
	{
		private UltraDockManager m_Owner;
		public UltraDockManager Owner { get { return m_Owner; } set { m_Owner = value; } }

		public AutoHideControl()
		{
			Visible = false;
		}
	}
}
