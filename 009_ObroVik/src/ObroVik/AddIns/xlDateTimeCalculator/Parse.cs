/*
 * Routes a formula to the parser that recognises it. Check tries add/subtract, date difference,
 * time difference and age in that order, and stops at the first success. Each attempt first looks
 * for a lambda function name, or for marker text such as EDATE(, ABS( or DATEDIF( together with
 * &"", before running the full check. The order matters because the difference and age attempts
 * both key on DATEDIF(.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
    public static class Parse
    {
        #region Calc Formula

        public static string InputFormula { get; set; }
        /// <summary>
        /// The parsers overwrite this with the operation they recognise; for example, DiffTimeParse
        /// sets DifferenceTime. The default is Add.
        /// </summary>
        public static Operations StartOperation = Operations.Add;
        public static string EdateFunc
        {
            get
            {
                return "=EDATE(";
            }
        }
        public static string DateFunc
        {
            get
            {
                return "=DATE(";
            }
        }
        public static string HourFunc
        {
            get
            {
                return "=(HOUR(";
            }
        }
        public static string DiffFunc
        {
            get
            {
                return "DATEDIF(";
            }
		}
		public static string AbsFunc
		{
			get
			{
				return "ABS(";
			}
		}
		[ComVisible(false)]
		public enum Operations
        {
            Add = 1,
            Subtract = 2,
            Difference = 4,
			DifferenceTime = 8,
            Age = 16
        }

        public static bool Check()
        {
            if (addSubTryParse())
            {
                return true;
			}
			if (diffTryParse())
			{
				return true;
			}
			if (diffTimeTryParse())
            {
                return true;
            }
            
            if (ageTryParse())
            {
                return true;
            }
            return false;
        }
        #region Methods TryParse
        private static bool addSubTryParse()
        {
            if (InputFormula.Contains(LambdaFunction.abDateAdd.Name) || InputFormula.Contains(LambdaFunction.abDateSub.Name))
            {
                return AddSubParse.AddSubCheckLambda(InputFormula);
            }
			return (InputFormula.Contains(EdateFunc) || InputFormula.Contains(DateFunc) || InputFormula.Contains(HourFunc)) && AddSubParse.AddSubCheck(InputFormula);
        }
		/// <summary>
		/// ABS( together with a trailing &amp;"" identifies the expanded time-difference formula.
		/// An abDateDiff lambda is already handled in diffTryParse.
		/// </summary>
		private static bool diffTimeTryParse()
		{  
			return InputFormula.Contains(AbsFunc) && InputFormula.Contains("&\"\"") && DiffTimeParse.DiffCheck(InputFormula);
		}
		/// <summary>
		/// A formula naming abDateDiff goes to DiffTimeParse rather than DiffParse, and that result
		/// is final even when it is false.
		/// </summary>
		private static bool diffTryParse()
        {
			if (InputFormula.Contains(LambdaFunction.abDateDiff.Name))
			{
				return DiffTimeParse.LambdaDateDiffCheck(InputFormula);
			}
            return InputFormula.Contains(DiffFunc) && InputFormula.Contains("&\"\"") && DiffParse.DiffCheck(InputFormula);
        }
        private static bool ageTryParse()
        {
            if (InputFormula.Contains(LambdaFunction.abDateAge.Name))
            {
                return AgeParser.LambdaDateAgeCheck(InputFormula);
            }
            return InputFormula.Contains(DiffFunc) && AgeParser.AgeCheck(InputFormula);
        }
        #endregion
        #endregion
    }
}
