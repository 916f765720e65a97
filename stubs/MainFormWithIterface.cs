// Stand-in for the CAD host's API (MainFormWithIterface), not the real host: keeps each volume-diff option for the host to read.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        ValueTuple<string[], Action<Dictionary<string,string>,Dictionary<string,double>,List<ulong>>> DrawMethod();
    }

    public static class VolumeDiff
    {
        public static readonly List<(IDrawMethod Method, ulong Id, double Station, string Kind, bool Flag)> Options = new List<(IDrawMethod, ulong, double, string, bool)>();

        public static void SetDiffOption(IDrawMethod method, ulong id, double station, string kind, bool flag)
        {
            Options.Add((method, id, station, kind, flag));
        }
    }
}
