using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLCombineRows.Classes;
using ui = ObroVik.AddIns.XLCombineRows.Localization.ui;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	internal static class Consts
	{
		/// <summary>The delimiters offered for combined columns, in OrderIndex order: text separators, then aggregate functions.</summary>
		public static readonly ReadOnlyCollection<ValueDelimiter> ValueDelimiters = Array.AsReadOnly(new[] {
			new ValueDelimiter(";", ";", 0),
			new ValueDelimiter(",", ",", 1),
			new ValueDelimiter(".", ".", 2),
			new ValueDelimiter(" ", Templates.Localization.ui.SymbolSpace, 3),
			new ValueDelimiter("\n", Templates.Localization.ui.SymbolNewLine, 4),
			new ValueDelimiter("=AVERAGE({0})", ui.delimiterAgrAverage, 5, false, AggregateFunction.AVERAGE, true),
			new ValueDelimiter("=AVERAGEA({0})", ui.delimiterAgrAverageA, 6, false, AggregateFunction.AVERAGEA, true),
			new ValueDelimiter("=COUNT({0})", ui.delimiterAgrCount, 7, false, AggregateFunction.COUNT, true),
			new ValueDelimiter("=COUNTA({0})", ui.delimiterAgrCountA, 8, false, AggregateFunction.COUNTA, true),
			new ValueDelimiter("=MAX({0})", ui.delimiterAgrMax, 9, false, AggregateFunction.MAX, true),
			new ValueDelimiter("=MIN({0})", ui.delimiterAgrMin, 10, false, AggregateFunction.MIN, true),
			new ValueDelimiter("=PRODUCT({0})", ui.delimiterAgrProduct, 11, false, AggregateFunction.PRODUCT, true),
			new ValueDelimiter("=STDEV.P({0})", ui.delimiterAgrStdevP, 12, false, AggregateFunction.STDV_P, true),
			new ValueDelimiter("=STDEV.S({0})", ui.delimiterAgrStdevS, 13, false, AggregateFunction.STDV_S, true),
			new ValueDelimiter("=SUM({0})", ui.delimiterAgrSum, 14, false, AggregateFunction.SUM, true),
		});

		/// <summary>The licence properties the wizard's check reads: the suite's key, this tool's texts.</summary>
		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
			return properties;
		}

		public static string msgNotSupportedVersion
		{
			get { return adxOfficeUtils.GetNotSupportedVersionCollectionMessage(Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString()); }
		}
	}
}
