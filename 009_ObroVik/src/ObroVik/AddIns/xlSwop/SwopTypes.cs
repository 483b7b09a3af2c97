using System;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>What a swap or flip does with formulas (one bit each: the forms store it as flags).</summary>
	[Flags]
	internal enum FormulaBehaviour
	{
		None = 0,
		SaveFormulaRefrences = 1,
		MoveFormulaRefrences = 2,
		OnlyValues = 4,
	}

	/// <summary>The direction of a flip: rows upside down or columns left to right.</summary>
	internal enum FlipFormType
	{
		Vertical,
		Horizontal,
	}
}
