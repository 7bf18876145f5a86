// Stand-in for Infragistics.Win (not available from any registry): the appearance holder, its
// enums, value lists and the helper that puts an appearance on a Windows Forms control.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, Raised, InsetSoft, RaisedSoft, Rounded1, Rounded4, TwoColor, WindowsVista }
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, GlassTop37, GlassTop50 }
	public enum GradientAlignment { Default, Element, Container, Form, Client }
	public enum HeaderStyle { Default, Standard, WindowsXPCommand, XPThemed }
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum ScaleImage { Default, Never, Always, OnlyWhenNeeded }
	public enum AlphaBlendMode { Default, Disabled, Optimized, Standard }

	/// <summary>Font settings of an appearance.</summary>
	public class FontData
	{
		private DefaultableBoolean m_Bold = DefaultableBoolean.Default;
		internal Appearance m_Owner;

		public DefaultableBoolean Bold
		{
			get { return m_Bold; }
			set { m_Bold = value; if (m_Owner != null) m_Owner.OnChanged(); }
		}

		public string BoldAsString
		{
			get { return m_Bold.ToString(); }
			set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
		}
	}

	/// <summary>Plain holder of look settings; tells its owner when one changes.</summary>
	public class Appearance
	{
		private Color m_BackColor = Color.Empty;
		private Color m_BackColor2 = Color.Empty;
		private Color m_ForeColor = Color.Empty;
		private Color m_BorderColor = Color.Empty;
		private GradientStyle m_BackGradientStyle = GradientStyle.Default;
		private GradientAlignment m_BackGradientAlignment = GradientAlignment.Default;
		private object m_Image;
		private HAlign m_ImageHAlign = HAlign.Default;
		private VAlign m_ImageVAlign = VAlign.Default;
		private HAlign m_TextHAlign = HAlign.Default;
		private VAlign m_TextVAlign = VAlign.Default;
		private TextTrimming m_TextTrimming = TextTrimming.Default;
		private FontData m_FontData = new FontData();

		/// <summary>Raised when a setting changes, so that the control showing it can update.</summary>
		public event EventHandler Changed;

		public Appearance()
		{
			m_FontData.m_Owner = this;
		}

		internal void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; OnChanged(); } }
		public Color BackColor2 { get { return m_BackColor2; } set { m_BackColor2 = value; OnChanged(); } }
		public Color ForeColor { get { return m_ForeColor; } set { m_ForeColor = value; OnChanged(); } }
		public Color BorderColor { get { return m_BorderColor; } set { m_BorderColor = value; OnChanged(); } }
		public GradientStyle BackGradientStyle { get { return m_BackGradientStyle; } set { m_BackGradientStyle = value; OnChanged(); } }
		public GradientAlignment BackGradientAlignment { get { return m_BackGradientAlignment; } set { m_BackGradientAlignment = value; OnChanged(); } }
		/// <summary>An Image, or the index of an image in the owner's image list.</summary>
		public object Image { get { return m_Image; } set { m_Image = value; OnChanged(); } }
		public HAlign ImageHAlign { get { return m_ImageHAlign; } set { m_ImageHAlign = value; OnChanged(); } }
		public VAlign ImageVAlign { get { return m_ImageVAlign; } set { m_ImageVAlign = value; OnChanged(); } }
		public HAlign TextHAlign { get { return m_TextHAlign; } set { m_TextHAlign = value; OnChanged(); } }
		public VAlign TextVAlign { get { return m_TextVAlign; } set { m_TextVAlign = value; OnChanged(); } }
		public TextTrimming TextTrimming { get { return m_TextTrimming; } set { m_TextTrimming = value; OnChanged(); } }
		public FontData FontData { get { return m_FontData; } }

		/// <summary>The image itself: Image as set, or looked up by index in the image list.</summary>
		public Image GetImage(ImageList images)
		{
			if (m_Image is Image)
				return (Image)m_Image;
			if (m_Image is int && images != null && (int)m_Image >= 0 && (int)m_Image < images.Images.Count)
				return images.Images[(int)m_Image];
			return null;
		}
	}

	/// <summary>Puts an appearance on a Windows Forms control.</summary>
	internal sealed class AppearanceHelper
	{
		private AppearanceHelper()
		{
		}

		public static ContentAlignment Align(HAlign h, VAlign v, ContentAlignment dflt)
		{
			int col = h == HAlign.Left ? 0 : h == HAlign.Center ? 1 : h == HAlign.Right ? 2 : -1;
			int row = v == VAlign.Top ? 0 : v == VAlign.Middle ? 1 : v == VAlign.Bottom ? 2 : -1;
			if (col < 0 && row < 0)
				return dflt;
			int dcol = 0, drow = 0;
			int d = (int)dflt;
			for (int i = 0; i < 12; i++)
				if (d == (1 << i)) { drow = i / 4; dcol = i % 4; }
			if (col < 0) col = dcol;
			if (row < 0) row = drow;
			return (ContentAlignment)(1 << (row * 4 + col));
		}

		/// <summary>
		/// The gradient settings, BackColor2, BorderColor and TextTrimming are never put on the
		/// control, whereas Infragistics controls draw them.
		/// </summary>
		public static void Apply(Appearance a, Control c, ImageList images)
		{
			if (a == null)
				return;
			if (!a.BackColor.IsEmpty && !(a.BackColor.A < 255 && !(c is Label)))
				c.BackColor = a.BackColor;
			if (!a.ForeColor.IsEmpty)
				c.ForeColor = a.ForeColor;
			if (a.FontData.Bold != DefaultableBoolean.Default)
				c.Font = new Font(c.Font, a.FontData.Bold == DefaultableBoolean.True ? c.Font.Style | FontStyle.Bold : c.Font.Style & ~FontStyle.Bold);
			Label l = c as Label;
			ButtonBase b = c as ButtonBase;
			if (l != null)
			{
				l.TextAlign = Align(a.TextHAlign, a.TextVAlign, l.TextAlign);
				l.Image = a.GetImage(images);
				l.ImageAlign = Align(a.ImageHAlign, a.ImageVAlign, l.Image != null && l.Text.Length > 0 ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter);
			}
			else if (b != null)
			{
				b.TextAlign = Align(a.TextHAlign, a.TextVAlign, b.TextAlign);
				b.Image = a.GetImage(images);
				if (b.Image != null)
					b.ImageAlign = Align(a.ImageHAlign, a.ImageVAlign, b.Text.Length > 0 ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter);
			}
			TextBox t = c as TextBox;
			if (t != null && a.TextHAlign != HAlign.Default)
				t.TextAlign = a.TextHAlign == HAlign.Right ? HorizontalAlignment.Right : a.TextHAlign == HAlign.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
		}
	}

	/// <summary>One entry of a value list: stored value and shown text.</summary>
	public class ValueListItem
	{
		private object m_DataValue;
		private string m_DisplayText;

		public ValueListItem(object dataValue, string displayText)
		{
			m_DataValue = dataValue;
			m_DisplayText = displayText;
		}

		public object DataValue { get { return m_DataValue; } set { m_DataValue = value; } }
		public string DisplayText { get { return m_DisplayText; } set { m_DisplayText = value; } }

		public override string ToString()
		{
			return m_DisplayText;
		}
	}

	/// <summary>Items of a value list.</summary>
	public class ValueListItemsCollection : CollectionBase
	{
		public ValueListItem this[int index]
		{
			get { return (ValueListItem)List[index]; }
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			List.Add(item);
			return item;
		}
	}

	/// <summary>A list of values with display texts, e.g. for a drop-down column.</summary>
	public class ValueList : Infragistics.Shared.KeyedSubObjectBase
	{
		private ValueListItemsCollection m_Items = new ValueListItemsCollection();

		public ValueList()
		{
		}

		public ValueList(string key)
		{
			Key = key;
		}

		public ValueListItemsCollection ValueListItems
		{
			get { return m_Items; }
		}
	}
}
