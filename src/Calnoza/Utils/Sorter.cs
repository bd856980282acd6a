/*
 * Copies a collection into a new list and sorts it by a DynamicComparer built from the sort
 * expression. The source collection is never reordered.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calnoza.Utils
{
  public static class Sorter
  {
    public static List<T> GetSortedList<T>(IEnumerable<T> collection, string sortExpression)
    {
      List<T> list = new List<T>(collection);
      // A null or empty expression returns the copy in its original order.
      if (!string.IsNullOrEmpty(sortExpression))
      {
        var sorter = new DynamicComparer<T>(sortExpression);
        // List.Sort is unstable, so items that compare equal may swap places.
        list.Sort(sorter.Compare);
      }

      return list;
    }

    public static List<T> GetSortedList<T>(IList list, string sortExpression)
    {
      List<T> newlist = new List<T>();
      // Each element is cast to T; an element that is not a T throws InvalidCastException.
      foreach (T value in list)
      {
        newlist.Add(value);
      }

      if(!string.IsNullOrEmpty(sortExpression))
      {
        var sorter = new DynamicComparer<T>(sortExpression);
        newlist.Sort(sorter.Compare);
      }

      return newlist;
    }
  }
}
