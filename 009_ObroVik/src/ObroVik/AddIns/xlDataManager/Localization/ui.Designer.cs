#pragma warning disable 1591

namespace ObroVik.AddIns.xlDataManager.Localization
{
  /// <summary>
  ///   Represents the localization resource
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal class ui
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal ui()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((resourceMan == null))
				{
					var temp = new global::System.Resources.ResourceManager("_TalraRen.Cell_Cleaner.Localization.ui", typeof(ui).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string AddTextTabName
		{
			get { return ResourceManager.GetString("AddTextTabName", resourceCulture); }
		}

		internal static string bAddText
		{
			get { return ResourceManager.GetString("bAddText", resourceCulture); }
		}

		internal static string bClear
		{
			get { return ResourceManager.GetString("bClear", resourceCulture); }
		}

		internal static string bSplitText
		{
			get { return ResourceManager.GetString("bSplitText", resourceCulture); }
		}

		internal static string btnRunChangeCase
		{
			get { return ResourceManager.GetString("btnRunChangeCase", resourceCulture); }
		}

		internal static string btnRunConvert
		{
			get { return ResourceManager.GetString("btnRunConvert", resourceCulture); }
		}

		internal static string btnRunRemove
		{
			get { return ResourceManager.GetString("btnRunRemove", resourceCulture); }
		}

		internal static string btnRunTrim
		{
			get { return ResourceManager.GetString("btnRunTrim", resourceCulture); }
		}

		internal static string cbAfterCharBeginning
		{
			get { return ResourceManager.GetString("cbAfterCharBeginning", resourceCulture); }
		}

		internal static string cbAfterCharEnd
		{
			get { return ResourceManager.GetString("cbAfterCharEnd", resourceCulture); }
		}

		internal static string cbAligment
		{
			get { return ResourceManager.GetString("cbAligment", resourceCulture); }
		}

		internal static string cbBackgroundColor
		{
			get { return ResourceManager.GetString("cbBackgroundColor", resourceCulture); }
		}

		internal static string cbBorders
		{
			get { return ResourceManager.GetString("cbBorders", resourceCulture); }
		}

		internal static string cbComma
		{
			get { return ResourceManager.GetString("cbComma", resourceCulture); }
		}

		internal static string cbConditional
		{
			get { return ResourceManager.GetString("cbConditional", resourceCulture); }
		}

		internal static string cbCustom
		{
			get { return ResourceManager.GetString("cbCustom", resourceCulture); }
		}

		internal static string cbFont
		{
			get { return ResourceManager.GetString("cbFont", resourceCulture); }
		}

		internal static string cbKeepDelimitersText
		{
			get { return ResourceManager.GetString("cbKeepDelimitersText", resourceCulture); }
		}

		internal static string cbLineBreak
		{
			get { return ResourceManager.GetString("cbLineBreak", resourceCulture); }
		}

		internal static string cbNonBreakingSpace
		{
			get { return ResourceManager.GetString("cbNonBreakingSpace", resourceCulture); }
		}

		internal static string cbNumberFormat
		{
			get { return ResourceManager.GetString("cbNumberFormat", resourceCulture); }
		}

		internal static string cbSemicolon
		{
			get { return ResourceManager.GetString("cbSemicolon", resourceCulture); }
		}

		internal static string cbSetsAllDigits
		{
			get { return ResourceManager.GetString("cbSetsAllDigits", resourceCulture); }
		}

		internal static string cbSetsAllLetters
		{
			get { return ResourceManager.GetString("cbSetsAllLetters", resourceCulture); }
		}

		internal static string cbSetsNonPrinting
		{
			get { return ResourceManager.GetString("cbSetsNonPrinting", resourceCulture); }
		}

		internal static string cbSetsPunctuation
		{
			get { return ResourceManager.GetString("cbSetsPunctuation", resourceCulture); }
		}

		internal static string cbSetsSpecial
		{
			get { return ResourceManager.GetString("cbSetsSpecial", resourceCulture); }
		}

		internal static string cbSetsSymbols
		{
			get { return ResourceManager.GetString("cbSetsSymbols", resourceCulture); }
		}

		internal static string cbSkipBlanks
		{
			get { return ResourceManager.GetString("cbSkipBlanks", resourceCulture); }
		}

		internal static string cbSpace
		{
			get { return ResourceManager.GetString("cbSpace", resourceCulture); }
		}

		internal static string cbTextCellsOnly
		{
			get { return ResourceManager.GetString("cbTextCellsOnly", resourceCulture); }
		}

		internal static string cbTextColor
		{
			get { return ResourceManager.GetString("cbTextColor", resourceCulture); }
		}

		internal static string cbTextOnlyDT
		{
			get { return ResourceManager.GetString("cbTextOnlyDT", resourceCulture); }
		}

		internal static string cbTreat
		{
			get { return ResourceManager.GetString("cbTreat", resourceCulture); }
		}

		internal static string ChangeCaseMessagesTitle
		{
			get { return ResourceManager.GetString("ChangeCaseMessagesTitle", resourceCulture); }
		}

		internal static string ChangeCaseTabName
		{
			get { return ResourceManager.GetString("ChangeCaseTabName", resourceCulture); }
		}

		internal static string chbCaseSensitive
		{
			get { return ResourceManager.GetString("chbCaseSensitive", resourceCulture); }
		}

		internal static string chbDisplayText
		{
			get { return ResourceManager.GetString("chbDisplayText", resourceCulture); }
		}

		internal static string chCarriageReturnToSymbol
		{
			get { return ResourceManager.GetString("chCarriageReturnToSymbol", resourceCulture); }
		}

		internal static string chChangeCaseLower
		{
			get { return ResourceManager.GetString("chChangeCaseLower", resourceCulture); }
		}

		internal static string chChangeCaseProper
		{
			get { return ResourceManager.GetString("chChangeCaseProper", resourceCulture); }
		}

		internal static string chChangeCaseUpper
		{
			get { return ResourceManager.GetString("chChangeCaseUpper", resourceCulture); }
		}

		internal static string chCharSetToSymbol
		{
			get { return ResourceManager.GetString("chCharSetToSymbol", resourceCulture); }
		}

		internal static string chChCapitalizeEachCell
		{
			get { return ResourceManager.GetString("chChCapitalizeEachCell", resourceCulture); }
		}

		internal static string chIncludingDelimiters
		{
			get { return ResourceManager.GetString("chIncludingDelimiters", resourceCulture); }
		}

		internal static string chNonBreakingSpaceToSymbol
		{
			get { return ResourceManager.GetString("chNonBreakingSpaceToSymbol", resourceCulture); }
		}

		internal static string chRemoveCustomCharacters
		{
			get { return ResourceManager.GetString("chRemoveCustomCharacters", resourceCulture); }
		}

		internal static string chRemoveDigitalCharacters
		{
			get { return ResourceManager.GetString("chRemoveDigitalCharacters", resourceCulture); }
		}

		internal static string chRemoveLetterCharacters
		{
			get { return ResourceManager.GetString("chRemoveLetterCharacters", resourceCulture); }
		}

		internal static string chRemoveNbsp
		{
			get { return ResourceManager.GetString("chRemoveNbsp", resourceCulture); }
		}

		internal static string chRemoveNonPrintingCharacters
		{
			get { return ResourceManager.GetString("chRemoveNonPrintingCharacters", resourceCulture); }
		}

		internal static string chRemoveSymbolCharacters
		{
			get { return ResourceManager.GetString("chRemoveSymbolCharacters", resourceCulture); }
		}

		internal static string chTextToNumber
		{
			get { return ResourceManager.GetString("chTextToNumber", resourceCulture); }
		}

		internal static string chTrimSpacesBetween
		{
			get { return ResourceManager.GetString("chTrimSpacesBetween", resourceCulture); }
		}

		internal static string chTrimTrailingLeadingSpaces
		{
			get { return ResourceManager.GetString("chTrimTrailingLeadingSpaces", resourceCulture); }
		}

		internal static string ClearFormattingTabName
		{
			get { return ResourceManager.GetString("ClearFormattingTabName", resourceCulture); }
		}

		internal static string CommandBarName
		{
			get { return ResourceManager.GetString("CommandBarName", resourceCulture); }
		}

		internal static string CommandBarNameSingle
		{
			get { return ResourceManager.GetString("CommandBarNameSingle", resourceCulture); }
		}

		internal static string ConvertTextTabName
		{
			get { return ResourceManager.GetString("ConvertTextTabName", resourceCulture); }
		}

		internal static string CountCharactersTabName
		{
			get { return ResourceManager.GetString("CountCharactersTabName", resourceCulture); }
		}

		internal static string CountWordsTabName
		{
			get { return ResourceManager.GetString("CountWordsTabName", resourceCulture); }
		}

		internal static string DialogSelectRangeMessageText
		{
			get { return ResourceManager.GetString("DialogSelectRangeMessageText", resourceCulture); }
		}

		internal static string expandablePanelChar
		{
			get { return ResourceManager.GetString("expandablePanelChar", resourceCulture); }
		}

		internal static string expandablePanelCharRemove
		{
			get { return ResourceManager.GetString("expandablePanelCharRemove", resourceCulture); }
		}

		internal static string expandablePanelMask
		{
			get { return ResourceManager.GetString("expandablePanelMask", resourceCulture); }
		}

		internal static string expandablePanelPosition
		{
			get { return ResourceManager.GetString("expandablePanelPosition", resourceCulture); }
		}

		internal static string expandablePanelStrings
		{
			get { return ResourceManager.GetString("expandablePanelStrings", resourceCulture); }
		}

		internal static string ExtractTextTabName
		{
			get { return ResourceManager.GetString("ExtractTextTabName", resourceCulture); }
		}

		internal static string infoProcessDisplayText
		{
			get { return ResourceManager.GetString("infoProcessDisplayText", resourceCulture); }
		}

		internal static string labelControlChangeDigits
		{
			get { return ResourceManager.GetString("labelControlChangeDigits", resourceCulture); }
		}

		internal static string labelControlEnterAll
		{
			get { return ResourceManager.GetString("labelControlEnterAll", resourceCulture); }
		}

		internal static string labelDescriptionBetween
		{
			get { return ResourceManager.GetString("labelDescriptionBetween", resourceCulture); }
		}

		internal static string labelDescriptionCapitalize
		{
			get { return ResourceManager.GetString("labelDescriptionCapitalize", resourceCulture); }
		}

		internal static string labelDescriptionCapitalizeEachCell
		{
			get { return ResourceManager.GetString("labelDescriptionCapitalizeEachCell", resourceCulture); }
		}

		internal static string labelDescriptionCustom
		{
			get { return ResourceManager.GetString("labelDescriptionCustom", resourceCulture); }
		}

		internal static string labelDescriptionLeading
		{
			get { return ResourceManager.GetString("labelDescriptionLeading", resourceCulture); }
		}

		internal static string labelDescriptionLower
		{
			get { return ResourceManager.GetString("labelDescriptionLower", resourceCulture); }
		}

		internal static string labelDescriptionNbsp
		{
			get { return ResourceManager.GetString("labelDescriptionNbsp", resourceCulture); }
		}

		internal static string labelDescriptionNonPrinting
		{
			get { return ResourceManager.GetString("labelDescriptionNonPrinting", resourceCulture); }
		}

		internal static string labelDescriptionNumeric
		{
			get { return ResourceManager.GetString("labelDescriptionNumeric", resourceCulture); }
		}

		internal static string labelDescriptionSymbols
		{
			get { return ResourceManager.GetString("labelDescriptionSymbols", resourceCulture); }
		}

		internal static string labelDescriptionText
		{
			get { return ResourceManager.GetString("labelDescriptionText", resourceCulture); }
		}

		internal static string labelDescriptionUpper
		{
			get { return ResourceManager.GetString("labelDescriptionUpper", resourceCulture); }
		}

		internal static string labelDiactrictsDescription
		{
			get { return ResourceManager.GetString("labelDiactrictsDescription", resourceCulture); }
		}

		internal static string labelFirstDelimiter
		{
			get { return ResourceManager.GetString("labelFirstDelimiter", resourceCulture); }
		}

		internal static string labelLastDelimiter
		{
			get { return ResourceManager.GetString("labelLastDelimiter", resourceCulture); }
		}

		internal static string labelReplaceCarriage
		{
			get { return ResourceManager.GetString("labelReplaceCarriage", resourceCulture); }
		}

		internal static string labelReplaceNonBreakingSpace
		{
			get { return ResourceManager.GetString("labelReplaceNonBreakingSpace", resourceCulture); }
		}

		internal static string labelTo
		{
			get { return ResourceManager.GetString("labelTo", resourceCulture); }
		}

		internal static string lAligment
		{
			get { return ResourceManager.GetString("lAligment", resourceCulture); }
		}

		internal static string lBackgroundColor
		{
			get { return ResourceManager.GetString("lBackgroundColor", resourceCulture); }
		}

		internal static string lBorders
		{
			get { return ResourceManager.GetString("lBorders", resourceCulture); }
		}

		internal static string lbSecondRange
		{
			get { return ResourceManager.GetString("lbSecondRange", resourceCulture); }
		}

		internal static string lCharacter
		{
			get { return ResourceManager.GetString("lCharacter", resourceCulture); }
		}

		internal static string lCharacters
		{
			get { return ResourceManager.GetString("lCharacters", resourceCulture); }
		}

		internal static string lCharactersDelete
		{
			get { return ResourceManager.GetString("lCharactersDelete", resourceCulture); }
		}

		internal static string lConditional
		{
			get { return ResourceManager.GetString("lConditional", resourceCulture); }
		}

		internal static string lEnterDelimiters
		{
			get { return ResourceManager.GetString("lEnterDelimiters", resourceCulture); }
		}

		internal static string lEnterStrings
		{
			get { return ResourceManager.GetString("lEnterStrings", resourceCulture); }
		}

		internal static string lFont
		{
			get { return ResourceManager.GetString("lFont", resourceCulture); }
		}

		internal static string lHowToSplit
		{
			get { return ResourceManager.GetString("lHowToSplit", resourceCulture); }
		}

		internal static string lNumberFormat
		{
			get { return ResourceManager.GetString("lNumberFormat", resourceCulture); }
		}

		internal static string lPosition
		{
			get { return ResourceManager.GetString("lPosition", resourceCulture); }
		}

		internal static string lText
		{
			get { return ResourceManager.GetString("lText", resourceCulture); }
		}

		internal static string lTextColor
		{
			get { return ResourceManager.GetString("lTextColor", resourceCulture); }
		}

		internal static string lWarning
		{
			get { return ResourceManager.GetString("lWarning", resourceCulture); }
		}

		internal static string lWarningDescription
		{
			get { return ResourceManager.GetString("lWarningDescription", resourceCulture); }
		}

		internal static string panelPreviewCaption
		{
			get { return ResourceManager.GetString("panelPreviewCaption", resourceCulture); }
		}

		internal static string radioAtTheBeginningText
		{
			get { return ResourceManager.GetString("radioAtTheBeginningText", resourceCulture); }
		}

		internal static string radioAtTheEnd
		{
			get { return ResourceManager.GetString("radioAtTheEnd", resourceCulture); }
		}

		internal static string radioDiactricts
		{
			get { return ResourceManager.GetString("radioDiactricts", resourceCulture); }
		}

		internal static string rAfterChar
		{
			get { return ResourceManager.GetString("rAfterChar", resourceCulture); }
		}

		internal static string rAfterText
		{
			get { return ResourceManager.GetString("rAfterText", resourceCulture); }
		}

		internal static string rAfterTextRemove
		{
			get { return ResourceManager.GetString("rAfterTextRemove", resourceCulture); }
		}

		internal static string rbAddText
		{
			get { return ResourceManager.GetString("rbAddText", resourceCulture); }
		}

		internal static string rbAddTextR2017
		{
			get { return ResourceManager.GetString("rbAddTextR2017", resourceCulture); }
		}

		internal static string rbAddTextScreenTip
		{
			get { return ResourceManager.GetString("rbAddTextScreenTip", resourceCulture); }
		}

		internal static string rbAddTextSuperTip
		{
			get { return ResourceManager.GetString("rbAddTextSuperTip", resourceCulture); }
		}

		internal static string rbChangeCase
		{
			get { return ResourceManager.GetString("rbChangeCase", resourceCulture); }
		}

		internal static string rbChangeCaseScreenTip
		{
			get { return ResourceManager.GetString("rbChangeCaseScreenTip", resourceCulture); }
		}

		internal static string rbChangeCaseSuperTip
		{
			get { return ResourceManager.GetString("rbChangeCaseSuperTip", resourceCulture); }
		}

		internal static string rbClearFormatting
		{
			get { return ResourceManager.GetString("rbClearFormatting", resourceCulture); }
		}

		internal static string rbClearFormattingScreenTip
		{
			get { return ResourceManager.GetString("rbClearFormattingScreenTip", resourceCulture); }
		}

		internal static string rbClearFormattingSuperTip
		{
			get { return ResourceManager.GetString("rbClearFormattingSuperTip", resourceCulture); }
		}

		internal static string rbConvertText
		{
			get { return ResourceManager.GetString("rbConvertText", resourceCulture); }
		}

		internal static string rbConvertTextR2017
		{
			get { return ResourceManager.GetString("rbConvertTextR2017", resourceCulture); }
		}

		internal static string rbConvertTextScreenTip
		{
			get { return ResourceManager.GetString("rbConvertTextScreenTip", resourceCulture); }
		}

		internal static string rbConvertTextSuperTip
		{
			get { return ResourceManager.GetString("rbConvertTextSuperTip", resourceCulture); }
		}

		internal static string rBefore
		{
			get { return ResourceManager.GetString("rBefore", resourceCulture); }
		}

		internal static string rBeforeTextRemove
		{
			get { return ResourceManager.GetString("rBeforeTextRemove", resourceCulture); }
		}

		internal static string rBeginning
		{
			get { return ResourceManager.GetString("rBeginning", resourceCulture); }
		}

		internal static string rbExtractText
		{
			get { return ResourceManager.GetString("rbExtractText", resourceCulture); }
		}

		internal static string rbExtractTextScreenTip
		{
			get { return ResourceManager.GetString("rbExtractTextScreenTip", resourceCulture); }
		}

		internal static string rbExtractTextSuperTip
		{
			get { return ResourceManager.GetString("rbExtractTextSuperTip", resourceCulture); }
		}

		internal static string rbRemoveAllSubstrings
		{
			get { return ResourceManager.GetString("rbRemoveAllSubstrings", resourceCulture); }
		}

		internal static string rbRemoveCharacters
		{
			get { return ResourceManager.GetString("rbRemoveCharacters", resourceCulture); }
		}

		internal static string rbRemoveCharactersAndSubstrings
		{
			get { return ResourceManager.GetString("rbRemoveCharactersAndSubstrings", resourceCulture); }
		}

		internal static string rbRemoveCharactersAndSubstringsScreenTip
		{
			get { return ResourceManager.GetString("rbRemoveCharactersAndSubstringsScreenTip", resourceCulture); }
		}

		internal static string rbRemoveCharactersAndSubstringsSuperTip
		{
			get { return ResourceManager.GetString("rbRemoveCharactersAndSubstringsSuperTip", resourceCulture); }
		}

		internal static string rbRemoveCharactersByPosition
		{
			get { return ResourceManager.GetString("rbRemoveCharactersByPosition", resourceCulture); }
		}

		internal static string rbRemoveCharactersByPositionScreenTip
		{
			get { return ResourceManager.GetString("rbRemoveCharactersByPositionScreenTip", resourceCulture); }
		}

		internal static string rbRemoveCharactersByPositionSuperTip
		{
			get { return ResourceManager.GetString("rbRemoveCharactersByPositionSuperTip", resourceCulture); }
		}

		internal static string rbRemoveCharactersR2017
		{
			get { return ResourceManager.GetString("rbRemoveCharactersR2017", resourceCulture); }
		}

		internal static string rbRemoveCharactersScreenTip
		{
			get { return ResourceManager.GetString("rbRemoveCharactersScreenTip", resourceCulture); }
		}

		internal static string rbRemoveCharactersSuperTip
		{
			get { return ResourceManager.GetString("rbRemoveCharactersSuperTip", resourceCulture); }
		}

		internal static string rbSplitByCharactersScreenTip
		{
			get { return ResourceManager.GetString("rbSplitByCharactersScreenTip", resourceCulture); }
		}

		internal static string rbSplitByCharactersSuperTip
		{
			get { return ResourceManager.GetString("rbSplitByCharactersSuperTip", resourceCulture); }
		}

		internal static string rbSplitByMaskScreenTip
		{
			get { return ResourceManager.GetString("rbSplitByMaskScreenTip", resourceCulture); }
		}

		internal static string rbSplitByMaskSuperTip
		{
			get { return ResourceManager.GetString("rbSplitByMaskSuperTip", resourceCulture); }
		}

		internal static string rbSplitByStringsScreenTip
		{
			get { return ResourceManager.GetString("rbSplitByStringsScreenTip", resourceCulture); }
		}

		internal static string rbSplitByStringsSuperTip
		{
			get { return ResourceManager.GetString("rbSplitByStringsSuperTip", resourceCulture); }
		}

		internal static string rbSplitText
		{
			get { return ResourceManager.GetString("rbSplitText", resourceCulture); }
		}

		internal static string rbSplitTextScreenTip
		{
			get { return ResourceManager.GetString("rbSplitTextScreenTip", resourceCulture); }
		}

		internal static string rbSplitTextSuperTip
		{
			get { return ResourceManager.GetString("rbSplitTextSuperTip", resourceCulture); }
		}

		internal static string rbTrimSpaces
		{
			get { return ResourceManager.GetString("rbTrimSpaces", resourceCulture); }
		}

		internal static string rbTrimSpacesScreenTip
		{
			get { return ResourceManager.GetString("rbTrimSpacesScreenTip", resourceCulture); }
		}

		internal static string rbTrimSpacesSuperTip
		{
			get { return ResourceManager.GetString("rbTrimSpacesSuperTip", resourceCulture); }
		}

		internal static string rCellValues
		{
			get { return ResourceManager.GetString("rCellValues", resourceCulture); }
		}

		internal static string rCellValuesResultAsFormula
		{
			get { return ResourceManager.GetString("rCellValuesResultAsFormula", resourceCulture); }
		}

		internal static string rColumns
		{
			get { return ResourceManager.GetString("rColumns", resourceCulture); }
		}

		internal static string rDelete
		{
			get { return ResourceManager.GetString("rDelete", resourceCulture); }
		}

		internal static string rDisplayedText
		{
			get { return ResourceManager.GetString("rDisplayedText", resourceCulture); }
		}

		internal static string RemoveCharactersAndSubstringsTabName
		{
			get { return ResourceManager.GetString("RemoveCharactersAndSubstringsTabName", resourceCulture); }
		}

		internal static string RemoveCharactersByPositionTabName
		{
			get { return ResourceManager.GetString("RemoveCharactersByPositionTabName", resourceCulture); }
		}

		internal static string RemoveCharactersTabName
		{
			get { return ResourceManager.GetString("RemoveCharactersTabName", resourceCulture); }
		}

		internal static string rEnd
		{
			get { return ResourceManager.GetString("rEnd", resourceCulture); }
		}

		internal static string rFirst
		{
			get { return ResourceManager.GetString("rFirst", resourceCulture); }
		}

		internal static string rgDataManager
		{
			get { return ResourceManager.GetString("rgDataManager", resourceCulture); }
		}

		internal static string rgDataManagerUtilities
		{
			get { return ResourceManager.GetString("rgDataManagerUtilities", resourceCulture); }
		}

		internal static string ribbonButtonBackupName
		{
			get { return ResourceManager.GetString("ribbonButtonBackupName", resourceCulture); }
		}

		internal static string ribbonButtonChangeCaseCommon
		{
			get { return ResourceManager.GetString("ribbonButtonChangeCaseCommon", resourceCulture); }
		}

		internal static string ribbonButtonCountCharacters
		{
			get { return ResourceManager.GetString("ribbonButtonCountCharacters", resourceCulture); }
		}

		internal static string ribbonButtonCountCharactersSuperTip
		{
			get { return ResourceManager.GetString("ribbonButtonCountCharactersSuperTip", resourceCulture); }
		}

		internal static string ribbonButtonCountWords
		{
			get { return ResourceManager.GetString("ribbonButtonCountWords", resourceCulture); }
		}

		internal static string ribbonButtonCountWordsSuperTip
		{
			get { return ResourceManager.GetString("ribbonButtonCountWordsSuperTip", resourceCulture); }
		}

		internal static string ribbonButtonTrimLeadingName
		{
			get { return ResourceManager.GetString("ribbonButtonTrimLeadingName", resourceCulture); }
		}

		internal static string ribbonButtonTrimSpacesCommon
		{
			get { return ResourceManager.GetString("ribbonButtonTrimSpacesCommon", resourceCulture); }
		}

		internal static string ribbonButtonTrimSpacesName
		{
			get { return ResourceManager.GetString("ribbonButtonTrimSpacesName", resourceCulture); }
		}

		internal static string ribbonMenuCountCharacters
		{
			get { return ResourceManager.GetString("ribbonMenuCountCharacters", resourceCulture); }
		}

		internal static string ribbonMenuCountCharactersScreenTip
		{
			get { return ResourceManager.GetString("ribbonMenuCountCharactersScreenTip", resourceCulture); }
		}

		internal static string ribbonMenuCountCharactersSuperTip
		{
			get { return ResourceManager.GetString("ribbonMenuCountCharactersSuperTip", resourceCulture); }
		}

		internal static string RibbonTab
		{
			get { return ResourceManager.GetString("RibbonTab", resourceCulture); }
		}

		internal static string RibbonTab144
		{
			get { return ResourceManager.GetString("RibbonTab144", resourceCulture); }
		}

		internal static string RibbonTabUtilities
		{
			get { return ResourceManager.GetString("RibbonTabUtilities", resourceCulture); }
		}

		internal static string RibbonTabUtilities144
		{
			get { return ResourceManager.GetString("RibbonTabUtilities144", resourceCulture); }
		}

		internal static string rLast
		{
			get { return ResourceManager.GetString("rLast", resourceCulture); }
		}

		internal static string rRows
		{
			get { return ResourceManager.GetString("rRows", resourceCulture); }
		}

		internal static string rSets
		{
			get { return ResourceManager.GetString("rSets", resourceCulture); }
		}

		internal static string rSubstring
		{
			get { return ResourceManager.GetString("rSubstring", resourceCulture); }
		}

		internal static string rTextCellsOnly
		{
			get { return ResourceManager.GetString("rTextCellsOnly", resourceCulture); }
		}

		internal static string SplitByCharactersTabName
		{
			get { return ResourceManager.GetString("SplitByCharactersTabName", resourceCulture); }
		}

		internal static string SplitByCharactersTabNameTitle
		{
			get { return ResourceManager.GetString("SplitByCharactersTabNameTitle", resourceCulture); }
		}

		internal static string SplitByMaskTabName
		{
			get { return ResourceManager.GetString("SplitByMaskTabName", resourceCulture); }
		}

		internal static string SplitByMaskTabNameTitle
		{
			get { return ResourceManager.GetString("SplitByMaskTabNameTitle", resourceCulture); }
		}

		internal static string SplitByStringsTabName
		{
			get { return ResourceManager.GetString("SplitByStringsTabName", resourceCulture); }
		}

		internal static string SplitByStringsTabNameTitle
		{
			get { return ResourceManager.GetString("SplitByStringsTabNameTitle", resourceCulture); }
		}

		internal static string SplitTextTabName
		{
			get { return ResourceManager.GetString("SplitTextTabName", resourceCulture); }
		}

		internal static string SymbolNewLine
		{
			get { return ResourceManager.GetString("SymbolNewLine", resourceCulture); }
		}

		internal static string TrimSpacesTabName
		{
			get { return ResourceManager.GetString("TrimSpacesTabName", resourceCulture); }
		}
	}
}

#pragma warning restore 1591
