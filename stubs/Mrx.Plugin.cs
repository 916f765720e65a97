// Stand-in for the CAD host's API (Mrx.Plugin), not the real host: keeps each object as its corner points, with its XData and colour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X;
        public double Y;
        public double Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public static class CCreateObject
    {
        public static readonly Dictionary<ulong, List<Point>> Objects = new Dictionary<ulong, List<Point>>();
        private static ulong last;

        private static ulong Add(IEnumerable<Point> points)
        {
            Objects[++last] = points.ToList();
            return last;
        }

        private static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            fixed (T* p = &first)
            {
                var items = new T[count];
                for (var i = 0; i < count; i++)
                {
                    items[i] = p[i];
                }
                return items;
            }
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(Read(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add(Read(ref first, count).SelectMany(id => Objects[id]));
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            var ids = Read(ref first, count);
            var id = Add(ids.SelectMany(i => Objects[i]));
            foreach (var i in ids)
            {
                ObjectDelete(i);
            }
            return id;
        }

        public static void ObjectDelete(ulong id)
        {
            Objects.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            var a = angle * Math.PI / 180;
            Objects[id] = Objects[id].Select(p => new Point(p.X * Math.Cos(a) - p.Y * Math.Sin(a), p.X * Math.Sin(a) + p.Y * Math.Cos(a), p.Z)).ToList();
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Objects[id] = Objects[id].Select(p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z)).ToList();
        }
    }

    public static class Tools
    {
        public static readonly Dictionary<ulong, Dictionary<string, string>> XData = new Dictionary<ulong, Dictionary<string, string>>();
        public static readonly Dictionary<ulong, (byte R, byte G, byte B)> Colors = new Dictionary<ulong, (byte, byte, byte)>();

        public static void AddXData(ulong id, string key, string value)
        {
            if (!XData.ContainsKey(id))
            {
                XData[id] = new Dictionary<string, string>();
            }
            XData[id][key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            Colors[id] = (r, g, b);
        }
    }
}
