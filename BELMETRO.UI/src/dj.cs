/*
 * Two static string-to-int dictionaries that stay null until something assigns them.
 */
using System.Collections.Generic;

internal class dj
{
    internal static Dictionary<string, int> ery;

    internal static Dictionary<string, int> erz;
}
