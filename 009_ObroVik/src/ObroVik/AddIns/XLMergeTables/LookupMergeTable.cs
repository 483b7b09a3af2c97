/*
 * Serves as the lookup side of a merge: its unfiltered rows are indexed by key so the master table
 * can find matches. Column enumeration maps the lookup column numbers in a match expression to
 * this table's columns.
 */
using Ixnenex.Common.ExcelHelpers;
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;


namespace ObroVik.AddIns.XLMergeTables
{
	[ComVisible(false)]
	internal class LookupMergeTable : MergeTable
	{
		internal LookupMergeTable( SheetInfo sheet ) : base( sheet )
		{
			searchIndex = new FastSearch<MergeDataRow>();
		}
		internal override string Prefix => "L";
		#region Load objects
		protected override void CreateIndex()
		{
			adxUtils.WriteLine( "!!! Create index" );

			// Filtered rows are left out, so a join can never match them. Sort runs once after all
			// adds and before any search.
			foreach( MergeDataRow dataRow in dataRows )
				if( dataRow.State != DataRowState.Filtered )
					searchIndex.Add( dataRow.Key, dataRow );

			searchIndex.Sort();
		}
		/// <summary>
		/// The expand argument is ignored here. The filter is only reinitialized, never expanded or
		/// collapsed.
		/// </summary>
		internal override void ToggleFilter( bool expand = false )
		{
			if( autoFilter != null )
			{
				adxUtils.WriteLine( $"!!! Before {ToString()}.ToggleFilter: {expand.ToString()}" );

				autoFilter.InitFilter();

				adxUtils.WriteLine( $"!!! After  {ToString()}.ToggleFilter: {expand.ToString()}" );
			}
		}
		#endregion
		public override string ToString()
		{
			return "Lookup Table";
		}
		internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
		{
			if( exp != null )
				exp.Exec(delegate (int masterID, int lookupID)
				{
					// Column numbers are 1-based, so lookupID 3 maps to columns[2]. IDs past the
					// end are skipped, and returning false keeps the walk going.
					if( lookupID <= columns.Count )
					{
						MergeDataColumn column = columns[ lookupID - 1 ];
						action( column );
					}
					return false;
				});
		}
	} 
}
