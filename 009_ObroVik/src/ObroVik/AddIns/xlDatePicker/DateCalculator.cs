/*
 * Date offset calculator driven by keypad input. NumericField holds one capped, digit-entered
 * count, and DateCalculator owns four of them (days, weeks, months, years). ProcessKey edits one
 * field per key. Calculate applies the fields to LastResult with the plus or minus function,
 * producing InstantResult. Any change to a field or to LastResult clears Calculated, so the UI can
 * tell via StateChanged that the shown result is stale. Complete first commits an earlier,
 * non-overflowing InstantResult into LastResult, then recalculates from it, so repeated calls keep
 * stepping the date by the same offset.
 */
using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
    internal class NumericField
    {
        private int m_value;
        /// <summary>
        /// Largest accepted value, derived from the digit count in the constructor.
        /// </summary>
        private int maxValue;
        public Action<NumericField> ValueChanged;

        public int Value
        {
            get { return m_value; }
            // Values above maxValue are dropped silently, and ValueChanged fires only on a real
            // change. Negative values are not rejected here.
            set
            {
                if (m_value != value && value <= maxValue)
                {
                    m_value = value;
                    ValueChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// maxValue becomes 10^maxLength - 1, e.g. maxLength 6 gives 999999. A defValue above that
        /// leaves the value at 0.
        /// </summary>
        public NumericField(int maxLength, int defValue)
        {
            maxValue = 1;
            for (int c = 0; c < maxLength; ++c)
            {
                maxValue *= 10;
            }

            --maxValue;

            if (defValue <= maxValue)
            {
                m_value = defValue;
            }
        }

        /// <summary>
        /// Appends ch % 10 as a new last digit, or makes it the only digit when reset is true.
        /// Returns true only if the value changed. Example: 12 plus digit 3 gives 123. With
        /// maxLength 2, 99 would become 993, which the setter rejects, so the result is false.
        /// </summary>
        internal bool AddDigit(byte ch, bool reset = false)
        {
            int val = m_value;
            Value = (reset ? 0 : val * 10) + (ch % 10);
            return val != Value;
        }

        /// <summary>
        /// Drops the last digit by integer division, e.g. 123 becomes 12. Returns false once the
        /// value is already 0.
        /// </summary>
        internal bool RemoveDigit()
        {
            int val = m_value;
            Value = val / 10;
            return val != Value;
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }

    internal class DateCalculator
    {
        private bool calculated;
        private DateFunction dateFunc = DateFunction.None;
        public event EventHandler ResultChanged;
        public event EventHandler ResetValues;
        public event EventHandler StateChanged;
        public NumericField Days { get; }
        public NumericField Weeks { get; }
        public NumericField Months { get; }
        public NumericField Years { get; }
        public DatePack LastResult { get; private set; }
        public DatePack InstantResult { get; private set; }
        public DatePack MinDate { get; private set; }

        /// <summary>
        /// Switching the function invalidates the current result and raises ResultChanged right
        /// away.
        /// </summary>
        public DateFunction DateFunc
        {
            get { return dateFunc; }
            set
            {
                if (dateFunc != value)
                {
                    dateFunc = value;
                    Calculated = false;
                    DoResultChanged();
                }
            }
        }

        public bool Calculated
        {
            get { return calculated; }
            // StateChanged fires only when the flag actually flips.
            set
            {
                if (calculated != value)
                {
                    calculated = value;
                    StateChanged?.Invoke(this, null);
                }
            }
        }

        /// <summary>
        /// Events are assigned after the fields are set, so no subscriber sees construction. Every
        /// field's ValueChanged and LastResult.Changed are wired to clear Calculated.
        /// </summary>
        public DateCalculator(DateTime initDate)
        {
            Calculated = false;
            MinDate = new DatePack();
            Days = new NumericField(6, 0);
            Days.ValueChanged = new Action<NumericField>(OnValueChanged);
            Weeks = new NumericField(6, 0);
            Weeks.ValueChanged = new Action<NumericField>(OnValueChanged);
            Months = new NumericField(5, 0);
            Months.ValueChanged = new Action<NumericField>(OnValueChanged);
            Years = new NumericField(4, 0);
            Years.ValueChanged = new Action<NumericField>(OnValueChanged);

            dateFunc = DateFunction.Plus;
            LastResult = new DatePack(initDate);
            LastResult.Changed = new Action<DateTime>((DateTime d) => { Calculated = false; });
            // Starts as a fresh pack with the same date, so the instant result equals the base
            // date until Calculate runs.
            InstantResult = new DatePack(LastResult.Date);
        }

        private void OnValueChanged(NumericField nf)
        {
            this.Calculated = false;
        }

        /// <summary>
        /// Returns true when a digit key changed the chosen field, and also for Add and Subtract,
        /// which switch the function. Other keys, an unchanged value, and an unknown field type
        /// give false. Only numeric keypad digits are handled, not the top-row digit keys.
        /// </summary>
        public bool ProcessKey(Keys key, DateFieldType fieldType, bool resetDigit = false)
        {
            bool processed = false;
            NumericField nf = null;

            switch (fieldType)
            {
                case DateFieldType.Day: nf = Days; break;
                case DateFieldType.Week: nf = Weeks; break;
                case DateFieldType.Month: nf = Months; break;
                case DateFieldType.Year: nf = Years; break;
            }

            if (nf != null)
            {
                {
                    processed = true;
                    InstantResult.IsOutOfRange();
                    switch (key)
                    {
                        case Keys.NumPad0:
                            processed = nf.AddDigit(0, resetDigit);
                            break;

                        case Keys.NumPad1:
                            processed = nf.AddDigit(1, resetDigit);
                            break;

                        case Keys.NumPad2:
                            processed = nf.AddDigit(2, resetDigit);
                            break;

                        case Keys.NumPad3:
                            processed = nf.AddDigit(3, resetDigit);
                            break;

                        case Keys.NumPad4:
                            processed = nf.AddDigit(4, resetDigit);
                            break;

                        case Keys.NumPad5:
                            processed = nf.AddDigit(5, resetDigit);
                            break;

                        case Keys.NumPad6:
                            processed = nf.AddDigit(6, resetDigit);
                            break;

                        case Keys.NumPad7:
                            processed = nf.AddDigit(7, resetDigit);
                            break;

                        case Keys.NumPad8:
                            processed = nf.AddDigit(8, resetDigit);
                            break;

                        case Keys.NumPad9:
                            processed = nf.AddDigit(9, resetDigit);
                            break;

                        case Keys.Back:
                        case Keys.Delete:
                            processed = nf.RemoveDigit();
                            break;
                        case Keys.Add:
                            DateFunc = DateFunction.Plus;
                            break;
                        case Keys.Subtract:
                            DateFunc = DateFunction.Minus;
                            break;
                        case Keys.Multiply:
                        case Keys.Separator:
                        default:
                            processed = false;
                            break;
                    }
                }
            }

            return processed;
        }

        public void Calculate()
        {
            switch (DateFunc)
            {
                case DateFunction.Plus:
                    Add(Years.Value, Months.Value, Weeks.Value, Days.Value, DateTime.MaxValue);
                    break;

                case DateFunction.Minus:
                    Add(-Years.Value, -Months.Value, -Weeks.Value, -Days.Value, DateTime.MaxValue);
                    break;

                // With DateFunction.None, InstantResult keeps its previous value, but Calculated
                // is still set below.
                default:
                    break;
            }

            Calculated = true;
        }

        public bool IsOverflow()
        {
            // Reports overflow only after a calculation, so a stale InstantResult never counts.
            return Calculated && InstantResult.IsOutOfRange();
        }

        public void Complete()
        {
            if (Calculated && !IsOverflow())
            {
                // Commits the previous instant result as the new base before recalculating from
                // it.
                LastResult.Update(InstantResult.Date);
            }

            Calculate();
            DoResultChanged();
        }

        /// <summary>
        /// Applies the parts in order: years, then months, then weeks as 7 days each, then days.
        /// Order matters because AddMonths clamps to the month's last day: adding one month to the
        /// 31st of a long month lands on the last day of the next month, and the day offset then
        /// counts from there. A result that compares below MinDate is replaced by
        /// DatePack.Negative.
        /// </summary>
        protected void Add(int years, int months, int weeks, int days, DateTime valueOnError)
        {
            DatePack res = DatePack.SafeAction(LastResult.Date, (date) =>
            {
                DateTime result = date;
                if (years != 0)
                {
                    result = result.AddYears(years);
                }

                if (months != 0)
                {
                    result = result.AddMonths(months);
                }

                if (weeks != 0)
                {
                    result = result.AddDays(weeks * 7);
                }

                if (days != 0)
                {
                    result = result.AddDays(days);
                }

                return result;
            });

            if (DatePack.Compare(res, MinDate) < 0)
            {
                res = DatePack.Negative;
            }

            InstantResult = res;
        }

        /// <summary>
        /// Each nonzero field raises ValueChanged as it is zeroed. InstantResult is then rebuilt
        /// from LastResult, discarding any uncommitted calculation.
        /// </summary>
        public void Reset()
        {
            Days.Value = 0;
            Weeks.Value = 0;
            Months.Value = 0;
            Years.Value = 0;
            Calculated = false;
            ResetValues?.Invoke(this, null);
            InstantResult = new DatePack(LastResult.Date);
        }

        /// <summary>
        /// Unlike the full Reset, this rebuilds InstantResult before raising ResetValues, so
        /// handlers already see the reset result.
        /// </summary>
        public void Reset(DateFieldType fieldType)
        {
            switch (fieldType)
            {
                case DateFieldType.Day: Days.Value = 0; break;
                case DateFieldType.Week: Weeks.Value = 0; break;
                case DateFieldType.Month: Months.Value = 0; break;
                case DateFieldType.Year: Years.Value = 0; break;
            }

            Calculated = false;
            InstantResult = new DatePack(LastResult.Date);
            ResetValues?.Invoke(this, null);
        }

        /// <summary>
        /// Writes dateFunc directly, so changing back to Plus raises no ResultChanged here; the
        /// full Reset follows.
        /// </summary>
        public void Reset(DateTime initDate)
        {
            LastResult.Update(initDate);
            dateFunc = DateFunction.Plus;
            Reset();
        }

        /// <summary>
        /// Returns null for an unknown field type, so callers must check it.
        /// </summary>
        public NumericField GetField(DateFieldType fieldType)
        {
            switch (fieldType)
            {
                case DateFieldType.Day:
                    return Days;

                case DateFieldType.Week:
                    return Weeks;

                case DateFieldType.Month:
                    return Months;

                case DateFieldType.Year:
                    return Years;

                default:
                    return null;
            }
        }

        private void DoResultChanged()
        {
            ResultChanged?.Invoke(this, null);
        }
    }
}
