// Stand-in for Infragistics.Win.UltraWinEditors and Infragistics.Win.UltraWinMaskedEdit (not available
// from any registry): text, numeric and date editors and the picture box as Windows Forms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskMode { Raw, IncludePromptChars, IncludeLiterals, IncludeBoth, IncludeLiteralsWithPadding }
}

namespace Infragistics.Win.UltraWinEditors
{
	using Infragistics.Win.UltraWinMaskedEdit;

	/// <summary>Text editor: a text box.</summary>
	public class UltraTextEditor : TextBox
	{
		private Appearance m_Appearance;

		public UltraTextEditor()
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

		private void AppearanceChanged(object sender, EventArgs e)
		{
			AppearanceHelper.Apply(m_Appearance, this, null);
		}
	}

	/// <summary>Arguments of UltraNumericEditor.ValidationError.</summary>
	public class ValidationErrorEventArgs : EventArgs
	{
		private bool m_RetainFocus;
		private bool m_Beep;
		private string m_InvalidText;

		public ValidationErrorEventArgs(string invalidText)
		{
			m_InvalidText = invalidText;
		}

		public bool RetainFocus { get { return m_RetainFocus; } set { m_RetainFocus = value; } }
		/// <summary>Kept only; no sound is made.</summary>
		public bool Beep { get { return m_Beep; } set { m_Beep = value; } }
		public string InvalidText { get { return m_InvalidText; } }
	}

	/// <summary>Base of the numeric editor: a text box taking a whole number between MinValue and MaxValue.</summary>
	public class UltraNumericEditorBase : TextBox, ISupportInitialize
	{
		public delegate void ValidationErrorEventHandler(object sender, ValidationErrorEventArgs e);

		private object m_MinValue = int.MinValue;
		private object m_MaxValue = int.MaxValue;
		private string m_MaskInput = "";
		private MaskMode m_MaskDisplayMode = MaskMode.Raw;

		public event ValidationErrorEventHandler ValidationError;
		public event EventHandler ValueChanged;

		public UltraNumericEditorBase()
		{
			base.Text = "0";
		}

		public object MinValue { get { return m_MinValue; } set { m_MinValue = value; } }
		public object MaxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
		public MaskMode MaskDisplayMode { get { return m_MaskDisplayMode; } set { m_MaskDisplayMode = value; } }

		/// <summary>"nnn": at most that many digits.</summary>
		public string MaskInput
		{
			get { return m_MaskInput; }
			set
			{
				m_MaskInput = value == null ? "" : value;
				int digits = m_MaskInput.Replace("-", "").Length;
				MaxLength = digits > 0 ? digits + (m_MaskInput.StartsWith("-") ? 1 : 0) : 32767;
			}
		}

		/// <summary>The number shown; null while the text is not a number.</summary>
		public object Value
		{
			get
			{
				int v;
				if (int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out v))
					return v;
				return null;
			}
			set
			{
				Text = value == null || value == DBNull.Value ? "" : Convert.ToInt32(value).ToString(CultureInfo.CurrentCulture);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !(e.KeyChar == '-' && m_MaskInput.StartsWith("-")))
				e.Handled = true;
			base.OnKeyPress(e);
		}

		/// <summary>A text that is no number or lies outside MinValue..MaxValue raises ValidationError.</summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			object v = Value;
			bool ok = v != null && (int)v >= Convert.ToInt32(m_MinValue) && (int)v <= Convert.ToInt32(m_MaxValue);
			if (!ok)
			{
				ValidationErrorEventArgs args = new ValidationErrorEventArgs(Text);
				if (ValidationError != null)
					ValidationError(this, args);
				if (args.RetainFocus)
					e.Cancel = true;
			}
			base.OnValidating(e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>Numeric editor.</summary>
	public class UltraNumericEditor : UltraNumericEditorBase
	{
	}

	/// <summary>Date editor: a date picker whose Value is an object holding a DateTime.</summary>
	public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
	{
		private string m_MaskInput = "{date}";

		public UltraDateTimeEditor()
		{
			Format = DateTimePickerFormat.Short;
		}

		public string MaskInput { get { return m_MaskInput; } set { m_MaskInput = value; } }

		public new object Value
		{
			get { return base.Value; }
			set
			{
				DateTime d = Convert.ToDateTime(value);
				if (d < MinDate) d = MinDate;
				if (d > MaxDate) d = MaxDate;
				base.Value = d;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>Picture box.</summary>
	public class UltraPictureBox : PictureBox
	{
		private AlphaBlendMode m_AlphaBlendMode = AlphaBlendMode.Default;
		private ScaleImage m_ScaleImage = ScaleImage.Default;
		private Color m_BorderShadowColor = Color.Empty;

		public new object Image
		{
			get { return base.Image; }
			set { base.Image = value as System.Drawing.Image; }
		}

		public AlphaBlendMode AlphaBlendMode { get { return m_AlphaBlendMode; } set { m_AlphaBlendMode = value; } }

		public ScaleImage ScaleImage
		{
			get { return m_ScaleImage; }
			set
			{
				m_ScaleImage = value;
				SizeMode = value == ScaleImage.Always ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
			}
		}

		public Color BorderShadowColor { get { return m_BorderShadowColor; } set { m_BorderShadowColor = value; } }
	}
}
