/*
 * Extension methods giving the first and last instants of a date: midnight, and one tick before
 * the next midnight, keeping the input's Kind.
 */
using System;

namespace mibetix.shared.Helpers
{
    public static class StartandEndofDay
       {
           public static DateTime StartOfDay(this DateTime theDate)
           {
               return theDate.Date;
           }

           public static DateTime EndOfDay(this DateTime theDate)
           {
               return theDate.Date.AddDays(1).AddTicks(-1);
           }
       }
}
