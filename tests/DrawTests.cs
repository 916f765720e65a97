/*
 * Tests the DJYk draw against the stub host stores, with one fixed set of inputs. Each test calls
 * Draw with only the north angle changed. Draw resets the shared static stores and checks the
 * XData, colour and volume-diff option. It then returns the corners of the single remaining
 * object, which Range bounds axis by axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;

namespace DrawMethod_DJYk
{
    public class DrawTests
    {
        // L5 = 20cos30, zhigao = L5 tan10 + 10 - 2; x spans L5..L5+15, y 10-4.29..10+4.29 (turned 90: x = -y), z zhigao..zhigao+3.
        private static readonly double L5 = 20 * Math.Cos(Math.PI / 6);
        /// <summary>
        /// With these inputs L5 is about 17.3205 and Zhigao is about 3.0541 + 8 = 11.0541.
        /// </summary>
        private static readonly double Zhigao = L5 * Math.Tan(Math.PI / 18) + 8;

        private static List<Point> Draw(double angle)
        {
            // The stores are static and outlive each test, so all four are emptied first.
            // Otherwise leftovers from an earlier draw would break the Single checks below.
            CCreateObject.Objects.Clear();
            Tools.XData.Clear();
            Tools.Colors.Clear();
            VolumeDiff.Options.Clear();
            var d = new Dictionary<string,double> { ["h"] = 10, ["H1"] = 2, ["H2"] = 3, ["H3"] = 1, ["L"] = 20, ["L1"] = 4, ["L2"] = 5, ["L3"] = 6, ["W1"] = 8, ["W2"] = 6, ["ha"] = 30, ["va"] = 10, ["x"] = 100, ["y"] = 200, ["z"] = 5, ["北偏角"] = angle, ["桩号"] = 1250 };
            var (names, draw) = new DrawMethod_DJYk().DrawMethod();
            Assert.Equal(new[] { "DJYk" }, names);
            draw(new Dictionary<string,string> { ["color"] = "Red" }, d, new List<ulong>());
            // Single fails unless the draw leaves exactly one object in the store.
            var id = Assert.Single(CCreateObject.Objects).Key;
            // 18 is the 17 number inputs plus the one text input, color.
            Assert.Equal(18, Tools.XData[id].Count);
            Assert.Equal("Red", Tools.XData[id]["color"]);
            Assert.Equal("1250", Tools.XData[id]["桩号"]);
            Assert.Equal(((byte)255, (byte)0, (byte)0), Tools.Colors[id]);
            var o = Assert.Single(VolumeDiff.Options);
            Assert.Equal((id, 1250d, "路基"), (o.Id, o.Station, o.Kind));
            return CCreateObject.Objects[id];
        }

        /// <summary>
        /// The precision of 6 rounds both sides to six decimals before comparing.
        /// </summary>
        private static void Range(double min, double max, IEnumerable<double> values)
        {
            Assert.Equal(min, values.Min(), 6);
            Assert.Equal(max, values.Max(), 6);
        }

        [Fact]
        public void DrawsOneSolidWhereTheNumbersPutIt()
        {
            var p = Draw(0);
            Assert.Equal(72, p.Count);
            Range(100 + L5, 115 + L5, p.Select(q => q.X));
            Range(205.71, 214.29, p.Select(q => q.Y));
            Range(5 + Zhigao, 8 + Zhigao, p.Select(q => q.Z));
        }

        [Fact]
        public void TurnsAboutItsOriginBeforeTheMove()
        {
            // At 90 degrees the stub turns (x, y) into (-y, x). Local y from 5.71 to 14.29 becomes
            // x from -14.29 to -5.71, and the move then adds 100. If the turn came after the move,
            // the 100, 200 offset would turn as well.
            var p = Draw(90);
            Range(100 - 14.29, 100 - 5.71, p.Select(q => q.X));
            Range(200 + L5, 215 + L5, p.Select(q => q.Y));
        }
    }
}
