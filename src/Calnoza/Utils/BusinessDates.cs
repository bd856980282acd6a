/*
 * Decides whether a day is available for work and steps forwards or backwards to the nearest such
 * day. Availability combines three settings held by the instance, any of which may be null: a
 * seven-entry weekday mask, a holiday list and a list of time exclusions. Every instance stepping
 * method loops over IsAvailableDay one day at a time, so changing a setting changes all their
 * results. The static working-day methods ignore these settings and skip only Saturday and Sunday.
 */
#region Using directives

using System;
using System.Collections.Generic;

#endregion

namespace Calnoza.Utils
{
    public class BusinessDates
    {
        #region Variables

        // Holidays defined as list of day dates
        private List<HolidayDate> _Holidays;

        // Available days list of 7 boolean values representing Sunday...Saturday
        private double[] _AvailDays;

        // Time exclusions
        private List<DateInterval> _Exclusions;

        #endregion

        #region Properties

        public List<HolidayDate> Holidays
        {
            set { _Holidays = value; }
            get { return _Holidays; }
        }

        /// <summary>
        /// Indexed by DayOfWeek, so entry 0 is Sunday and entry 6 is Saturday. A value of exactly 0
        /// blocks that weekday and any other value allows it. A null array means a Monday-to-Friday
        /// week.
        /// </summary>
        public double[] AvailableDays
        {
            set { _AvailDays = value; }
            get { return _AvailDays; }
        }

        public List<DateInterval> Exclusions
        {
            get { return _Exclusions; }
            set { _Exclusions = value; }
        }

        #endregion

        #region Constructor
        // Empty constructor
        public BusinessDates()
        {
            _Holidays = null;
            _AvailDays = null;
        }


        // Holiday dates and available days
        public BusinessDates(List<HolidayDate> dates, double[] availDays)
        {
            _Holidays = dates;
            _AvailDays = availDays;
        }

        // Is available day
        public bool IsAvailableDay(DateTime day)
        {
            // First available days
            if (_AvailDays == null)
            {
                if ((day.DayOfWeek == DayOfWeek.Saturday) || (day.DayOfWeek == DayOfWeek.Sunday))
                {
                    return false;
                }
            }
            else
            {
                // The length is checked on every call, not when the mask is assigned.
                if (_AvailDays.Length != 7)
                {
                    throw new Exception("IsAvailableDay available days invalid array length.");
                }

                if (_AvailDays[(int)day.DayOfWeek] == 0)
                {
                    return false;
                }
            }

            // Now the holidays
            if (_Holidays != null)
            {
                foreach (HolidayDate holiday in _Holidays)
                {
                    // Holidays match on the calendar date only, so a holiday stored with a time
                    // still blocks the whole day.
                    if (holiday.Date.Date == day.Date) return false;
                }
            }

            // Finally the exclusions
            if (_Exclusions != null)
            {
                foreach (DateInterval interval in _Exclusions)
                {
                    // Exclusions are tested against the full DateTime, so an interval ending at
                    // 12:00 excludes 09:00 that day but not 15:00.
                    if (interval.IsIncluded(day)) return false;
                }
            }

            return true;
        }

        // NextAvailableDay - if it's the day then the same day
        public DateTime NextAvailableDayIfNot(DateTime day)
        {
            // An available input is returned with its time unchanged. Once a step is needed the
            // time is dropped: with no mask, Saturday 14:00 gives Monday 00:00.
            DateTime next = day;

            while (!IsAvailableDay(next))
            {
                next = next.Date.AddDays(1);
            }

            return next;
        }

        // NextAvailableDay
        public DateTime NextAvailableDay(DateTime day)
        {
            // Starts on the following day and keeps the time of day on every step, which matters
            // because exclusions compare times.
            DateTime next = day.AddDays(1);

            while (!IsAvailableDay(next))
            {
                next = next.AddDays(1);
            }

            return next;
        }

        // Previous available day
        public DateTime PreviousAvailableDay(DateTime day)
        {
            DateTime prev = day.AddDays(-1);

            while (!IsAvailableDay(prev))
            {
                prev = prev.AddDays(-1);
            }

            return prev;
        }

        // Next available day with accumulative duration
        public DateTime NextAvailableDay(DateTime day, ref double duration)
        {
            // Adds one for each day stepped, skipped days included. With no mask, starting on a
            // Friday visits Saturday and Sunday before Monday, so duration grows by 3.
            duration = duration + 1;
            DateTime next = day.AddDays(1);

            while (!IsAvailableDay(next))
            {
                next = next.AddDays(1);
                duration = duration + 1;
            }

            return next;
        }

        // Previous available day with accumulative duration
        public DateTime PreviousAvailableDay(DateTime day, ref double duration)
        {
            // Mirrors the forward version: from a Monday with no mask, Friday is returned and
            // duration grows by 3.
            duration = duration + 1;
            DateTime prev = day.AddDays(-1);

            while (!IsAvailableDay(prev))
            {
                prev = prev.AddDays(-1);
                duration = duration + 1;
            }

            return prev;
        }

        // PreviousAvailableDay if nonavailable use day itself
        public DateTime PreviousAvailableDayIfNot(DateTime day)
        {
            // Unlike NextAvailableDayIfNot, stepping back keeps the input's time of day.
            DateTime prev = day;

            while (!IsAvailableDay(prev))
            {
                prev = prev.AddDays(-1);
            }

            return prev;
        }

        // IsWorkingDay
        public static bool IsWorkingDay(DateTime day)
		{
			// Only the weekend is checked; no instance's mask, holidays or exclusions are
			// consulted.
			return ((day.DayOfWeek != DayOfWeek.Saturday) && (day.DayOfWeek != DayOfWeek.Sunday));
		}

		// Give next working day. If day is working day then work day is testday
		public static DateTime NextWorkingDayIfNot(DateTime day)
		{
			DateTime nextWorkingDay = day;

			while (!IsWorkingDay(nextWorkingDay))
			{
				nextWorkingDay = nextWorkingDay.AddDays(1);
			}

			return nextWorkingDay;
		}

		// Next non weekend day
		public static DateTime NextWorkingDay(DateTime day)
		{
			DateTime nextWorkingDay = day.AddDays(1);

			while (!IsWorkingDay(nextWorkingDay))
			{
				nextWorkingDay = nextWorkingDay.AddDays(1);
			}

			return nextWorkingDay;
		}

		// Previous non weekend day
        public static DateTime PreviousWorkingDay(DateTime day)
		{
			// Always moves at least one day back, so from a Monday it returns the previous Friday.
			DateTime preWorkingDay = day.AddDays(-1);

			while (!IsWorkingDay(preWorkingDay))
			{
				preWorkingDay = preWorkingDay.AddDays(-1);
			}

			return preWorkingDay;
		}

        // PrevioursWorkingDayIfNot
        public static DateTime PreviousWorkingDayIfNot(DateTime day)
        {
            DateTime prevWorkingDay = day;

            while (!IsWorkingDay(prevWorkingDay))
            {
                prevWorkingDay = prevWorkingDay.AddDays(-1);
            }

            return prevWorkingDay;
        }

        #endregion
    }
}
