/*
 * Static string-to-integer dictionaries in internal fields, reachable from anywhere in the
 * assembly.
 */
using System.Collections.Generic;

internal class Lang {
    internal static Dictionary<string, int> enUS;
    internal static Dictionary<string, int> deDE;
    internal static Dictionary<string, int> ruRU;
    internal static Dictionary<string, int> esES;
    internal static Dictionary<string, int> langs;
}
