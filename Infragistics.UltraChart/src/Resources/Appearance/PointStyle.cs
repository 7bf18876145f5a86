/*
 * Holds the symbol settings for plotted points: a built-in icon, its size, and a character
 * together with the font to draw it in. Each setter stores its value and then calls
 * UpdateParentProperty, which the AppearanceHelper base uses with the parent appearance and
 * property name passed to the three-argument constructor. Each property has a ShouldSerialize
 * method that reports a difference from its default and a Reset method that restores that default
 * through the setter. ShouldSerialize and Reset at the end apply all four properties at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// Point style class definition.
	/// </summary>
	public class PointStyle : AppearanceHelper
	{
		/// <summary>
		/// These four initial values must match the literals used by the ShouldSerialize and Reset
		/// methods below; if one is changed without the others, a fresh instance reports itself as
		/// changed.
		/// </summary>
		private SymbolIcon _icon = SymbolIcon.X;
		private SymbolIconSize _iconSize = SymbolIconSize.Medium;
		private char _character = 'A';
		private Font _characterFont = DefaultConstants.D_TextFont;

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PointStyle()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public PointStyle(ChartAppearance parent, string propertyName, IChartComponent  component) : base (parent, propertyName, component)
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Symbol icon property.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("SR_1063")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public SymbolIcon Icon
		{
			set
			{
				_icon = value;
				// Each of the four setters stores the value and then calls UpdateParentProperty,
				// and none of them validates anything, so any enum value or char is accepted.
				UpdateParentProperty();
			}
			get
			{
				return _icon;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeIcon()
		{
			return Icon != SymbolIcon.X;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetIcon()
		{
			Icon = SymbolIcon.X;
		}

		/// <summary>
		/// Symbol icon size property.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("SR_1064")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public SymbolIconSize IconSize
		{
			set
			{
				_iconSize = value;
				UpdateParentProperty();
			}
			get
			{
				return _iconSize;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected bool ShouldSerializeIconSize()
		{
			return IconSize != SymbolIconSize.Medium;
		}

		/// <summary>
		/// Reset icon size to its default value
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetIconSize()
		{
			IconSize = SymbolIconSize.Medium;
		}

		/// <summary>
		/// Symbol Character property.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("SR_1065")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public char Character
		{
			set
			{
				_character = value;
				UpdateParentProperty();
			}
			get
			{
				return _character;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCharacter()
		{
			return Character != 'A';
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetCharacter()
		{
			Character = 'A';
		}

		/// <summary>
		/// Symbol CharacterFont property.
		/// </summary>
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.Attribute)]
		[LocalizedDescription("SR_1066")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Font CharacterFont
		{
			set
			{
				_characterFont = value;
				// There is no null check, so a null font is stored as given.
				UpdateParentProperty();
			}
			get
			{
				return _characterFont;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCharacterFont()
		{
			// Font does not overload ==, so this compares references: a separately created font
			// with identical settings still counts as changed, and only the object returned by
			// D_TextFont counts as the default.
			return CharacterFont != DefaultConstants.D_TextFont;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetCharacterFont()
		{
			CharacterFont = DefaultConstants.D_TextFont;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Check whether any point style property has been set.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			// Stops at the first property that differs from its default; when all four are at
			// default it returns false.
			return ShouldSerializeCharacter() ||
				ShouldSerializeCharacterFont() ||
				ShouldSerializeIcon() ||
				ShouldSerializeIconSize();
		}

		/// <summary>
		/// Reset all point style properties to its default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Reset()
		{
			// Goes through the setters rather than the fields, so UpdateParentProperty runs once
			// per property, four times in all, even for values that are already at their defaults.
			Character = 'A';
			CharacterFont = DefaultConstants.D_TextFont;
			Icon = SymbolIcon.X;
			IconSize = SymbolIconSize.Medium;
		}

		#endregion
	}
}
