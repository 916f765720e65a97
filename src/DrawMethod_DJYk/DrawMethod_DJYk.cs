/*
 * Builds one closed 3D solid from named numeric parameters and places it in the drawing.
 * DrawMethod gives the host the tag "DJYk" paired with the DJYk routine. That routine reads
 * dimensions and angles from the double dictionary and lofts nine solids, each between a pair of
 * closed four-point polylines that it deletes once the loft exists. It then unions the nine
 * solids. The result is rotated about Z, moved to the requested position, tagged with every input
 * entry as extended data, coloured from the "color" string and passed to VolumeDiff.
 */
using System;
using System.Collections.Generic;
using MainFormWithIterface;
using Mrx.Plugin;

namespace DrawMethod_DJYk
{
    /// <summary>
    /// Implements IDrawMethod so the host can find this shape by its tag.
    /// </summary>
    public class DrawMethod_DJYk : IDrawMethod
    {
        /// <summary>
        /// Returns the tags this class answers to together with the delegate that draws them; here
        /// the single tag "DJYk" maps to the DJYk method.
        /// </summary>
        public ValueTuple<string[], Action<Dictionary<string,string>,Dictionary<string,double>,List<ulong>>> DrawMethod()
        {
            return (new string[] { "DJYk" },DJYk);
        }

        /// <summary>
        /// Every key read below must be present in d, and "color" in s; Dictionary's indexer throws
        /// KeyNotFoundException otherwise, and for "color" and "桩号" that happens only after the
        /// solid has already been built and placed.
        /// </summary>
        private void DJYk(Dictionary<string,string> s,Dictionary<string,double> d,List<ulong> tempIds)
        {
            var h = d["h"]; //房顶高 
            var H1 = d["H1"]; //下部分高 
            var H2 = d["H2"]; //上部分高 
            var H3 = d["H3"]; //缺口  
            var L = d["L"]; //房长 
            var L1 = d["L1"]; //缺口长 
            var L2 = d["L2"]; //上部分长 
            var L3 = d["L3"]; //缺口斜长 
            var W1 = d["W1"]; //下部分长 
            var W2 = d["W2"]; //上部分长 
            //房侧面和屋顶连接处：
            var a = d["ha"]*Math.PI/180; 
            // Both "ha" and "va" arrive in degrees and are converted to radians for Math.Cos and
            // Math.Tan.
            var va = d["va"] * Math.PI / 180;
            //半成品外表面和挖去的cube的表面之间的缝隙
            var eps = 0.01;
            //屋顶线条上部
            var cellingwidth = 0.5;
             
            // L projected by angle a; with L = 10 and ha = 60, L5 = 5, the x at which every piece
            // starts.
            var L5 = L*Math.Cos(a);
            // D is the width of the edge strips along each long side of the upper part; E below
            // thickens the flared side walls beyond T2 and T3/2.
            var D = 0.3;
            var T1 = W1 / 2;
            var T2 = W2 / 2;

            // T3 is a fixed full width for the far end of the flared section, so its half-width
            // T3/2 is always 2.5 whatever the input.
            int T3 = 5;
            var E= 0.3;
            var T4 = W2 / 2 + E;
            var T5 = T3 / 2d + E;

            // Half-width at the near end of the slab under the flare: T3/2 moved toward T2 by the
            // fraction D/L3; with W2 = 3 and L3 = 2, T6 = 2.5 - 0.15 × 1 = 2.35.
            var T6 = T3 / 2d - D/L3*(T3/2d-T2);

            // z serves as the y-centre of every cross-section, not as a height; with L5 = 5 and ha
            // = 45 it is 5.
            var z = L5 * Math.Tan(a);
            // zhigao is the base height of the lower block; every other height below is measured
            // from it.
            var zhigao = L5 * Math.Tan(va) + h - H1;

            var x = d["x"];
            var y = d["y"];
            var z1 = d["z"];
            var angle = d["北偏角"];

            // Lower block: the L1 by W1 footprint at zhigao lofted straight up by H1.
            Point[] points11 = { new Point(L5+L1, z-T1, zhigao), new Point(L5, z-T1, zhigao), new Point(L5, z+T1, zhigao), new Point(L5+L1, z+T1, zhigao) };
            Point[] points12 = { new Point(L5+L1, z-T1, zhigao+H1), new Point(L5, z-T1, zhigao+H1), new Point(L5, z+T1, zhigao+H1), new Point(L5+L1, z+T1, zhigao+H1) };

            // Corners in each profile pair are listed in matching order, so vertex i of one
            // section lines up with vertex i of the other in the loft.
            var p11 = CCreateObject.CreatePline(ref points11[0], points11.Length, true);
            var p12 = CCreateObject.CreatePline(ref points12[0], points12.Length, true);
            var pArry1 = new ulong[] { p11, p12 };
            var solid1 = CCreateObject.LoftSolid(ref pArry1[0], pArry1.Length);
            // The profiles are only construction aids; they are deleted once the loft exists,
            // while the loft handle is kept.
            CCreateObject.ObjectDelete(p11);
            CCreateObject.ObjectDelete(p12);

            //屋顶外围线条：
            Point[] points21 = { new Point(L5+L1, z-T1-D+eps, zhigao+H1), new Point(L5, z-T1-D+eps, zhigao+H1), new Point(L5, z-T1+eps, zhigao+H1), new Point(L5+L1, z-T1+eps, zhigao+H1) };
            // Low-y edge strip rising from the top of the lower block to height H2 and lengthening
            // from L1 to L1 + L2; the lower section is shifted by eps so it overlaps the block and
            // the union joins them.
            Point[] points22 = { new Point(L5 + L1+L2, z - T2-D, zhigao + H2), new Point(L5, z - T2-D, zhigao + H2), new Point(L5, z - T2, zhigao + H2), new Point(L5 + L1 + L2, z - T2, zhigao + H2) };
            var p21 = CCreateObject.CreatePline(ref points21[0], points21.Length, true);
            var p22 = CCreateObject.CreatePline(ref points22[0], points22.Length, true);
            var pArry2 = new ulong[] { p21, p22 };
            var solid2 = CCreateObject.LoftSolid(ref pArry2[0], pArry2.Length);
            CCreateObject.ObjectDelete(p21);
            CCreateObject.ObjectDelete(p22);


            //屋顶外围线条：
            Point[] points23 = { new Point(L5+L1, z+T1-eps, zhigao+H1), new Point(L5, z+T1-eps, zhigao+H1), new Point(L5, z+T1+D-eps, zhigao+H1), new Point(L5+L1, z+T1+D-eps, zhigao+H1) };
            // The same strip mirrored to the high-y side, with eps subtracted instead of added.
            Point[] points24 = { new Point(L5 + L1 + L2, z + T2, zhigao + H2), new Point(L5, z + T2, zhigao + H2), new Point(L5, z + T2+D, zhigao + H2), new Point(L5 + L1 + L2, z + T2+D, zhigao + H2) };
            var p23 = CCreateObject.CreatePline(ref points23[0], points23.Length, true);
            var p24 = CCreateObject.CreatePline(ref points24[0], points24.Length, true);
            var pArry3 = new ulong[] { p23, p24 };
            var solid3 = CCreateObject.LoftSolid(ref pArry3[0], pArry3.Length);
            CCreateObject.ObjectDelete(p23);
            CCreateObject.ObjectDelete(p24);

            //屋顶侧面连接处线条：
            Point[] points31 = { new Point(L5 + L1-eps, z - T1, zhigao + H1), new Point(L5 + L1-eps, z - T1, zhigao), new Point(L5 + L1-eps, z + T1, zhigao), new Point(L5 + L1-eps, z + T1, zhigao + H1) };
            // Transition piece: lofts the lower block's far face, set back by eps into the block,
            // to an H3-tall face of half-width T2 at x = L5 + L1 + L2.
            Point[] points32 = { new Point(L5 + L1 + L2, z - T2, zhigao + H2), new Point(L5 + L1 + L2, z - T2, zhigao + H2 -	H3), new Point(L5 + L1 + L2, z + T2, zhigao + H2 -	H3), new Point(L5 + L1 + L2, z + T2, zhigao + H2) };
            var p31 = CCreateObject.CreatePline(ref points31[0], points31.Length, true);
            var p32 = CCreateObject.CreatePline(ref points32[0], points32.Length, true);
            var pArry4 = new ulong[] { p31, p32 };
            var solid4 = CCreateObject.LoftSolid(ref pArry4[0], pArry4.Length);
            CCreateObject.ObjectDelete(p31);
            CCreateObject.ObjectDelete(p32);




            //屋顶缺口侧面线条：
            Point[] points41 = { new Point(L5 + L1 + L2-eps, z - T2, zhigao + H2), new Point(L5 + L1 + L2-eps, z - T2, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z + T2, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z + T2, zhigao + H2) };
            // Flared section: continues from that face, again set back by eps, and widens from
            // half-width T2 to T3/2 over length L3 at a constant height H3.
            Point[] points42 = { new Point(L5 + L1 + L2+L3, z - T3/2d, zhigao + H2), new Point(L5 + L1 + L2+L3, z - T3/2d, zhigao + H2 - H3), new Point(L5 + L1 + L2+L3, z + T3/2d, zhigao + H2 - H3), new Point(L5 + L1 + L2+L3, z + T3/2d, zhigao + H2) };
            var p41 = CCreateObject.CreatePline(ref points41[0], points41.Length, true);
            var p42 = CCreateObject.CreatePline(ref points42[0], points42.Length, true);
            var pArry5 = new ulong[] { p41, p42 };
            var solid5 = CCreateObject.LoftSolid(ref pArry5[0], pArry5.Length);
            CCreateObject.ObjectDelete(p41);
            CCreateObject.ObjectDelete(p42);



            // Low-y side wall of the flare: a quadrilateral between the inner edge (T2 to T3/2)
            // and the outer edge (T4 to T5), lofted down by H3.
            Point[] points51 = { new Point(L5 + L1 + L2+L3, z - T5, zhigao + H2), new Point(L5 + L1 + L2-eps, z - T4, zhigao + H2), new Point(L5 + L1 + L2-eps, z - T2, zhigao + H2), new Point(L5 + L1 + L2+L3, z - T3/2d, zhigao + H2) };
            Point[] points52 = { new Point(L5 + L1 + L2+L3, z - T5, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z - T4, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z - T2, zhigao + H2 - H3), new Point(L5 + L1 + L2+L3, z - T3/2d, zhigao + H2 - H3) };
            var p51 = CCreateObject.CreatePline(ref points51[0], points51.Length, true);
            var p52 = CCreateObject.CreatePline(ref points52[0], points52.Length, true);
            var pArry6 = new ulong[] { p51, p52 };
            var solid6 = CCreateObject.LoftSolid(ref pArry6[0], pArry6.Length);
            CCreateObject.ObjectDelete(p51);
            CCreateObject.ObjectDelete(p52);

            // Mirror of that wall on the high-y side.
            Point[] points61 = { new Point(L5 + L1 + L2+L3, z + T5, zhigao + H2), new Point(L5 + L1 + L2-eps, z + T4, zhigao + H2), new Point(L5 + L1 + L2-eps, z + T2, zhigao + H2), new Point(L5 + L1 + L2+L3, z + T3/2d, zhigao + H2) };
            Point[] points62 = { new Point(L5 + L1 + L2+L3, z + T5, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z + T4, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z + T2, zhigao + H2 - H3), new Point(L5 + L1 + L2+L3, z + T3/2d, zhigao + H2 - H3) };
            var p61 = CCreateObject.CreatePline(ref points61[0], points61.Length, true);
            var p62 = CCreateObject.CreatePline(ref points62[0], points62.Length, true);
            var pArry7 = new ulong[] { p61, p62 };
            var solid7 = CCreateObject.LoftSolid(ref pArry7[0], pArry7.Length);
            CCreateObject.ObjectDelete(p61);
            CCreateObject.ObjectDelete(p62);

            // Slab beneath the flare, cellingwidth thick, spanning half-width T6 near its start
            // and T3/2 at the far end.
            Point[] points71 = { new Point(L5 + L1 + L2+L3, z - T3/2d, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z - T6, zhigao + H2 - H3), new Point(L5 + L1 + L2-eps, z + T6, zhigao + H2 - H3), new Point(L5 + L1 + L2+L3, z + T3/2d, zhigao + H2 - H3) };
            Point[] points72 = { new Point(L5 + L1 + L2+L3, z - T3/2d, zhigao + H2 - H3 - cellingwidth), new Point(L5 + L1 + L2-eps, z - T6, zhigao + H2 - H3 - cellingwidth), new Point(L5 + L1 + L2-eps, z + T6, zhigao + H2 - H3 - cellingwidth), new Point(L5 + L1 + L2+L3, z + T3/2d, zhigao + H2 - H3 - cellingwidth) };
            var p71 = CCreateObject.CreatePline(ref points71[0], points71.Length, true);
            var p72 = CCreateObject.CreatePline(ref points72[0], points72.Length, true);
            var pArry9 = new ulong[] { p71, p72 };
            var solid9 = CCreateObject.LoftSolid(ref pArry9[0], pArry9.Length);
            CCreateObject.ObjectDelete(p71);
            CCreateObject.ObjectDelete(p72);

            Point[] points7 = { new Point(L5 + L1, z - T1, zhigao + H1), new Point(L5 , z - T1, zhigao + H1), new Point(L5 , z + T1, zhigao + H1), new Point(L5 + L1, z + T1, zhigao + H1) };

            // Upper fill: lofts the top face of the lower block to the full top of the upper part,
            // whose width W2 + 2D includes both edge strips.
            Point[] points8 = { new Point(L5 + L1 + L2, z - T2-D, zhigao + H2), new Point(L5 , z - T2-D, zhigao + H2), new Point(L5, z + T2+D, zhigao + H2), new Point(L5 + L1 + L2, z + T2+D, zhigao + H2) };
            var p7 = CCreateObject.CreatePline(ref points7[0], points7.Length, true);
            var p8 = CCreateObject.CreatePline(ref points8[0], points8.Length, true);
            var pArry8 = new ulong[] { p7, p8 };
            var solid8 = CCreateObject.LoftSolid(ref pArry8[0], pArry8.Length);
            CCreateObject.ObjectDelete(p7);
            CCreateObject.ObjectDelete(p8);
            // Collects all nine loft handles so the union receives them as one array, passed by
            // its first element and a count like the profile arrays.
            var solids = new ulong[] { solid1, solid2, solid3, solid4, solid5, solid6, solid7, solid9, solid8};
            // From here on only this single union handle is rotated, moved, tagged and coloured;
            // the nine input handles are not used again.
            var solid = CCreateObject.BoolUnion(ref solids[0], solids.Length);
            // The rotation uses the raw "北偏角" value and comes before the move, so the shape turns
            // about the origin rather than about the target point.
            CCreateObject.ObjectTransform_Z(solid, angle);
            // The shape is built relative to the origin; moving from (0,0,0) to (x,y,z1)
            // translates it to the requested insertion point.
            CCreateObject.ObjectMove(solid, new Point(0, 0, 0), new Point(x,y,z1));
            // Every string parameter, "color" included, is stored on the solid as extended data.
            foreach (var item in s)
            {
                Tools.AddXData(solid, item.Key, item.Value);
            }
            // Numbers are stored as text via ToString, so the whole parameter set travels with the
            // object.
            foreach (var item in d)
            {
                Tools.AddXData(solid, item.Key, item.Value.ToString());
            }
            // WebColorConverter accepts names such as "Red" or hex forms such as "#FF0000"; a
            // string it cannot parse makes it throw after the solid is already placed.
            var color=(System.Drawing.Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
            Tools.SetObjectColor(solid, color.R, color.G, color.B);
            // Registers the solid with VolumeDiff, passing the "桩号" value, the category string
            // "路基" and false as the last argument.
            VolumeDiff.SetDiffOption(this, solid, d["桩号"], "路基", false);
        }
    }
}
