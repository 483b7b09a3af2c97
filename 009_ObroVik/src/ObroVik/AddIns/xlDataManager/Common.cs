using System.Drawing;
using ObroVik.AddIns.xlDataManager.Localization;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The title and icon the tool's messages and backups show for an action, and the combo boxes' history lists.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class Common
    {
        /// <summary>
        /// The localized tab name of the action. Any action not listed here falls back to the
        /// product name.
        /// </summary>
        internal static string GetMessageTitle(ProcessAction processAction)
        {
            switch (processAction)
            {
                case ProcessAction.TrimSpaces: return ui.TrimSpacesTabName;
                case ProcessAction.RemoveUnwantedCharacters: return ui.RemoveCharactersTabName;
                case ProcessAction.RemoveCharactersAndSubstrings: return ui.RemoveCharactersAndSubstringsTabName;
                case ProcessAction.RemoveCharactersByPositions: return ui.RemoveCharactersByPositionTabName;
                case ProcessAction.ChangeCase: return ui.ChangeCaseTabName;
                case ProcessAction.ConvertText: return ui.ConvertTextTabName;
                case ProcessAction.ClearFormatting: return ui.ClearFormattingTabName;
                case ProcessAction.AddText: return ui.AddTextTabName;
                case ProcessAction.SplitText: return ui.SplitTextTabName;
                case ProcessAction.SplitByCharacters: return ui.SplitByCharactersTabName;
                case ProcessAction.SplitByMask: return ui.SplitByMaskTabName;
                case ProcessAction.SplitByStrings: return ui.SplitByStringsTabName;
                case ProcessAction.CountCharacters: return ui.CountCharactersTabName;
                case ProcessAction.CountWords: return ui.CountWordsTabName;
                // Both extract actions share one title and, below, one icon.
                case ProcessAction.ExtractText:
                case ProcessAction.ExtractTextUs: return ui.ExtractTextTabName;
                default: return strings.ProductName;
            }
        }

        /// <summary>
        /// The same mapping as GetMessageTitle, with the group icon as the fallback.
        /// </summary>
        internal static Icon GetCurrentIcon(ProcessAction processAction)
        {
            switch (processAction)
            {
                case ProcessAction.TrimSpaces: return AddinImages.trim_spaces_all_16_64;
                case ProcessAction.RemoveUnwantedCharacters: return AddinImages.remove_characters_all_16_112;
                case ProcessAction.RemoveCharactersAndSubstrings: return AddinImages.remove_characters_or_substrings_all_16_112;
                case ProcessAction.RemoveCharactersByPositions: return AddinImages.remove_characters_by_position_all_16_112;
                case ProcessAction.ChangeCase: return AddinImages.change_case_all_16_64;
                case ProcessAction.ConvertText: return AddinImages.convert_text_all_16_64;
                case ProcessAction.ClearFormatting: return AddinImages.clear_format_all_16_64;
                case ProcessAction.AddText: return AddinImages.add_text_all_16_64;
                case ProcessAction.SplitText: return AddinImages.split_cells_all_16_112;
                case ProcessAction.SplitByCharacters: return AddinImages.split_by_characters_all_16_112;
                case ProcessAction.SplitByMask: return AddinImages.split_by_mask_all_16_112;
                case ProcessAction.SplitByStrings: return AddinImages.split_by_strings_all_16_112;
                case ProcessAction.CountCharacters: return AddinImages.count_characters_all_16_64;
                case ProcessAction.CountWords: return AddinImages.count_words_all_16_64;
                case ProcessAction.ExtractText:
                case ProcessAction.ExtractTextUs: return AddinImages.extract_text_all_16_64;
                default: return AddinImages.clean_group;
            }
        }

        /// <summary>Puts a new value at the top of the box's list, keeping at most MaxListItemsHistory.</summary>
        internal static void AddValueToComboboxItems(AdxControls.ComboBox comboBox, string value)
        {
            var items = comboBox.Items;
            // Empty values are ignored. So are values already in the list, and such a value keeps
            // its place instead of moving to the top.
            if (string.IsNullOrEmpty(value) || items.IndexOf(value) != -1)
                return;
            // The newest value goes first, so the list runs from newest to oldest.
            items.Insert(0, value);
            // The oldest values are removed from the end. With a limit of 10 and 11 items, the
            // last item is dropped.
            while (items.Count > ExtractTextConsts.MaxListItemsHistory)
                items.RemoveAt(items.Count - 1);
        }

        /// <summary>The box's list as texts, to store in the settings.</summary>
        internal static string[] ComboboxItemsToArray(AdxControls.ComboBox comboBox)
        {
            // Order is kept, newest first, so the stored array loads back in the same order.
            string[] result = new string[comboBox.Items.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = comboBox.Items[i].ToString();
            return result;
        }
    }
}
