namespace ObroVik.NativeMethods
{
	/// <summary>The Windows hook kinds (SetWindowsHookEx idHook) that the tools ask for.</summary>
	public enum HookType
	{
		WH_CALLWNDPROC = 4
	}
}
