/*
 * Declares one static string-to-integer map shared across the process.
 */
using System.Runtime.CompilerServices;

internal class CodeTable
{
    internal static System.Collections.Generic.Dictionary<string, int> Codes;
}
