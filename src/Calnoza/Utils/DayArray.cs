/*
 * Stores one value per day number in a list addressed from 1. Writes grow the list so any day can
 * be set directly, and the days skipped over hold default values.
 */
#region usings

using System;
using System.Collections.Generic;

#endregion

namespace Calnoza.Utils
{
    public class DayArray<T>
    {
        #region Variables

        List<T>  _Days;
        int          _ExtendSize;

        public const int BASE_EXTENDSIZE = 100;

        #endregion

        #region Properties

        /// <summary>
        /// How big increments our array extends with
        /// </summary>
        public int ExtendSize
        {
            get { return _ExtendSize; }
            set { _ExtendSize = value; }
        }

        #endregion

        #region Constructor

        // Default..
        public DayArray()
        {
            _Days = new List<T>();
            _ExtendSize = BASE_EXTENDSIZE;
        }

        #endregion

        public T this[int day]
        {
            get
            {
                return GetDayValue(day);
            }

            set
            {
                SetDayValue(day, value);
            }
        }

        T GetDayValue(int day)
        {
            // Day 1 is slot 0. Reading day 0 or below, or a day beyond the highest one set, throws
            // from the list instead of returning a default.
            if (_Days[day - 1] == null) 
            {
                return default(T);
            }
            else 
            {
                return _Days[day -1]; 
            }
        }

        void SetDayValue(int day, T value)
        {
            // For example, setting day 5 on an empty array raises the capacity to 105 with the
            // default step. It then pads slots 0 to 3 with defaults and appends the value as slot
            // 4.
            if (_Days.Capacity <= day - 1) 
            {
                _Days.Capacity = day + _ExtendSize;
            }

            while (_Days.Count < day - 1) 
            {
                _Days.Add(default(T));
            }

            if (_Days.Count == day - 1) 
            {
                _Days.Add(value); 
            }
            else 
            {
                _Days[day - 1] = value; 
            }
        }
    }
}
