// Stand-in for Infragistics.Win.UltraWinTabControl (not available from any registry): the tab control
// as a Windows Forms TabControl whose tabs are reached by key.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>The page of a tab.</summary>
	public class UltraTabPageControl : TabPage
	{
	}

	/// <summary>Controls shown on every tab (kept, not shown, by the stand-in).</summary>
	public class UltraTabSharedControlsPage : Panel
	{
	}

	/// <summary>A tab: key, text and page.</summary>
	public class UltraTab : KeyedSubObjectBase
	{
		private string m_Text = "";
		private UltraTabPageControl m_TabPage;

		public UltraTab()
		{
		}

		public UltraTab(string key, string text)
		{
			Key = key;
			Text = text;
		}

		public string Text
		{
			get { return m_Text; }
			set
			{
				m_Text = value == null ? "" : value;
				if (m_TabPage != null)
					m_TabPage.Text = m_Text;
			}
		}

		public UltraTabPageControl TabPage
		{
			get { return m_TabPage; }
			set
			{
				m_TabPage = value;
				if (value != null)
					value.Text = m_Text;
			}
		}
	}

	public class UltraTabsCollection : KeyedSubObjectsCollectionBase<UltraTab>
	{
		private UltraTabControl m_Owner;

		internal UltraTabsCollection(UltraTabControl owner)
		{
			m_Owner = owner;
		}

		public UltraTab Add(string key, string text)
		{
			UltraTab t = new UltraTab(key, text);
			t.TabPage = new UltraTabPageControl();
			return AddItem(t);
		}

		public void AddRange(UltraTab[] tabs)
		{
			foreach (UltraTab t in tabs)
				AddItem(t);
		}

		/// <summary>
		/// No OnRemoved here, so removing or clearing tabs leaves their pages in TabPages, unlike
		/// UltraTabControl, which takes a removed tab off the control.
		/// </summary>
		protected override void OnAdded(UltraTab item)
		{
			if (item.TabPage != null && !m_Owner.TabPages.Contains(item.TabPage))
				m_Owner.TabPages.Add(item.TabPage);
		}
	}

	public class ActiveTabChangingEventArgs : CancelEventArgs
	{
		private UltraTab m_Tab;
		internal ActiveTabChangingEventArgs(UltraTab tab) { m_Tab = tab; }
		public UltraTab Tab { get { return m_Tab; } }
	}

	public class ActiveTabChangedEventArgs : EventArgs
	{
		private UltraTab m_Tab;
		private UltraTab m_Previous;
		internal ActiveTabChangedEventArgs(UltraTab tab, UltraTab previous) { m_Tab = tab; m_Previous = previous; }
		public UltraTab Tab { get { return m_Tab; } }
		public UltraTab PreviousSelectedTab { get { return m_Previous; } }
	}

	public delegate void ActiveTabChangingEventHandler(object sender, ActiveTabChangingEventArgs e);
	public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

	/// <summary>The tab control; the order of the tabs is the order of the Tabs collection.</summary>
	public class UltraTabControl : TabControl, ISupportInitialize
	{
		private UltraTabsCollection m_Tabs;
		private UltraTabSharedControlsPage m_SharedControlsPage;
		private UltraTab m_LastTab;

		public event ActiveTabChangingEventHandler ActiveTabChanging;
		public event ActiveTabChangedEventHandler ActiveTabChanged;

		public UltraTabControl()
		{
			m_Tabs = new UltraTabsCollection(this);
		}

		/// <summary>Takes tab pages as tabs; other controls (the shared page) are only kept.</summary>
		public new class ControlCollection : TabControl.ControlCollection
		{
			public ControlCollection(UltraTabControl owner) : base(owner)
			{
			}

			public override void Add(Control value)
			{
				if (value is TabPage)
					base.Add(value);
			}
		}

		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new ControlCollection(this);
		}

		public UltraTabsCollection Tabs { get { return m_Tabs; } }

		public UltraTabSharedControlsPage SharedControlsPage
		{
			get { return m_SharedControlsPage; }
			set { m_SharedControlsPage = value; }
		}

		private UltraTab TabOf(TabPage page)
		{
			foreach (UltraTab t in m_Tabs)
				if (t.TabPage == page)
					return t;
			return null;
		}

		public UltraTab ActiveTab
		{
			get { return TabOf(SelectedTab); }
			set { if (value != null && value.TabPage != null) SelectedTab = value.TabPage; }
		}


		protected override void OnSelecting(TabControlCancelEventArgs e)
		{
			base.OnSelecting(e);
			if (!e.Cancel && ActiveTabChanging != null)
			{
				ActiveTabChangingEventArgs args = new ActiveTabChangingEventArgs(TabOf(e.TabPage));
				ActiveTabChanging(this, args);
				e.Cancel = args.Cancel;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			UltraTab now = ActiveTab;
			if (ActiveTabChanged != null && now != m_LastTab)
				ActiveTabChanged(this, new ActiveTabChangedEventArgs(now, m_LastTab));
			m_LastTab = now;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			// Tabs in the order of the Tabs collection, as the designer gives it.
			foreach (UltraTab t in m_Tabs)
				if (t.TabPage != null && TabPages.Contains(t.TabPage))
					TabPages.Remove(t.TabPage);
			foreach (UltraTab t in m_Tabs)
				if (t.TabPage != null)
					TabPages.Add(t.TabPage);
			m_LastTab = ActiveTab;
		}
	}
}
