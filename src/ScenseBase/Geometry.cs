/*
 * Shared geometry: enums for object kinds, hit states, mouse events and mirror axes, a mutable
 * world-coordinate point type, and static helpers. The helpers measure lengths and angles, find
 * perpendicular feet, translate, rotate and mirror points, compute bounding boxes, and convert
 * points to and from "x,y" attribute text. cal.Angle and cal.mirror change the PointH passed in,
 * while the other helpers return new points.
 */
using System;
using System.Drawing;
using System.Xml;

namespace ScenseBase
{
    public enum Object_Type { TYPE_NONE = 0, TYPE_WALL, TYPE_BALCONY, TYPE_TEXTLINE }

    public enum HIT_STATE { HIT_NONE = 0, HIT_EDIT_POINT, HIT_INNERPOLY, HIT_BORDER }

    public enum MOUSE_TYPE { LEFT_DOWN, LEFT_UP, RIGHT_DOWN, RIGHT_UP, MOUSE_MOVE }

    public enum Mirror_Type { NONE, LEFT_RIGHT, UP_DOWN }

    //点，世界坐标（毫米），在原处修改
    public class PointH
    {
        public float X;
        public float Y;

        public PointH() { }

        public PointH(float x, float y)
        {
            X = x;
            Y = y;
        }

        public PointH(PointF p) : this(p.X, p.Y) { }

        public PointH Clone()
        {
            return new PointH(X, Y);
        }

        public static implicit operator PointF(PointH p)
        {
            return new PointF(p.X, p.Y);
        }

        /// <summary>
        /// Equality compares coordinates exactly, so points differing by float rounding are
        /// unequal; two nulls compare equal.
        /// </summary>
        public static bool operator ==(PointH a, PointH b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(PointH a, PointH b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is PointH && this == (PointH)obj;
        }

        public override int GetHashCode()
        {
            // The hash is built from the same X and Y that equality compares, so equal points hash
            // the same.
            return X.GetHashCode() ^ Y.GetHashCode();
        }
    }

    public class Hitinfo
    {
        public HIT_STATE m_hitstate = HIT_STATE.HIT_NONE;
        public DrawObject m_hitobject = null;
        public PointH m_hitpoint = null;
        public Hitinfo m_next = null;
    }

    public static class CalTool
    {
        public static double GetLineLength(PointH a, PointH b)
        {
            return Math.Sqrt((double)(b.X - a.X) * (b.X - a.X) + (double)(b.Y - a.Y) * (b.Y - a.Y));
        }

        //角度按y向上计算，范围[0, 2π)
        public static float GetLineAngle(PointH a, PointH b)
        {
            // The y difference is flipped to count angles with y up. For a (0,0) and b (0,10),
            // Atan2 gives -π/2, which becomes 3π/2.
            double angle = Math.Atan2(a.Y - b.Y, b.X - a.X);
            if (angle < 0) angle += 2 * Math.PI;
            return (float)angle;
        }

        //p到直线a-b的垂足，bInSegment为true时垂足限制在线段内
        public static PointH GetClosePt(PointH a, PointH b, PointH p, bool bInSegment = false)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double len2 = dx * dx + dy * dy;
            // For a zero-length line, a copy of a is returned.
            if (len2 == 0) return a.Clone();
            // t is the projection parameter along a-b. For a (0,0), b (10,0) and p (15,5), t is
            // 1.5, giving (15,0), or (10,0) when clamped to the segment.
            double t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2;
            if (bInSegment) t = Math.Max(0, Math.Min(1, t));
            return new PointH((float)(a.X + t * dx), (float)(a.Y + t * dy));
        }

        public static float GetLengthPtToLine(PointH a, PointH b, PointH p)
        {
            // Measures to the infinite line, not the segment.
            return (float)GetLineLength(p, GetClosePt(a, b, p));
        }

        public static PointH New_CalPoint_ByAngAndLenth(PointH p, float len, float angle)
        {
            // The angle is in radians, and sin is added to Y directly, with no y flip.
            return new PointH(p.X + len * (float)Math.Cos(angle), p.Y + len * (float)Math.Sin(angle));
        }

        public static PointH PointFToPointH(PointF p)
        {
            return new PointH(p);
        }

        //p沿p->towards方向移动len
        public static PointH Get_PointMovePoint(PointH p, PointH towards, double len)
        {
            double d = GetLineLength(p, towards);
            // When the two points coincide, a copy of p is returned; a negative len moves p away
            // from towards.
            if (d == 0) return p.Clone();
            return new PointH((float)(p.X + (towards.X - p.X) * len / d), (float)(p.Y + (towards.Y - p.Y) * len / d));
        }
    }

    public static class cal
    {
        public static RectangleF check(PointH[] pts)
        {
            float minx = float.MaxValue, miny = float.MaxValue, maxx = float.MinValue, maxy = float.MinValue;
            foreach (PointH p in pts)
            {
                minx = Math.Min(minx, p.X);
                miny = Math.Min(miny, p.Y);
                maxx = Math.Max(maxx, p.X);
                maxy = Math.Max(maxy, p.Y);
            }
            return RectangleF.FromLTRB(minx, miny, maxx, maxy);
        }

        public static PointH CalVectorPoint(PointH from, PointH to, PointH p)
        {
            // Translates p by the vector from "from" to "to" and returns a new point.
            return new PointH(p.X + to.X - from.X, p.Y + to.Y - from.Y);
        }

        //绕center旋转angle（弧度），原处修改
        public static PointH Angle(PointH center, float angle, PointH p)
        {
            // Standard rotation about center. Center (0,0), p (10,0) and angle π/2 give about
            // (0,10).
            double c = Math.Cos(angle), s = Math.Sin(angle);
            double x = p.X - center.X, y = p.Y - center.Y;
            p.X = (float)(center.X + x * c - y * s);
            p.Y = (float)(center.Y + x * s + y * c);
            return p;
        }

        public static void mirror(PointH center, PointH p, Mirror_Type mirrortype)
        {
            // Mirror_Type.NONE leaves the point unchanged.
            if (mirrortype == Mirror_Type.LEFT_RIGHT) p.X = 2 * center.X - p.X;
            if (mirrortype == Mirror_Type.UP_DOWN) p.Y = 2 * center.Y - p.Y;
        }
    }

    public static class PointTool
    {
        public static PointH getPoint(string attr, XmlElement e, char split)
        {
            // The first two parts of the attribute are read as X and Y; fewer than two parts
            // throws.
            string[] xy = e.GetAttribute(attr).Split(split);
            return new PointH(float.Parse(xy[0]), float.Parse(xy[1]));
        }

        public static string getPoint(PointH p, char split)
        {
            return p.X.ToString() + split + p.Y.ToString();
        }
    }
}
