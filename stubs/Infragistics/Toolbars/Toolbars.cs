// Stand-in for Infragistics.Win.UltraWinToolbars (not available from any registry). The toolbars
// manager keeps root tools (shared properties) and their instances on toolbars and menus, shows the
// main menu bar as a MenuStrip and the other toolbars as ToolStrips on its DockWithinContainer, pops up
// menus and hosted controls, and raises ToolClick when a tool is clicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText, DefaultForToolType }
	public enum DropDownArrowStyle { Default, None, Standard, Segmented, DoubleChevron }
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }
	public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007 }

	/// <summary>The small image of a tool.</summary>
	public class AppearancesSmall
	{
		private SharedProps m_Owner;
		private Appearance m_Appearance;

		internal AppearancesSmall(SharedProps owner)
		{
			m_Owner = owner;
		}

		public Appearance Appearance
		{
			get
			{
				if (m_Appearance == null)
					Appearance = new Appearance();
				return m_Appearance;
			}
			set
			{
				m_Appearance = value;
				if (value != null)
					value.Changed += new EventHandler(m_Owner.OnAppearanceChanged);
				m_Owner.Changed();
			}
		}
	}

	/// <summary>Properties shared by all instances of a tool.</summary>
	public class SharedProps
	{
		internal ToolBase m_Tool;
		private string m_Caption;
		private string m_Category = "";
		private bool m_Enabled = true;
		private bool m_Visible = true;
		private string m_ToolTipText = "";
		private ToolDisplayStyle m_DisplayStyle = ToolDisplayStyle.Default;
		private AppearancesSmall m_AppearancesSmall;
		public int Width;
		public bool AllowMultipleInstances = true;

		internal SharedProps(ToolBase tool)
		{
			m_Tool = tool;
			m_AppearancesSmall = new AppearancesSmall(this);
		}

		internal void Changed()
		{
			if (m_Tool.Manager != null)
				m_Tool.Manager.RefreshTool(m_Tool.Key);
		}

		internal void OnAppearanceChanged(object sender, EventArgs e)
		{
			Changed();
		}

		public string Caption { get { return m_Caption == null ? m_Tool.Key : m_Caption; } set { m_Caption = value; Changed(); } }
		public string Category { get { return m_Category; } set { m_Category = value == null ? "" : value; } }
		public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; Changed(); } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; Changed(); } }
		public string ToolTipText { get { return m_ToolTipText; } set { m_ToolTipText = value == null ? "" : value; Changed(); } }
		public ToolDisplayStyle DisplayStyle { get { return m_DisplayStyle; } set { m_DisplayStyle = value; Changed(); } }
		public AppearancesSmall AppearancesSmall { get { return m_AppearancesSmall; } }
	}

	/// <summary>Properties of one instance of a tool.</summary>
	public class InstanceProps
	{
		public bool IsFirstInGroup;
		public bool RecentlyUsed = true;
	}

	/// <summary>Base of the tools. An instance on a toolbar or menu shares the props of the root tool of the same key.</summary>
	public abstract class ToolBase : KeyedSubObjectBase
	{
		internal UltraToolbarsManager m_Manager;
		internal ToolsCollectionBase m_Owner;
		private SharedProps m_SharedProps;
		private InstanceProps m_InstanceProps = new InstanceProps();
		internal List<ToolStripItem> m_Items = new List<ToolStripItem>();

		protected ToolBase(string key)
		{
			Key = key;
			m_SharedProps = new SharedProps(this);
		}

		internal UltraToolbarsManager Manager
		{
			get
			{
				if (m_Manager != null)
					return m_Manager;
				return m_Owner == null ? null : m_Owner.Manager;
			}
		}

		/// <summary>The root tool in the manager's Tools (this one if it is the root).</summary>
		internal ToolBase Root
		{
			get
			{
				UltraToolbarsManager m = Manager;
				if (m == null || m.Tools.Contains(this) || !m.Tools.Exists(Key))
					return this;
				return m.Tools[Key];
			}
		}

		public SharedProps SharedProps { get { return Root == this ? m_SharedProps : Root.SharedProps; } }
		public InstanceProps InstanceProps { get { return m_InstanceProps; } }
		public UltraToolbarsManager ToolbarsManager { get { return Manager; } }
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	/// <summary>A button that stays pressed; within an option set only one is checked.</summary>
	public class StateButtonTool : ToolBase
	{
		private bool m_Checked;
		private string m_OptionSetKey;

		public StateButtonTool(string key) : this(key, "")
		{
		}

		public StateButtonTool(string key, string optionSetKey) : base(key)
		{
			m_OptionSetKey = optionSetKey;
		}

		public bool Checked
		{
			get { return ((StateButtonTool)Root).m_Checked; }
			set
			{
				StateButtonTool root = (StateButtonTool)Root;
				if (root.m_Checked == value)
					return;
				root.m_Checked = value;
				UltraToolbarsManager m = Manager;
				if (m != null)
				{
					if (value)
						foreach (OptionSet os in m.OptionSets)
							if (os.Tools.Exists(Key))
								foreach (ToolBase t in os.Tools)
									if (t.Key != Key && t.Root is StateButtonTool)
										((StateButtonTool)t.Root).Checked = false;
					m.RefreshTool(Key);
					m.OnToolValueChanged(root);
				}
			}
		}

		public OptionSet OptionSet
		{
			get
			{
				UltraToolbarsManager m = Manager;
				if (m != null)
					foreach (OptionSet os in m.OptionSets)
						if (os.Tools.Exists(Key) || os.Key == m_OptionSetKey)
							return os;
				return null;
			}
		}
	}

	/// <summary>A menu of tools.</summary>
	public class PopupMenuTool : ToolBase
	{
		private ToolsCollection m_Tools;

		public PopupMenuTool(string key) : base(key)
		{
			m_Tools = new ToolsCollection(null, this);
		}

		public ToolsCollection Tools { get { return m_Tools; } }

		/// <summary>Shows the menu at the mouse position.</summary>
		public void ShowPopup()
		{
			if (Manager != null)
				Manager.BuildMenu((PopupMenuTool)Root).Show(Cursor.Position);
		}
	}

	/// <summary>Base of tools that pop up a control.</summary>
	public abstract class PopupControlContainerToolBase : ToolBase
	{
		private Control m_Control;
		private ToolStripDropDown m_DropDown;
		/// <summary>
		/// DropDownArrowStyle is never read, and BuildToolbars shows this tool as a plain
		/// ToolStripButton with no arrow. Infragistics draws a drop-down arrow next to such a tool.
		/// </summary>
		public DropDownArrowStyle DropDownArrowStyle = DropDownArrowStyle.Default;

		protected PopupControlContainerToolBase(string key) : base(key)
		{
		}

		public Control Control
		{
			get { return ((PopupControlContainerToolBase)Root).m_Control != null || Root == this ? ((PopupControlContainerToolBase)Root).m_Control : m_Control; }
			set { m_Control = value; }
		}

		/// <summary>Shows the control in a drop-down below the tool.</summary>
		public void ShowPopup()
		{
			Control c = Control;
			if (c == null)
				return;
			PopupControlContainerToolBase root = (PopupControlContainerToolBase)Root;
			if (root.m_DropDown == null)
			{
				root.m_DropDown = new ToolStripDropDown();
				root.m_DropDown.Padding = Padding.Empty;
			}
			if (root.m_DropDown.Items.Count == 0 || ((ToolStripControlHost)root.m_DropDown.Items[0]).Control != c)
			{
				root.m_DropDown.Items.Clear();
				c.Visible = true;
				ToolStripControlHost host = new ToolStripControlHost(c);
				host.AutoSize = false;
				host.Size = c.Size;
				root.m_DropDown.Items.Add(host);
			}
			ToolStripItem at = null;
			foreach (ToolBase t in Manager == null ? new List<ToolBase>() : Manager.Instances(Key))
				foreach (ToolStripItem item in t.m_Items)
					if (item.Visible && item.Owner != null && item.Owner.Visible)
						at = item;
			if (at != null)
				root.m_DropDown.Show(at.Owner, new Point(at.Bounds.Left, at.Bounds.Bottom));
			else
				root.m_DropDown.Show(Cursor.Position);
		}

		public bool IsOpen
		{
			get
			{
				PopupControlContainerToolBase root = (PopupControlContainerToolBase)Root;
				return root.m_DropDown != null && root.m_DropDown.Visible;
			}
		}

		public void ClosePopup()
		{
			PopupControlContainerToolBase root = (PopupControlContainerToolBase)Root;
			if (root.m_DropDown != null)
				root.m_DropDown.Close();
		}
	}

	public class PopupControlContainerTool : PopupControlContainerToolBase
	{
		public PopupControlContainerTool(string key) : base(key)
		{
		}
	}

	/// <summary>A tool hosting a control on the toolbar.</summary>
	public class ControlContainerTool : ToolBase
	{
		private Control m_Control;

		public ControlContainerTool(string key) : base(key)
		{
		}

		public Control Control
		{
			get { return Root != this && ((ControlContainerTool)Root).m_Control != null ? ((ControlContainerTool)Root).m_Control : m_Control; }
			set { m_Control = value; }
		}
	}

	/// <summary>Tools by index or key.</summary>
	public class ToolsCollectionBase : KeyedSubObjectsCollectionBase<ToolBase>
	{
		internal UltraToolbarsManager m_Manager;
		internal object m_Parent;

		internal ToolsCollectionBase(UltraToolbarsManager manager, object parent)
		{
			m_Manager = manager;
			m_Parent = parent;
		}

		internal UltraToolbarsManager Manager
		{
			get
			{
				if (m_Manager != null) return m_Manager;
				if (m_Parent is ToolBase) return ((ToolBase)m_Parent).Manager;
				if (m_Parent is UltraToolbar) return ((UltraToolbar)m_Parent).m_Manager;
				if (m_Parent is OptionSet) return ((OptionSet)m_Parent).m_Manager;
				return null;
			}
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase t in tools)
				AddItem(t);
		}

		public ToolBase Add(ToolBase tool)
		{
			return AddItem(tool);
		}

		protected override void OnAdded(ToolBase item)
		{
			item.m_Owner = this;
			if (m_Manager != null)
				item.m_Manager = m_Manager;
		}
	}

	public class ToolsCollection : ToolsCollectionBase
	{
		internal ToolsCollection(UltraToolbarsManager manager, object parent) : base(manager, parent)
		{
		}

		public UltraToolbarsManager ToolbarsManager { get { return Manager; } }

		/// <summary>Adds instances of the root tools of these keys.</summary>
		public void AddToolRange(string[] keys)
		{
			UltraToolbarsManager m = Manager;
			foreach (string key in keys)
			{
				ToolBase root = m.Tools[key];
				ToolBase inst = (ToolBase)Activator.CreateInstance(root.GetType(), new object[] { key });
				AddItem(inst);
			}
		}
	}

	/// <summary>A toolbar.</summary>
	public class UltraToolbar : KeyedSubObjectBase
	{
		internal UltraToolbarsManager m_Manager;
		private ToolsCollection m_Tools;
		public int DockedColumn;
		public int DockedRow;
		public string Text = "";
		public bool IsMainMenuBar;
		/// <summary>
		/// FloatingSize is never read, and no toolbar floats here. All visible toolbars are stacked
		/// at the top by DockedRow and DockedColumn, while Infragistics lets toolbars float and
		/// dock on any side.
		/// </summary>
		public Size FloatingSize;
		public bool Visible = true;

		public UltraToolbar(string key)
		{
			Key = key;
			m_Tools = new ToolsCollection(null, this);
		}

		public ToolsCollection Tools { get { return m_Tools; } }
	}

	public class UltraToolbarsCollection : KeyedSubObjectsCollectionBase<UltraToolbar>
	{
		private UltraToolbarsManager m_Manager;

		internal UltraToolbarsCollection(UltraToolbarsManager manager)
		{
			m_Manager = manager;
		}

		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar t in toolbars)
				AddItem(t);
		}

		protected override void OnAdded(UltraToolbar item)
		{
			item.m_Manager = m_Manager;
		}
	}

	/// <summary>A set of state buttons of which only one is checked.</summary>
	public class OptionSet : KeyedSubObjectBase
	{
		internal UltraToolbarsManager m_Manager;
		private ToolsCollection m_Tools;
		public bool AllowAllUp = true;

		public OptionSet(string key)
		{
			Key = key;
			m_Tools = new ToolsCollection(null, this);
		}

		public ToolsCollection Tools { get { return m_Tools; } }

		public ToolBase SelectedTool
		{
			get
			{
				foreach (ToolBase t in m_Tools)
					if (t.Root is StateButtonTool && ((StateButtonTool)t.Root).Checked)
						return t.Root;
				return null;
			}
		}
	}

	public class OptionSetsCollection : KeyedSubObjectsCollectionBase<OptionSet>
	{
		private UltraToolbarsManager m_Manager;

		internal OptionSetsCollection(UltraToolbarsManager manager)
		{
			m_Manager = manager;
		}

		public OptionSet Add(OptionSet optionSet)
		{
			return AddItem(optionSet);
		}

		public OptionSet Add(string key)
		{
			return AddItem(new OptionSet(key));
		}

		protected override void OnAdded(OptionSet item)
		{
			item.m_Manager = m_Manager;
		}
	}

	/// <summary>What the user may do with the toolbars (kept; the stand-in's toolbars are fixed).</summary>
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDockBottom = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDockLeft = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDockRight = DefaultableBoolean.Default;
		public DefaultableBoolean AllowDockTop = DefaultableBoolean.Default;
		public DefaultableBoolean AllowFloating = DefaultableBoolean.Default;
		public DefaultableBoolean AllowHiding = DefaultableBoolean.Default;
	}

	public class ToolClickEventArgs : EventArgs
	{
		private ToolBase m_Tool;
		internal ToolClickEventArgs(ToolBase tool) { m_Tool = tool; }
		public ToolBase Tool { get { return m_Tool; } }
	}

	public class ToolEventArgs : EventArgs
	{
		private ToolBase m_Tool;
		internal ToolEventArgs(ToolBase tool) { m_Tool = tool; }
		public ToolBase Tool { get { return m_Tool; } }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
	public delegate void ToolEventHandler(object sender, ToolEventArgs e);

	/// <summary>A docking area of the container for the toolbars (the top one holds the strips).</summary>
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition m_DockedPosition = DockedPosition.Top;
		private UltraToolbarsManager m_Manager;

		public DockedPosition DockedPosition
		{
			get { return m_DockedPosition; }
			set
			{
				m_DockedPosition = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
			}
		}

		public UltraToolbarsManager ToolbarsManager { get { return m_Manager; } set { m_Manager = value; } }
	}

	/// <summary>The toolbars manager component.</summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private ToolsCollection m_Tools;
		private UltraToolbarsCollection m_Toolbars;
		private OptionSetsCollection m_OptionSets;
		private ToolbarSettings m_ToolbarSettings = new ToolbarSettings();
		private Control m_DockWithinContainer;
		private ImageList m_ImageListSmall;
		private bool m_Initializing;
		private List<Control> m_Strips = new List<Control>();
		/// <summary>
		/// Style is never read: the strips use the default Windows Forms renderer, whereas
		/// Infragistics paints the toolbars in the chosen style.
		/// </summary>
		public ToolbarStyle Style = ToolbarStyle.Default;
		/// <summary>
		/// AlwaysShowFullMenus and ShowFullMenusDelay are never read, and menus are built without
		/// looking at InstanceProps.RecentlyUsed. Every tool is therefore always shown, whereas
		/// Infragistics can hide tools that were not recently used until the menu expands.
		/// </summary>
		public bool AlwaysShowFullMenus;
		public int DesignerFlags;
		public int ShowFullMenusDelay;

		public event ToolClickEventHandler ToolClick;
		public event ToolEventHandler ToolValueChanged;

		public UltraToolbarsManager()
		{
			m_Tools = new ToolsCollection(this, null);
			m_Toolbars = new UltraToolbarsCollection(this);
			m_OptionSets = new OptionSetsCollection(this);
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			container.Add(this);
		}

		public ToolsCollection Tools { get { return m_Tools; } }
		public UltraToolbarsCollection Toolbars { get { return m_Toolbars; } }
		public OptionSetsCollection OptionSets { get { return m_OptionSets; } }
		public ToolbarSettings ToolbarSettings { get { return m_ToolbarSettings; } }
		public ImageList ImageListSmall { get { return m_ImageListSmall; } set { m_ImageListSmall = value; } }

		public Control DockWithinContainer
		{
			get { return m_DockWithinContainer; }
			set { m_DockWithinContainer = value; if (!m_Initializing) BuildToolbars(); }
		}

		/// <summary>Root tools of a category.</summary>
		public ToolBase[] GetCategoryTools(string category)
		{
			List<ToolBase> l = new List<ToolBase>();
			foreach (ToolBase t in m_Tools)
				if (t.SharedProps.Category == category)
					l.Add(t);
			return l.ToArray();
		}

		/// <summary>Shows the popup menu tool of that key when the control is right-clicked.</summary>
		public void SetContextMenuUltra(Control control, string key)
		{
			ContextMenuStrip cms = new ContextMenuStrip();
			cms.Opening += delegate(object sender, CancelEventArgs e)
			{
				cms.Items.Clear();
				if (!m_Tools.Exists(key) || !(m_Tools[key] is PopupMenuTool))
				{
					e.Cancel = true;
					return;
				}
				FillMenu(cms.Items, (PopupMenuTool)m_Tools[key]);
				e.Cancel = cms.Items.Count == 0;
			};
			control.ContextMenuStrip = cms;
		}

		internal void OnToolValueChanged(ToolBase tool)
		{
			if (ToolValueChanged != null)
				ToolValueChanged(this, new ToolEventArgs(tool));
		}

		/// <summary>All tool instances of a key (the root included).</summary>
		internal List<ToolBase> Instances(string key)
		{
			List<ToolBase> l = new List<ToolBase>();
			if (m_Tools.Exists(key))
				l.Add(m_Tools[key]);
			foreach (UltraToolbar tb in m_Toolbars)
				CollectInstances(tb.Tools, key, l);
			foreach (ToolBase t in m_Tools)
				if (t is PopupMenuTool)
					CollectInstances(((PopupMenuTool)t).Tools, key, l);
			return l;
		}

		private static void CollectInstances(ToolsCollectionBase tools, string key, List<ToolBase> l)
		{
			foreach (ToolBase t in tools)
				if (t.Key == key && !l.Contains(t))
					l.Add(t);
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			ToolBase t = ((ToolStripItem)sender).Tag as ToolBase;
			if (t == null || !t.SharedProps.Enabled)
				return;
			StateButtonTool sb = t as StateButtonTool;
			if (sb != null)
			{
				OptionSet os = sb.OptionSet;
				if (!sb.Checked)
					sb.Checked = true;
				else if (os == null || os.AllowAllUp)
					sb.Checked = false;
				else
					RefreshTool(sb.Key);
			}
			if (ToolClick != null)
				ToolClick(this, new ToolClickEventArgs(t));
		}

		private Image ImageOf(ToolBase t)
		{
			return t.SharedProps.AppearancesSmall.Appearance.GetImage(m_ImageListSmall);
		}

		private void Bind(ToolBase t, ToolStripItem item)
		{
			item.Tag = t;
			item.Name = t.Key;
			t.m_Items.Add(item);
			if (!(item is ToolStripControlHost))
				item.Click += new EventHandler(OnItemClick);
			RefreshItem(t, item);
		}

		private void RefreshItem(ToolBase t, ToolStripItem item)
		{
			SharedProps sp = t.SharedProps;
			item.Enabled = sp.Enabled;
			item.Visible = sp.Visible;
			item.ToolTipText = sp.ToolTipText;
			if (item is ToolStripControlHost)
			{
				if (((ControlContainerTool)t).Control != null)
					((ControlContainerTool)t).Control.Enabled = sp.Enabled;
				return;
			}
			item.Text = sp.Caption;
			item.Image = ImageOf(t);
			bool inMenu = item is ToolStripMenuItem;
			if (!inMenu)
			{
				if (sp.DisplayStyle == ToolDisplayStyle.TextOnlyAlways || item.Image == null)
					item.DisplayStyle = ToolStripItemDisplayStyle.Text;
				else if (sp.DisplayStyle == ToolDisplayStyle.ImageAndText)
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				else
					item.DisplayStyle = ToolStripItemDisplayStyle.Image;
			}
			StateButtonTool sb = t as StateButtonTool;
			if (sb != null)
			{
				if (item is ToolStripMenuItem) ((ToolStripMenuItem)item).Checked = sb.Checked;
				if (item is ToolStripButton) ((ToolStripButton)item).Checked = sb.Checked;
			}
		}

		/// <summary>Updates every shown instance of the tool.</summary>
		internal void RefreshTool(string key)
		{
			foreach (ToolBase t in Instances(key))
				foreach (ToolStripItem item in t.m_Items)
					RefreshItem(t, item);
		}

		private void FillMenu(ToolStripItemCollection items, PopupMenuTool menu)
		{
			PopupMenuTool root = (PopupMenuTool)menu.Root;
			foreach (ToolBase t in root.Tools)
			{
				if (t.InstanceProps.IsFirstInGroup && items.Count > 0)
					items.Add(new ToolStripSeparator());
				items.Add(MenuItem(t));
			}
		}

		private ToolStripItem MenuItem(ToolBase t)
		{
			ToolStripMenuItem mi = new ToolStripMenuItem();
			if (t.Root is PopupMenuTool)
			{
				mi.Tag = t;
				mi.Name = t.Key;
				t.m_Items.Add(mi);
				RefreshItem(t, mi);
				FillMenu(mi.DropDownItems, (PopupMenuTool)t.Root);
				return mi;
			}
			Bind(t, mi);
			return mi;
		}

		internal ContextMenuStrip BuildMenu(PopupMenuTool menu)
		{
			ContextMenuStrip cms = new ContextMenuStrip();
			FillMenu(cms.Items, menu);
			return cms;
		}

		private ToolStripItem BarItem(ToolBase t, ToolStrip strip)
		{
			ToolBase root = t.Root;
			if (root is PopupMenuTool)
			{
				ToolStripDropDownButton b = new ToolStripDropDownButton();
				b.Tag = t;
				b.Name = t.Key;
				t.m_Items.Add(b);
				RefreshItem(t, b);
				FillMenu(b.DropDownItems, (PopupMenuTool)root);
				return b;
			}
			if (root is ControlContainerTool)
			{
				Control c = ((ControlContainerTool)t).Control;
				if (c != null)
				{
					if (t.SharedProps.DisplayStyle == ToolDisplayStyle.TextOnlyAlways || t.SharedProps.DisplayStyle == ToolDisplayStyle.ImageAndText)
						strip.Items.Add(new ToolStripLabel(t.SharedProps.Caption));
					c.Visible = true;
					ToolStripControlHost host = new ToolStripControlHost(c);
					host.AutoSize = false;
					host.Size = new Size(t.SharedProps.Width > 0 ? Math.Min(t.SharedProps.Width, c.Width + 60) : c.Width, c.Height);
					Bind(t, host);
					return host;
				}
			}
			ToolStripButton btn = new ToolStripButton();
			Bind(t, btn);
			return btn;
		}

		private Control TopArea()
		{
			if (m_DockWithinContainer == null)
				return null;
			foreach (Control c in m_DockWithinContainer.Controls)
			{
				UltraToolbarsDockArea a = c as UltraToolbarsDockArea;
				if (a != null && a.ToolbarsManager == this && a.DockedPosition == DockedPosition.Top)
					return a;
			}
			return m_DockWithinContainer;
		}

		/// <summary>One strip per docked row: the main menu bar as MenuStrip, the others as ToolStrip.</summary>
		private void BuildToolbars()
		{
			Control area = TopArea();
			if (area == null)
				return;
			foreach (Control s in m_Strips)
			{
				s.Parent = null;
				s.Dispose();
			}
			m_Strips.Clear();
			List<UltraToolbar> bars = new List<UltraToolbar>();
			foreach (UltraToolbar tb in m_Toolbars)
				if (tb.Visible)
					bars.Add(tb);
			bars.Sort(delegate(UltraToolbar a, UltraToolbar b)
			{
				return a.DockedRow != b.DockedRow ? a.DockedRow.CompareTo(b.DockedRow) : a.DockedColumn.CompareTo(b.DockedColumn);
			});
			List<ToolStrip> rows = new List<ToolStrip>();
			int lastRow = int.MinValue;
			ToolStrip strip = null;
			foreach (UltraToolbar tb in bars)
			{
				if (tb.IsMainMenuBar)
				{
					MenuStrip ms = new MenuStrip();
					foreach (ToolBase t in tb.Tools)
					{
						if (t.Root is PopupMenuTool)
						{
							ToolStripItem mi = MenuItem(t);
							ms.Items.Add(mi);
						}
						else
							ms.Items.Add(MenuItem(t));
					}
					rows.Add(ms);
					strip = null;
					lastRow = int.MinValue;
					if (m_DockWithinContainer is Form)
						((Form)m_DockWithinContainer).MainMenuStrip = ms;
					continue;
				}
				if (strip == null || tb.DockedRow != lastRow)
				{
					strip = new ToolStrip();
					strip.GripStyle = ToolStripGripStyle.Hidden;
					strip.ImageList = m_ImageListSmall;
					rows.Add(strip);
					lastRow = tb.DockedRow;
				}
				else
					strip.Items.Add(new ToolStripSeparator());
				foreach (ToolBase t in tb.Tools)
				{
					if (t.InstanceProps.IsFirstInGroup && strip.Items.Count > 0 && !(strip.Items[strip.Items.Count - 1] is ToolStripSeparator))
						strip.Items.Add(new ToolStripSeparator());
					strip.Items.Add(BarItem(t, strip));
				}
			}
			int height = 0;
			for (int i = rows.Count - 1; i >= 0; i--)
			{
				rows[i].Dock = DockStyle.Top;
				area.Controls.Add(rows[i]);
				m_Strips.Add(rows[i]);
			}
			foreach (ToolStrip s in rows)
				height += s.PreferredSize.Height;
			if (area != m_DockWithinContainer)
				area.Height = height;
		}

		public void BeginInit()
		{
			m_Initializing = true;
		}

		public void EndInit()
		{
			m_Initializing = false;
			BuildToolbars();
		}
	}
}
