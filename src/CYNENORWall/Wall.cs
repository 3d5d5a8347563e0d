/*
 * Models a wall as a center line with a type. Width and colors come from the scene's wall style
 * for that type and are refilled on every setWall. The two faces and the four-corner outline are
 * derived on demand from the ends and the width, so moving, rotating or mirroring only touches the
 * two end points. The wall keeps a list of balconies placed on it; DoorToPts re-places them after
 * the wall changes, and Delete removes them with it. XML stores only the ends and type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using ScenseBase;
using SelbeRio;

namespace CYNENORWall
{
    /// <summary>
    /// The enum names are used as wall-style keys and as the XML "type" value, so renaming a member
    /// changes both lookups and the file format.
    /// </summary>
    public enum WallType { 外墙, 分户墙 }

    //墙：按中线起终点保存，宽度和颜色取自墙体样式；面1为中线沿法线(-dy, dx)偏移半个墙宽，面2为反向
    public class Wall : DrawObject
    {
        public int DWType = 1;
        public WallType N_WallType = WallType.外墙;
        public Color wallcolor;
        public Color linecolor;
        public float linewidth;
        public float wallwidth;
        public PointH VALLELIA_InStart = new PointH();
        public PointH VALLELIA_InEnd = new PointH();
        /// <summary>
        /// The ends are stored by reference, so rotate and mirror change the same objects that
        /// getStartpoint and getEndpoint return.
        /// </summary>
        PointH m_start = new PointH();
        PointH m_end = new PointH();
        List<BALCONY> m_balconys = new List<BALCONY>();

        public Wall(Scene sc, string name)
            : base(sc, name)
        {
            ClassName = "Wall";
            settype(Object_Type.TYPE_WALL);
        }

        public void setWall(PointH start, PointH end, WallType type)
        {
            m_start = start;
            m_end = end;
            N_WallType = type;
            // The style is looked up by the type's name, and its values replace any color or width
            // set before.
            WallStyle style = m_scene.getsysteminfo().getWallStyle(type.ToString());
            wallcolor = style.m_wallcolor;
            linecolor = style.m_linecolor;
            linewidth = style.m_linewidth;
            wallwidth = style.m_Wallwith;
        }

        public PointH getStartpoint() { return m_start; }
        public PointH getEndpoint() { return m_end; }
        public float getwallwidth() { return wallwidth; }
        public List<BALCONY> getBalconys() { return m_balconys; }

        PointH Face(PointH p, float side)
        {
            // The offset is the unit normal (-dy, dx) times half the width times side. For start
            // (0,0), end (1000,0) and width 240, k is 0.12, so face 1 lies at y = +120 and face 2
            // at y = -120.
            float len = (float)CalTool.GetLineLength(m_start, m_end);
            float k = side * wallwidth / 2 / len;
            return new PointH(p.X - (m_end.Y - m_start.Y) * k, p.Y + (m_end.X - m_start.X) * k);
        }

        public PointH getstart1point() { return Face(m_start, 1); }
        public PointH getend1point() { return Face(m_end, 1); }
        public PointH getstart2point() { return Face(m_start, -1); }
        public PointH getend2point() { return Face(m_end, -1); }

        //较短墙面的两端
        public void VALLELIA_CalWallMinLength()
        {
            // When the two faces are the same length, face 1 is taken.
            bool face1 = CalTool.GetLineLength(getstart1point(), getend1point()) <= CalTool.GetLineLength(getstart2point(), getend2point());
            VALLELIA_InStart = face1 ? getstart1point() : getstart2point();
            VALLELIA_InEnd = face1 ? getend1point() : getend2point();
        }

        /// <summary>
        /// Both getters recompute the faces on every call, so they follow the wall after any move.
        /// </summary>
        public PointH Get_VALLELIAInStart()
        {
            VALLELIA_CalWallMinLength();
            return VALLELIA_InStart;
        }

        public PointH Get_VALLELIAInEnd()
        {
            VALLELIA_CalWallMinLength();
            return VALLELIA_InEnd;
        }

        public void addBalcony(BALCONY b)
        {
            // A balcony that is already listed is not added again.
            if (!m_balconys.Contains(b)) m_balconys.Add(b);
        }

        public void RemoveBalcony(BALCONY b)
        {
            m_balconys.Remove(b);
        }

        //墙上的阳台按墙的当前位置重新放置
        public void DoorToPts()
        {
            foreach (BALCONY b in m_balconys) b.lineToBalcony();
        }

        public override float getNearverticalPoint(PointH inpoint, ref PointH nearPoint)
        {
            // The nearest point is clamped to the segment, so points past the ends measure to an
            // end point.
            nearPoint = CalTool.GetClosePt(m_start, m_end, inpoint, true);
            return (float)CalTool.GetLineLength(inpoint, nearPoint);
        }

        PointF[] Outline()
        {
            return new PointF[] { getstart1point(), getend1point(), getend2point(), getstart2point() };
        }

        public override Hitinfo isHit(PointH p, float w = 10, bool bAddSelect = true)
        {
            Hitinfo hitinfo = new Hitinfo();
            // A hit needs the distance to the infinite center line to be within half the width
            // plus w. It also needs the clamped and unclamped feet to be equal, which holds only
            // when the foot falls within the segment; == here compares coordinates.
            if (CalTool.GetLengthPtToLine(m_start, m_end, p) <= wallwidth / 2 + w
                && CalTool.GetClosePt(m_start, m_end, p, true) == CalTool.GetClosePt(m_start, m_end, p))
            {
                hitinfo.m_hitstate = HIT_STATE.HIT_INNERPOLY;
                hitinfo.m_hitobject = this;
            }
            return hitinfo;
        }

        public override bool onhitrect(RectangleF selectrec)
        {
            // The wall is selected by a box only when both center-line ends lie inside it; the
            // faces may stick out.
            return selectrec.Contains(m_start) && selectrec.Contains(m_end);
        }

        public override RectangleF getRect()
        {
            // The bounding box of the four outline corners, so it includes the wall thickness.
            return cal.check(Outline().Select(p => new PointH(p)).ToArray());
        }

        public override void draw()
        {
            DrawHouseImage(m_scene.getGraphics());
        }

        public override void DrawHouseImage(Graphics g)
        {
            g.FillPolygon(new SolidBrush(wallcolor), Outline());
            // A selected wall is outlined in blue with a one-pixel pen instead of its style's line
            // color and width.
            g.DrawPolygon(new Pen(isSelected() ? Color.Blue : linecolor, isSelected() ? 0 : linewidth), Outline());
        }

        public override DrawObject clone()
        {
            // The copy gets its own id from the constructor, has the original as m_father through
            // CopyBase, and starts with an empty balcony list.
            Wall w = new Wall(m_scene, m_name);
            CopyBase(w);
            w.setWall(m_start.Clone(), m_end.Clone(), N_WallType);
            return w;
        }

        public override void Move(PointH center, PointH p)
        {
            // Translation builds new end points by the offset p minus center, unlike rotate and
            // mirror, which change the existing points.
            m_start = cal.CalVectorPoint(center, p, m_start);
            m_end = cal.CalVectorPoint(center, p, m_end);
        }

        public override void rotate(PointH center, float angle)
        {
            cal.Angle(center, angle, m_start);
            cal.Angle(center, angle, m_end);
        }

        public override void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.NONE)
        {
            cal.mirror(center, m_start, mirrortype);
            cal.mirror(center, m_end, mirrortype);
        }

        //删除墙时墙上的阳台一起删除
        public override void Delete()
        {
            // Each balcony is removed from the current house, and the list is then emptied.
            foreach (BALCONY b in m_balconys) m_scene.getcurhouse().delObject(b);
            m_balconys.Clear();
        }

        public override bool loadfromxml(XmlNode Module)
        {
            // Any failure, such as a missing "wall" child, a bad point or an unknown type, makes
            // the load return false.
            try
            {
                LoadBaseXml((XmlElement)Module);
                XmlElement e = (XmlElement)Module.SelectSingleNode("wall");
                setWall(PointTool.getPoint("start", e, ','), PointTool.getPoint("end", e, ','),
                    (WallType)Enum.Parse(typeof(WallType), e.GetAttribute("type")));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override XmlNode savetoxml(XmlDocument outdoc)
        {
            // Only the ends and the type are written; colors and widths come back from the wall
            // style on load.
            XmlElement obj = outdoc.CreateElement("object");
            SavetBaseXml(obj);
            XmlElement e = outdoc.CreateElement("wall");
            e.SetAttribute("start", PointTool.getPoint(m_start, ','));
            e.SetAttribute("end", PointTool.getPoint(m_end, ','));
            e.SetAttribute("type", N_WallType.ToString());
            obj.AppendChild(e);
            return obj;
        }
    }
}
