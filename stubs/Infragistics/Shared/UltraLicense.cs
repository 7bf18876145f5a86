// Stand-in for the Infragistics licence types (not available from any registry).
// The licence check of UltraChart stays in force: UltraLicenseProvider refuses every licence,
// so LicenseManager.Validate throws a LicenseException. No key exists and nothing passes it.
using System;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>A granted licence; never created, because the provider grants none.</summary>
	public class UltraLicense : License
	{
		private string m_Key = "";

		protected UltraLicense()
		{
		}

		public override string LicenseKey
		{
			get { return m_Key; }
		}

		public override void Dispose()
		{
		}
	}

	/// <summary>Names the product a licensed component belongs to.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class UltraLicenseAttribute : Attribute
	{
		private string m_ProductName;

		public UltraLicenseAttribute(string productName)
		{
			m_ProductName = productName;
		}

		public string ProductName
		{
			get { return m_ProductName; }
		}
	}

	/// <summary>A component that carries the licence it was validated with.</summary>
	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}

	/// <summary>Refuses every licence.</summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance, "No valid licence for " + type.FullName + ".");
			return null;
		}
	}
}
