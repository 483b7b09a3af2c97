// Stand-in for the AdxProColThread licence component (ProColThreadClass and the per-product
// ProColPersonalThread25Class). It always refuses: not registered, not activated, no trial days,
// and no key or argument changes that.
namespace AdxProColThread
{
	public class ProColThreadClass
	{
		/// <summary>Registered version.</summary>
		public bool Property3 { get { return false; } }
		/// <summary>Activated version.</summary>
		public bool Property4 { get { return false; } }
		/// <summary>Registration record.</summary>
		public string Property5 { get { return string.Empty; } }
		/// <summary>Registration data.</summary>
		public string Property6 { get { return string.Empty; } }
		/// <summary>Trial days left.</summary>
		public int Property7 { get { return 0; } }

		/// <summary>Opens the licence store of a product; the stand-in has none.</summary>
		public void Method1(string product, string code) { }
		/// <summary>Registration dialog; the stand-in accepts no key, so there is nothing to enter.</summary>
		public void Method2(string product, string helpFile, string host) { }
		/// <summary>Closes the licence store.</summary>
		public void Method3() { }
		/// <summary>Licence service strings; the stand-in has none.</summary>
		public object Method5(object id) { return string.Empty; }
	}

	/// <summary>The per-product component's interface (its ProgID is the interface's name).</summary>
	public interface ProColPersonalThread25 { }

	/// <summary>The component's COM class; its CLSID is the one the loader's registration (008) names.</summary>
	[System.Runtime.InteropServices.Guid("3D617CE6-C7CF-4B1D-86B4-000000000025")]
	public class ProColPersonalThread25Class : ProColThreadClass, ProColPersonalThread25 { }
}
