/*
 * Runs the drawing method outside the CAD host. It turns command-line key=value pairs into a text
 * map and a number map, and calls the delegate that DrawMethod returns. It then prints what that
 * call left in the static stores CCreateObject.Objects, Tools.Colors, Tools.XData and
 * VolumeDiff.Options, so the printing has to come after the draw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;

namespace DrawMethod_DJYk
{
    // Does the host's part: key=value arguments in, what the host holds out.
    public class Program
    {
        public static void Main(string[] args)
        {
            var s = new Dictionary<string,string>();
            var d = new Dictionary<string,double>();
            foreach (var arg in args)
            {
                // The limit of 2 splits only at the first '=', so "a=b=c" gives key "a" and value
                // "b=c".
                var kv = arg.Split(new[] { '=' }, 2);
                // An argument with no '=' gets an empty value, which fails the number parse and so
                // goes into the text map.
                var v = kv.Length > 1 ? kv[1] : "";
                // Invariant culture with NumberStyles.Float parses "1.5" or "-2e3" on any machine,
                // but "1,5" stays text. A repeated key keeps its last value.
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var n))
                {
                    d[kv[0]] = n;
                }
                else
                {
                    s[kv[0]] = v;
                }
            }
            var (names, draw) = new DrawMethod_DJYk().DrawMethod();
            Console.WriteLine("methods: " + string.Join(", ", names));
            draw(s, d, new List<ulong>());
            foreach (var item in CCreateObject.Objects)
            {
                var p = item.Value;
                // The 0.### format rounds each axis bound to at most three decimals.
                Console.WriteLine($"object {item.Key}: {p.Count} corners, x {p.Min(q => q.X):0.###}..{p.Max(q => q.X):0.###}, y {p.Min(q => q.Y):0.###}..{p.Max(q => q.Y):0.###}, z {p.Min(q => q.Z):0.###}..{p.Max(q => q.Z):0.###}");
                if (Tools.Colors.TryGetValue(item.Key, out var c))
                {
                    Console.WriteLine($"  colour {c.R}, {c.G}, {c.B}");
                }
                if (Tools.XData.TryGetValue(item.Key, out var x))
                {
                    Console.WriteLine("  xdata " + string.Join(" ", x.Select(e => e.Key + "=" + e.Value)));
                }
            }
            foreach (var o in VolumeDiff.Options)
            {
                Console.WriteLine($"volume diff: object {o.Id}, station {o.Station}, {o.Kind}, {o.Flag}");
            }
        }
    }
}
