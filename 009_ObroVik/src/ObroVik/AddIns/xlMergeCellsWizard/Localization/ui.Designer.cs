namespace ObroVik.AddIns.xlMergeCellsWizard.Localization {
	/// <summary>Strongly typed access to ui.resx: the texts that the tool reads by name.</summary>
	internal class ui {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ObroVik.AddIns.xlMergeCellsWizard.Localization.ui", typeof(ui).Assembly));
		internal static global::System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }
		internal static string RibbonButton => ResourceManager.GetString("RibbonButton", resourceCulture);
		internal static string RibbonButtonScreenTip => ResourceManager.GetString("RibbonButtonScreenTip", resourceCulture);
		internal static string RibbonButtonSuperTip => ResourceManager.GetString("RibbonButtonSuperTip", resourceCulture);
		internal static string RibbonGroup => ResourceManager.GetString("RibbonGroup", resourceCulture);
		internal static string merge1RibbonButtonScreenTip => ResourceManager.GetString("merge1RibbonButtonScreenTip", resourceCulture);
		internal static string merge2RibbonButtonScreenTip => ResourceManager.GetString("merge2RibbonButtonScreenTip", resourceCulture);
		internal static string merge3RibbonButtonScreenTip => ResourceManager.GetString("merge3RibbonButtonScreenTip", resourceCulture);
		internal static string ribbonButtonMerge1Caption => ResourceManager.GetString("ribbonButtonMerge1Caption", resourceCulture);
		internal static string ribbonButtonMerge2Caption => ResourceManager.GetString("ribbonButtonMerge2Caption", resourceCulture);
		internal static string ribbonButtonMerge3Caption => ResourceManager.GetString("ribbonButtonMerge3Caption", resourceCulture);
		internal static string labelWhatToMerge => ResourceManager.GetString("labelWhatToMerge", resourceCulture);
		internal static string radioColumnsIntoOne => ResourceManager.GetString("radioColumnsIntoOne", resourceCulture);
		internal static string radioRowsIntoOne => ResourceManager.GetString("radioRowsIntoOne", resourceCulture);
		internal static string radioCellsIntoOne => ResourceManager.GetString("radioCellsIntoOne", resourceCulture);
		internal static string labelSeparator => ResourceManager.GetString("labelSeparator", resourceCulture);
		internal static string SeparatorSpace => ResourceManager.GetString("SeparatorSpace", resourceCulture);
		internal static string SeparatorComma => ResourceManager.GetString("SeparatorComma", resourceCulture);
		internal static string SeparatorSemicolon => ResourceManager.GetString("SeparatorSemicolon", resourceCulture);
		internal static string SeparatorLineBreak => ResourceManager.GetString("SeparatorLineBreak", resourceCulture);
		internal static string SeparatorNothing => ResourceManager.GetString("SeparatorNothing", resourceCulture);
		internal static string checkClearContents => ResourceManager.GetString("checkClearContents", resourceCulture);
		internal static string checkMergeAreas => ResourceManager.GetString("checkMergeAreas", resourceCulture);
		internal static string checkSkipEmpty => ResourceManager.GetString("checkSkipEmpty", resourceCulture);
		internal static string checkWrapText => ResourceManager.GetString("checkWrapText", resourceCulture);
		internal static string buttonMerge => ResourceManager.GetString("buttonMerge", resourceCulture);
		internal static string buttonCancel => ResourceManager.GetString("buttonCancel", resourceCulture);
	}
}
