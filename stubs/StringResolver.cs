// Stand-in for the program's StringResolver, whose strings stay hidden in this project: it holds
// none of them and fails with the id it was asked for.
using System;

internal static class StringResolver
{
    public static string DecodeString(int id)
    {
        throw new NotSupportedException("StringResolver stand-in: hidden string " + id + " is not available");
    }
}
