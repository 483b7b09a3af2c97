namespace ObroVik.AddIns.Styles.Animation
{
	/// <summary>
	/// The animation part of the styles. The date picker files import this namespace but take no
	/// type from it (their animations are their own); this class only lets the namespace exist.
	/// </summary>
	internal static class AnimationNamespace
	{
	}
}
