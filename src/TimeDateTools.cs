/*
 * Calendar helpers that the challenge calendar uses to size and offset its month grid.
 */
using System;
using UnityEngine;

public class TimeDateTools
{
    //1.通过年月获取某个月总天数
    /// <summary>
    /// 通过年月获取某个月总天数
    /// </summary>
    /// <param name="year">年份</param>
    /// <param name="month">月份</param>
    /// <returns>返回天数</returns>
    public static int GetMonthDays(int year, int month)
    {
        // DateTime.DaysInMonth throws for a month outside 1 to 12; GetMonthDays(2020, 2) gives 29.
        return DateTime.DaysInMonth(year, month);
    }
    //2.通过年月日获取显示星期几
    /// <summary>
    /// 通过年月日获取显示星期几
    /// </summary>
    /// <param name="year">年份</param>
    /// <param name="month">月份</param>
    /// <param name="day">日</param>
    /// <returns>返回星期几</returns>
    public static int GetDayOfWeek(int year, int month, int day)
    {
        DateTime dt = new DateTime(year, month, day);
        // Numbers the week from Monday as 1 to Sunday as 7, unlike DayOfWeek, where Sunday is 0;
        // CreateclandeManager pads the first row with one blank fewer than this value.
        switch (dt.DayOfWeek.ToString())
        {
            case "Monday":
                return 1;
            case "Tuesday":
                return 2;
            case "Wednesday":
                return 3;
            case "Thursday":
                return 4;
            case "Friday":
                return 5;
            case "Saturday":
                return 6;
            case "Sunday":
                return 7;
            default:
                return 0;
        }
    }
}
