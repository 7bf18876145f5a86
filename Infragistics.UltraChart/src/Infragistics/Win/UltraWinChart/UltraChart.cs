namespace Infragistics.Win.UltraWinChart
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Infragistics.Win.UltraWinChart.WinChartHelper;
	using Infragistics.Win.UltraWinChart.WinChartHelper.Shared;
	using Infragistics.UltraChart.Shared.Styles;
	using Infragistics.UltraChart.Resources;
	using Infragistics.UltraChart.Resources.Appearance;
	using Infragistics.UltraChart.Shared.Events;
	using Infragistics.UltraChart.Core;
	using Infragistics.UltraChart.Core.Util;
	using Infragistics.UltraChart.Core.Layers;
	using Infragistics.UltraChart.Core.Primitives;
	using System.Text.RegularExpressions;
	using System.Drawing.Printing;
	using System.Reflection;
	using System.Xml;
	using System.IO;
	using System.Drawing.Design;


	using Infragistics.UltraChart.Resources.Editor;
	using System.Web.UI;
	using Infragistics.UltraChart.Data;
	using Infragistics.UltraChart.Render;
	using Infragistics.UltraChart.Shared.Exceptions;
	using System.ComponentModel.Design;
	using WinChartHelper.QF;

	#region Documentation
	/// <summary>
	/// This class is a UserControl class which accepts and recognizes all events provided by the .NET framework.
	/// Using a double-buffered renderer for flicker-free rendering, it also supports exporting and printing of charts.
	/// </summary>
	#endregion
	[DefaultProperty("ChartType")]
	[DefaultEvent("ChartDataClicked")]
	[Designer(typeof(UltraWinChartDesigner)),
	UltraLicense("UltraWinChart")]
	[Browsable(true),
	LicenseProvider(typeof(UltraLicenseProvider)),
	ToolboxBitmap(typeof(UltraChart))]
	[DesignerSerializer(typeof(Infragistics.Win.UltraWinChart.WinChartHelper.UltraChartCodeDomSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	public class UltraChart : 
						System.Windows.Forms.UserControl, 
						IChartComponent, 
						ISupportInitialize, 
						IUltraLicensedComponent {

        #region Misc Variables

        private bool _ChartInitilizing = false;
        internal int lastX = 0;
        internal int lastY = 0;
        private System.ComponentModel.Container components = null;

		private UltraLicense license = null;
		private ChartType chartType  = ChartType.ColumnChart;
		private bool ultraChartReady = false;
		private ArrayList propsToRemove = new ArrayList();
		private TitleAppearance[] titleAppearance = new TitleAppearance[4];
		private ChartTypeAppearance[] chartTypeAppearance = new ChartTypeAppearance[Enum.GetValues(typeof(ChartType)).Length];
        private SceneGraph HilightSceneGraph = new SceneGraph();

        private Matrix3D stackXform = new Matrix3D();

		private ChartTypeAccessor getChartType;
		private Repeater RepeatMouseDown;
		private InteractionElement[] Interactions;
		private PaintElement HilightPE;
		private string[] userLayerIndex;
		private ChartCore chartCore;
		private ChartLayer chartLayer;
		private TitleLayer titleLayer;
		private BorderLayer borderLayer;
		private AdornmentLayer adornmentLayer;
		private CrossHairLayer crossHair;
		private DrillLayer drillLayer;
		private BorderAppearance borderAppearance;
		private LegendAppearance legendAppearance;
		private ChartGridAppearance gridAppearance;
		private ColorAppearance colorAppearance;
		private DataAppearance dataAppearance;
		private WinTooltipAppearance tooltipAppearance;
		private View3DAppearance view3dAppearance;
		private StackAppearance stackAppearance;
		private DrillDownAppearance drillDownAppearance;
		private ChartRender renderCS;
		private ChartRender renderCSForAdornments;
		private TooltipLayer ttplayer;
		private Color oldFillColor;
		private Color oldDrawColor;
		private IGWinTooltip tooltip;
		private CacheLevel cacheLevel;
		private KeyEventHandler ParentKeyDownHandler;
		private KeyEventHandler ParentKeyUpHandler;
		private MouseEventHandler ParentMouseWheelHandler;
		private Primitive OldPrimitive;
		private Primitive PrimitiveUnderConsideration;
		private int prevx;
		private int prevy;
		private float xtheta;
		private float ytheta;
		private float scale;
		private PrimitiveShape OldHitPrimitive = null;
		private bool crosshair = false;
		internal int DFAState = 0;
		private bool _TerminateEventNow = false;
		private int ValidEndSignalMask = 8160;
		private int ValidTooltipSignalMask = 2146;
		private int ValidEventSignalMask = 5120;
		private int ValidXhairSignalMask = 2;
		// Signals that are cleared once a state has been processed.
		private const int TransientSignals = 2 | 4 | 8 | 16 | 32 | 64 | 256 | 512 | 1024 | 2048 | 4096;
		#endregion


		/// <summary>
		/// Creates an instance of this object.
		/// </summary>
		public UltraChart() {
            // Keyboard events are routed from the parent when the control doesn't have the focus.
            this.ParentKeyDownHandler = new KeyEventHandler(this.Parent_OnKeyDown);
            this.ParentKeyUpHandler = new KeyEventHandler(this.Parent_OnKeyUp);
            this.ParentMouseWheelHandler = new MouseEventHandler(this.Parent_OnMouseWheel);

            license = (UltraLicense)LicenseManager.Validate(typeof(UltraChart), this);

			InitializeComponent();
			// Appearance objects are built before chartCore and may ask for the chart type.
			// getChartType reads the field until the core exists and is switched to the core right
			// after.
			getChartType = new ChartTypeAccessor(GetChartTypePreCore);
			CreateAppearanceObjects();
			chartCore = new ChartCore(this);
			getChartType = new ChartTypeAccessor(GetChartTypePostCore);

			chartCore.SetSize(
				base.Width,
				base.Height);

			// Must call after chart core has been created.
			chartCore.Environment["WIN_VERSION"]  = "5.0";
			string versionType = "";

			versionType += "RELEASE ";
			versionType += "GAC_ABLE ";
			chartCore.Environment["VERSION_TYPE"] = versionType;

			renderCS = new ChartRender(this);
			renderCSForAdornments = new ChartRender(this);
			chartLayer = chartCore.GetChartLayer();
			titleLayer = chartCore.GetTitleLayer();
			borderLayer = chartCore.GetBorderLayer();
			adornmentLayer = chartCore.GetAdornmentLayer();
			drillLayer   = chartCore.GetDrillLayer();
			crossHair = new CrossHairLayer(this, null);
            
			// Opaque skips background erasing because the paint handler draws the full cached
			// image. ResizeRedraw repaints on every resize.
			SetStyle(
				ControlStyles.Opaque|ControlStyles.ResizeRedraw, 
				true);
			// Not Selectable, so clicks do not move the focus here. AcceptsFocus and the
			// parent-handler routing cover keyboard and wheel input instead.
			SetStyle(
				ControlStyles.Selectable, 
				false);

			new ChartDemoData();
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			SetupInteractions();
			SetupRepeater();
			ttplayer = new TooltipLayer(this,chartCore);
			Axis.Y.Labels.Orientation = TextOrientation.Horizontal;
			// stackXform starts as identity. ChartTypeSetting rescales it for the stacked 3D
			// types.
			stackXform.unit();
		}

		#region ISupportInitialize

		/// <summary>
		/// Suspends invalidation while the chart is being initialized.
		/// </summary>
		public void BeginInit() {
			// While set, IChartComponent.Invalidate returns immediately, so a batch of property
			// changes triggers no repaint until EndInit.
			_ChartInitilizing = true;
		}

		/// <summary>
		/// Resumes invalidation and repaints the chart.
		/// </summary>
		public void EndInit() {
			_ChartInitilizing = false;
			// Calls base.Invalidate directly, so only a repaint is queued. chartCore.Dirty is not
			// set here.
			base.Invalidate();
		}
		#endregion

		/// <summary>
		/// Answers ChartType while chartCore does not exist yet. The constructor switches
		/// getChartType to GetChartTypePostCore once the core is created.
		/// </summary>
		private ChartType GetChartTypePreCore() {
			return chartType;
		}

		private ChartType GetChartTypePostCore() {
			return chartCore.ChartType;
		}

		#region Interactions

		private void SetupRepeater() {
			RepeatMouseDown = new Repeater();
			RepeatMouseDown.DelayClass = new ExpDecay();
			RepeatMouseDown.Repeating = false;
			RepeatMouseDown.Parameters = new object[3];
			RepeatMouseDown.Function = new RepeaterHandler(TerminateEventSignal);
		}

		private void StopRepeating() {
			RepeatMouseDown.Repeating = false;
		}

		private void ProcessCustomTooltip(Primitive p, InteractionEvent ie, MouseEventArgs e) {
		}

		private void SetupInteractions() {
			Interactions = new InteractionElement[] {
				new InteractionElement(InteractionEvent.MouseDown | InteractionEvent.MouseWheel, new Regex("ScrollBar.Scroll.BoxBottomRight"), new InteractionHandler(HandleScroll)),
				new InteractionElement(InteractionEvent.MouseDown | InteractionEvent.MouseWheel, new Regex("ScrollBar.Scroll.BoxTopLeft"), new InteractionHandler(HandleScroll)),
				new InteractionElement(InteractionEvent.MouseDown | InteractionEvent.MouseWheel, new Regex("ScrollBar.Scale.Plus"), new InteractionHandler(HandlePlusMinus)),
				new InteractionElement(InteractionEvent.MouseDown | InteractionEvent.MouseWheel, new Regex("ScrollBar.Scale.Minus"), new InteractionHandler(HandlePlusMinus))
			};
			HilightPE = new PaintElement();
			HilightPE.Fill = Color.Yellow;
		}

		private object HandleScroll(object sender, InteractionEvent ie, MouseEventArgs e) {
			Layer layer = (Layer)((Primitive)sender).Layer;
			AxisAppearance axis = (AxisAppearance)layer.GetAppearance();
			bool forward = ((Primitive)sender).Path.IndexOf("BoxBottomRight") > -1;
			if (ie == InteractionEvent.MouseWheel) {
				// For the wheel, the arrow that was hit is ignored and the wheel direction
				// decides: a negative Delta scrolls forward.
				forward = e.Delta < 0;
			}
			// Scroll moves 5% of the range per step and is clamped to 0..1. Example: 0.98 forward
			// gives 1.0, not 1.03.
			double scroll = axis.ScrollScale.Scroll + 0.05 * (forward ? 1 : -1);
			if (scroll < 0d) scroll = 0d;
			if (scroll > 1d) scroll = 1d;
			ChartScrollScaleEventArgs args = new ChartScrollScaleEventArgs(axis.ScrollScale.Scroll, scroll, ScrollScaleEventType.Scrolling);
			if (Scrolling != null)
				Scrolling(this, args);
			// Listeners see the old and proposed values before they are applied, and may cancel
			// the change.
			if (!args.Cancel) {
				axis.ScrollScale.Scroll = scroll;
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
			return null;
		}

		private object HandlePlusMinus(object sender, InteractionEvent ie, MouseEventArgs e) {
			Layer layer = (Layer)((Primitive)sender).Layer;
			AxisAppearance axis = (AxisAppearance)layer.GetAppearance();
			bool plus = ((Primitive)sender).Path.IndexOf("Scale.Plus") > -1;
			if (ie == InteractionEvent.MouseWheel) {
				// As with scrolling, the wheel overrides which button was hit: a negative Delta
				// means plus, which shrinks the scale.
				plus = e.Delta < 0;
			}
			// The zoom step is 5% of the current scale, not a fixed step. Example: 0.5 with plus
			// becomes 0.475, and with minus becomes 0.525. A scale of 0 stays 0, because 5% of 0
			// is 0.
			double newScale = axis.ScrollScale.Scale + axis.ScrollScale.Scale * 0.05 * (plus ? -1 : 1);
			if (newScale < 0d) newScale = 0d;
			// At full scale (1) nothing is left to scroll, so Scroll is reset to 0. This happens
			// before the Scaling event, so it stays even when the event is canceled.
			if (newScale >= 1d) {
				newScale = 1d;
				axis.ScrollScale.Scroll = 0d;
			}
			ChartScrollScaleEventArgs args = new ChartScrollScaleEventArgs(axis.ScrollScale.Scale, newScale, ScrollScaleEventType.Scaling);
			if (Scaling != null)
				Scaling(this, args);
			if (!args.Cancel) {
				axis.ScrollScale.Scale = newScale;
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
			return null;
		}
		#endregion

		#region Obsolete Items

		private InvalidDataEventHandler invalidDataHandler;
		/// <summary>
		/// Provides the subscriber an ability to access invalid data.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event is obsolete.  Please see <b>InvalidDataReceived</b> event as a replacement.</p>
		/// </remarks>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Obsolete("invalidData is obsolete.  Please use the InvalidDataReceived event instead.")]
		public event Infragistics.UltraChart.Shared.Events.InvalidDataEventHandler invalidData
		{
			add { invalidDataHandler += value; }
			remove { invalidDataHandler -= value; }
		}
		#endregion

        #region AcceptsFocus

        bool _AcceptsFocus = true;

        /// <summary>
		/// Determines whether the control accepts mouse interaction 
		/// when it does not have the focus.
		/// (Default: true)
		/// </summary>
        public bool AcceptsFocus
        {
            get { return _AcceptsFocus; }
            set { _AcceptsFocus = value; }
        }
		/// <summary>
		/// Determines whether to persist AcceptsFocus.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAcceptsFocus()
        {
            // Only false is persisted, because true is the default.
            return !AcceptsFocus;
        }
		/// <summary>
		/// Resets AcceptsFocus.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAcceptsFocus()
        {
            AcceptsFocus = true;
        }

        #endregion //AcceptsFocus

		#region Highlighting

		/// <summary>
		/// Highlights the primitive under the mouse. In 3D the primitive's own colors are swapped
		/// and restored later. In 2D an overlay is drawn in a separate scene graph.
		/// </summary>
		private void ShowHilight(Primitive p, int signal, MouseEventArgs e) {
			if (tooltipAppearance.HighlightDataPoint) {
				if (chartCore.Is3D) {
					// In 3D the hit primitive is assumed to be a PrimitiveShape. Colors are saved
					// as ARGB so that the opacity can be restored from the alpha channel.
					PrimitiveShape shape = (PrimitiveShape)p;
					// The previous highlight is restored before the new one is applied, so at most
					// one shape carries the highlight colors at a time.
					if (OldHitPrimitive != null) {
						OldHitPrimitive.PE.Fill = oldFillColor;
						OldHitPrimitive.PE.FillOpacity = oldFillColor.A;
						OldHitPrimitive.PE.Stroke = oldDrawColor;
						OldHitPrimitive.PE.StrokeOpacity = oldDrawColor.A;
						if (OldHitPrimitive is IFGOFF) {
							foreach (Face face in ((IFGOFF)OldHitPrimitive).face) {
								face.color = oldFillColor;
							}
						}
					}
					oldFillColor = Color.FromArgb((int)shape.PE.FillOpacity, shape.PE.Fill);
					oldDrawColor = Color.FromArgb((int)shape.PE.StrokeOpacity, shape.PE.Stroke);
					shape.PE.FillOpacity = Tooltips.HighlightFillColor.A;
					shape.PE.Fill = Tooltips.HighlightFillColor;
					shape.PE.StrokeOpacity = Tooltips.HighlightOutlineColor.A;
					shape.PE.Stroke = Tooltips.HighlightOutlineColor;
					// For faceted shapes each face is recolored. oldFillColor ends up holding the
					// last face's color, and that single color is written back to the fill and to
					// all faces on restore.
					if (shape is IFGOFF) {
						foreach (Face face in ((IFGOFF)shape).face) {
							oldFillColor = face.color;
							face.color = Tooltips.HighlightFillColor;
						}
					}
					// A repaint is requested only for shapes bound to a data cell (Row and Column
					// not -1).
					if (shape.Row != -1 && shape.Column != -1) {
						((IChartComponent)this).Invalidate(CacheLevel.SceneGraphLevelCache);
					}
					if (OldHitPrimitive != null && shape == null) {
						((IChartComponent)this).Invalidate(CacheLevel.SceneGraphLevelCache);
					}
					// Kept so that the next hover or HideHilight can put the colors back.
					OldHitPrimitive = shape;
				}
				if (!chartCore.Is3D) {
					// In 2D the highlight is redrawn into HilightSceneGraph, and only the
					// adornment cache is invalidated, not the chart layers.
					adornmentLayer.FillSceneGraph(tooltipAppearance, HilightSceneGraph, p);
					((IChartComponent)this).Invalidate(CacheLevel.AdornmentLayerCache);
				}
			}
		}

		private void HideHilight() {
			// In 3D the method returns after restoring colors. HilightSceneGraph is cleared only
			// on the 2D path.
			if (chartCore.Is3D && OldHitPrimitive != null) {
				OldHitPrimitive.PE.Fill = oldFillColor;
				OldHitPrimitive.PE.FillOpacity = oldFillColor.A;
				OldHitPrimitive.PE.Stroke = oldDrawColor;
				OldHitPrimitive.PE.StrokeOpacity = oldDrawColor.A;
				if (OldHitPrimitive is IFGOFF) {
					foreach (Face face in ((IFGOFF)OldHitPrimitive).face) {
						face.color = oldFillColor;
					}
				}
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
				return;
			}
			HilightSceneGraph.Clear();
			((IChartComponent)this).Invalidate(CacheLevel.AdornmentLayerCache);
		}

		private bool IsInsideRect(int x, int y, Rectangle rect) {
			// The comparison is strict, so points exactly on the rectangle's edge count as
			// outside.
			return x > rect.X && y > rect.Y && x < rect.Right && y < rect.Bottom;
		}
		#endregion

		private void CreateAppearanceObjects() {
			borderAppearance = new BorderAppearance(this);
			stackAppearance = new StackAppearance(this);
			gridAppearance = new ChartGridAppearance(this);
			legendAppearance = new LegendAppearance(this);
			colorAppearance = new ColorAppearance(this);
			view3dAppearance = new View3DAppearance(this);
			titleAppearance[0] = new TitleAppearance(this, TitleLocation.Top, TextOrientation.Horizontal);
			titleAppearance[1] = new TitleAppearance(this, TitleLocation.Left, TextOrientation.VerticalLeftFacing);
			titleAppearance[2] = new TitleAppearance(this, TitleLocation.Right, TextOrientation.VerticalRightFacing);
			titleAppearance[3] = new TitleAppearance(this, TitleLocation.Bottom, TextOrientation.Horizontal);
			dataAppearance = new DataAppearance(this);
			tooltipAppearance = new WinTooltipAppearance(this);
			// Slots are indexed by the ChartType value. Several types share an appearance class
			// but get separate instances, and slot 12 gets its own heat map instance.
			chartTypeAppearance[3] = new LineChartAppearance(this);
			chartTypeAppearance[6] = new ScatterChartAppearance(this);
			chartTypeAppearance[1] = new BarChartAppearance(this);
			chartTypeAppearance[0] = new ColumnChartAppearance(this);
			chartTypeAppearance[5] = new BubbleChartAppearance(this);
			chartTypeAppearance[2] = new AreaChartAppearance(this);
			chartTypeAppearance[7] = new HeatMapChartAppearance(this);
			chartTypeAppearance[12] = new HeatMapChartAppearance(this);
			chartTypeAppearance[23] = new ColumnLineChartAppearance(this);
			chartTypeAppearance[24] = new ScatterLineAppearance(this);
			chartTypeAppearance[27] = new GanttChartAppearance(this);
			chartTypeAppearance[9] = new ColumnChart3DAppearance(this);
			chartTypeAppearance[10] = new LineChartAppearance(this);
			chartTypeAppearance[8] = new BarChart3DAppearance(this);
			chartTypeAppearance[4] = new PieChartAppearance(this);
			chartTypeAppearance[19] = new RadarChartAppearance(this);
			chartTypeAppearance[20] = new DoughnutChartAppearance(this);
			chartTypeAppearance[21] = new SplineChartAppearance(this);
			chartTypeAppearance[22] = new SplineAreaChartAppearance(this);
			chartTypeAppearance[14] = new CandleChartAppearance(this);
			chartTypeAppearance[11] = new LineChartAppearance(this);
			chartTypeAppearance[28] = new PolarChartAppearance(this);
			chartTypeAppearance[29] = new ParetoChartAppearance(this);
			chartTypeAppearance[31] = new LineChartAppearance(this);
			chartTypeAppearance[30] = new AreaChartAppearance(this);
			chartTypeAppearance[32] = new SplineChartAppearance(this);
			chartTypeAppearance[33] = new SplineAreaChartAppearance(this);
			drillDownAppearance = new DrillDownAppearance(this);
			Annotations = new AnnotationsAppearance(this);
			// The 3D rotation and scale fields start from the appearance, so the first
			// control+drag rotates relative to the configured view.
			xtheta = view3dAppearance.XRotation;
			ytheta = view3dAppearance.YRotation;
			scale = view3dAppearance.Scale;
		}

		/// <summary>
		/// Releases the resources used by the chart.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
				if (license != null) {
					license.Dispose();
					license = null;
				}
			}
			// The steps from here on run for both disposing and finalizer calls. Only components
			// and the license are tied to disposing.
			if (propsToRemove != null) {
				propsToRemove.Clear();
			}
			if (RepeatMouseDown != null) {
				RepeatMouseDown.Dispose();
			}
			if (renderCS != null) {
				renderCS.Dispose();
			}
			if (renderCSForAdornments != null) {
				renderCSForAdornments.Dispose();
			}
			if (chartCore != null) {
				chartCore.Dispose();
			}
			if (tooltip != null) {
				tooltip.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			base.Resize += new EventHandler(UltraWinChart_SizeChanged);
			base.SizeChanged += new EventHandler(UltraWinChart_SizeChanged);
			base.Paint += new PaintEventHandler(UltraWinChart_Paint);
		}

		/// <summary>
		/// Gets the default size of the chart.
		/// </summary>
		protected override Size DefaultSize {
			get { return DefaultConstants.D_ChartSize; }
		}

		/// <summary>
		/// Resets the size of the chart to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSize() {
			base.Size = DefaultConstants.D_ChartSize;
		}

		/// <summary>
		/// Gets/sets the text shown when no data has been bound.
		/// </summary>
		[LocalizedDescription("Win_SR_3"),
		LocalizedCategory("Win_SR_1")]
		public string EmptyChartText {
			get { return chartCore.DataBindNotCalledMessage; }
			set {
				if (value == null) {
					value = "";
				}
				chartCore.DataBindNotCalledMessage = value;
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist EmptyChartText.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeEmptyChartText() {
			// Persisted only when it differs from the localized default text.
			return chartCore.DataBindNotCalledMessage != SR.GetString("Win_SR_31");
		}

		/// <summary>
		/// Resets EmptyChartText.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetEmptyChartText() {
			chartCore.DataBindNotCalledMessage = SR.GetString("Win_SR_31");
		}

		/// <summary>
		/// Gets object for changing drill down settings.
		/// </summary>
		[Browsable(false),
		TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		EditorBrowsable(EditorBrowsableState.Always),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("Win_SR_42"),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public DrillDownAppearance Drill {
			get { return drillDownAppearance; }
		}

		/// <summary>
		/// Binds lazily on the first paint when data was changed but DataBind was never called.
		/// </summary>
		private void UltraWinChart_Paint(object sender, PaintEventArgs e) {
			if (!dataAppearance.GetDataBindCalled() && dataAppearance.IsDirty()) {
				dataAppearance.DataBind();
			}
			if (base.Parent != null) {
				renderCS.BackColor = base.Parent.BackColor;
			}
			Graphics g = e.Graphics;
			// Cache levels: SceneGraphLevelCache re-renders the existing scene without rebuilding
			// it. A dirty core rebuilds and renders. Otherwise the previous chartImage is reused
			// as is.
			if (cacheLevel == CacheLevel.SceneGraphLevelCache) {
				// The world transform must be set before every render, or the stacked 3D squash
				// from stackXform is lost.
				renderCS.device3d.WorldTransform = stackXform;
				renderCS.RenderChart(chartCore.SceneGraph, base.Width, base.Height);
			} else if (chartCore.Dirty) {
				chartCore.SceneGraph.Clear();
				chartCore.DrawChart();
				renderCS.device3d.WorldTransform = stackXform;
				renderCS.RenderChart(chartCore.SceneGraph, base.Width, base.Height);
			}
			// The chart bitmap is drawn first. The highlight overlay and cross hair are drawn on
			// top on every paint and never stored in chartImage.
			g.DrawImage(renderCS.chartImage, 0, 0);
			renderCSForAdornments.RenderSceneGraph(HilightSceneGraph, g);
			// No cross hair on 3D, pie, radar or doughnut charts. These have no x/y axes to track.
			if (EnableCrossHair && !chartCore.Is3D && chartType != ChartType.PieChart && chartType != ChartType.RadarChart && chartType != ChartType.DoughnutChart) {
				SceneGraph crossHairScene = new SceneGraph();
				crossHair.ChartType = chartType;
				// The polar cross hair needs the resolved center and radius from the current chart
				// layer, which is assumed to be a PolarLayer for this type.
				if (chartType == ChartType.PolarChart) {
					crossHair.Center = ((PolarLayer)chartLayer).CenterResolved;
					crossHair.Radius = ((PolarLayer)chartLayer).RadiusResolved;
				}
				crossHair.SetBounds(0, 0, base.Width, base.Height);
				crossHair.FillSceneGraph(crossHairScene);
				renderCSForAdornments.RenderSceneGraph(crossHairScene, g);
			}
		}

		#region Printing and clipboard

		/// <summary>
		/// Prints the chart with the specified printer and page settings.
		/// </summary>
		/// <param name="printer">Printer settings, or null for the defaults.</param>
		/// <param name="page">Page settings, or null for the defaults.</param>
		public void PrintChart(PrinterSettings printer, PageSettings page) {
			try {
				PrintDocument document = new PrintDocument();
				if (printer != null) {
					document.PrinterSettings = printer;
				}
				if (page != null) {
					document.DefaultPageSettings = page;
				}
				document.PrintPage += new PrintPageEventHandler(Chart_PrintPage);
				document.Print();
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Gets a print document that prints the chart.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public PrintDocument PrintDocument {
			get {
				// Each get returns a new document with its own PrintPage handler. Callers should
				// keep the instance they print.
				PrintDocument document = new PrintDocument();
				document.PrintPage += new PrintPageEventHandler(Chart_PrintPage);
				return document;
			}
		}

		/// <summary>
		/// Prints the chart with the default settings.
		/// </summary>
		public void PrintChart() {
			PrintChart(null, null);
		}

		/// <summary>
		/// Renders the chart at the page's margin size, draws it into the margins, then restores
		/// the core's size. The control itself is not redrawn here, so its scene stays at print
		/// size until the next invalidate.
		/// </summary>
		private void Chart_PrintPage(object sender, PrintPageEventArgs ev) {
			Graphics g = ev.Graphics;
			Size oldSize = base.Size;
			int width = ev.MarginBounds.Width;
			int height = ev.MarginBounds.Height;
			chartCore.SetSize(width, height);
			chartCore.DrawChart();
			renderCS.device3d.WorldTransform = stackXform;
			// The chart is rendered to an offscreen bitmap of exactly the margin size and then
			// blitted into the margins at 1:1.
			Bitmap bitmap = new Bitmap(width, height);
			renderCS.RenderChart(chartCore.SceneGraph, width, height, Graphics.FromImage(bitmap));
			g.DrawImage(bitmap, ev.MarginBounds, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
			chartCore.SetSize(oldSize.Width, oldSize.Height);
			// A chart always prints on a single page.
			ev.HasMorePages = false;
		}

		/// <summary>
		/// Copies the chart image to the clipboard.
		/// </summary>
		public void CopyToClipboard() {
			Bitmap image = null;
			// The chart is redrawn at the current control size before copying, so the clipboard
			// image matches what is on screen.
			chartCore.DrawChart();
			renderCS.device3d.WorldTransform = stackXform;
			renderCS.RenderChart(chartCore.SceneGraph, base.Width, base.Height);
			try {
				image = renderCS.GetImage();
			} catch (Exception e) {
				throw e;
			}
			// true keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject(image, true);
		}
		#endregion

		private void UltraWinChart_SizeChanged(object sender, EventArgs e) {
			chartCore.SetSize(base.Width, base.Height);
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
		}

		#region Chart properties

		/// <summary>
		/// Gets/sets the label hash table.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced),
		LocalizedDescription("Win_SR_4"),
		DefaultValue(null),
		LocalizedCategory("Win_SR_1"),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Hashtable LabelHash {
			get { return chartCore.LabelHash; }
			set { chartCore.LabelHash = value; }
		}

		/// <summary>
		/// Gets/sets the chart type.
		/// </summary>
		[LocalizedDescription("Win_SR_5"),
		LocalizedCategory("Win_SR_1"),
		RefreshProperties(RefreshProperties.All),
		Editor(typeof(ChartTypeEditor), typeof(UITypeEditor))]
		public ChartType ChartType {
			get { return chartCore.ChartType; }
			set { ChartTypeSetting(value); }
		}

		private void ChartTypeSetting(ChartType value) {
			// Invalidations made during the switch are suppressed, and EndInit issues a single
			// repaint.
			BeginInit();
			// The accepted range matches the chartTypeAppearance slots. Enum values outside it are
			// rejected.
			if ((int)value < 0 || (int)value > 33) {
				throw new ArgumentException("The value assigned to this property must be of the enumeration, ChartType.");
			}
			chartType = value;
			chartCore.ChartType = value;
			chartLayer = chartCore.GetChartLayer();
			InitializeChartTypeAppearance(value);
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			if (renderCS != null && renderCS.ShadowScene != null) {
				renderCS.ShadowScene.Clear();
			}
			// Highlight and tooltip refer to primitives of the old chart type, so they are dropped
			// before the new scene is built.
			HideHilight();
			if (tooltip != null) {
				tooltip.Hide();
			}
			// The transform is reset to identity first, so switching away from a stacked 3D type
			// removes its squash.
			stackXform.unit();
			if (value == ChartType.Stack3DBarChart) {
				// Stacked 3D bars are drawn at a quarter of their height and stacked 3D columns at
				// a quarter of their width. This is done through the world transform rather than
				// through the data.
				stackXform.scale(1f, 0.25f, 1f);
			}
			if (value == ChartType.Stack3DColumnChart) {
				stackXform.scale(0.25f, 1f, 1f);
			}
			EndInit();
			if (ChartTypeChanged != null) {
				ChartTypeChanged(this, new EventArgs());
			}
			OnUpdated();
		}

		/// <summary>
		/// Determines whether to persist ChartType.
		/// </summary>
		protected bool ShouldSerializeChartType() {
			return ChartType != DefaultConstants.D_ChartType;
		}

		/// <summary>
		/// Resets ChartType.
		/// </summary>
		public void ResetChartType() {
			ChartType = DefaultConstants.D_ChartType;
		}

		private void InitializeChartTypeAppearance(ChartType type) {
			// The property grid is filtered only after OnLoad has set ultraChartReady. Earlier
			// type changes are picked up by the UpdateComponentDesigner call in OnLoad.
			if (ultraChartReady) {
				UpdateComponentDesigner();
			}
		}

		/// <summary>
		/// Gets/sets the background color.
		/// </summary>
		[LocalizedDescription("Win_SR_6"),
		LocalizedCategory("Win_SR_1")]
		public override Color BackColor {
			get { return borderLayer.GetBackgroundColor(); }
			set {
				// Listeners are notified before the new color is stored in the border layer.
				OnBackColorChanged(new ChartBackColorChangedEventArgs(value));
				borderLayer.SetBackgroundColor(value);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist BackColor.
		/// </summary>
		protected bool ShouldSerializeBackColor() {
			return BackColor != DefaultConstants.D_TitleLayerBackgroundColor;
		}

		/// <summary>
		/// Resets BackColor.
		/// </summary>
		public override void ResetBackColor() {
			BackColor = DefaultConstants.D_TitleLayerBackgroundColor;
		}

		/// <summary>
		/// Gets/sets object for changing 3D transformation settings.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty),
		LocalizedCategory("Win_SR_1"),
		NotifyParentProperty(true),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_7"),
		Editor(typeof(View3DEditor), typeof(UITypeEditor))]
		public View3DAppearance Transform3D {
			get { return view3dAppearance; }
			set {
				if (value == null) {
					// Null is replaced by a fresh default rather than stored.
					value = new View3DAppearance(this);
				}
				view3dAppearance = value;
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist Transform3D.
		/// </summary>
		protected bool ShouldSerializeTransform3D() {
			return view3dAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets Transform3D.
		/// </summary>
		public void ResetTransform3D() {
			view3dAppearance = new View3DAppearance(this);
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
		}

		/// <summary>
		/// Gets/sets the background image.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_8"),
		TypeConverter(typeof(System.Drawing.ImageConverter))]
		public override Image BackgroundImage {
			get { return borderLayer.GetBackgroundImage(); }
			set {
				OnBackgroundImageChanged(new ChartBackgroundImageChangedEventArgs(value));
				borderLayer.SetBackgroundImage(value);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist BackgroundImage.
		/// </summary>
		protected bool ShouldSerializeBackgroundImage() {
			return borderLayer.GetBackgroundImage() != null;
		}

		/// <summary>
		/// Resets BackgroundImage.
		/// </summary>
		public void ResetBackgroundImage() {
			BackgroundImage = null;
		}

		/// <summary>
		/// Gets/sets whether the cross hair is displayed.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_9")]
		public bool EnableCrossHair {
			get { return crosshair; }
			set {
				crosshair = value;
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist EnableCrossHair.
		/// </summary>
		protected bool ShouldSerializeEnableCrossHair() {
			// Only true is persisted, because false is the default.
			return crosshair;
		}

		/// <summary>
		/// Resets EnableCrossHair.
		/// </summary>
		public void ResetEnableCrossHair() {
			crosshair = false;
		}

		/// <summary>
		/// Gets/sets how the background image is fitted.
		/// </summary>
		[LocalizedDescription("Win_SR_10"),
		LocalizedCategory("Win_SR_1")]
		public ImageFitStyle BackgroundImageStyle {
			get { return borderLayer.BackgroundImageStyle; }
			set {
				borderLayer.BackgroundImageStyle = value;
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist BackgroundImageStyle.
		/// </summary>
		protected bool ShouldSerializeBackgroundImageStyle() {
			return borderLayer.BackgroundImageStyle != DefaultConstants.D_BackImageFitStyle;
		}

		/// <summary>
		/// Resets BackgroundImageStyle.
		/// </summary>
		public void ResetBackgroundImageStyle() {
			borderLayer.BackgroundImageStyle = DefaultConstants.D_BackImageFitStyle;
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
		}

		/// <summary>
		/// Gets/sets object for changing border settings.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_11")]
		public BorderAppearance Border {
			get { return borderAppearance; }
			set {
				if (value == null) {
					value = new BorderAppearance(this);
				}
				borderAppearance = value;
				// SetComponent re-links an assigned appearance to this chart, so its changes
				// invalidate this control.
				borderAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Resets Border.
		/// </summary>
		public void ResetBorder() {
			borderAppearance = new BorderAppearance(this);
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
		}

		/// <summary>
		/// Determines whether to persist Border.
		/// </summary>
		protected bool ShouldSerializeBorder() {
			return borderAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Gets/sets object for changing legend settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_12"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LegendAppearance Legend {
			get { return legendAppearance; }
			set {
				if (value == null) {
					value = new LegendAppearance(this);
				}
				legendAppearance = value;
				legendAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Resets Legend.
		/// </summary>
		public void ResetLegend() {
			legendAppearance = new LegendAppearance(this);
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
		}

		/// <summary>
		/// Determines whether to persist Legend.
		/// </summary>
		protected bool ShouldSerializeLegend() {
			return legendAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Gets/sets object for changing data settings.
		/// </summary>
		[LocalizedDescription("Win_SR_13"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DataAppearance Data {
			get { return dataAppearance; }
			set {
				if (value == null) {
					value = new DataAppearance(this);
				}
				dataAppearance = value;
				dataAppearance.SetComponent(this);
				// A new data appearance is marked dirty so that the next paint binds it.
				dataAppearance.SetDirty(true);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist Data.
		/// </summary>
		protected bool ShouldSerializeData() {
			return dataAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets Data.
		/// </summary>
		public void ResetData() {
			Data = null;
		}

		/// <summary>
		/// Gets/sets the data source.
		/// </summary>
		[RefreshProperties(RefreshProperties.All),
		LocalizedCategory("Win_SR_1"),
		Bindable(true),
		DefaultValue(null),
		TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design"),
		LocalizedDescription("LD_DataSource")]
		public object DataSource {
			get { return dataAppearance.DataSource; }
			set {
				// A null appearance is replaced by a fresh one through the Data setter before the
				// source is assigned.
				if (dataAppearance == null) {
					Data = null;
				}
				dataAppearance.DataSource = value;
			}
		}

		/// <summary>
		/// Determines whether to persist DataSource.
		/// </summary>
		protected bool ShouldSerializeDataSource() {
			return dataAppearance.DataSource != null;
		}

		/// <summary>
		/// Resets DataSource.
		/// </summary>
		public void ResetDataSource() {
			DataSource = null;
		}

		/// <summary>
		/// Gets/sets the data member.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		Bindable(true),
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing"),
		LocalizedDescription("LD_DataMember")]
		public string DataMember {
			get { return dataAppearance.DataMember; }
			set {
				if (dataAppearance == null) {
					Data = null;
				}
				dataAppearance.DataMember = value;
			}
		}

		/// <summary>
		/// Determines whether to persist DataMember.
		/// </summary>
		protected bool ShouldSerializeDataMember() {
			// An empty member name counts as not set.
			return dataAppearance.DataMember != null && dataAppearance.DataMember.Length > 0;
		}

		/// <summary>
		/// Resets DataMember.
		/// </summary>
		public void ResetDataMember() {
			dataAppearance.DataMember = string.Empty;
		}

		/// <summary>
		/// Binds the chart to its data source.
		/// </summary>
		public void DataBind() {
			dataAppearance.DataBind();
		}

		/// <summary>
		/// Gets/sets object for changing the top title.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_14")]
		public TitleAppearance TitleTop {
			get { return titleAppearance[0]; }
			set {
				if (value == null) {
					value = new TitleAppearance(this, TitleLocation.Top, TextOrientation.Horizontal);
				}
				titleAppearance[0] = value;
				titleAppearance[0].SetComponent(this);
				titleAppearance[0].SetTitleLocation(TitleLocation.Top);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist TitleTop.
		/// </summary>
		protected bool ShouldSerializeTitleTop() {
			return TitleTop.ShouldSerialize();
		}

		/// <summary>
		/// Resets TitleTop.
		/// </summary>
		public void ResetTitleTop() {
			TitleTop = null;
		}

		/// <summary>
		/// Gets/sets object for changing the left title.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_14")]
		public TitleAppearance TitleLeft {
			get { return titleAppearance[1]; }
			set {
				if (value == null) {
					value = new TitleAppearance(this, TitleLocation.Left, TextOrientation.VerticalLeftFacing);
				}
				titleAppearance[1] = value;
				titleAppearance[1].SetComponent(this);
				titleAppearance[1].SetTitleLocation(TitleLocation.Left);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist TitleLeft.
		/// </summary>
		protected bool ShouldSerializeTitleLeft() {
			return TitleLeft.ShouldSerialize();
		}

		/// <summary>
		/// Resets TitleLeft.
		/// </summary>
		public void ResetTitleLeft() {
			TitleLeft = null;
		}

		/// <summary>
		/// Gets/sets object for changing the right title.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_14")]
		public TitleAppearance TitleRight {
			get { return titleAppearance[2]; }
			set {
				if (value == null) {
					value = new TitleAppearance(this, TitleLocation.Right, TextOrientation.VerticalRightFacing);
				}
				titleAppearance[2] = value;
				titleAppearance[2].SetComponent(this);
				titleAppearance[2].SetTitleLocation(TitleLocation.Right);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist TitleRight.
		/// </summary>
		protected bool ShouldSerializeTitleRight() {
			return TitleRight.ShouldSerialize();
		}

		/// <summary>
		/// Resets TitleRight.
		/// </summary>
		public void ResetTitleRight() {
			TitleRight = null;
		}

		/// <summary>
		/// Gets/sets object for changing the bottom title.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always),
		LocalizedCategory("Win_SR_1"),
		Browsable(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_14")]
		public TitleAppearance TitleBottom {
			get { return titleAppearance[3]; }
			set {
				if (value == null) {
					value = new TitleAppearance(this, TitleLocation.Bottom, TextOrientation.Horizontal);
				}
				titleAppearance[3] = value;
				titleAppearance[3].SetComponent(this);
				titleAppearance[3].SetTitleLocation(TitleLocation.Bottom);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist TitleBottom.
		/// </summary>
		protected bool ShouldSerializeTitleBottom() {
			return TitleBottom.ShouldSerialize();
		}

		/// <summary>
		/// Resets TitleBottom.
		/// </summary>
		public void ResetTitleBottom() {
			TitleBottom = null;
		}

		/// <summary>
		/// Gets/sets object for changing color settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_15")]
		public ColorAppearance ColorModel {
			get { return colorAppearance; }
			set {
				if (value == null) {
					value = new ColorAppearance(this);
				}
				colorAppearance = value;
				colorAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist ColorModel.
		/// </summary>
		protected bool ShouldSerializeColorModel() {
			return colorAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets ColorModel.
		/// </summary>
		public void ResetColorModel() {
			ColorModel = null;
		}

		/// <summary>
		/// Gets/sets object for changing axis settings.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		Editor(typeof(GridEditor), typeof(UITypeEditor)),
		LocalizedDescription("Win_SR_16")]
		public ChartGridAppearance Axis {
			get { return gridAppearance; }
			set {
				if (value == null) {
					value = new ChartGridAppearance(this);
				}
				gridAppearance = value;
				gridAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist Axis.
		/// </summary>
		protected bool ShouldSerializeAxis() {
			return gridAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets Axis.
		/// </summary>
		public void ResetAxis() {
			Axis = null;
		}

		/// <summary>
		/// Gets/sets object for changing stack chart settings.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		LocalizedDescription("StackChart")]
		public StackAppearance StackChart {
			get { return stackAppearance; }
			set {
				if (value == null) {
					value = new StackAppearance(this);
				}
				stackAppearance = value;
				stackAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist StackChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		protected bool ShouldSerializeStackChart() {
			return stackAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets StackChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public void ResetStackChart() {
			StackChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing line chart settings.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_17"),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LineChartAppearance LineChart {
			get { return (LineChartAppearance)chartTypeAppearance[3]; }
			set {
				if (value == null) {
					value = new LineChartAppearance(this);
				}
				chartTypeAppearance[3] = value;
				chartTypeAppearance[3].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist LineChart.
		/// </summary>
		protected bool ShouldSerializeLineChart() {
			return LineChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets LineChart.
		/// </summary>
		public void ResetLineChart() {
			LineChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing scatter chart settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_18"),
		PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScatterChartAppearance ScatterChart {
			get { return (ScatterChartAppearance)chartTypeAppearance[6]; }
			set {
				if (value == null) {
					value = new ScatterChartAppearance(this);
				}
				chartTypeAppearance[6] = value;
				chartTypeAppearance[6].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist ScatterChart.
		/// </summary>
		protected bool ShouldSerializeScatterChart() {
			return ScatterChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets ScatterChart.
		/// </summary>
		public void ResetScatterChart() {
			ScatterChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing pie chart settings.
		/// </summary>
		[LocalizedDescription("Win_SR_20"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedCategory("Win_SR_1"),
		PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter))]
		public PieChartAppearance PieChart {
			get { return (PieChartAppearance)chartTypeAppearance[4]; }
			set {
				if (value == null) {
					value = new PieChartAppearance(this);
				}
				chartTypeAppearance[4] = value;
				chartTypeAppearance[4].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist PieChart.
		/// </summary>
		protected bool ShouldSerializePieChart() {
			return PieChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets PieChart.
		/// </summary>
		public void ResetPieChart() {
			PieChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing doughnut chart settings.
		/// </summary>
		[LocalizedDescription("Win_SR_20"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DoughnutChartAppearance DoughnutChart {
			get { return (DoughnutChartAppearance)chartTypeAppearance[20]; }
			set {
				if (value == null) {
					value = new DoughnutChartAppearance(this);
				}
				chartTypeAppearance[20] = value;
				chartTypeAppearance[20].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist DoughnutChart.
		/// </summary>
		protected bool ShouldSerializeDoughnutChart() {
			return DoughnutChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets DoughnutChart.
		/// </summary>
		public void ResetDoughnutChart() {
			DoughnutChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing spline chart settings.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("SplineAreaChartAppearance")]
		public SplineChartAppearance SplineChart {
			get { return (SplineChartAppearance)chartTypeAppearance[21]; }
			set {
				if (value == null) {
					value = new SplineChartAppearance(this);
				}
				chartTypeAppearance[21] = value;
				chartTypeAppearance[21].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist SplineChart.
		/// </summary>
		protected bool ShouldSerializeSplineChart() {
			return SplineChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets SplineChart.
		/// </summary>
		public void ResetSplineChart() {
			SplineChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing spline area chart settings.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		LocalizedDescription("SplineAreaChartAppearance"),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SplineAreaChartAppearance SplineAreaChart {
			get { return (SplineAreaChartAppearance)chartTypeAppearance[22]; }
			set {
				if (value == null) {
					value = new SplineAreaChartAppearance(this);
				}
				chartTypeAppearance[22] = value;
				chartTypeAppearance[22].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist SplineAreaChart.
		/// </summary>
		protected bool ShouldSerializeSplineAreaChart() {
			return SplineAreaChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets SplineAreaChart.
		/// </summary>
		public void ResetSplineAreaChart() {
			SplineAreaChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing radar chart settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		LocalizedDescription("RadarChartAppearance"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RadarChartAppearance RadarChart {
			get { return (RadarChartAppearance)chartTypeAppearance[19]; }
			set {
				if (value == null) {
					value = new RadarChartAppearance(this);
				}
				chartTypeAppearance[19] = value;
				chartTypeAppearance[19].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist RadarChart.
		/// </summary>
		protected bool ShouldSerializeRadarChart() {
			return RadarChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets RadarChart.
		/// </summary>
		public void ResetRadarChart() {
			RadarChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing 3D pie chart settings.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Web_SR_18")]
		public PieChartAppearance PieChart3D {
			// Shares slot 4 with PieChart. Setting either property replaces the appearance used by
			// both.
			get { return (PieChartAppearance)chartTypeAppearance[4]; }
			set {
				if (value == null) {
					value = new PieChartAppearance(this);
				}
				chartTypeAppearance[4] = value;
				chartTypeAppearance[4].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist PieChart3D.
		/// </summary>
		protected bool ShouldSerializePieChart3D() {
			return PieChart3D.ShouldSerialize();
		}

		/// <summary>
		/// Resets PieChart3D.
		/// </summary>
		public void ResetPieChart3D() {
			PieChart3D = null;
		}

		/// <summary>
		/// Gets/sets object for changing bar chart settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_21")]
		public BarChartAppearance BarChart {
			get { return (BarChartAppearance)chartTypeAppearance[1]; }
			set {
				if (value == null) {
					value = new BarChartAppearance(this);
				}
				chartTypeAppearance[1] = value;
				chartTypeAppearance[1].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist BarChart.
		/// </summary>
		protected bool ShouldSerializeBarChart() {
			return BarChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets BarChart.
		/// </summary>
		public void ResetBarChart() {
			BarChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing 3D bar chart settings.
		/// </summary>
		[LocalizedDescription("Win_SR_21"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BarChart3DAppearance BarChart3D {
			get { return (BarChart3DAppearance)chartTypeAppearance[8]; }
			set {
				if (value == null) {
					value = new BarChart3DAppearance(this);
				}
				chartTypeAppearance[8] = value;
				chartTypeAppearance[8].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist BarChart3D.
		/// </summary>
		protected bool ShouldSerializeBarChart3D() {
			return BarChart3D.ShouldSerialize();
		}

		/// <summary>
		/// Resets BarChart3D.
		/// </summary>
		public void ResetBarChart3D() {
			BarChart3D = null;
		}

		/// <summary>
		/// Gets/sets object for changing column chart settings.
		/// </summary>
		[LocalizedDescription("Win_SR_22"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnChartAppearance ColumnChart {
			get { return (ColumnChartAppearance)chartTypeAppearance[0]; }
			set {
				if (value == null) {
					value = new ColumnChartAppearance(this);
				}
				chartTypeAppearance[0] = value;
				chartTypeAppearance[0].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist ColumnChart.
		/// </summary>
		protected bool ShouldSerializeColumnChart() {
			return ColumnChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets ColumnChart.
		/// </summary>
		public void ResetColumnChart() {
			ColumnChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing 3D column chart settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_23"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnChart3DAppearance ColumnChart3D {
			get { return (ColumnChart3DAppearance)chartTypeAppearance[9]; }
			set {
				if (value == null) {
					value = new ColumnChart3DAppearance(this);
				}
				chartTypeAppearance[9] = value;
				chartTypeAppearance[9].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist ColumnChart3D.
		/// </summary>
		protected bool ShouldSerializeColumnChart3D() {
			return ColumnChart3D.ShouldSerialize();
		}

		/// <summary>
		/// Resets ColumnChart3D.
		/// </summary>
		public void ResetColumnChart3D() {
			ColumnChart3D = null;
		}

		/// <summary>
		/// Gets/sets object for changing area chart settings.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		LocalizedDescription("Win_SR_24"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public AreaChartAppearance AreaChart {
			get { return (AreaChartAppearance)chartTypeAppearance[2]; }
			set {
				if (value == null) {
					value = new AreaChartAppearance(this);
				}
				chartTypeAppearance[2] = value;
				chartTypeAppearance[2].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist AreaChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAreaChart() {
			return AreaChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets AreaChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAreaChart() {
			AreaChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing heat map chart settings.
		/// </summary>
		[LocalizedDescription("Win_SR_26"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public HeatMapChartAppearance HeatMapChart {
			get { return (HeatMapChartAppearance)chartTypeAppearance[7]; }
			set {
				if (value == null) {
					value = new HeatMapChartAppearance(this);
				}
				chartTypeAppearance[7] = value;
				chartTypeAppearance[7].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist HeatMapChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeatMapChart() {
			return HeatMapChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets HeatMapChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetHeatMapChart() {
			HeatMapChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing scatter line chart settings.
		/// </summary>
		[LocalizedDescription("ScatterLineChartAppearance"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScatterLineAppearance ScatterLineChart {
			get { return (ScatterLineAppearance)chartTypeAppearance[24]; }
			set {
				if (value == null) {
					value = new ScatterLineAppearance(this);
				}
				chartTypeAppearance[24] = value;
				chartTypeAppearance[24].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist ScatterLineChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeScatterLineChart() {
			return ScatterLineChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets ScatterLineChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetScatterLineChart() {
			ScatterLineChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing column line chart settings.
		/// </summary>
		[LocalizedDescription("ScatterLineChartAppearance"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnLineChartAppearance ColumnLineChart {
			get { return (ColumnLineChartAppearance)chartTypeAppearance[23]; }
			set {
				if (value == null) {
					value = new ColumnLineChartAppearance(this);
				}
				chartTypeAppearance[23] = value;
				chartTypeAppearance[23].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist ColumnLineChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeColumnLineChart() {
			return ColumnLineChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets ColumnLineChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetColumnLineChart() {
			ColumnLineChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing 3D heat map chart settings.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_26"),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public HeatMapChartAppearance HeatMapChart3D {
			// Reads and writes slot 7, the same slot as HeatMapChart, not the instance created in
			// slot 12.
			get { return (HeatMapChartAppearance)chartTypeAppearance[7]; }
			set {
				if (value == null) {
					value = new HeatMapChartAppearance(this);
				}
				chartTypeAppearance[7] = value;
				chartTypeAppearance[7].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist HeatMapChart3D.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHeatMapChart3D() {
			return HeatMapChart3D.ShouldSerialize();
		}

		/// <summary>
		/// Resets HeatMapChart3D.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetHeatMapChart3D() {
			HeatMapChart3D = null;
		}

		/// <summary>
		/// Gets/sets object for changing bubble chart settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
		LocalizedDescription("Win_SR_27"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BubbleChartAppearance BubbleChart {
			get { return (BubbleChartAppearance)chartTypeAppearance[5]; }
			set {
				if (value == null) {
					value = new BubbleChartAppearance(this);
				}
				chartTypeAppearance[5] = value;
				chartTypeAppearance[5].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist BubbleChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBubbleChart() {
			return BubbleChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets BubbleChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBubbleChart() {
			BubbleChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing candle chart settings.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty),
		LocalizedDescription("Win_SR_29"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CandleChartAppearance CandleChart {
			get { return (CandleChartAppearance)chartTypeAppearance[14]; }
			set {
				if (value == null) {
					value = new CandleChartAppearance(this);
				}
				chartTypeAppearance[14] = value;
				chartTypeAppearance[14].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist CandleChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCandleChart() {
			return CandleChart.ShouldSerialize();
		}

		/// <summary>
		/// Resets CandleChart.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetCandleChart() {
			CandleChart = null;
		}

		/// <summary>
		/// Gets/sets object for changing tooltip settings.
		/// </summary>
		[LocalizedDescription("Win_SR_30"),
		LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WinTooltipAppearance Tooltips {
			get { return tooltipAppearance; }
			set {
				if (value == null) {
					value = new WinTooltipAppearance(this);
				}
				tooltipAppearance = value;
				tooltipAppearance.SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Determines whether to persist Tooltips.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTooltips() {
			return tooltipAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets Tooltips.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetTooltips() {
			Tooltips = null;
		}
		#endregion

		/// <summary>
		/// Builds the list of chart-type property names to hide from the property browser (returned
		/// by GetComponentInfo). Every type name starts hidden, plus StackChart, and the names
		/// relevant to the current type are then removed.
		/// </summary>
		private void UpdateComponentDesigner() {
			propsToRemove.Clear();
			propsToRemove.AddRange(Enum.GetNames(typeof(ChartType)));
			propsToRemove.Add("StackChart");
			string typeName = chartType.ToString();
			string lowerName = typeName.ToLower();
			// The tests run in a fixed order: "splinearea" before "area", and "spline" before
			// "line". For example, a stacked spline area type keeps only SplineAreaChart and not
			// AreaChart or LineChart.
			if (lowerName.IndexOf("stack") > -1) {
				propsToRemove.Remove("StackChart");
				if (lowerName.IndexOf("bar") > -1) {
					propsToRemove.Remove("BarChart");
				} else if (lowerName.IndexOf("column") > -1) {
					propsToRemove.Remove("ColumnChart");
				} else if (lowerName.IndexOf("splinearea") > -1) {
					propsToRemove.Remove("SplineAreaChart");
				} else if (lowerName.IndexOf("area") > -1) {
					propsToRemove.Remove("AreaChart");
				} else if (lowerName.IndexOf("spline") > -1) {
					propsToRemove.Remove("SplineChart");
				} else if (lowerName.IndexOf("line") > -1) {
					propsToRemove.Remove("LineChart");
				}
			}
			if (chartType == ChartType.StepLineChart || chartType == ChartType.StepAreaChart) {
				propsToRemove.Remove("LineChart");
				propsToRemove.Remove("TimeAxisStyle");
			}
			if (ChartType == ChartType.GanttChart) {
				propsToRemove.Remove("TimeAxisStyle");
			}
			// The property whose name matches the chart type itself is always shown.
			propsToRemove.Remove(typeName);
			// Forces the designer to re-query properties so the filtered list takes effect.
			TypeDescriptor.Refresh(this);
		}

		/// <summary>
		/// A double click with a handler and chart data raises only ChartDataDoubleClicked and
		/// returns. Clicks raise ChartDataClicked only when data is found for the primitive.
		/// </summary>
		private void SendEvents(Primitive p, int signal, MouseEventArgs e) {
			if ((4096 & signal) > 0) {
				if (ChartDataDoubleClicked != null && ChartDataDoubleClicked.GetInvocationList().Length > 0) {
					ChartDataEventArgs args = chartCore.GetChartInfoFromPrimitive(p);
					if (args != null) {
						OnChartDataDoubleClicked(args);
						return;
					}
				}
			} else if ((1024 & signal) > 0 && ChartDataClicked != null && ChartDataClicked.GetInvocationList().Length > 0) {
				ChartDataEventArgs args = chartCore.GetChartInfoFromPrimitive(p);
				if (args != null) {
					OnChartDataClicked(args);
				}
			}
		}

		private void PositionsCrossHair(Primitive p, int signal, MouseEventArgs e) {
			// The cross hair moves only for 2D charts with it enabled, and only repaints from the
			// cached image.
			if (!chartCore.Is3D && EnableCrossHair) {
				crossHair.hairx = e.X;
				crossHair.hairy = e.Y;
				((IChartComponent)this).Invalidate(CacheLevel.ImageLevelCache);
			}
		}

		/// <summary>
		/// Sums Location.X from this control up to, but not including, the containing Form. The
		/// form's own location is never added. Example: a chart at X 10 in a panel at X 20 on a
		/// form gives 30.
		/// </summary>
		private static int GetClientX(System.Windows.Forms.Control control) {
			if (control is Form) {
				return 0;
			}
			if (control.Parent != null) {
				return GetClientX(control.Parent) + control.Location.X;
			}
			return control.Location.X;
		}

		private static int GetClientY(System.Windows.Forms.Control control) {
			if (control is Form) {
				return 0;
			}
			if (control.Parent != null) {
				return GetClientY(control.Parent) + control.Location.Y;
			}
			return control.Location.Y;
		}

		/// <summary>
		/// Positions, shows and hides the tooltip. It does nothing before OnLoad has created the
		/// tooltip.
		/// </summary>
		private void ProcessTooltip(Primitive p, int signal, MouseEventArgs e) {
			if (tooltip != null) {
				if ((2 & signal) > 0) {
					Rectangle overflowBounds = Rectangle.Empty;
					switch (Tooltips.Overflow) {
						case TooltipOverflow.ChartArea:
							// ChartArea bounds are the chart's position summed up to the form (see
							// GetClientX/Y), so the tooltip is kept within the chart.
							overflowBounds = new Rectangle(GetClientX(this), GetClientY(this), base.Width, base.Height);
							break;
						case TooltipOverflow.ClientArea:
							if (base.ParentForm != null) {
								overflowBounds = base.ParentForm.ClientRectangle;
							}
							break;
						case TooltipOverflow.None:
							break;
					}
					int x = e.X;
					int y = e.Y;
					// For an MDI child the mouse point is shifted by the child form's location,
					// and by the MdiClient's location when the form sits inside one.
					if (base.ParentForm != null && base.ParentForm.IsMdiChild) {
						x -= base.ParentForm.Location.X;
						y -= base.ParentForm.Location.Y;
						if (base.ParentForm.Parent is MdiClient) {
							x -= base.ParentForm.Parent.Location.X;
							y -= base.ParentForm.Parent.Location.Y;
						}
					} else if (base.ParentForm != null && tooltip.Parent != base.ParentForm && base.ParentForm.Contains(tooltip.Parent)) {
						for (System.Windows.Forms.Control c = tooltip.Parent; c != base.ParentForm && c != null; c = c.Parent) {
							x -= c.Location.X;
							y -= c.Location.Y;
						}
					}
					tooltip.SetLocation(new Point(x, y), overflowBounds);
				}
				if ((64 & signal) > 0) {
					tooltip.Hide();
					HideHilight();
				}
				if (p != null) {
					if (((32 & signal) > 0 && tooltipAppearance.Display == TooltipDisplay.MouseMove) || ((2048 & signal) > 0 && tooltipAppearance.Display == TooltipDisplay.MouseClick)) {
						if (!tooltipAppearance.UseControl) {
							// A tooltip is drawn only for primitives of the current chart type.
							// Hits on other layers hide it.
							if (chartCore.ChartType == p.Chart) {
								SceneGraph scene = new SceneGraph();
								ttplayer.FillSceneGraph(scene, p);
								ShowHilight(p, signal, e);
								// An empty tooltip text shows no box, but the highlight is still
								// applied.
								if (ttplayer.Text != string.Empty) {
									tooltip.Bounds = ttplayer.GetOuterBounds();
									tooltip.Show();
									tooltip.Scene = scene;
								}
							} else {
								tooltip.Hide();
								HideHilight();
							}
						} else {
							ShowHilight(p, signal, e);
							if (ttplayer.Text != string.Empty) {
								tooltip.Show();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates the tooltip once the control is loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			ultraChartReady = true;
			UpdateComponentDesigner();
			tooltip = new IGWinTooltip();
			// The tooltip is created here rather than in the constructor, once the control is on a
			// form and can be attached.
			tooltip.Attach(this);
			// The initial size is a placeholder. Bounds are set from the tooltip layer before each
			// show.
			tooltip.Size = new Size(500, 500);
			tooltip.Hide();
			tooltip.Renderer = renderCSForAdornments;
			tooltipAppearance.TooltipControl = tooltip;
		}

		#region IChartComponent

		void IChartComponent.ResetDemoData() {
			chartCore.ResetDemoData();
		}

		object IChartComponent.GetProperty(string propName) {
			return DVS.DigAndGetProperty(propName, this);
		}

		object IChartComponent.SetProperty(string propName, object newValue) {
			return DVS.DigAndSetProperty(propName, this, newValue);
		}

		/// <summary>
		/// Invalidation levels: ImageLevelCache and AdornmentLayerCache only repaint.
		/// SceneGraphLevelCache also repaints, and Paint then re-renders the stored scene. Any
		/// other level clears the adornment highlight and marks the core dirty, so the whole scene
		/// is rebuilt.
		/// </summary>
		void IChartComponent.Invalidate(CacheLevel cacheLevel) {
			if (_ChartInitilizing) {
				return;
			}
			// The level is stored for the next Paint to read. A later call before that paint
			// overwrites it.
			this.cacheLevel = cacheLevel;
			switch (cacheLevel) {
				case CacheLevel.ImageLevelCache:
				case CacheLevel.AdornmentLayerCache:
					base.Invalidate();
					break;
				case CacheLevel.SceneGraphLevelCache:
					base.Invalidate();
					break;
				default:
					if (adornmentLayer != null) {
						adornmentLayer.highlightPrimitive = null;
						adornmentLayer.Clear();
					}
					chartCore.Dirty = true;
					base.Invalidate();
					break;
			}
		}

		void IChartComponent.ResizeAll() {
			chartCore.ResizeAllLayers();
		}

		ChartDataEventArgs IChartComponent.GetChartInfoFromPoint(Point point) {
			Primitive primitive;
			if (chartCore.Is3D) {
				primitive = renderCS.device3d.HitTest(point);
			} else {
				primitive = chartCore.GetChartPrimitiveFromPoint(point);
			}
			return chartCore.GetChartInfoFromPrimitive(primitive);
		}

		/// <summary>
		/// Reattaches all layers to this chart and invalidates them.
		/// </summary>
		public void InvalidateLayers() {
			// Every layer is re-linked to this chart and core before the core is invalidated.
			foreach (object key in chartCore.LayerHash.Keys) {
				((ILayer)chartCore.LayerHash[key]).ChartCore = chartCore;
				((ILayer)chartCore.LayerHash[key]).ChartComponent = this;
			}
			base.Invalidate();
			chartCore.Invalidate();
		}

		ChartType IChartComponent.ChartType {
			get { return getChartType(); }
		}

		/// <summary>
		/// Gets the chart appearance.
		/// </summary>
		/// <param name="appearanceType">A ChartAppearanceTypes enumeration value that specifies appearance type to retrieve.</param>
		/// <returns>appearance type specified in the parameter.</returns>
		ChartAppearance IChartComponent.GetChartAppearance(ChartAppearanceTypes appearanceType) {
            switch (appearanceType) {
                case ChartAppearanceTypes.Area:   return chartTypeAppearance[(int)ChartType.AreaChart];
                case ChartAppearanceTypes.AxisX:  return gridAppearance.X;
                case ChartAppearanceTypes.AxisX2: return gridAppearance.X2;
                case ChartAppearanceTypes.AxisY:  return gridAppearance.Y;
                case ChartAppearanceTypes.AxisY2: return gridAppearance.Y2;
                case ChartAppearanceTypes.AxisZ:  return gridAppearance.Z;
                case ChartAppearanceTypes.AxisZ2: return gridAppearance.Z2;
                case ChartAppearanceTypes.Bar:    return chartTypeAppearance[(int)ChartType.BarChart]; 
                case ChartAppearanceTypes.Bar3D:  return chartTypeAppearance[8]; 
                case ChartAppearanceTypes.Border: return borderAppearance;
                case ChartAppearanceTypes.Bubble: return chartTypeAppearance[(int)ChartType.BubbleChart];
                case ChartAppearanceTypes.Color:  return colorAppearance;
                case ChartAppearanceTypes.Column: return chartTypeAppearance[(int)ChartType.ColumnChart]; 
                case ChartAppearanceTypes.Column3D:return chartTypeAppearance[9]; 
                case ChartAppearanceTypes.Data:   return dataAppearance;
                case ChartAppearanceTypes.HeatMap:return chartTypeAppearance[(int)ChartType.HeatMapChart];
                case ChartAppearanceTypes.Legend: return legendAppearance;
                case ChartAppearanceTypes.Line:   return chartTypeAppearance[(int)ChartType.LineChart];
                case ChartAppearanceTypes.Pie:    return chartTypeAppearance[(int)ChartType.PieChart];
                case ChartAppearanceTypes.Radar:  return chartTypeAppearance[(int)ChartType.RadarChart];
                case ChartAppearanceTypes.Scatter:return chartTypeAppearance[(int)ChartType.ScatterChart];
                case ChartAppearanceTypes.TitleBottom: return titleAppearance[3];
                case ChartAppearanceTypes.TitleLeft: return titleAppearance[1];
                case ChartAppearanceTypes.TitleRight: return titleAppearance[2];
                case ChartAppearanceTypes.TitleTop: return titleAppearance[0];
                case ChartAppearanceTypes.Tooltip: return tooltipAppearance;
                case ChartAppearanceTypes.View3D:   return view3dAppearance;
                case ChartAppearanceTypes.Candle: return chartTypeAppearance[(int)ChartType.CandleChart];
                case ChartAppearanceTypes.Axis:   return gridAppearance;
                case ChartAppearanceTypes.Stack:  return stackAppearance;
                case ChartAppearanceTypes.Doughnut: return chartTypeAppearance[(int)ChartType.DoughnutChart];
                case ChartAppearanceTypes.Spline: return chartTypeAppearance[(int)ChartType.SplineChart];
                case ChartAppearanceTypes.SplineArea: return chartTypeAppearance[(int)ChartType.SplineAreaChart];
                case ChartAppearanceTypes.ColumnLine: return chartTypeAppearance[23];
                case ChartAppearanceTypes.ScatterLine: return chartTypeAppearance[24];
                case ChartAppearanceTypes.Skin: return colorAppearance.Skin;
                case ChartAppearanceTypes.Drill: return drillDownAppearance;
                case ChartAppearanceTypes.Annotations:    return Annotations;
                case ChartAppearanceTypes.Effects:        return Effects;
                case ChartAppearanceTypes.Override:       return Override;
				case ChartAppearanceTypes.Gantt: return chartTypeAppearance[(int)ChartType.GanttChart];
				case ChartAppearanceTypes.Polar: return chartTypeAppearance[(int)ChartType.PolarChart];
				// The Empty appearance is taken from Data, not from the chart-type slots.
				case ChartAppearanceTypes.Empty: return Data.EmptyStyle;
				case ChartAppearanceTypes.Pareto: return chartTypeAppearance[(int)ChartType.ParetoChart];
                default: return null;
            }
        }

		/// <summary>
		/// Called when appearance object changed.
		/// </summary>
		void IChartComponent.OnAppearanceChanged() {
			if (DesignMode) {
				IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				if (changeService != null) 
					changeService.OnComponentChanged(this, null, null, null);
			}
		}

		/// <summary>
		/// Checks whether we're in design mode.
		/// </summary>
		public bool IsDesignMode() {
			return DesignMode;
		}

		/// <summary>
		/// Gets object for property browser to use.
		/// </summary>
		object IChartComponent.GetComponentInfo() {
			return propsToRemove;
		}

		/// <summary>
		/// Subscribe to an event. Used by VisualBasic Events.
		/// </summary>
		/// <param name="evtName"></param>
		/// <param name="handler"></param>
		void IChartComponent.Subscribe(string evtName, EventHandler handler) {
			// Names start with "+" to add and "-" to remove a handler. Only ChartTypeChanged is
			// recognized, and other names are ignored.
			if (evtName.StartsWith("+")) { // Add handlers
				if (evtName == "+ChartTypeChanged")   ChartTypeChanged += new ChartTypeChangedEventHandler(handler);
			} else if (evtName.StartsWith("-")) { // Remove handlers
				if (evtName == "-ChartTypeChanged")   ChartTypeChanged -= new ChartTypeChangedEventHandler(handler);
			}
		}

		bool IChartComponent.DataBindMe {
			// Always false, and assignments are ignored.
			get { return false; }
			set { }
		}
		#endregion

		/// <summary>
		/// Gets UltraLicense object.
		/// </summary>
		UltraLicense IUltraLicensedComponent.License { get { return license; } }

		/// <summary>
		/// Displays the about dialog at design time.
		/// </summary>
		[Editor(typeof(AboutDialogEditor), typeof(UITypeEditor)),
		ParenthesizePropertyName(true),
		DesignOnly(true),
		LocalizedDescription("Win_SR_32"),
		LocalizedCategory("Win_SR_1"),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object About {
			get { return null; }
		}

		#region Mouse and keyboard handling

		/// <summary>
		/// Uses the 3D device's hit test for 3D charts and the core scene graph otherwise.
		/// </summary>
		private Primitive HitTest(Point p) {
			Primitive primitive = null;
			if (chartCore.Is3D) {
				primitive = renderCS.device3d.HitTest(p);
			} else {
				primitive = chartCore.GetChartPrimitiveFromPoint(p);
				// In 2D, a data-bearing primitive found outside the plot's inner bounds is not
				// treated as hit. Primitives without a Value, such as scroll bar parts, still hit
				// there.
				if (!IsInsideRect(p.X, p.Y, adornmentLayer.GetInnerBounds()) && primitive != null && primitive.Value != null) {
					primitive = null;
				}
			}
			return primitive;
		}

		/// <summary>
		/// Tracks the control key for 3D interaction.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			// Control is recorded only for 3D charts, so control+drag and control+wheel rotate or
			// scale only in 3D.
			if (chartCore.Is3D && e.Modifiers == Keys.Control) {
				DFAState |= 1;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Clears the key state.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e) {
			// Clears the control bit on any key release, not only the control key.
			DFAState &= ~1;
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Processes mouse movement over the chart.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			DFAState |= 2;
			processState(e);
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Processes the mouse wheel.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e) {
			DFAState |= 4;
			processState(e);
			base.OnMouseWheel(e);
		}

		/// <summary>
		/// Processes a mouse button press.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			// Down is recorded before the base handler runs, so hit testing and repeat scrolling
			// start even if a MouseDown handler throws.
			DFAState |= 8;
			processState(e);
			try {
				// When the chart must not take focus, MouseDown is raised through the event key
				// instead of base.OnMouseDown. If that key cannot be reached, the normal path is
				// used.
				if (AcceptsFocus || !RaiseMouseDown(e)) {
					base.OnMouseDown(e);
				}
			} catch (System.Security.SecurityException) {
				base.OnMouseDown(e);
			}
		}

		// Raises the MouseDown event without taking the focus.
		private bool RaiseMouseDown(MouseEventArgs e) {
			// Reads the non-public static key under which Control stores MouseDown handlers. A
			// null field or key returns false so that the caller falls back to base.OnMouseDown.
			FieldInfo field = typeof(System.Windows.Forms.Control).GetField("EventMouseDown", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
			if (field != null) {
				object key = field.GetValue(this);
				if (key != null) {
					base.RaiseMouseEvent(key, e);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Processes a mouse button release.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			DFAState |= 16;
			processState(e);
			// Ends any auto-repeat started by a mouse down on a scroll or zoom element.
			StopRepeating();
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Hides the tooltip, cross hair and highlight when the mouse leaves.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) {
			// Routing is detached here to match the attach in OnMouseEnter. Otherwise the
			// top-level control would keep forwarding input after the mouse left.
			if (!AcceptsFocus) {
				AttachFocusEvents(base.TopLevelControl, false);
			}
			if (tooltip != null) {
				tooltip.Hide();
			}
			// -1 moves the cross hair off the chart until the next move sets a real position.
			crossHair.hairx = -1;
			crossHair.hairy = -1;
			((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			HideHilight();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Routes parent input to the chart when it does not accept focus.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e) {
			if (!AcceptsFocus) {
				// Without focus the chart gets no key or wheel messages. These are taken from the
				// top-level control while the mouse is over the chart.
				AttachFocusEvents(base.TopLevelControl, true);
			}
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// A null parent, for example before the control is placed on a form, is ignored.
		/// </summary>
		private void AttachFocusEvents(System.Windows.Forms.Control parent, bool attach) {
			if (parent == null) {
				return;
			}
			if (attach) {
				parent.KeyDown += ParentKeyDownHandler;
				parent.KeyUp += ParentKeyUpHandler;
				parent.MouseWheel += ParentMouseWheelHandler;
				return;
			}
			parent.KeyDown -= ParentKeyDownHandler;
			parent.KeyUp -= ParentKeyUpHandler;
			parent.MouseWheel -= ParentMouseWheelHandler;
		}

		private void Parent_OnKeyDown(object sender, KeyEventArgs e) {
			OnKeyDown(e);
		}

		private void Parent_OnKeyUp(object sender, KeyEventArgs e) {
			OnKeyUp(e);
		}

		private void Parent_OnMouseWheel(object sender, MouseEventArgs e) {
			OnMouseWheel(e);
		}

		/// <summary>
		/// Clears pending signals when the focus is lost.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) {
			// Held-button and other transient bits are dropped so that a release after focus
			// returns is not taken as a drag end or click.
			DFAState &= ~TransientSignals;
			base.OnLostFocus(e);
			// Set after the base call so that the next processState skips its state transitions
			// once.
			TerminateEventNow = true;
		}

		private bool TerminateEventNow {
			get { return _TerminateEventNow; }
			set { _TerminateEventNow = value; }
		}

		/// <summary>
		/// Processes a double click.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e) {
			DFAState |= 4096;
			// A double click carries no mouse position, so e is null on this pass. Only signal
			// 4096 is handled, and it raises ChartDataDoubleClicked through SendEvents.
			processState(null);
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Runs the mouse state machine. DFAState is a bit set of signals: 1 control key held, 2
		/// move, 4 wheel, 8 button down, 16 button up, 32 entered a primitive, 64 left a primitive,
		/// 128 button held on a primitive, 256 drag over a primitive, 512 wheel over a primitive,
		/// 1024 click, 2048 release over a primitive, 4096 double click. Each pass dispatches on
		/// the current bits, clears the transient ones, then may add one derived bit and call
		/// itself again. The recursion always ends, because each derived signal leads to a case
		/// that adds nothing more.
		/// </summary>
		private void processState(MouseEventArgs e) {
			// ValidEndSignalMask 8160 is 32+64+128+256+512+1024+2048+4096, so only derived signals
			// reach the interaction handlers. 130 (held+move) and 144 (held+up) are excluded
			// because they are still waiting to be resolved into drag or release.
			if ((ValidEndSignalMask & DFAState) > 0 && DFAState != 130 && DFAState != 144) {
				// A bare 128 means the button just went down on a primitive. If that primitive is
				// an interaction element, such as a scroll box, the repeater re-fires the handler
				// while the button is held. OnMouseUp stops it.
				if (PrimitiveUnderConsideration != null && (PrimitiveUnderConsideration.Caps & PCaps.InteractionPrimitive) > 0 && DFAState == 128) {
					RepeatMouseDown.Parameters[0] = PrimitiveUnderConsideration;
					RepeatMouseDown.Parameters[1] = (InteractionEvent)DFAState;
					RepeatMouseDown.Parameters[2] = e;
					RepeatMouseDown.Repeating = true;
				}
				// On a leave (64), PrimitiveUnderConsideration already holds the new hit, so the
				// primitive being left is taken from OldPrimitive.
				if (DFAState != 64) {
					TerminateEventSignal(PrimitiveUnderConsideration, (InteractionEvent)DFAState, e);
					ProcessCustomTooltip(PrimitiveUnderConsideration, (InteractionEvent)DFAState, e);
				} else {
					TerminateEventSignal(OldPrimitive, (InteractionEvent)DFAState, e);
					ProcessCustomTooltip(OldPrimitive, (InteractionEvent)DFAState, e);
				}
			}
			// ValidTooltipSignalMask 2146 is 2+32+64+2048: move, enter, leave and release over a
			// primitive.
			if ((DFAState & ValidTooltipSignalMask) > 0) {
				ProcessTooltip(PrimitiveUnderConsideration, DFAState, e);
			}
			// ValidEventSignalMask 5120 is 1024+4096, so only click and double click raise
			// ChartDataClicked or ChartDataDoubleClicked.
			if ((DFAState & ValidEventSignalMask) > 0) {
				SendEvents(PrimitiveUnderConsideration, DFAState, e);
			}
			// ValidXhairSignalMask is 2, so the cross hair follows every move whether or not a
			// primitive is hit.
			if ((DFAState & ValidXhairSignalMask) > 0) {
				PositionsCrossHair(PrimitiveUnderConsideration, DFAState, e);
			}
			if ((DFAState & 32) > 0 && DataItemOver != null && DataItemOver.GetInvocationList().Length > 0) {
				ChartDataEventArgs overArgs = chartCore.GetChartInfoFromPrimitive(PrimitiveUnderConsideration);
				if (overArgs != null) {
					OnDataItemOver(overArgs);
				}
			}
			if ((DFAState & 64) > 0) {
				HideHilight();
				if (DataItemOut != null && DataItemOut.GetInvocationList().Length > 0) {
					// The leave event first looks up data at the last stored point. It falls back
					// to the primitive that was left when nothing is found there.
					ChartDataEventArgs outArgs = ((IChartComponent)this).GetChartInfoFromPoint(new Point(lastX, lastY));
					if (outArgs != null) {
						OnDataItemOut(outArgs);
					} else {
						outArgs = chartCore.GetChartInfoFromPrimitive(OldPrimitive);
						if (outArgs != null) {
							OnDataItemOut(outArgs);
						}
					}
				}
			}

			// The signal is copied before the transient bits are cleared. The switch therefore
			// sees this pass's bits, while a recursive call sees only the bit it adds plus the
			// persistent bits 1 and 128.
			int signal = DFAState;
			DFAState &= ~TransientSignals;
			// Set by OnLostFocus. The first pass after focus is lost reports its events but skips
			// the state transitions below, so no stale click or drag is derived.
			if (TerminateEventNow) {
				TerminateEventNow = false;
				return;
			}

			switch (signal) {
				case 2: // mouse move
					// Leave is raised before enter. OldPrimitive is cleared between the two so
					// that a move from one primitive directly onto another produces exactly one 64
					// and then one 32.
					PrimitiveUnderConsideration = HitTest(new Point(e.X, e.Y));
					if (OldPrimitive != PrimitiveUnderConsideration) {
						if (OldPrimitive != null) {
							// Only bit 64 is set before re-entering, because bit 2 was already
							// cleared above. The recursive pass therefore only runs the leave
							// handling.
							DFAState |= 64;
							processState(e);
							OldPrimitive = null;
						}
						if (PrimitiveUnderConsideration != null) {
							DFAState |= 32;
							processState(e);
							OldPrimitive = PrimitiveUnderConsideration;
						}
					}
					break;
				// 9 is control (1) plus down (8). It records the start point and the current 3D
				// angles that a later control+move (3) adds to.
				case 9: // control key + mouse down
					prevx = e.X;
					prevy = e.Y;
					if (chartCore.Is3D) {
						xtheta = view3dAppearance.XRotation;
						ytheta = view3dAppearance.YRotation;
						scale = view3dAppearance.Scale;
					}
					break;
				case 5: // control key + mouse wheel
					if (chartCore.Is3D) {
						float delta = DefaultConstants.D_View3DScaleDelta;
						scale = view3dAppearance.Scale;
						if (e.Delta < 0) {
							// Wheel-down shrinks the scale only while it stays above one step.
							// Repeated turns therefore never bring Scale to zero or below.
							if (scale > delta) {
								scale -= delta;
							}
						} else {
							scale += delta;
						}
						view3dAppearance.Scale = scale;
						((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
					}
					break;
				case 8: // mouse down
					PrimitiveUnderConsideration = HitTest(new Point(e.X, e.Y));
					if (PrimitiveUnderConsideration != null) {
						// Bit 128 is not in TransientSignals, so it survives until the next move
						// (130 = drag) or up (144 = release).
						DFAState |= 128;
						processState(e);
					}
					break;
				case 130: // drag
					PrimitiveUnderConsideration = HitTest(new Point(e.X, e.Y));
					if (PrimitiveUnderConsideration != null) {
						DFAState |= 256;
						processState(e);
					}
					break;
				case 4: // mouse wheel
					PrimitiveUnderConsideration = HitTest(new Point(e.X, e.Y));
					if (PrimitiveUnderConsideration != null) {
						DFAState |= 512;
						processState(e);
					}
					break;
				// Case 0 is reached when processState runs with no signal bits set. It hit-tests
				// the point and treats a hit as a click.
				case 0:
					PrimitiveUnderConsideration = HitTest(new Point(e.X, e.Y));
					if (PrimitiveUnderConsideration != null) {
						DFAState |= 1024;
						processState(e);
					}
					break;
				case 3: // control key + mouse move rotates a 3D chart
					if (chartCore.Is3D && e.Button == MouseButtons.Left) {
						// A drag across the full width adds 360 degrees to the X rotation.
						// Vertical movement drives the X angle scaled by Width, and horizontal
						// movement drives the Y angle scaled by Height. Example: Width 400 and a
						// 100 px upward drag adds 90 degrees.
						xtheta += (prevy - e.Y) * 360f / base.Width;
						ytheta += (prevx - e.X) * 360f / base.Height;
						view3dAppearance.XRotation = xtheta;
						view3dAppearance.YRotation = ytheta;
						((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
						OnChart3DTransformed(new ChartTransform3DEventArgs(Transform3D));
					}
					// The start point is updated even when nothing rotates, so the next
					// control+move measures only its own delta.
					prevx = e.X;
					prevy = e.Y;
					break;
				case 144: // mouse up after mouse down
					// Bit 128 is cleared before re-entering so that the release pass (2048) does
					// not look like another held button.
					DFAState &= ~128;
					PrimitiveUnderConsideration = HitTest(new Point(e.X, e.Y));
					if (PrimitiveUnderConsideration != null) {
						DFAState |= 2048;
						processState(e);
					}
					break;
				// A release over a primitive is turned into a click (1024). This is why
				// ChartDataClicked fires on button up rather than on button down.
				case 2048:
					DFAState |= 1024;
					processState(e);
					break;
			}
		}

		private void TerminateEventSignal(Primitive p, InteractionEvent ie, MouseEventArgs e) {
			if (p != null) {
				// Drill down takes priority over interaction handlers, but only for clicks on
				// ordinary data primitives. Scroll boxes and other interaction primitives never
				// drill.
				if (ie == InteractionEvent.MouseClick && drillDownAppearance.Enabled && (p.Caps & PCaps.InteractionPrimitive) != PCaps.InteractionPrimitive) {
					drillDownAppearance.DrillDownHandler(p.Path, ((IChartComponent)this).GetChartInfoFromPoint(new Point(e.X, e.Y)));
					return;
				}
				if (p.Path != null) {
					Delegate handler = null;
					for (int i = 0; i < Interactions.Length; i++) {
						InteractionElement element = Interactions[i];
						// Only the first element whose event mask and path pattern both match is
						// invoked. Order in Interactions decides which handler wins.
						if (((int)element.FireMask & (int)ie) > 0 && element.FireExp.Match(p.Path).Success) {
							handler = element.Handler;
							break;
						}
					}
					if (handler != null) {
						handler.DynamicInvoke(new object[] { p, ie, e });
					}
				}
			}
		}
		#endregion

        /// <summary>
        /// Occurs when a new data source is set.
        /// </summary>
        [LocalizedCategory("Win_SR_1")]
        public event Infragistics.UltraChart.Shared.Events.ChartDataInvalidEventHandler InvalidDataReceived;

        /// <summary>
        /// Triggers when a data point is clicked by left mouse key.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>ChartDataEventArgs</b> object is available in this event, which gives you access to the data that is associated with the element that the user clicked on.</p>
        /// <p class="body">Use a concrete object in the <b>UltraChart</b> object as a sender and an object in the <b>ChartDataEventArgs</b> as an event argument.</p>
        /// </remarks>
        [LocalizedCategory("Win_SR_1")]
        [LocalizedDescription("Win_SR_2")]
        public event Infragistics.UltraChart.Shared.Events.ChartDataClickedEventHandler ChartDataClicked;

        /// <summary>
        /// Triggers when a data point is double-clicked by left mouse.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>ChartDataEventArgs</b> object is available in this event, which gives you access to the data that is associated with the element that the user clicked on.</p>
        /// <p class="body">Use a concrete object in the <b>UltraChart</b> object as a sender and an object in the <b>ChartDataEventArgs</b> as an event argument.</p>
        /// </remarks>
        public event Infragistics.UltraChart.Shared.Events.ChartDataClickedEventHandler ChartDataDoubleClicked;

        /// <summary>
        /// Triggers when the chart is scrolled.
        /// </summary>
        public event ChartScrollScaleEventHandler Scrolling;

        /// <summary>
        /// Triggers when the chart is zoomed.
        /// </summary>
        public event ChartScrollScaleEventHandler Scaling;

        /// <summary>
        /// Triggers when the chart is clicked which causes a drilldown.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>ChartDataEventArgs</b> object is available in this event, which gives you access to the data that is associated with the element that the user clicked on.</p>
        /// <p class="body">Use a concrete object in the <b>UltraChart</b> object as a sender and an object in the <b>DrillDownEventArgs</b> as an event argument.</p>
        /// </remarks>
        [LocalizedDescription("Win_SR_2")]
        [LocalizedCategory("Win_SR_1")]
        public event DrillDownEventHandler DrilledDown;

        /// <summary>
        /// Triggers when the mouse is over a data point on the chart.
        /// </summary>
        [LocalizedDescription("Win_SR_2")]
        [LocalizedCategory("Win_SR_1")]
        public event DataItemOverEventHandler DataItemOver;

        /// <summary>
        /// Triggers when the mouse is moved off a data point on the chart.
        /// </summary>
        [LocalizedDescription("Win_SR_2")]
        [LocalizedCategory("Win_SR_1")]
        public event DataItemOutEventHandler DataItemOut;

        /// <summary>
        /// Triggers when the chart is rotated in 3D.
        /// </summary>
        [LocalizedCategory("Win_SR_1")]
        public event Infragistics.UltraChart.Shared.Events.ChartTransform3DEventHandler Chart3DTransformed;

        /// <summary>
        /// Triggers when a new data item is encountered.  Provides access to interpolate a value for situations where the data point for a series is empty.
        /// </summary>
        public event Infragistics.UltraChart.Shared.Events.InterpolateValuesEventHandler InterpolateValues;

        // Kept private so that it is not part of the public interface.
        private event ChartTypeChangedEventHandler ChartTypeChanged;

		/// <summary>
		/// Invokes event handlers for ChartDataClicked.
		/// </summary>
		/// <param name="e">Chart event arguments.</param>
		protected void OnChartDataClicked(ChartDataEventArgs e) {
			if (ChartDataClicked != null)
				ChartDataClicked(this, e);
		}

        /// <summary>
		/// Invokes event handlers for ChartDataDoubleClicked.
		/// </summary>
		/// <param name="e">Chart event arguments.</param>
		protected void OnChartDataDoubleClicked(ChartDataEventArgs e) {
			if (ChartDataDoubleClicked != null)
				ChartDataDoubleClicked(this, e);
		}

        /// <summary>
		/// Invokes event handlers for DataItemOver.
		/// </summary>
		/// <param name="e">Chart event arguments.</param>
		protected void OnDataItemOver(ChartDataEventArgs e) {
			if (DataItemOver != null)
				DataItemOver(this, e);
		}

        /// <summary>
		/// Invokes event handlers for DataItemOut.
		/// </summary>
		/// <param name="ev">Chart event arguments.</param>
		protected void OnDataItemOut(ChartDataEventArgs ev) {
			if (DataItemOut != null)
				DataItemOut(this, ev);
		}

		/// <summary>
		/// The chart object calls this method to display an invalid object message.
		/// </summary>
		/// <param name="info">An invalid message.</param>        
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Obsolete("OnInvalidData is obsolete.  Please use OnInvalidDataReceived instead.")]
		protected void OnInvalidData(string info) {
			if (invalidDataHandler != null)
				invalidDataHandler(this, info);
		}

        /// <summary>
		/// Invokes event handlers for DrilledDown.
		/// </summary>
		/// <param name="e">Chart event arguments.</param>
		protected void OnDrilledDown(ChartDataEventArgs e) {
			if(DrilledDown != null) {
				DrilledDown(this, e);
			}
		}

        /// <summary>
        /// Invokes event handlers for OnInvalidDataReceived.
        /// </summary>
        /// <param name="e">Chart event arguments.</param>
        protected void OnInvalidDataReceived(Infragistics.UltraChart.Shared.Events.ChartDataInvalidEventArgs e)
        {
            if (InvalidDataReceived != null)
            {
                InvalidDataReceived(this, e);
            }
        }

		/// <summary>
		/// Invokes event handlers for Chart3DTransformed.
		/// </summary>
		/// <param name="ev">Chart event arguments.</param>
		protected void OnChart3DTransformed(ChartTransform3DEventArgs ev) {
			if (Chart3DTransformed != null) Chart3DTransformed(this, ev);
		}

		/// <summary>
		/// Called when interpolation is required.
		/// </summary>
		/// <param name="e">Chart event arguments.</param>
		void IChartComponent.OnInterpolateValues(InterpolateValuesEventArgs e) {
			// An interpolation request with no subscriber is an error rather than a silent
			// default.
			if (InterpolateValues == null) {
				throw new InvalidOperationException(SR.GetString("SR_2001"));
			}
			InterpolateValues(this, e);
		}

		/// <summary>
		/// Saves the chart to the specified file.
		/// </summary>
		/// <param name="filePath">Path of the file to create.</param>
		/// <param name="imageType">A bitmap file format indicator.</param>
		public void SaveTo(string filePath, ImageFormat imageType) {
			try {
				// The stream is closed only after a successful save.
				FileStream fs = File.Create(filePath);
				SaveTo(fs, imageType);
				fs.Close();
			} catch (PathInvalidException pie) {
				throw pie;
			} catch (Exception e) {
				throw e;
			}
		}

        /// <summary>
		/// Determines whether the control receives data validity messages.
		/// (Default: False)
		/// </summary>
		/// <param name="validity">A valid state to set for this chart object.</param>
		/// <param name="invalidMessage">An invalid message to display for the chart object.</param>
		public void DataValidity(bool validity, string invalidMessage) {
            //NOTE: If data validity is broken, call this method with an appropriate string which throws an invalidData event.
			if (!validity) {
				OnInvalidData(invalidMessage);
			}
		}

		/// <summary>
		/// Determines whether the control receives data validity messages.
		/// (Default: False)
		/// </summary>
		/// <param name="validity">A valid state set to for this chart object.</param>
		/// <param name="invalidArgs">An invalid message to display for the chart object..</param>
		public void DataValidity(bool validity, ChartDataInvalidEventArgs invalidArgs) {
            //NOTE: If data validity is broken, call this method with an appropriate string which throws an invalidData event.
			if (!validity) {
                // Both the old string-based event and InvalidDataReceived fire for the same
                // failure.
                OnInvalidData(invalidArgs.Text);
                OnInvalidDataReceived(invalidArgs);
            }
		}

		/// <summary>
		/// Saves the chart to the specified stream.
		/// </summary>
		/// <param name="stream">An adequate stream object.</param>
		/// <param name="imageType">A file format indicator.</param>
		public void SaveTo(Stream stream, ImageFormat imageType) {
            //NOTE: Called when persistence is needed in the form of a stream.
			chartCore.SetSize(this.Width, this.Height);
			// Redraws at the control's size. An image saved before the control is shown uses its
			// current Width and Height.
			chartCore.DrawChart();
			renderCS.device3d.WorldTransform = stackXform;
			renderCS.RenderChart(chartCore.SceneGraph, Width, Height);
			try {
				renderCS.GetImage().Save(stream, imageType);
			} catch (PathInvalidException pie) {
				throw pie;
			} catch (Exception e) {
				throw e;
			}
		}

		/// <summary>Gets/sets focus enabling.</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new bool CausesValidation { get { return base.CausesValidation; } set { base.CausesValidation = value; } }

		/// <summary>Gets the font.</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public override Font Font { get { return base.Font; } set { base.Font = value; } }

		#region Public Properties
		// Gets/sets layers for anchor events.
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Advanced),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        LocalizedDescription("Win_SR_43"),
		LocalizedCategory("Win_SR_1")]
		public Hashtable Layer { get { return chartCore.LayerHash; } set { this.chartCore.LayerHash = value; } }

		// Hide ForeColor so that it cannot be edited.
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public override Color ForeColor { get {return base.ForeColor;} set {base.ForeColor=value;} }

		// Hide AutoScroll property.
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public override bool AutoScroll { get { return base.AutoScroll; } set { base.AutoScroll = value; } }

		// Hide AutoScrollMargin property.
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new Size AutoScrollMargin { get { return base.AutoScrollMargin; } set { base.AutoScrollMargin = value; } }

		/// <summary>
		/// AutoScrollMargin is never persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoScrollMargin() { return false; }

		// Hide AutoScrollPosition property.
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new Point AutoScrollPosition { get { return base.AutoScrollPosition; } set { base.AutoScrollPosition = value; } }

		// Hide AutoScrollMinSize property.
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new Size AutoScrollMinSize { get { return base.AutoScrollMinSize; } set { base.AutoScrollMinSize = value; } }

		/// <summary>
		/// AutoScrollMinSize is never persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoScrollMinSize() { return false; }

		/// <summary>
		/// Sets/gets user data.  This property is useful to set yourself an
		/// index to determine what layer is which in the user layer render callback.
		/// </summary>
		[LocalizedDescription("Win_SR_44"),
		LocalizedCategory("Win_SR_1")]
		public string[] UserLayerIndex
		{
			get 
			{
				return userLayerIndex;
			}
			set
			{
				// Null is ignored, so the previous index stays in place.
				if (value != null)
					userLayerIndex = value;
			}
		}

		/// <summary>
		/// Determines whether to persist UserLayerIndex.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeUserLayerIndex() {
			return userLayerIndex != null && userLayerIndex.Length > 0;
		}

		// Hide TabIndex property.
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new int TabIndex { get { return base.TabIndex; } set { base.TabIndex = value; } }

		// Hide TabStop property.
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new bool TabStop { get { return base.TabStop; } set { base.TabStop = value; } }
		#endregion

		#region Events

		/// <summary>
		/// Shadows TabIndexChanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler TabIndexChanged;
		/// <summary>Shadows TabStop Changed</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler TabStopChanged;
		/// <summary>Shadows Enter</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler Enter;
		/// <summary>Shadows Leave</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler Leave;
		/// <summary>Shadows Validating</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler Validating;
		/// <summary>Shadows Validated</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler Validated;
		/// <summary>Shadows CausesValidationChanged</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler CausesValidationChanged;
        /// <summary>Shadows TextChanged</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
        public new event System.EventHandler TextChanged;
		/// <summary>Shadows KeyDown</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler KeyDown; 
		/// <summary>Shadows KeyPress</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler KeyPress; 
		/// <summary>Shadows KeyUp</summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public new event System.EventHandler KeyUp; 
		#endregion

		#region Public properties
		/// <summary>
		/// Gets object for changing Override properties.
		/// </summary>
		[LocalizedDescription("Win_SR_51")]
		[LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public OverrideAppearance Override { get {
            // Created on first access, so it is never null for callers.
            if (_override == null)
            {
                _override = new OverrideAppearance(this);
            }
            return _override;
            }
        }

        /// <summary>
        /// Called by the property browser to determine whether
        /// to persist this property.
        /// </summary>
        /// <returns>true if this is different from default, false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeOverride() { return Override.ShouldSerialize(); }

        /// <summary>
        /// Called by VisualStudio to reset this object to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetOverride() { _override = new OverrideAppearance(this); }

        /// <summary>
		/// Gets object for changing Effects settings.
		/// </summary>
        [LocalizedDescription("Win_SR_50")]
        [LocalizedCategory("Win_SR_1"),
        TypeConverter(typeof(ExpandableObjectConverter)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty)]
        public EffectsAppearance Effects
        {
            get
            {
                if (_effects == null)
                {
                    _effects = new EffectsAppearance(this);
                }
                return _effects;
            }
        }

        /// <summary>
        /// Called by the property browser to determine whether
        /// to persist this property.
        /// </summary>
        /// <returns>true if this is different from default, false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeEffects() { return Effects.ShouldSerialize(); }

        /// <summary>
        /// Called by VisualStudio to reset this object to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetEffects() { _effects = new EffectsAppearance(this); }

        private OverrideAppearance _override;
        private EffectsAppearance _effects;
        private AnnotationsAppearance _annotations;

		/// <summary>
		/// Gets object for changing Annotations settings.
		/// </summary>
		[LocalizedCategory("Win_SR_1"),
        LocalizedDescription("SR_49"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public AnnotationsAppearance Annotations {
			get { return _annotations; }
			// A null value is stored as is. ShouldSerializeAnnotations would then fail on access.
			set { _annotations = value; }
		}

		/// <summary>
		/// Called by the property browser to determine whether
		/// to persist this property.
		/// </summary>
		/// <returns>true if this is different from default, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAnnotations() { return Annotations.ShouldSerialize(); }

		/// <summary>
		/// Called by VisualStudio to reset this object to default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAnnotations() { Annotations = new AnnotationsAppearance(this); }

        /// <summary>
        /// This is the template feature that gets at the concrete contents of what's rendered.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public IProvidePrimitives Primitives {
            get { return chartCore.SceneGraph; }
        }

        /// <summary>
        /// This is the template feature that gets at the image that we rendered. 
        /// Usefull for line charts that are using the FillerLine property.
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Image Image {
            get {
                // Each get rebuilds and re-renders the whole chart, and returns the renderer's
                // shared image rather than a copy.
                chartCore.SetSize(this.Width, this.Height);
                chartCore.DrawChart();
                renderCS.device3d.WorldTransform = stackXform;
                renderCS.RenderChart(chartCore.SceneGraph, Width, Height);
                return renderCS.chartImage;
            }
        }
		#endregion

        /// <summary>
        /// Called to load layout settings from a stream reader.
        /// </summary>
        /// <param name="component">Component to load into.</param>
        /// <param name="streamReader">StreamReader to load layout from.</param>
		public void LoadLayout(object component, StreamReader streamReader) {
			XmlPersist.UnPersist(component, streamReader);
		}

        /// <summary>
		/// Called to load layout settings.
		/// </summary>
		/// <param name="component">Component to load into.</param>
		/// <param name="filePath">Path to load layout.</param>
		public void LoadLayout(object component, string filePath) {
			XmlPersist.UnPersist(component, filePath);
		}

		/// <summary>
		/// Called to load layout settings.
		/// </summary>
		/// <param name="component">Component to load into.</param>
		/// <param name="xmlW">XmlTextReader to load layout from.</param>
		public void LoadLayout(object component, XmlTextReader xmlW) {
			XmlPersist.UnPersist(component, xmlW);
		}

		/// <summary>
		/// Called to save layout settings into a file.
		/// </summary>
		/// <param name="component">Component to save.</param>
		/// <param name="filePath">Path to save layout.</param>
		public void SaveLayout(object component, string filePath) {
			XmlPersist.Persist(component, filePath);
		}

		/// <summary>
		/// Called to save layout settings.
		/// </summary>
		/// <param name="component">Component to save.</param>
		/// <param name="textWriter">TextWriter to save layout into.</param>
		public void SaveLayout(object component, TextWriter textWriter) {
			XmlPersist.Persist(component, textWriter);
		}

		/// <summary>
		/// Called to save layout settings.
		/// </summary>
		/// <param name="component">Component to save.</param>
		/// <param name="xmlW">XmlTextWriter to save layout into.</param>
		public void SaveLayout(object component, XmlTextWriter xmlW) {
			XmlPersist.Persist(component, xmlW);
		}

		// ScrollBar Indicator Images
		/// <summary>
		/// Gets/Set ScrollBar indicator images.
		/// </summary>
		[TypeConverter(typeof(System.Drawing.ImageConverter)),
		LocalizedDescription("Win_SR_41"),
		LocalizedCategory("Win_SR_1")]
		public Bitmap ScrollBarImage { get { return chartCore.SkinImage; } set { chartCore.SkinImage = value; ((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache); } }

		// Updated event.
		/// <summary>
		/// Triggered when any part of the chart is updated.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler Updated;
		/// <summary>
		/// Implementation of property defined through IChartComponent.
		/// </summary>
		/// <returns></returns>
		void IChartComponent.OnUpdated() {
			OnUpdated();
		}

		/// <summary>
		/// Invokes event handler for Updated event.
		/// </summary>
		private void OnUpdated() {
			if (Updated != null)
				Updated(this, new EventArgs());
		}
		/// <summary>
		/// Called by VisualStudio to determine whether
		/// to persist this property.
		/// </summary>
		/// <returns>Property setting.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeScrollBarImage() { return chartCore.SkinImage != null; }

		/// <summary>
		/// Called by VisualStudio to reset its property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetScrollBarImage() { ScrollBarImage = null; }

        #region MDP
        /// <summary>
        /// Gets/sets object for changing Gantt chart properties.
        /// </summary>
        [LocalizedDescription("Win_SR_52")]
        [LocalizedCategory("Win_SR_1"),
        TypeConverter(typeof(ExpandableObjectConverter)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty)]
        public GanttChartAppearance GanttChart
		{
			get {return (GanttChartAppearance) chartTypeAppearance[(int)ChartType.GanttChart];}
			set	{
                if (value == null)
                {
                    value = new GanttChartAppearance(this);
                }
				chartTypeAppearance[(int)ChartType.GanttChart] = value;
				chartTypeAppearance[(int)ChartType.GanttChart].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
				}
        }

        /// <summary>
		/// Called by the property browser to determine whether
		/// to persist this property.
		/// </summary>
		/// <returns>true if this is different from default, false otherwise.</returns>
		protected bool ShouldSerializeGanttChart() { return GanttChart.ShouldSerialize(); }

		/// <summary>
		/// Called by VisualStudio to reset this object to default.
		/// </summary>
		public void ResetGanttChart() { GanttChart = null; }
		#endregion 
		#region Design Help methods

		/// <summary>
		/// Gets/sets object for changing Polar properties.
		/// </summary>
        [LocalizedDescription("Win_SR_53")]
		[LocalizedCategory("Win_SR_1"),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public PolarChartAppearance PolarChart
		{
			get {return (PolarChartAppearance) chartTypeAppearance[(int)ChartType.PolarChart];}
			set
            {
                if (value == null)
                {
                    value = new PolarChartAppearance(this);
                }
				chartTypeAppearance[(int)ChartType.PolarChart] = value;
				chartTypeAppearance[(int)ChartType.PolarChart].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Called by the property browser to determine whether
		/// to persist this property.
		/// </summary>
		/// <returns>true if this is different from default, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePolarChart(){ return PolarChart.ShouldSerialize();}

		/// <summary>
		/// Called by VisualStudio to reset this object to default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPolarChart() { PolarChart.Reset();}
        /// <summary>
		/// Gets/sets object for changing ParetoChart properties.
		/// </summary>
        [LocalizedDescription("Win_SR_54")]
		[LocalizedCategory("Win_SR_1"), 
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)]
        public ParetoChartAppearance ParetoChart
		{
			get {return (ParetoChartAppearance) chartTypeAppearance[(int)ChartType.ParetoChart];}
			set
			{
                if (value == null)
                {
                    value = new ParetoChartAppearance(this);
                }
				chartTypeAppearance[(int)ChartType.ParetoChart] = value;
				chartTypeAppearance[(int)ChartType.ParetoChart].SetComponent(this);
				((IChartComponent)this).Invalidate(CacheLevel.LayerLevelCache);
			}
		}

		/// <summary>
		/// Called by the property browser to determine whether
		/// to persist this property.
		/// </summary>
		/// <returns>true if this is different from default, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeParetoChart(){ return ParetoChart.ShouldSerialize();}

		/// <summary>
		/// Called by VisualStudio to reset this object to default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetParetoChart() { ParetoChart.Reset();}

		/// <summary>
		/// Returns an object that can be used to get bounds of the specified item.
		/// </summary>
		/// <param name="primitive">Primitive item to get ReverseHitTest.</param>
		/// <returns>ReverseHitTest containing bounds.</returns>
		public ReverseHitTest HitTest(Primitive primitive) {
			// Uses the primitive's own row, column and value, so only that primitive or an equal
			// one can match.
			return HitTest(primitive.Row, primitive.Column, primitive, primitive.Value);
		}

		/// <summary>
		/// Returns an object that can be used to get bounds of the specified item. (GetBounds is more preferred).
		/// </summary>
		/// <param name="row1">Row index.</param>
		/// <param name="column1">Column index.</param>
		/// <returns>ReverseHitTest containing bounds.</returns>
		/// <remarks>It is possible to have multiple results (bounds) returned, so you will have to check if the value is equal somewhere.</remarks>
        /// <seealso cref="ReverseHitTest"/>
        [Browsable(false)]
		public ReverseHitTest HitTest(int row1, int column1) {
			return HitTest(row1, column1, null, null);
		}

		/// <summary>
		/// Returns an object that can be used to get bounds of the specified item. (GetBounds is more preferred).
		/// </summary>
		/// <param name="row1">Row Index.</param>
		/// <param name="column1">Column Index.</param>
		/// <param name="val">Value that should be returned in the ReverseHitTest result.</param>
		/// <returns>ReverseHitTest containing bounds.</returns>
        /// <seealso cref="ReverseHitTest"/>
		public ReverseHitTest HitTest(int row1, int column1, object val) {
			return HitTest(row1, column1, null, val);
		}

		/// <summary>
		/// Returns an object that can be used to get bounds of the specified item. (GetBounds is more preferred).
		/// </summary>
		/// <param name="row1">Row Index.</param>
		/// <param name="column1">Column Index.</param>
		/// <param name="prim">Primitive item returned should be.</param>
		/// <returns>ReverseHitTest containing bounds.</returns>
        /// <seealso cref="ReverseHitTest"/>
		public ReverseHitTest HitTest(int row1, int column1, Primitive prim) {
			// prim must not be null, because its Value is read.
			return HitTest(row1, column1, prim, prim.Value);
		}

		/// <summary>
		/// Returns an object that can be used to get bounds of the specified item. (GetPrimitiveBounds(primitive) is more preferred).
		/// </summary>
		/// <param name="row1">Row Index.</param>
		/// <param name="column1">Column Index.</param>
		/// <param name="primitiveType">Primitive type that should be returned in the result.</param>
		/// <returns>ReverseHitTest containing bounds.</returns>
        /// <seealso cref="ReverseHitTest"/>
		public ReverseHitTest HitTest(int row1, int column1, Type primitiveType) {
			return HitTest(row1, column1, null, null, primitiveType);
		}

		// Internal HitTest method.
		private ReverseHitTest HitTest(int row1, int column1, Primitive prim, object val) {
			return HitTest(row1, column1, prim, val, typeof(Primitive));
		}

		/// <summary>
		/// Internal HitTest method.
		/// </summary>
		private ReverseHitTest HitTest(int row1, int column1, Primitive prim, object val, Type primitiveType) {
			// Maps the caller's row and column to the core's internal ones. Every comparison below
			// uses the mapped pair.
			Point P  = chartCore.InternalRowAndColumn(new Point(row1,column1));
			int row  = P.X;
			int column  = P.Y;

			// Try to find the 3D locations of the object.
			Point[] p3 = null;
			Primitive p  = null;
			if (chartCore.Is3D) {
				// In 3D the corner points come from the 3D device. The scene graph search is only
				// done for 2D charts.
				p3 = renderCS.device3d.ReverseHitTest(row, column);
			} else {
				foreach(Primitive p1 in chartCore.SceneGraph) {
					if (((p1.Caps & (PCaps.PCaps_Super_XE|PCaps.PCaps_Super_X))>0)) {
						// Legend entries are skipped because they carry data indices but are not
						// plotted items. When a specific primitive is given, all others are
						// skipped.
						if ((p1.Path != null && p1.Path.IndexOf("Legend")>=0) || (prim != null && p1 != prim)) continue; // Legends do not have actual bounding rectangles.
						// Values are compared with Equals. For equal-length arrays they are
						// compared element by element instead, and DateTimes only to the second
						// ("s" format). Example: 10:00:00.200 and 10:00:00.900 match.
						if (val != null) {
							bool ok = object.Equals(val, p1.Value);
							System.Array val1 = val as System.Array;
							System.Array val2 = p1.Value as System.Array;
							if (val1 != null && val2 != null && val1.Length == val2.Length) {
								ok = true;
								for (int i=0; i < val1.Length; i++) {
									object v1 = val1.GetValue(i);
									object v2 = val2.GetValue(i);
									if (v1 is DateTime && v2 is DateTime) {
										if (((DateTime) v1).ToString("s", System.Globalization.CultureInfo.InvariantCulture) != ((DateTime) v2).ToString("s", System.Globalization.CultureInfo.InvariantCulture)) ok = false;
									} else if (!object.Equals(v1, v2)) ok = false;
								}
							}
							if (!ok) continue;
						}
						// A DataPoint type is not checked here, because data points sit inside
						// PointSet, Polyline and Polygon and are resolved further down.
						if (primitiveType != null && primitiveType != typeof(DataPoint) && !primitiveType.IsInstanceOfType(p1)) continue;
						if (p1.Row == row && p1.Column == column) {
							p = p1;
							// A match of another type still counts only if it contains child
							// primitives.
							if (primitiveType != null && !primitiveType.IsInstanceOfType(p1)) {
								IList ilist = p1.GetPrimitives();
								if (ilist == null || ilist.Count == 0) continue;
							}
							// Corner points are returned clockwise from the top left for boxes and
							// for the bounding box of ellipses.
							if (p1 is Box) {
								p3 = new Point[]{
													((Box) p1).rect.Location,
													new Point(((Box) p1).rect.Right, ((Box) p1).rect.Top),
													new Point(((Box) p1).rect.Right, ((Box) p1).rect.Bottom),
													new Point(((Box) p1).rect.Left, ((Box) p1).rect.Bottom)
												};
							} else if (p1 is Ellipse) {
								p3 = new Point[]{
													((Ellipse) p1).p1,
													new Point(((Ellipse) p1).p1.X+((Ellipse) p1).p2.X, ((Ellipse) p1).p1.Y),
													new Point(((Ellipse) p1).p1.X+((Ellipse) p1).p2.X, ((Ellipse) p1).p1.Y+((Ellipse) p1).p2.Y),
													new Point(((Ellipse) p1).p1.X, ((Ellipse) p1).p1.Y+((Ellipse) p1).p2.Y),
												};
							} else if (p1 is Wedge) {
								// A wedge gives four points (inner and outer arc ends) when it has
								// a hole, and a triangle from the center to the two outer arc ends
								// otherwise. Angles are truncated to whole degrees before
								// conversion.
								Point p4 = new Point(0,0), p5 = new Point(0,0);
								p4.X = (int) (((Wedge) p1).RadiusInner* Math.Cos(Wedge.DegToRadians((int)((Wedge) p1).startAngle)));
								p4.Y = (int) (((Wedge) p1).RadiusInner* Math.Sin(Wedge.DegToRadians((int)((Wedge) p1).startAngle)));
								p5.X = (int) (((Wedge) p1).Radius * Math.Cos(Wedge.DegToRadians((int)((Wedge) p1).startAngle)));
								p5.Y = (int) (((Wedge) p1).Radius * Math.Sin(Wedge.DegToRadians((int)((Wedge) p1).startAngle)));
								Point p6 = new Point(0,0), p7 = new Point(0,0);
								p6.X = (int) (((Wedge) p1).Radius * Math.Cos(Wedge.DegToRadians((int)(((Wedge) p1).startAngle+((Wedge) p1).angleSweep))));
								p6.Y = (int) (((Wedge) p1).Radius * Math.Sin(Wedge.DegToRadians((int)(((Wedge) p1).startAngle+((Wedge) p1).angleSweep))));
								p7.X = (int) (((Wedge) p1).RadiusInner* Math.Cos(Wedge.DegToRadians((int)(((Wedge) p1).startAngle+((Wedge) p1).angleSweep))));
								p7.Y = (int) (((Wedge) p1).RadiusInner* Math.Sin(Wedge.DegToRadians((int)(((Wedge) p1).startAngle+((Wedge) p1).angleSweep))));
								p4.Offset(((Wedge) p1).Center.X, ((Wedge) p1).Center.Y);
								p5.Offset(((Wedge) p1).Center.X, ((Wedge) p1).Center.Y);
								p6.Offset(((Wedge) p1).Center.X, ((Wedge) p1).Center.Y);
								p7.Offset(((Wedge) p1).Center.X, ((Wedge) p1).Center.Y);
								if (((Wedge) p1).RadiusInner > 0) {
									p3 = new Point[]{
														p4,
														p5,
														p6,
														p7,
													};
								} else {
									p3 = new Point[]{
														((Wedge) p1).Center,
														p5,
														p6
													};
								}
							}
						}
					}
					// When no shape matched, the individual points of sets, lines and polygons are
					// searched. The first point with the same row and column wins.
					if (p3 == null) {
						if (p1 is PointSet) {
							DataPoint[] dps = ((PointSet) p1).points;
							for (int j=0; j < dps.Length;j++) {
								DataPoint dp = dps[j];
								if (dp.Row == row && dp.Column == column) {
									p3 = new Point[]{dps[j].point};
									p = dps[j];
									break;
								}
							}
						} else if (p1 is Polyline) {
							DataPoint[] dps = ((Polyline) p1).points;
							for (int j=0; j < dps.Length;j++) {
								DataPoint dp = dps[j];
								if (dp.Row == row && dp.Column == column) {
									p3 = new Point[]{dps[j].point};
									p = dps[j];
									break;
								}
							}
						} else if (p1 is Polygon) {
							DataPoint[] dps = ((Polygon) p1).DataPoints;
							for (int j=0; j < dps.Length;j++) {
								DataPoint dp = dps[j];
								if (dp.Row == row && dp.Column == column) {
									p3 = new Point[]{dps[j].point};
									p = dps[j];
									break;
								}
							}
						}
				
					}

				}
			}
			// p3 and p stay null when nothing matches.
			return new ReverseHitTest(p3, p);
		}
		#endregion

		#region Events
		/// <summary>
		/// Triggers when Chart draws each Primitive Item, usefull for 3rd parties to create primitive items.
		/// </summary>
		public event Infragistics.UltraChart.Shared.Events.ChartDrawItemEventHandler ChartDrawItem {
			add {
				// Handlers are attached to the on-screen renderer only, not to the adornment
				// renderer.
				renderCS.ChartDrawItem += value;
			}
			remove {
				renderCS.ChartDrawItem -= value;
			}
		}
		#endregion

		/// <summary>
		/// We override this method so we can bring the tooltip forward when someone does bring to front
		/// on the chart.
		/// </summary>
		public virtual new void BringToFront() {
			base.BringToFront();
			// The tooltip is a separate control, so it is brought forward too to stay above the
			// chart.
			if (tooltip != null) tooltip.BringToFront();
		}
	}
}
