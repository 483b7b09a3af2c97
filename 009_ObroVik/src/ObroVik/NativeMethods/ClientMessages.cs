namespace ObroVik.NativeMethods
{
	/// <summary>Window message bases the panes add their own message numbers to.</summary>
	public enum ClientMessages { WM_USER = 0x0400 }
}
