/*
 * Formats a count of seconds as m:ss. For example, 125 gives minutes 2 and leftover 5, shown as
 * 2:05. Minutes are not padded or capped, so 3600 gives 60:00.
 */
using UnityEngine;

public static class StringExtended
{
    public static string SecondsToTimeFormattedString(int theSeconds)
    {
		int minutes = theSeconds/60;
		int leftoverSeconds = theSeconds - minutes*60;
		string secondsString;

        if (leftoverSeconds < 10)
        {
            secondsString = "0" + leftoverSeconds.ToString();
        }
        else
        {
            secondsString = leftoverSeconds.ToString();
        }
    
    	string timeString = minutes.ToString() + ":" + secondsString;

        return timeString;
    }
}
