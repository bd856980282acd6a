using System.Globalization;

namespace Calnoza.Utils
{
	/// <summary>
	/// Provides static utility functions for Date/Time manipulation such as or finding the start of a given quarter
	/// is in, or calculating difference between two quarters.
	/// </summary>
	public class DateUtils
	{
		/// <summary>
		/// Month abbreviations.
		/// </summary>
		public static string[] MonthAbbrevStrs;

		/// <summary>
		/// Initializes the class.
		/// </summary>
		static DateUtils()
		{
			// Index 0 holds January, so a month number needs 1 subtracted before it is used as an
			// index.
			MonthAbbrevStrs = new string[12];
			MonthAbbrevStrs[0] = Properties.StrResources.stJan;
			MonthAbbrevStrs[1] = Properties.StrResources.stFeb;
			MonthAbbrevStrs[2] = Properties.StrResources.stMar;
			MonthAbbrevStrs[3] = Properties.StrResources.stApr;
			MonthAbbrevStrs[4] = Properties.StrResources.stMay;
			MonthAbbrevStrs[5] = Properties.StrResources.stJun;
			MonthAbbrevStrs[6] = Properties.StrResources.stJul;
			MonthAbbrevStrs[7] = Properties.StrResources.stAug;
			MonthAbbrevStrs[8] = Properties.StrResources.stSep;
			MonthAbbrevStrs[9] = Properties.StrResources.stOct;
			MonthAbbrevStrs[10] = Properties.StrResources.stNov;
			MonthAbbrevStrs[11] = Properties.StrResources.stDec;
		}

		/// <summary>
		/// Enumeration of Months.
		/// </summary>
		public enum Month
		{
			January = 1,
			February = 2,
			March = 3,
			April = 4,
			May = 5,
			June = 6,
			July = 7,
			August = 8,
			September = 9,
			October = 10,
			November = 11,
			December = 12
		}

		/// <summary>
		/// Enumeration of Quarters.
		/// </summary>
		public enum Quarter
		{
			First = 1,
			Second = 2,
			Third = 3,
			Fourth = 4
		}

		/// <summary>
		/// Gets the start of quarter for a given year.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <param name="qtr">Quarter (between 1 and 4).</param>
		/// <returns>Start of given quarter.</returns>
		public static System.DateTime GetStartOfQuarter(int year, int qtr)
		{
			return GetStartOfQuarter(year, (Quarter)qtr, Month.January);
		}

		/// <summary>
		/// Gets the start of quarter for a given year.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <param name="qtr">Quarter.</param>
		/// <returns>Start of given quarter.</returns>
		public static System.DateTime GetStartOfQuarter(int year, Quarter qtr)
		{
			return GetStartOfQuarter(year, qtr, Month.January);
		}

		/// <summary>
		/// Gets the start of quarter for a given year.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <param name="qtr">Quarter</param>
		/// <param name="startYear">Define start month of year.</param>
		/// <returns>Start of given quarter.</returns>
		public static System.DateTime GetStartOfQuarter(int year, Quarter qtr, Month startYear)
		{
			int y = year;
			// Months are counted from the year's start month. For example, the Third quarter of an
			// April year gives 6 + 1 + 4 - 1 = 10, which is October.
			int m = (((int)qtr - 1) * 3) + 1 + (int)startYear - 1;
			// The largest possible value is 9 + 1 + 11 = 21, so one wrap into the next calendar
			// year is enough.
			if(m > 12)
			{
				m -= 12;
				y++;
			}
			return new System.DateTime(y, m, 1, 0, 0, 0, 0);
		}

		/// <summary>
		/// Gets the end of quarter for a given year.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <param name="qtr">Quarter (between 1 and 4).</param>
		/// <returns>End of given quarter.</returns>
		public static System.DateTime GetEndOfQuarter(int year, int qtr)
		{
			return GetEndOfQuarter(year, (Quarter)qtr, Month.January);
		}

		/// <summary>
		/// Gets the end of quarter for a given year.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <param name="qtr">Quarter.</param>
		/// <returns>End of given quarter.</returns>
		public static System.DateTime GetEndOfQuarter(int year, Quarter qtr)
		{
			return GetEndOfQuarter(year, qtr, Month.January);
		}

		/// <summary>
		/// Gets the end of quarter for a given year.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <param name="qtr">Quarter</param>
		/// <param name="startYear">Define start month of year.</param>
		/// <returns>End of given quarter.</returns>
		public static System.DateTime GetEndOfQuarter(int year, Quarter qtr, Month startYear)
		{
			int y = year;
			// The Fourth quarter of an April year gives 9 + 3 + 3 = 15, which wraps to March of
			// the next year. The largest possible value is 23, so the loop runs at most once.
			int m = (((int)qtr - 1) * 3) + 3 + (int)startYear - 1;
			while(m > 12)
			{
				m -= 12;
				y++;
			}
			// DaysInMonth picks the last day, including 29 February in leap years. The time is set
			// to the last millisecond of that day.
			return new System.DateTime(y, m, System.DateTime.DaysInMonth(y, m), 23, 59, 59, 999);
		}

		/// <summary>
		/// Gets the value of the quarter, which given month is in.
		/// </summary>
		/// <param name="month">Month (number between 1 and 12)</param>
		/// <returns>Quarter.</returns>
		public static Quarter GetQuarter(int month)
		{
			return GetQuarter(month, Month.January);
		}

		/// <summary>
		/// Gets the value of the quarter, which given month is in.
		/// </summary>
		/// <param name="month">Month (number between 1 and 12).</param>
		/// <param name="startYear">Start month of year.</param>
		/// <returns>Quarter.</returns>
		public static Quarter GetQuarter(int month, Month startYear)
		{
			// For example, May in an April year gives (5 - 4) / 3 + 1 = 1. February comes before
			// the start month, so it is shifted by 12: (2 + 12 - 4) / 3 + 1 = 4.
			if(month >= (int)startYear)
			{
				return (Quarter)(((month - (int)startYear) / 3) + 1);
			}
			else
			{
				return (Quarter)(((month + 12 - (int)startYear) / 3) + 1);
			}
		}

		/// <summary>
		/// Counts the quarter difference between two dates.
		/// </summary>
		/// <param name="date1">First date.</param>
		/// <param name="date2">Second date.</param>
		/// <returns>Quarter difference.</returns>
		public static int QuarterDifference(
			System.DateTime date1,
			System.DateTime date2
			)
		{
			// Quarters are always calendar quarters with a January start. Days within a quarter
			// are ignored.
			int qtr1 = (int)GetQuarter(date1.Month);
			int qtr2 = (int)GetQuarter(date2.Month);
			
			// The result never depends on argument order. For example, Nov 2023 and Feb 2024 give
			// (2024*4 + 1) - (2023*4 + 4) = 1.
			if(date1.CompareTo(date2) < 0)
			{
				return ((date2.Year * 4) + qtr2) - ((date1.Year * 4) + qtr1);
			}
			else
			{
				return ((date1.Year * 4) + qtr1) - ((date2.Year * 4) + qtr2);
			}
		}

		/// <summary>
		/// Counts the month difference between two dates.
		/// </summary>
		/// <param name="date1">First date.</param>
		/// <param name="date2">Second date.</param>
		/// <returns>Month difference.</returns>
		public static int MonthDifference(
			System.DateTime date1,
			System.DateTime date2
			)
		{
			// Counts crossed month boundaries and never returns a negative value. For example, 31
			// Jan to 1 Feb gives 1.
			if(date1.CompareTo(date2) < 0)
			{
				return ((date2.Year * 12) + date2.Month) - ((date1.Year * 12) + date1.Month);
			}
			else
			{
				return ((date1.Year * 12) + date1.Month) - ((date2.Year * 12) + date2.Month);
			}
		}

		/// <summary>
		/// Counts the week difference between two dates.
		/// </summary>
		/// <param name="date1">First date.</param>
		/// <param name="date2">Second date.</param>
		/// <returns>Week difference.</returns>
		public static int WeekDifference(
			System.DateTime date1,
			System.DateTime date2
			)
		{
			System.DateTime a;
			System.DateTime b;

			// a is always the later date and b the earlier one.
			if(date1.CompareTo(date2) > 0)
			{
				a = date1;
				b = date2;
			}
			else
			{
				a = date2;
				b = date1;
			}
			System.TimeSpan diff = a.Subtract(b);
			// Sunday is moved from 0 to 7, so days run Monday = 1 to Sunday = 7.
			int secondDayOfWeek = (int)b.DayOfWeek;
			if(secondDayOfWeek == 0) secondDayOfWeek = 7;
			int firstDayOfWeek = (int)a.DayOfWeek;
			if(firstDayOfWeek == 0) firstDayOfWeek = 7;
			if(diff.Days < 7)
			{
				// Within a week, a weekday on the earlier date that falls after the later date's
				// weekday means a Monday lies between them.
				if(secondDayOfWeek > firstDayOfWeek)
				{
					return 1;
				}
				return 0;
			}
			else
			{
				// For example, a Wednesday (3) and a date 10 days later give (10 + 3 - 1) / 7 = 1.
				int d = diff.Days + secondDayOfWeek - 1;
				return (d / 7);
			}
		}

		/// <summary>
		/// Gets the week number of a given date.
		/// </summary>
		/// <param name="date">Date from which week number search is done.</param>
		/// <returns>Week number.</returns>
		public static int WeekNumber(System.DateTime date)
		{
			GregorianCalendar gc = new GregorianCalendar(GregorianCalendarTypes.Localized);
			// Weeks start on Monday, and week 1 is the first week with at least four days in the
			// new year. Early January days can therefore return 52 or 53.
			return gc.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
		}

		/// <summary>
		/// Gets number of weeks a year has.
		/// </summary>
		/// <returns>Number of weeks in year.</returns>
		public static int WeeksInYear(int year)
		{
			// Under the four-day rule this gives 52 or 53.
			System.DateTime date = new System.DateTime(year, 12, 28); // Always in the last week of the year
			return WeekNumber(date);
		}

		/// <summary>
		/// Gets day of week where Monday is 0 and Sunday is 6.
		/// </summary>
		public static int DayOfWeekFromMonday(
			System.DateTime date)
		{
			// DayOfWeek has Sunday as 0, so it wraps to 6 here.
			int day = ((int)date.DayOfWeek) - 1;
			if(day < 0)
				day = 6;
			return day;
		}
	}
}
