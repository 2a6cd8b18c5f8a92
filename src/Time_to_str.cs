/*
 * Formats a count of seconds as zero-padded mm:ss, or as hh:mm:ss from one hour up; for example,
 * 3725 gives 01:02:05 and 125 gives 02:05.
 */
using UnityEngine;

public class Time_to_str
{
    public string second_to_str(int second)
    {
        string str_hour;
        string str_minute;
        string str_second;

        str_hour = (second / 3600).ToString();
        str_minute = (second % 3600 / 60).ToString();
        str_second = (second % 3600 % 60).ToString();

        // Padding only adds a single zero, so hours of 100 or more keep all their digits.
        if (str_hour.Length == 1)
        {
            str_hour = "0" + str_hour;
        }

        if (str_minute.Length == 1)
        {
            str_minute = "0" + str_minute;
        }

        if (str_second.Length == 1)
        {
            str_second = "0" + str_second;
        }

        if (str_hour == "00")
        {
            return str_minute + ":" + str_second;
        }

        return str_hour + ":" + str_minute + ":" + str_second;
    }
}
