using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using de.torrenix.ntmonitor.database;


namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Summary description for SWNTTreePanel.
	/// </summary>
	public class SWNTTreePanel : System.Windows.Forms.UserControl
	{
		public event SWNTNodeCheckedHandler OnNodeChecked = null;
		public event SWNTNodeAfterSelectHandler OnNodeAfterSelect = null;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ImageList imageListTree;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The icons within the imagelist
		/// </summary>
		private enum NORMAL_ICONS : int
		{
			InverterOff = 0,
			InverterOn = 1,
			Root = 2,
			SystemWorld = 3,
			SystemDirect = 4
		};

		/// <summary>
		/// The icons needed by this control
		/// </summary>
		private readonly string[] m_icons = new string[]  { "Inverter-off.ico", 
															  "Inverter-on.ico" ,
															  "Root.ico",
															  "Systems-1.ico",
															  "Systems-2.ico"
														  };


		/// <summary>
		/// The DB access class that gets the inverter data
		/// </summary>
		private SWNTDBAccess m_DBAccess = null;

		/// <summary>
		/// Caches the checked nodes
		/// </summary>
		private NodeInfoCollection m_CheckedNodes = new NodeInfoCollection();

		/// <summary>
		/// Use this to allow or disallow checking within the tree view
		/// </summary>
		private bool checkingAllowed = true;


		#region Constructor

		public SWNTTreePanel()
		{
			InitializeComponent();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Retrieves the selected node
		/// </summary>
		/// <returns></returns>
		public NodeInfo GetSelectedNode()
		{
			NodeInfo retVal = null;
			if(null != treeView.SelectedNode)
			{
				retVal = treeView.SelectedNode.Tag as NodeInfo;
			}
			return retVal;
		}

		#endregion

		#region Events

		/// <summary>
		/// Signal an event to parent who might be interested
		/// </summary>
		/// <param name="info"></param>
		private void fireNodeAfterSelect(NodeInfo info)
		{
			if(null != OnNodeAfterSelect)
			{
				SWNTNodeAfterSelectEventArgs ev = new SWNTNodeAfterSelectEventArgs(info);
				OnNodeAfterSelect(this, ev);	
			}
		}

		/// <summary>
		/// Signal an event to parent who might be interested
		/// </summary>
		/// <param name="info"></param>
		private void fireNodeChecked(NodeInfo info)
		{
			if(null != OnNodeChecked)
			{
				NodeInfoCollection infos = CheckedNodes;
				SWNTNodeCheckedEventArgs ev = new SWNTNodeCheckedEventArgs(info, infos);
				OnNodeChecked(this, ev);
			}
		}

		#endregion

		#region Properties
		public NodeInfoCollection CheckedNodes
		{
			get
			{
				// The same collection instance is cleared and refilled on every read. A reference
				// taken earlier, including the one inside SWNTNodeCheckedEventArgs, changes on the
				// next read.
				m_CheckedNodes.Clear();
				if(treeView.Nodes.Count > 0)
				{
					// The walk starts at the single root, so checked root, system, inverter and
					// sub-inverter nodes are all returned together. Callers have to filter by
					// IsInverter or IsInverterSystem.
					getCheckedNodes(treeView.Nodes[0], m_CheckedNodes);
				}
				return m_CheckedNodes;
			}
		}

		private void getCheckedNodes(TreeNode startNode, NodeInfoCollection results)
		{
			if(null != startNode)
			{
				if(startNode.Checked)
				{
					// Every node built by fillTree carries a NodeInfo tag, so this cast holds for
					// those nodes.
					results.Add((NodeInfo)startNode.Tag);
				}
				foreach(TreeNode node in startNode.Nodes)
				{
					getCheckedNodes(node, results);
				}
			}
		}

		/// <summary>
		/// Refresh the tree with data from DB
		/// </summary>
		public void RefreshTree()
		{
			fillTree();
			treeView.ExpandAll();
			if(treeView.Nodes.Count > 0)
			{
				// Selecting the root raises AfterSelect, so OnNodeAfterSelect fires once on every
				// refresh.
				treeView.SelectedNode = treeView.Nodes[0];
			}
		}

		/// <summary>
		/// Fill in the tree with data from DB
		/// </summary>
		private void fillTree()
		{
			// AfterCheck is unhooked while nodes are built, because setting Checked on an inverter
			// node would otherwise run the cascade and raise OnNodeChecked for every preselected
			// inverter. It is hooked again only after EndUpdate.
			treeView.AfterCheck -= new TreeViewEventHandler(treeView_AfterCheck);
			treeView.BeginUpdate();
			string rootNodeCaption = SWNTMonitorRessources.GetInstance()["TreeView.RootNode.Caption"];
			SWNTMonitor monitor = SWNTMonitor.GetInstance();
			SWNTMonitorSettings monSettings = monitor.MonitorSettings;
			//clear nodes first
			treeView.Nodes.Clear();
			
			//Create the root node
			TreeNode rootNode = new TreeNode(rootNodeCaption, (int)(NORMAL_ICONS.Root), (int)(NORMAL_ICONS.Root));
			rootNode.Tag = new NodeInfo(null, rootNode);
			treeView.Nodes.Add(rootNode);
			foreach(string systemName in monitor.Systems)
			{
				SWNTInverterSystem currSystem = monitor[systemName.Trim()];
				int invCount = currSystem.Count;
				TreeNode systemNode = 
					new TreeNode(systemName.Trim(), 
										(int)((currSystem.ConnectionType 
											== CONNECTION_TYPE.MODEM) 
												? NORMAL_ICONS.SystemWorld 
												:  NORMAL_ICONS.SystemDirect ), 
										(int)((currSystem.ConnectionType 
											== CONNECTION_TYPE.MODEM) 
											? NORMAL_ICONS.SystemWorld 
											: NORMAL_ICONS.SystemDirect ));

				systemNode.Tag = new NodeInfo(currSystem, systemNode);
				rootNode.Nodes.Add(systemNode);
				for(int invIdx = 0; invIdx < invCount; invIdx++)
				{
					SWNTInverter currInverter = currSystem[invIdx];
					int subInvCount = currInverter.Count;
										
					TreeNode invNode = 
						new TreeNode(currInverter.InverterName, 
											(int)NORMAL_ICONS.InverterOn, 
											(int)NORMAL_ICONS.InverterOn);

					invNode.Tag = new NodeInfo(currInverter, invNode);
					if(monSettings.SelectedInvertersContains(currInverter.InverterID))
					{
						invNode.Checked = true;
					}
					systemNode.Nodes.Add(invNode);
					if(subInvCount > 0)
					{
						for (int subInvIdx = 0; subInvIdx < subInvCount; subInvIdx++)
						{
							SWNTInverter currSubInverter = currInverter[subInvIdx];
							TreeNode subInvNode = 
								new TreeNode(currSubInverter.InverterName,
													(int)NORMAL_ICONS.InverterOn, 
													(int)NORMAL_ICONS.InverterOn);
							if(monSettings.SelectedInvertersContains(currSubInverter.InverterID))
							{
								subInvNode.Checked = true;
							}
							subInvNode.Tag = new NodeInfo(currSubInverter, subInvNode);
							invNode.Nodes.Add(subInvNode);
						}
					}
				}
				// The parent check state is derived from the first inverter alone, which sets the
				// system to checked only if every inverter under it is checked. This recursion
				// then carries on up to the root. When a system has no inverters, FirstNode is
				// null and nothing is updated.
				updateParentCheck(systemNode.FirstNode);
			}
			treeView.EndUpdate();
			treeView.AfterCheck += new TreeViewEventHandler(treeView_AfterCheck);
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWNTTreePanel));
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageListTree = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.CheckBoxes = true;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ImageList = this.imageListTree;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																				 new System.Windows.Forms.TreeNode("SWNTMonitor", 0, 0, new System.Windows.Forms.TreeNode[] {
																																												 new System.Windows.Forms.TreeNode("System 1", 1, 1, new System.Windows.Forms.TreeNode[] {
																																																																				 new System.Windows.Forms.TreeNode("Inverter 1", 2, 2)})})});
			this.treeView.Size = new System.Drawing.Size(208, 304);
			this.treeView.TabIndex = 0;
			this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.treeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeCheck);
			// 
			// imageListTree
			// 
			this.imageListTree.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
			this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SWNTTreePanel
			// 
			this.Controls.Add(this.treeView);
			this.Name = "SWNTTreePanel";
			this.Size = new System.Drawing.Size(208, 304);
			this.Load += new System.EventHandler(this.SWNTTreePanel_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void SWNTTreePanel_Load(object sender, System.EventArgs e)
		{
			// The database singleton and the tree fill are skipped in the designer, which keeps
			// only the sample nodes from InitializeComponent.
			if(!DesignMode)
			{
				m_DBAccess = SWNTDBAccess.GetInstance();
				RefreshTree();
			}
		}

		/// <summary>
		/// Update node's parents according to its checkbox status
		/// </summary>
		/// <param name="node"></param>
		private void updateParentCheck(TreeNode node)
		{
			if(null != node)
			{
				NodeInfo info = node.Tag as NodeInfo;
				// A sub-inverter's check state never rolls up into its parent inverter. Only
				// inverters and systems (the root's tag has a null object) recompute their parent.
				if(null != info
					&& info.IsSubInverter == false)
				{
					TreeNode parentNode = node.Parent;
					bool check = true;
					if(null != parentNode)
					{
						// The parent is first assumed checked and is then unchecked at the first
						// unchecked child found. With no children it stays checked.
						if(parentNode.Checked != check)
						{
							parentNode.Checked = check;
						}

						foreach (TreeNode childNode in parentNode.Nodes)
						{
							//if any child is unchecked, uncheck parent
							if(childNode.Checked != check)
							{
								parentNode.Checked = !check;
								break;
							}
						}
						updateParentCheck(parentNode);
					}
				}
			}
		}

		/// <summary>
		/// Update node's  checkbox status according to its children's checkbox status recursively
		/// </summary>
		/// <param name="node"></param>
		private void updateChildCheck(TreeNode node)
		{
			if(null != node)
			{
				NodeInfo info = node.Tag as NodeInfo;
				// The cascade stops at inverter nodes. Checking an inverter leaves its
				// sub-inverters as they are, while checking a system or the root reaches the
				// inverters below it.
				if(null != info
					&& info.IsInverter == false)
				{
					foreach (TreeNode childNode in node.Nodes)
					{
						if(childNode.Checked != node.Checked)
						{
							childNode.Checked = node.Checked;
						}
						updateChildCheck(childNode);
					}
				}
			}
		}

		/// <summary>
		/// user clicked checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// The cascade below sets Checked on other nodes, and each of those changes would raise
			// AfterCheck again. Unhooking here keeps one user click to one cascade and one
			// OnNodeChecked event.
			treeView.AfterCheck -= new TreeViewEventHandler(treeView_AfterCheck);
			treeView.BeginUpdate();
			// Children are pushed down first and parents are recomputed second. If the order were
			// reversed, the parent would be judged against children that had not been updated yet.
			updateChildCheck(e.Node);
			updateParentCheck(e.Node);
			treeView.EndUpdate();
			treeView.AfterCheck += new TreeViewEventHandler(treeView_AfterCheck);
			// The event is raised after the handler is rehooked, so CheckedNodes already reflects
			// the whole cascade.
			fireNodeChecked((NodeInfo)e.Node.Tag);
		}

		/// <summary>
		/// user selected a node
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			fireNodeAfterSelect((NodeInfo)e.Node.Tag);
		}

		/// <summary>
		/// user attemtps to check a node
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			//Check, if checking is allowed at all
			if(!CheckingAllowed)
			{
				// Cancelling in BeforeCheck blocks user clicks and also programmatic sets of
				// Checked while this flag is false.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Use this to allow or disallow checks on tree view
		/// </summary>
		public bool CheckingAllowed 
		{
			get
			{
				return checkingAllowed;
			}
			set
			{
				checkingAllowed = value;
			}
		}
	}

	#region NodeInfo

	/// <summary>
	/// This class is used as tag for nodes
	/// in order to determine to which object a node belongs
	/// </summary>
	public class NodeInfo
	{
		public object NodeObject = null;
		private TreeNode m_Node = null;
		public NodeInfo(object obj, TreeNode node)
		{
			NodeObject = obj;
			m_Node = node;
		}

		public string Caption
		{
			get
			{
				if(null != m_Node)
				{
					return m_Node.Text;
				}
				return "";
			}
		}

		/// <summary>
		/// Check, if this is the root node
		/// </summary>
		public bool IsRoot
		{
			get
			{
				bool retVal = false;
				if(null != m_Node)
				{
					// TreeView is null while the node is detached, so IsRoot is false then.
					TreeView t = m_Node.TreeView;
					if((null != t) 
						&& (t.Nodes.Count > 0) 
						&& (t.Nodes[0]).Equals(m_Node))
					{
						retVal = true;
					}
				}
				return retVal;
			}
		}

		/// <summary>
		/// Check, if this is a sub inverter
		/// </summary>
		public bool IsSubInverter
		{
			get
			{
				bool retVal = false;
				// This is false for any node that is not an inverter, including systems and the
				// root.
				if(IsInverter)
				{
					SWNTInverter inv = Inverter;
					if(null != inv)
					{
						retVal = inv.IsSubInverter;
					}
				}
				return retVal;
			}
		}

		public bool IsInverter
		{
			get
			{
				if(null == NodeObject) return false;
				if(NodeObject is SWNTInverter) return true;
				return false;
			}
		}

		public bool IsInverterSystem
		{
			get
			{
				if(null == NodeObject) return false;
				if(NodeObject is SWNTInverterSystem) return true;
				return false;
			}
		}

		/// <summary>
		/// Retrieve the inverter object from NodeObject (null if it's not an inv)
		/// </summary>
		public SWNTInverter Inverter
		{
			get
			{
				if(IsInverter)
				{
					return (SWNTInverter)NodeObject;
				}
				return null;
			}
		}

		/// <summary>
		/// Retrieve the inverter system object from NodeObject (null if it's not an inverter system)
		/// </summary>
		public SWNTInverterSystem InverterSystem
		{
			get
			{
				if(IsInverterSystem)
				{
					return (SWNTInverterSystem)NodeObject;
				}
				return null;
			}
		}

		public bool Checked
		{
			get
			{
				// This throws if the NodeInfo was built with a null node.
				return m_Node.Checked;
			}
		}
	}

	/// <summary>
	/// Collection of NodeInfo objects
	/// </summary>
	public class NodeInfoCollection : CollectionBase
	{
		public void Insert(int i, NodeInfo ni)
		{
			List.Insert(i, ni);
		}

		public int Add(NodeInfo ni)
		{
			return (List.Add(ni));
		}

		public int Indexof(NodeInfo ni)
		{
			return List.IndexOf(ni);
		}

		public bool Contains(NodeInfo ni)
		{
			return List.Contains(ni);
		}

		public void Remove(NodeInfo ni)
		{
			List.Remove(ni);
		}

		public NodeInfo this[int i]
		{
			get
			{
				return (NodeInfo)List[i];
			}
			set
			{
				List[i] = value;
			}
		}

	}


	#endregion


	#region SWNTNodeCheckedEventArgs

	public class SWNTNodeCheckedEventArgs : EventArgs
	{
		public NodeInfo Info = null;
		public NodeInfoCollection CheckedNodes = null;

		public SWNTNodeCheckedEventArgs(NodeInfo info, NodeInfoCollection checkedNodes)
		{
			Info = info;
			CheckedNodes = checkedNodes;
		}

		public override string ToString()
		{
			// This throws for the root, whose NodeObject is null.
			return Info.NodeObject.ToString();
		}
	}

	public delegate void SWNTNodeCheckedHandler(object sender, SWNTNodeCheckedEventArgs e);

	#endregion

	#region SWNTNodeAfterSelectEventArgs

	public class SWNTNodeAfterSelectEventArgs : EventArgs
	{
		public NodeInfo Info = null;

		public SWNTNodeAfterSelectEventArgs(NodeInfo info)
		{
			Info = info;
		}

		public override string ToString()
		{
			// This throws for the root, whose NodeObject is null.
			return Info.NodeObject.ToString();
		}
	}

	public delegate void SWNTNodeAfterSelectHandler(object sender, SWNTNodeAfterSelectEventArgs e);
	#endregion
}
