using System;
using Microsoft.Office.Interop.Excel;
namespace ObroVik.AddIns.xlDateTimeCalculator
{
	/// <summary>
	/// Класс данных ячейки
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CellData
	{
		private string _value = string.Empty;
		/// <summary>
		/// Свойство показывает, что в ячейке нет данных
		/// </summary>
		public bool IsEmptyValue
		{
			get
			{
				// "-1" marks a cell with no data; the parameterless constructor sets it.
				return Value == "-1";
			}
		}
		/// <summary>
		/// Свойство показывает, диапазон ли это ячеек или просто данные
		/// </summary>
		public bool IsRange { get; set; }
		/// <summary>
		/// Свойство возвращает адрес ячейки
		/// </summary>
		public string Adress
		{
			get
			{
				// Reads through Data, so the setter is ignored and the value passed in the
				// constructors has no effect.
				return Data.FullAdress;
			}
			set { }
		}
		/// <summary>
		/// Свойство возвращает значение ячейки
		/// </summary>
		public string Value
		{
			get
			{
				return _value;
			}
		}
		/// <summary>
		/// Свойство возвращает значение ячейки для передачи в формулу с датой и временем
		/// </summary>
		public string ValueDateTime
		{
			get
			{
				// The same converted text goes to both DATEVALUE and TIMEVALUE so the date and
				// time parts add up to one full serial value.
				var result = string.Format("(DATEVALUE(\"{0}\")+TIMEVALUE(\"{0}\"))", Tools.LocalDateToSystem(Value, false));
				if (Value == Tools.excelMinLocalDate)
				{
					result = "\"0\"";
				}
				return result;
			}
		}
		/// <summary>
		/// Свойство возвращает значение ячейки для передачи в формулу времени
		/// </summary>
		public string ValueTime
		{
			get
			{
				var result = string.Format("TIMEVALUE(\"{0}\")", Tools.LocalDateToSystem(Value, false));
				if (Value == Tools.excelMinLocalDate)
				{
					result = "\"0\"";
				}
				return result;
			}
		}

		public string ValueTimeWithoutDate
		{
			get
			{
				var result = Tools.LocalDateToSystem(Value, false);
				// "#VALUE!" from the conversion is returned as it is so the error reaches the
				// caller.
				if (result == "#VALUE!")
				{
					return result;
				}
				// The date minus one second is used to find the date text to strip, leaving only
				// the time text for TIMEVALUE.
				DateTime date = DateTime.Parse(result).AddSeconds(-1);
				date = date.Date;
				if (result.Contains(date.ToShortDateString()))
				{
					result = result.Replace(date.ToShortDateString(), string.Empty).Trim();
				}
				result = string.Format("TIMEVALUE(\"{0}\")", result);
				if (Value == Tools.excelMinLocalDate)
				{
					result = "\"0\"";
				}
				return result;
			}
		}
		/// <summary>
		/// Свойство возвращает значение ячейки для передачи в формулу для расчёта даты
		/// </summary>
		public string ValueDate
		{
			get
			{
				var result = string.Format("DATEVALUE(\"{0}\")", Tools.LocalDateToSystem(Value, true));
				if (Value == Tools.excelMinLocalDate)
				{
					result = "\"0\"";
				}
				return result;
			}
		}

		public string GetValue(int diffComboboxIndex)
		{
			// Indexes 1 and 2 need the date with its time; every other index uses the date only.
			return (diffComboboxIndex == 1 || diffComboboxIndex == 2) ? ValueDateTime : ValueDate;
		}

		/// <summary>
		/// Свойство возвращает полный адрес ячейки на R1C1
		/// </summary>
		public string AdressR1C1
		{
			get
			{
				return Adress;
			}
			set
			{ }
		}

		public ObroVik.AddIns.xlDateTimeCalculator.AdressData Data { get; set; }

		/// <summary>
		///  Конструктор
		/// </summary> 
		public CellData()
		{
			IsRange = false;
			Adress = string.Empty;
			_value = "-1";
			Data = new AdressData();
		}
		/// <summary>
		/// Конструктор
		/// </summary> 
		/// <param name="isrange">Признак ячейки-ссылки</param>
		/// <param name="adress">Адрес ссылки</param> 
		public CellData(bool isrange, string adress, string value)
		{
			IsRange = isrange;
			Adress = adress;
			_value = value;
			Data = new AdressData();
		}
		/// <summary>
		/// Конструктор
		/// </summary> 
		/// <param name="value">Строковые данные</param> 
		public CellData(string value)
		{
			IsRange = false;
			Adress = string.Empty;
			_value = value;
			Data = new AdressData();
		}

		public CellData(bool isrange, string adress, string value, AdressData data)
		{
			IsRange = isrange;
			Adress = adress;
			_value = value;
			Data = data;
		}

		public CellData(string value, AdressData data)
		{
			Data = data;
			IsRange = false;
			Adress = string.Empty;
			_value = value;
		}

	}
}
