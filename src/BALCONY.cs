/*
 * Places a balcony shape against a wall, stores it in XML and reloads it, and keeps the shape and
 * its derived geometry in step when the balcony is moved, rotated, mirrored or scaled.
 * lineToBalcony does the central work. It takes the wall's centre line and the insert point,
 * derives the opening ends and the points on both wall faces, and builds the four-corner outline
 * pts. For the two arc names it then calls init, which computes the circle, angles and arc points
 * that draw(Graphics) reads. loadfromxml only stores the wall ID, so ActCommand("init") must run
 * afterwards to bind the wall and rebuild the geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using ScenseBase;
using CYNENORBaseDWG;
using CYNENORWall;
using System.Xml;
using System.Linq;
using CXML_XMLHelper;

namespace SelbeRio
{
    /// <summary>
    /// A balcony tied to one Wall. m_balcony holds the shape that is scaled, rotated and moved,
    /// while the PointH fields hold geometry that lineToBalcony rebuilds from the wall.
    /// </summary>
    public class BALCONY : DrawObject
    {
        string m_objname = "";

        /// <summary>
        /// The value comes from the "pid3D" attribute and serves two purposes. It names the shape
        /// file loaded from product\dwg, and it is compared exactly against "弧形带窗阳台", "弧形无窗阳台" and
        /// "阳台" to choose the drawing path.
        /// </summary>
        public string objCNname
        {
            get { return m_objname; }
            set { m_objname = value; }
        }

        //阳台与墙的位置关系
        public int BalconyMove
        {
            get { return m_movestate; }
            set { m_movestate = value; }
        }

        /// <summary>
        /// Length of the opening along the wall; lineToBalcony places m_start and m_end half of
        /// this value either side of the insert point.
        /// </summary>
        public float Balconywidth
        {
            get { return m_width; }
            set { m_width = value; }
        }

        /// <summary>
        /// Depth of the balcony measured away from the wall. It is saved and loaded as the "length"
        /// attribute, and init uses it as the arc's sagitta together with the wall width.
        /// </summary>
        public float BalconyThickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }

        public float BalconyHeight
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>
        /// Only round-tripped through the "kkheight" attribute in this class.
        /// </summary>
        public float BalconyKKheight
        {
            get { return m_kkheight; }
            set { m_kkheight = value; }
        }

        /// <summary>
        /// One end of the opening on the wall centre line, set by lineToBalcony. isHit also treats
        /// it as an edit handle.
        /// </summary>
        public PointH startPt
        {
            get { return m_start; }
        }

        public PointH endPt
        {
            get { return m_end; }
        }

        /// <summary>
        /// m_end1 and m_start1 lie on one wall face and m_end2 and m_start2 on the other, each half
        /// a wall width from the centre line, as computed in lineToBalcony.
        /// </summary>
        public PointH getend1point()
        {
            return m_end1;
        }

        public PointH getend2point()
        {
            return m_end2;
        }

        public PointH getstart1point()
        {
            return m_start1;
        }

        public PointH getstart2point()
        {
            return m_start2;
        }

        /// <summary>
        /// Only stores the reference. Registering with the wall's list is done separately through
        /// addBalcony in clone and ActCommand.
        /// </summary>
        public void setWall(Wall w)
        {
            m_wall = w;
        }

        public Wall getWall()
        {
            return m_wall;
        }

        /// <summary>
        /// Point on the wall centre line that is closest to m_center, set in ActCommand. The
        /// opening is centred on it.
        /// </summary>
        public PointH insertPt
        {
            get { return m_insertpoint; }
            set { m_insertpoint = value; }
        }

        /// <summary>
        /// Stored in radians. The value is re-read from m_balcony.getAngle after every rotate,
        /// setAngle and Move(p), and New_GetDetailValue converts it to degrees.
        /// </summary>
        public float BalconyAngle
        {
            get { return m_balconyAngle; }
            set { m_balconyAngle = value; }
        }

        /// <summary>
        /// Returns the pts array itself, not a copy, so callers that write to it change the
        /// outline.
        /// </summary>
        public PointF[] BalconyFourPts { get{return pts;}}

        public BALCONY_TYPE BalconyType
        {
            get { return m_balconyType; }
            set{ m_balconyType = value; }
        }

        public BaseDraw Balcony
        {
            get { return m_balcony; }
            set { m_balcony = value; }
        }

        public PointH Center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        /// <summary>
        /// Filled on load under the key "base_object_balcony" and written back under the same key
        /// by savetoxml.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> N_OtherInfos = new Dictionary<string, Dictionary<string, string>>();    //新加的属性

        BALCONY_TYPE m_balconyType = BALCONY_TYPE.COMMON_BALCONY;
        float m_balconyAngle = 0;
        int m_movestate = 0;
        PointH m_insertpoint = new PointH();
        PointH m_center = new PointH();
        Wall m_wall = null;
        float m_width = 0;
        float m_thickness=80;
        float m_height = 1500;
        float m_kkheight = 1500;
        /// <summary>
        /// Wall ID kept as text from "assowallID" until ActCommand parses it and looks the wall up.
        /// </summary>
        string m_wallid = "";
        BaseDraw m_balcony = new BaseDraw();
        /// <summary>
        /// The raw "Info" attribute, written back unchanged. Its parsed pairs go to N_Info_Message,
        /// where the first value wins when a key repeats.
        /// </summary>
        public string N_Info = "";
        public Dictionary<string, string> N_Info_Message = new Dictionary<string, string>(); //属性Info解析后保存这里
        public System.Drawing.Image N_Info_image = null;
        /// <summary>
        /// Four outline corners in drawing order. When the shape centre lies on the wall line they
        /// are start1, end1, end2, start2.
        /// </summary>
        public PointF[] pts = new PointF[4];
        PointH m_start = new PointH();
        PointH m_start1 = new PointH();
        PointH m_start2 = new PointH();

        PointH m_end = new PointH();
        PointH m_end1 = new PointH();
        PointH m_end2 = new PointH();

        //以下变量为画弧形阳台用到的变量
        float middleR = 0;
        /// <summary>
        /// Degrees; with a window each end piece spans half of this value, and without one the band
        /// spans twice this value.
        /// </summary>
        float deltaangle = 0;
        /// <summary>
        /// Degrees; angular shift between where a straight end meets the inner circle and where it
        /// meets the outer circle.
        /// </summary>
        float deltatest = 0;
        Color wallcolor;
        Color linecolor;
        float linewidth = 0;
        float wallwidth = 0;
        /// <summary>
        /// HQangle is in radians and points from the wall to the arc; HQanglenumber is the same
        /// angle in degrees for the GDI+ arc calls.
        /// </summary>
        float HQangle = 0;
        float HQanglenumber = 0;
        float HQstartangle1 = 0;
        float HQendangle1 = 0;
        float HQstartangle2 = 0;
        float HQendangle2 = 0;
        PointH HQwallcenter = new PointH();
        PointH HQstart1 = new PointH();
        PointH HQstart2 = new PointH();
        PointH HQend1 = new PointH();
        PointH HQend2 = new PointH();
        PointH HQstart11 = new PointH();
        PointH HQstart21 = new PointH();
        PointH HQend11 = new PointH();
        PointH HQend21 = new PointH();

        public int maxKK = 0;

        public BALCONY(Scene sc, string name)
            : base(sc, name)
        {
            ClassName = "BALCONY";
            settype(Object_Type.TYPE_BALCONY);
        }

        /// <summary>
        /// The copy is bound to the clone of this balcony's wall in the current house. setWall must
        /// come before lineToBalcony, because lineToBalcony returns at once when no wall is set.
        /// The copy then registers itself with that wall, and DoorToPts refreshes the wall's
        /// openings.
        /// </summary>
        public override DrawObject clone()
        {
            BALCONY b = new BALCONY(m_scene, m_name);
            CopyBase(b);
            b.Balcony = Balcony.clone();

            Wall w = (Wall)m_scene.getcurhouse().FindCloneByFater(getWall());
            b.setWall(w);
            b.m_balconyType = m_balconyType;
            b.m_balconyAngle = m_balconyAngle;
            b.m_center = m_center.Clone();
            b.m_insertpoint = m_insertpoint.Clone();
            b.m_movestate = m_movestate;
            b.m_width = m_width;
            b.m_thickness = m_thickness;
            b.m_height = m_height;
            b.m_kkheight = m_kkheight;
            b.pts = pts;
            b.m_wallid = m_wallid;
            // PointF is a struct, so copying each element gives the copy its own outline and later
            // rotations of one balcony do not move the other.
            if (pts != null && pts.Count() > 0)
            {
                b.pts = new PointF[pts.Count()];
                for (int i = 0; i < pts.Count(); i++)
                {
                    b.pts[i] = pts[i];
                }
            }

            b.objCNname = this.objCNname;

            // Runs after the insert point, width, pts and name have been copied, because it reads
            // all of them, and the name decides whether init runs.
            b.lineToBalcony();

            w.addBalcony(b);
            w.DoorToPts();

            return b;
        }

        public override void ActCommand(string strcommand)
        {
            if (strcommand == "init")
            {
                // m_wallid is set only by loadfromxml and clone in this class, so this command
                // expects a load to have happened first.
                long ID = long.Parse(m_wallid);
                m_wall = (Wall)m_scene.GetObjectByID(ID);
                m_wall.addBalcony(this);
                PointH p1 = new PointH();
                PointH p2 = new PointH();
                // When DWType is 1 the wall's start and end points are its centre line. Otherwise
                // each end is the midpoint of the two face points, e.g. start1 (0,0) and start2
                // (0,240) give (0,120).
                if (m_wall.DWType == 1)
                {//默认的墙是中线起终点
                    p1 = m_wall.getStartpoint();
                    p2 = m_wall.getEndpoint();
                }
                else
                {
                    p1 = new PointH((m_wall.getstart1point().X + m_wall.getstart2point().X) / 2,
                        (m_wall.getstart1point().Y + m_wall.getstart2point().Y) / 2);
                    p2 = new PointH((m_wall.getend1point().X + m_wall.getend2point().X) / 2,
                        (m_wall.getend1point().Y + m_wall.getend2point().Y) / 2);
                }
                // Projects the saved centre onto the wall centre line so the opening sits on the
                // wall.
                m_insertpoint = CalTool.GetClosePt(p1, p2, m_center, false);

                lineToBalcony();

                if (m_objname == "弧形带窗阳台" || m_objname == "弧形无窗阳台")
                {
                    init();
                }
            }
        }

        //import 
        public override bool loadfromxml(XmlNode Module)
        {
            try
            {
                // Any exception inside the try block, such as a missing attribute, an unparsable
                // number or fewer than four balconypt nodes, makes the method return false.
                LoadBaseXml((XmlElement)Module);

                XmlElement e = (XmlElement)Module.SelectSingleNode("balcony");

                Dictionary<string, string> N_new_Message = XMLHelper.New_GetOtherData(e, "");
                XMLHelper.New_GetOtherDatas(N_OtherInfos, "base_object_balcony", N_new_Message);

                m_balconyType = (BALCONY_TYPE)int.Parse(e.GetAttribute("type"));

                m_balconyAngle = float.Parse(e.GetAttribute("angle"));

                m_center = PointTool.getPoint("position", e, ',');

                string N_InfoStr = e.GetAttribute("Info");
                // The Info value is parsed as comma-separated key=value pairs, e.g. "a=1,b=2"
                // gives {a:1, b:2}. Parsing stops at the first piece that has no '=', and text
                // after a second '=' is dropped, so "a=1=2" stores "1".
                if (N_InfoStr != "")
                {
                    N_Info = N_InfoStr;
                    string[] N_Info_Strs = N_InfoStr.Split(',');
                    foreach (string N_Info_Str in N_Info_Strs)
                    {
                        string[] N_Info_Str_ = N_Info_Str.Split('=');
                        if (N_Info_Str_.Length <= 1)
                        {
                            break;
                        }
                        if (!N_Info_Message.Keys.Contains(N_Info_Str_[0]))
                        {
                            N_Info_Message.Add(N_Info_Str_[0], N_Info_Str_[1]);
                        }
                    }
                }


                m_width = float.Parse(e.GetAttribute("width"));
                // The "length" attribute carries the thickness, matching the name savetoxml writes
                // it under.
                m_thickness = float.Parse(e.GetAttribute("length"));
                m_height = float.Parse(e.GetAttribute("height"));
                m_kkheight = float.Parse(e.GetAttribute("kkheight"));
                objCNname = e.GetAttribute("pid3D");
                m_wallid = e.GetAttribute("assowallID");

                XmlElement twodimentelement = (XmlElement)Module.SelectSingleNode("object2dSelf");
                XmlNodeList ptselement = twodimentelement.SelectNodes("balconypt");

                // Exactly four corners are read; a fifth node is ignored, and fewer than four
                // throws and is caught below.
                pts[0] = PointTool.getPoint("pos", (XmlElement)ptselement[0], ',');
                pts[1] = PointTool.getPoint("pos", (XmlElement)ptselement[1], ',');
                pts[2] = PointTool.getPoint("pos", (XmlElement)ptselement[2], ',');
                pts[3] = PointTool.getPoint("pos", (XmlElement)ptselement[3], ',');


                // The shape file name is built from pid3D. IsInFolder rejects a name that resolves
                // outside dwgdir, such as one containing "..\", and the load then returns false
                // without loading the shape.
                string dwgdir = m_scene.getAppPath() + "\\product\\dwg\\";
                string filename = dwgdir + objCNname + ".xml";
                if (!IsInFolder(dwgdir, filename))
                {
                    return false;
                }

                Balcony.LoadXML(filename);
                // The scale factors map the shape's body rectangle onto the stored size. For
                // example, a 1000-wide body with m_width 3000 gives an x factor of 3.
                this.scale(m_width / Balcony.BodyRect.Width, m_thickness / Balcony.BodyRect.Height);



                // Scaling happens first, then rotate, then Move. rotate refreshes m_balconyAngle
                // from the shape, and Move sets m_center and re-reads the angle.
                rotate(m_balconyAngle);
                Move(m_center);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool IsInFolder(string folder, string file)
        {
            // Trailing separators are trimmed and exactly one is appended, so a folder "…\dwg"
            // does not match a file in "…\dwg2\". The comparison ignores case.
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return Path.GetFullPath(file).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes the same "balcony" and "object2dSelf" layout that loadfromxml reads. The hole,
        /// top, base and rail elements are also written, but loadfromxml does not read them; top,
        /// base and rail hold fixed numbers.
        /// </summary>
        public override XmlNode savetoxml(XmlDocument outdoc)
        {
            XmlElement obj = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "object", "");
            SavetBaseXml(obj);

            XmlElement elebalcony = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "balcony", "");
            XMLHelper.New_SetOtherData(elebalcony, "base_object_balcony", N_OtherInfos);
            obj.AppendChild(elebalcony);

            elebalcony.SetAttribute("type", ((int)m_balconyType).ToString());
            elebalcony.SetAttribute("angle", m_balconyAngle.ToString());
            elebalcony.SetAttribute("position", PointTool.getPoint(m_center, ','));
            elebalcony.SetAttribute("width", m_width.ToString());
            elebalcony.SetAttribute("length", m_thickness.ToString());
            elebalcony.SetAttribute("height", m_height.ToString());




            // Info is omitted when it is empty, so a later load sees "" and skips parsing.
            if (N_Info != "")
            {
                elebalcony.SetAttribute("Info", N_Info);
            }

            elebalcony.SetAttribute("kkheight", m_kkheight.ToString());
            elebalcony.SetAttribute("pid3D", objCNname);

            // assowallID is written only when a wall is bound.
            if (m_wall != null)
                elebalcony.SetAttribute("assowallID", m_wall.getObjectID().ToString());

            XmlElement elehole = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "hole", "");
            obj.AppendChild(elehole);
            elehole.SetAttribute("center", PointTool.getPoint(m_insertpoint, ','));
            elehole.SetAttribute("start1", PointTool.getPoint(m_start1, ','));
            elehole.SetAttribute("end1", PointTool.getPoint(m_end1, ','));
            elehole.SetAttribute("start2", PointTool.getPoint(m_start2, ','));
            elehole.SetAttribute("end2", PointTool.getPoint(m_end2, ','));
            XmlElement eletop = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "top", "");
            obj.AppendChild(eletop);
            eletop.SetAttribute("length", "400");
            eletop.SetAttribute("width", "300");

            XmlElement elebase = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "base", "");
            obj.AppendChild(elebase);
            elebase.SetAttribute("offset", "0");
            elebase.SetAttribute("length", "3200");
            elebase.SetAttribute("width", "1200");

            XmlElement elerail = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "rail", "");
            obj.AppendChild(elerail);
            elerail.SetAttribute("has", "1,1");

            XmlElement twodimentelement= (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "object2dSelf", "");
            obj.AppendChild(twodimentelement);

            XmlElement wallidele = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "wallid", "");
            twodimentelement.AppendChild(wallidele);
            if (m_wall != null)
                wallidele.SetAttribute("wallid", m_wall.getObjectID().ToString());

            // One balconypt element is written per entry of pts, normally four, matching the four
            // that loadfromxml reads.
            foreach (var p in pts)
            {
                XmlElement ptsEle = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "balconypt", "");
                twodimentelement.AppendChild(ptsEle);
                ptsEle.SetAttribute("pos", PointTool.getPoint(new PointH(p.X, p.Y), ','));
            }

            return obj;
        }

        public override Hitinfo isHit(PointH p, float w = 10, bool bAddSelect = true)
        {
            Hitinfo hitinfo = new Hitinfo();

            // The opening ends act as drag handles within 120 units and take priority over the
            // body. A handle hit is also stored on the scene as m_HItInfo_VALLELIA.
            double L1 = CalTool.GetLineLength(p, m_start);
            if(L1 <= 120) 
            {
                hitinfo.m_hitstate = HIT_STATE.HIT_EDIT_POINT;
                hitinfo.m_hitobject = this;
                hitinfo.m_hitpoint = m_start;
                m_scene.m_HItInfo_VALLELIA = hitinfo;
                return hitinfo;
            }
            double L2 = CalTool.GetLineLength(p, m_end);
            if (L2 <= 120) 
            {
                hitinfo.m_hitstate = HIT_STATE.HIT_EDIT_POINT;
                hitinfo.m_hitobject = this;
                hitinfo.m_hitpoint = m_end;
                m_scene.m_HItInfo_VALLELIA = hitinfo;
                return hitinfo;
            }

            GraphicsPath gp = new GraphicsPath();
            // The outline polygon is tested. If neither a handle nor the outline is hit, the
            // returned Hitinfo is left unchanged from construction.
            gp.AddLines(pts);

            // libgdiplus cannot turn a region this large into its bitmap, so the path is tested.
            if (gp.IsVisible(p))
            {
                hitinfo.m_hitstate = HIT_STATE.HIT_INNERPOLY;
                hitinfo.m_hitobject = this;
            }
            gp.Dispose();
            return hitinfo;
        }

        public override bool onhitrect(RectangleF selectrec)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(selectrec);
            bool isselect = false;

            // Only the centre point is tested, so a rectangle that covers most of the balcony but
            // not its centre does not select it.
            if (gp.IsVisible(m_center))
            {
                isselect = true;
            }
            gp.Dispose();

            return isselect;
        }

        public override float getNearverticalPoint(PointH inpoint, ref PointH nearPoint)
        {
            return 0;
        }

        public override void onProperty()
        {
            BalconyPropertyForm f = new BalconyPropertyForm();
            f.setbalcony(this, m_scene);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

            }
        }

        /// <summary>
        /// Uses the window's Graphics and disposes it afterwards, whereas draw() uses the scene's
        /// Graphics and leaves it open.
        /// </summary>
        public void DrawWin()
        {
            m_g = m_scene.getWinGraphics();
            inDraw();
            m_g.Dispose();
        }

        public override void draw()
        {
            m_g = m_scene.getGraphics();
            inDraw();
        }

        public void draw(Graphics g)
        {
            // The wall-face quad end1, end2, start2, start1 is filled first so the wall lines
            // inside the opening are covered. It is filled light blue when the wall type is
            // WallType.分户墙 and white otherwise.
            List<PointF> ptss = new List<PointF>();

            //中间是白色的
            ptss.Add(getend1point());
            ptss.Add(getend2point());
            ptss.Add(getstart2point());
            ptss.Add(getstart1point());
            GraphicsPath mypath = new GraphicsPath();

            mypath.AddLines(ptss.ToArray());
            if (getWall() != null && (getWall().N_WallType == WallType.分户墙))
            {
                g.FillPath(new SolidBrush(Color.FromArgb(191, 239, 255)), mypath);
            }
            else
            {
                g.FillPath(new SolidBrush(Color.FromArgb(255, 255, 255)), mypath);//白色背景
            }
            mypath.Dispose();

            // The arc variants replace the loaded shape with geometry computed by init, so
            // m_balcony is not drawn for them.
            if (m_objname != "弧形带窗阳台" && m_objname != "弧形无窗阳台")
            {
                m_balcony.Draw(g);
            }

            #region 画弧形阳台arc，主要算法就是三角形，画两头的线先是直的，用钢笔画外面，再用白色（或着背景色）笔画里面一条细的

            if (m_objname == "弧形带窗阳台" || m_objname == "弧形无窗阳台")
            {
                // GDI+ arc angles are in degrees and measured clockwise, and a negative sweep runs
                // back. The arc points and angles used here come from init or from rotate(center,
                // angle).
                Pen p3 = new Pen(linecolor, linewidth);
                SolidBrush sb2 = new SolidBrush(wallcolor);
                if (m_objname == "弧形带窗阳台")
                {
                    // Left end piece: the inner arc runs from HQstartangle1 through deltaangle/2
                    // to HQendangle1 and a line goes out to HQend2. The outer arc then runs back
                    // by deltaangle/2 plus deltatest to HQstartangle1 − deltatest, which is
                    // HQstart2's angle, closing the band.
                    GraphicsPath f1 = new GraphicsPath();
                    f1.AddArc(HQwallcenter.X - middleR,
                         HQwallcenter.Y - middleR,
                         middleR * 2, middleR * 2,
                         HQstartangle1, deltaangle / 2);
                    f1.AddLine(HQend1, HQend2);
                    f1.AddArc(HQwallcenter.X - (middleR + wallwidth),
                            HQwallcenter.Y - (middleR + wallwidth),
                            (middleR + wallwidth) * 2, (middleR + wallwidth) * 2,
                            HQendangle1, -(deltaangle / 2 + deltatest));
                    f1.AddLine(HQstart2, HQstart1);
                    g.FillPath(sb2, f1);
                    g.DrawLine(p3, HQend2, HQend1);
                    // The wide pen in the wall colour paints over the straight edge where the band
                    // meets the wall, so no seam line shows there.
                    Pen pala = new Pen(wallcolor, linewidth * 50);
                    g.DrawLine(pala, HQstart2, HQstart1);

                    g.DrawArc(p3, HQwallcenter.X - middleR,
                            HQwallcenter.Y - middleR,
                            middleR * 2, middleR * 2,
                            HQstartangle1, deltaangle / 2);
                    g.DrawArc(p3, HQwallcenter.X - (middleR + wallwidth),
                            HQwallcenter.Y - (middleR + wallwidth),
                            (middleR + wallwidth) * 2, (middleR + wallwidth) * 2,
                            HQendangle1, -(deltaangle / 2 + deltatest));

                    // Right end piece, built the same way mirrored about HQangle using the
                    // HQstart11/21 and HQend11/21 points and sweeps of opposite sign.
                    GraphicsPath f4 = new GraphicsPath();
                    f4.AddArc(HQwallcenter.X - middleR,
                            HQwallcenter.Y - middleR,
                            middleR * 2, middleR * 2,
                            HQstartangle2, -deltaangle / 2);
                    f4.AddLine(HQend11, HQend21);
                    f4.AddArc(HQwallcenter.X - (middleR + wallwidth),
                            HQwallcenter.Y - (middleR + wallwidth),
                            (middleR + wallwidth) * 2, (middleR + wallwidth) * 2,
                            HQendangle2, deltaangle / 2 + deltatest);
                    f4.AddLine(HQstart21, HQstart11);
                    g.FillPath(sb2, f4);
                    g.DrawLine(p3, HQend21, HQend11);
                    g.DrawLine(pala, HQstart21, HQstart11);

                    g.DrawArc(p3, HQwallcenter.X - middleR,
                            HQwallcenter.Y - middleR,
                            middleR * 2, middleR * 2,
                            HQstartangle2, -deltaangle / 2);
                    g.DrawArc(p3, HQwallcenter.X - (middleR + wallwidth),
                            HQwallcenter.Y - (middleR + wallwidth),
                            (middleR + wallwidth) * 2, (middleR + wallwidth) * 2,
                            HQendangle2, (deltaangle / 2 + deltatest));

                    // Five concentric arcs at 0, 1/4, 1/2, 3/4 and all of wallwidth beyond middleR
                    // fill the window span from HQendangle1 through deltaangle. With wallwidth 240
                    // the radii grow by 60, 120, 180 and 240.
                    g.DrawArc(p3, HQwallcenter.X - middleR,
                        HQwallcenter.Y - middleR,
                        middleR * 2, middleR * 2,
                        HQendangle1, deltaangle);

                    g.DrawArc(p3, HQwallcenter.X - (middleR + wallwidth / 4.0f),
                        HQwallcenter.Y - (middleR + wallwidth / 4.0f),
                        (middleR + wallwidth / 4.0f) * 2, (middleR + wallwidth / 4.0f) * 2,
                        HQendangle1, deltaangle);

                    g.DrawArc(p3, HQwallcenter.X - (middleR + wallwidth * (2.0f / 4)),
                        HQwallcenter.Y - (middleR + wallwidth * (2.0f / 4)),
                        (middleR + wallwidth * (2.0f / 4)) * 2, (middleR + wallwidth * (2.0f / 4)) * 2,
                        HQendangle1, deltaangle);

                    g.DrawArc(p3, HQwallcenter.X - (middleR + wallwidth * (3.0f / 4)),
                        HQwallcenter.Y - (middleR + wallwidth * (3.0f / 4)),
                        (middleR + wallwidth * (3.0f / 4)) * 2, (middleR + wallwidth * (3.0f / 4)) * 2,
                        HQendangle1, deltaangle);

                    g.DrawArc(p3, HQwallcenter.X - (middleR + wallwidth),
                        HQwallcenter.Y - (middleR + wallwidth),
                        (middleR + wallwidth) * 2, (middleR + wallwidth) * 2,
                        HQendangle1, deltaangle);
                }
                else
                {
                    // Without a window a single band covers the whole arc: it goes inner from
                    // HQstartangle1 through 2×deltaangle, out to HQstart21, then back along the
                    // outer circle by 2×(deltaangle + deltatest) to HQstart2's angle.
                    GraphicsPath f1 = new GraphicsPath();
                    f1.AddArc(HQwallcenter.X - middleR,
                        HQwallcenter.Y - middleR,
                        middleR * 2, middleR * 2,
                        HQstartangle1, deltaangle * 2);
                    f1.AddLine(HQstart11, HQstart21);
                    f1.AddArc(HQwallcenter.X - (middleR + wallwidth),
                            HQwallcenter.Y - (middleR + wallwidth),
                            (middleR + wallwidth) * 2, (middleR + wallwidth) * 2,
                            HQstartangle2 + deltatest, -(deltaangle * 2 + deltatest * 2));
                    f1.AddLine(HQstart2, HQstart1);
                    g.FillPath(sb2, f1);
                    Pen pala = new Pen(wallcolor, linewidth * 50);
                    g.DrawLine(pala, HQstart2, HQstart1);
                    g.DrawLine(pala, HQstart21, HQstart11);
                    g.DrawArc(p3, HQwallcenter.X - middleR,
                            HQwallcenter.Y - middleR,
                            middleR * 2, middleR * 2,
                            HQstartangle1, deltaangle * 2);

                    g.DrawArc(p3, HQwallcenter.X - (middleR + wallwidth),
                            HQwallcenter.Y - (middleR + wallwidth),
                            (middleR + wallwidth) * 2, (middleR + wallwidth) * 2,
                            HQstartangle2 + deltatest, -(deltaangle * 2 + deltatest * 2));
                }
            }

            #endregion 画弧形阳台arc

            // Only for the name "阳台", the handles are drawn at the 120-unit radius that isHit
            // uses. An arrow 300 units long is drawn from Center at BalconyAngle − π/2.
            if (isSelected())
            {
                if (m_objname == "阳台")
                {
                    g.DrawEllipse(new Pen(Color.FromArgb(27, 122, 252), 120), m_start.X - 60, m_start.Y - 60, 120, 120);
                    g.DrawEllipse(new Pen(Color.FromArgb(27, 122, 252), 120), m_end.X - 60, m_end.Y - 60, 120, 120);
                    PointH otherpoint = CalTool.New_CalPoint_ByAngAndLenth(
                        Center, 300, Convert.ToSingle(BalconyAngle - Math.PI / 2));
                    Pen otherpen = new Pen(Color.FromArgb(27, 122, 252), 100);
                    otherpen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    g.DrawLine(otherpen, Center, otherpoint);
                }
            }
        }

        public override void DrawHouseImage(Graphics graph)
        {
            draw(graph);
        }

        void inDraw()
        {
            draw(m_g);
        }

        /// <summary>
        /// Converts the outline corners to PointH and returns cal.check's rectangle for them.
        /// </summary>
        public override RectangleF getRect()
        {
            PointH[] pts1 = new PointH[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                pts1[i] = new PointH(pts[i].X, pts[i].Y);
            }

            return cal.check(pts1);
        }

        public override void Move(PointH center, PointH p)
        {
            // The offset is p − center; m_center is shifted by it and the shape is moved to the
            // new centre.
            PointH v = new PointH(p.X - center.X, p.Y - center.Y);

            m_center = new PointH(m_center.X + v.X, m_center.Y + v.Y);
            m_balcony.move(m_center);

            m_insertpoint = cal.CalVectorPoint(center, p, m_insertpoint);


            // When a wall is set and the insert point is away from the wall start, lineToBalcony
            // overwrites m_start and m_end from m_insertpoint. These direct updates only last when
            // it returns early.
            m_start = cal.CalVectorPoint(center, p, m_start);
            m_end = cal.CalVectorPoint(center, p, m_end);
            lineToBalcony();
        }

        public override void Move(PointH p)
        {
            // Places the shape at p without calling lineToBalcony, so the wall-derived points and
            // pts stay as they were.
            m_balcony.move(p);
            m_center = p.Clone();
            m_balconyAngle = m_balcony.getAngle();
        }

        public void setAngle(float angle)
        {
            m_balcony.setAngle(angle);
            m_balconyAngle = m_balcony.getAngle();
        }

        public override void rotate(float angle)
        {
            // Only HQangle is refreshed here; the remaining arc values keep what init last
            // computed.
            m_balcony.angle(angle);
            m_balconyAngle = m_balcony.getAngle();

            HQangle = (float)(-Math.PI / 2) + BalconyAngle;
        }

        public override void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.NONE)
        {
            // cal.mirror's result is discarded, so it works on the PointH it is given. Cloning
            // first keeps any other holder of the old instance unchanged.
            m_insertpoint = m_insertpoint.Clone();
            cal.mirror(center, m_insertpoint, mirrortype);
            m_center = m_center.Clone();
            cal.mirror(center, m_center, mirrortype);
            m_start = m_start.Clone();
            cal.mirror(center, m_start, mirrortype);
            m_end = m_end.Clone();
            cal.mirror(center, m_end, mirrortype);

            //阳台的对称移动情况
            JinXiagMove(m_center);
        }

        //阳台沿墙移动时的情况
        public void JinXiagMove(PointH cur)
        {
            // m_wall must be set. The shape is turned to face away from the nearer wall face and
            // then moved to cur.
            Wall thewall = m_wall;
            PointH movestart = new PointH();
            PointH moveend = new PointH();
            if (thewall.DWType == 1)
            {
                movestart = thewall.getStartpoint().Clone();
                moveend = thewall.getEndpoint().Clone();
            }
            else
            {
                movestart = new PointH(
                    (thewall.getstart1point().X + thewall.getstart2point().X) / 2, (thewall.getstart1point().Y + thewall.getstart2point().Y) / 2);
                moveend = new PointH(
                    (thewall.getend1point().X + thewall.getend2point().X) / 2, (thewall.getend1point().Y + thewall.getend2point().Y) / 2);
            }
            float wallangle = CalTool.GetLineAngle(movestart, moveend);

            // The side is chosen by which face line is closer to cur. With a wall angle of 0 the
            // angle becomes 2π on one side and π on the other, half a turn apart, so the balcony
            // always points away from the wall.
            int uporbottom = 0;
            if (CalTool.GetLengthPtToLine(thewall.getstart1point(), thewall.getend1point(), cur) < CalTool.GetLengthPtToLine(thewall.getstart2point(), thewall.getend2point(), cur))
            {
                uporbottom = 1;//在上面
            }
            else
            {
                uporbottom = 0;//在下面
            }
            if (uporbottom == 0)
            {
                setAngle((float)(2 * Math.PI - wallangle));
            }
            else
            {
                setAngle((float)(Math.PI - wallangle));
            }



            m_balcony.move(cur);
            // Rebuilds the wall-derived points, then lets the wall refresh its openings for the
            // new position.
            lineToBalcony();
            thewall.DoorToPts();
        }

        public override void rotate(PointH center, float angle)
        {
            m_balcony.angle(center, angle);
            m_balconyAngle = m_balcony.getAngle();

            m_insertpoint = cal.Angle(center, angle, m_insertpoint);
            m_center = cal.Angle(center, angle, m_center);

            // BalconyFourPts returns pts itself, which the loop over pts below turns, so this loop
            // runs only for a separate array; otherwise the outline would be turned twice.
            if (BalconyFourPts != null && BalconyFourPts != pts)
            {
                for (int i = 0; i < BalconyFourPts.Count(); i++)
                {
                    var tempa = new PointH(BalconyFourPts[i]);
                    cal.Angle(center, angle, tempa);
                    BalconyFourPts[i].X = tempa.X;
                    BalconyFourPts[i].Y = tempa.Y;
                }
            }
            if (pts != null)
            {
                for (int i = 0; i < pts.Count(); i++)
                {
                    var tempa = new PointH(pts[i]);
                    cal.Angle(center, angle, tempa);
                    pts[i].X = tempa.X;
                    pts[i].Y = tempa.Y;
                }
            }

            // For the arc variants the angles are rebuilt from the new BalconyAngle with the kept
            // deltaangle, and the nine arc points are turned in place. middleR and deltatest stay
            // as init left them, and init is not run again.
            if (m_objname.Contains("弧形带窗阳台") || m_objname.Contains("弧形无窗阳台"))
            {
                HQangle = (float)(-Math.PI / 2) + BalconyAngle;
                HQanglenumber = HQangle * 180 / (float)(Math.PI);
                HQstartangle1 = HQanglenumber -   deltaangle;
                HQendangle1 = HQanglenumber -  deltaangle / 2;
                HQstartangle2 = HQanglenumber +  deltaangle;
                HQendangle2 = HQanglenumber +  deltaangle / 2;
                cal.Angle(center, angle, HQwallcenter);
                cal.Angle(center, angle, HQstart1);
                cal.Angle(center, angle, HQstart2);
                cal.Angle(center, angle, HQend1);
                cal.Angle(center, angle, HQend2);
                cal.Angle(center, angle, HQstart11);
                cal.Angle(center, angle, HQstart21);
                cal.Angle(center, angle, HQend11);
                cal.Angle(center, angle, HQend21);
            }
        }

        public override void scale(float scalex, float scaley)
        {
            // Only the shape is scaled; Balconywidth and BalconyThickness keep their values.
            m_balcony.Scale(scalex, scaley);
        }

        public override void scale(float scale)
        {
            Balcony.Scale(scale);
        }

        /// <summary>
        /// Rebuilds the opening ends, the face points and the outline from the wall and
        /// m_insertpoint. It does nothing without a wall, and nothing when the insert point lies
        /// within 0.01 of the wall's centre start, since no direction can then be taken.
        /// </summary>
        public void lineToBalcony()
        {
            PointH start = new PointH();
            PointH end = new PointH();
            if (m_wall == null)
            {
                return;
            }

            if (m_wall.DWType == 1)
            {//默认的墙是中线起终点
                start = m_wall.getStartpoint();
                end = m_wall.getEndpoint();
            }
            else
            {
                start = new PointH((m_wall.getstart1point().X + m_wall.getstart2point().X) / 2,
                    (m_wall.getstart1point().Y + m_wall.getstart2point().Y) / 2);
                end = new PointH((m_wall.getend1point().X + m_wall.getend2point().X) / 2,
                    (m_wall.getend1point().Y + m_wall.getend2point().Y) / 2);
            }


            PointH s = new PointH();
            PointH e = new PointH();

            float LengthPtToLine = (float)CalTool.GetLineLength(m_insertpoint, start);
            if (LengthPtToLine <= 1e-2)//距离太短
            {
                return;
            }

            // The ends are spread half the width each way along the direction from the wall start
            // to the insert point. Example: start (0,0), insert (2000,0), width 3000 gives L =
            // 2000, m_end (3500,0) and m_start (500,0).
            e.X = m_insertpoint.X + (m_insertpoint.X - start.X) * Balconywidth / (2 * LengthPtToLine);
            e.Y = m_insertpoint.Y + (m_insertpoint.Y - start.Y) * Balconywidth / (2 * LengthPtToLine);
            s.X = m_insertpoint.X - (m_insertpoint.X - start.X) * Balconywidth / (2 * LengthPtToLine);
            s.Y = m_insertpoint.Y - (m_insertpoint.Y - start.Y) * Balconywidth / (2 * LengthPtToLine);
            m_start = s;
            m_end = e;

            //start在中线，直接加宽算出内外线的两个点
            float d = -(m_end.Y - m_start.Y) * m_wall.wallwidth / (m_width * 2);
            float d1 = -(m_end.X - m_start.X) * m_wall.wallwidth / (m_width * 2);
            m_start2.X = m_start.X - d;
            m_start2.Y = m_start.Y + d1;
            m_end2.X = m_end.X - d;
            m_end2.Y = m_end.Y + d1;
            m_start1.X = m_start.X + d;
            m_start1.Y = m_start.Y - d1;
            m_end1.X = m_end.X + d;
            m_end1.Y = m_end.Y - d1;

            PointF closept = new PointF();
            // With the shape centre on the wall line the outline is just the wall opening.
            if (CalTool.GetLengthPtToLine(m_start, m_end, Balcony.Center) == 0)
            {
                pts[0] = m_start1;
                pts[1] = m_end1;
                pts[2] = m_end2;
                pts[3] = m_start2;
            }
            else
            {
                // Otherwise the outline is a rectangle with the opening's length and
                // BalconyThickness depth, centred on this.Center. Example: Center (2000,1000),
                // closest point (2000,0), thickness 1500 gives giveend1 (500,1750) and giveend3
                // (500,250); the order 1, 2, 4, 3 keeps the polygon from crossing.
                float LengthPtToLine1 = CalTool.GetLengthPtToLine(m_start, m_end, this.Center);
                closept = CalTool.GetClosePt(m_start, m_end, this.Center);
                PointF giveend1 = new PointF(
                    this.Center.X + (this.Center.X - closept.X) * this.BalconyThickness / (2 * LengthPtToLine1) + (m_start.X - closept.X),
                    this.Center.Y + (this.Center.Y - closept.Y) * this.BalconyThickness / (2 * LengthPtToLine1) + (m_start.Y - closept.Y));
                PointF giveend2 = new PointF(
                    this.Center.X + (this.Center.X - closept.X) * this.BalconyThickness / (2 * LengthPtToLine1) + (m_end.X - closept.X),
                    this.Center.Y + (this.Center.Y - closept.Y) * this.BalconyThickness / (2 * LengthPtToLine1) + (m_end.Y - closept.Y));
                PointF giveend3 = new PointF(
                    this.Center.X + (closept.X - this.Center.X) * this.BalconyThickness / (2 * LengthPtToLine1) + (m_start.X - closept.X),
                    this.Center.Y + (closept.Y - this.Center.Y) * this.BalconyThickness /( 2 * LengthPtToLine1)  + (m_start.Y - closept.Y));
                PointF giveend4 = new PointF(
                    this.Center.X + (closept.X - this.Center.X) * this.BalconyThickness / (2 * LengthPtToLine1) + (m_end.X - closept.X),
                    this.Center.Y + (closept.Y - this.Center.Y) * this.BalconyThickness / (2 * LengthPtToLine1) + (m_end.Y - closept.Y));
                pts[0] = giveend1;
                pts[1] = giveend2;
                pts[2] = giveend4;
                pts[3] = giveend3;
            }

            if (m_objname == "弧形带窗阳台" || m_objname == "弧形无窗阳台")
            {
                init();
            }
        }

        /// <summary>
        /// Computes the arc circle and all HQ points from the size and the outline. It must run
        /// after pts is built, because it reads pts[2] and pts[3] and extends pts[0] and pts[1].
        /// Without a wall the colours and width come from the "外墙" wall style.
        /// </summary>
        public void init()
        {
            if (m_wall == null)
            {
                systeminfo i2 = m_scene.getsysteminfo();
                wallcolor = i2.getWallStyle("外墙").m_wallcolor;
                linecolor = i2.getWallStyle("外墙").m_linecolor;
                linewidth = i2.getWallStyle("外墙").m_linewidth;
                wallwidth = i2.getWallStyle("外墙").m_Wallwith;
            }
            else
            {
                wallcolor = m_wall.wallcolor;
                linecolor = m_wall.linecolor;
                linewidth = m_wall.linewidth;
                wallwidth = m_wall.wallwidth;
            }

            HQangle = (float)(-Math.PI / 2) + BalconyAngle;

            // Half the width a is the half-chord and h = thickness − wallwidth is the sagitta, so
            // R = (a² + h²)/(2h). Example: a 1500, h 1260 gives R ≈ 1522.9 and deltaangle ≈ 80.1°.
            // When a < h the arc exceeds a half circle, hence 180° − asin. When a = h it is a
            // semicircle with R = h and 90°.
            if (Balconywidth / 2 == BalconyThickness - wallwidth)
            {
                middleR = BalconyThickness - wallwidth;
                deltaangle = 90;
            }
            else if (Balconywidth / 2 > BalconyThickness - wallwidth)
            {
                middleR = (float)((Math.Pow(Balconywidth / 2, 2) + Math.Pow(BalconyThickness - wallwidth, 2)) / (2 * (BalconyThickness - wallwidth)));
                deltaangle = (float)(Math.Asin((double)(Balconywidth / 2) / middleR)) * 180 / (float)(Math.PI);
            }
            else
            {
                middleR = (float)((Math.Pow(Balconywidth / 2, 2) + Math.Pow(BalconyThickness - wallwidth, 2)) / (2 * (BalconyThickness - wallwidth)));
                deltaangle = (float)(Math.PI - Math.Asin((double)(Balconywidth / 2) / middleR)) * 180 / (float)(Math.PI);
            }

            //中心点
            PointH pp = new PointH(
                (pts[2].X + pts[3].X) / 2,
                (pts[2].Y + pts[3].Y) / 2);
            HQwallcenter = new PointH(pp.X - (middleR - BalconyThickness) * (float)(Math.Cos(HQangle)), pp.Y - (middleR - BalconyThickness) * (float)(Math.Sin(HQangle)));
            if (m_wall != null)
            {
                // When that edge matches a wall face length within 0.1, wallwidth is replaced by
                // √(v² + (t + w)²) − √(v² + t²), where t is half the edge and v is the distance
                // from pp to the centre minus the old wallwidth.
                double testline = CalTool.GetLineLength(new PointH(pts[2].X, pts[2].Y), new PointH(pts[3].X, pts[3].Y));
                double wallline = CalTool.GetLineLength(m_wall.getstart1point(), m_wall.getend1point());
                double wallline2 = CalTool.GetLineLength(m_wall.getstart2point(), m_wall.getend2point());
                if (Math.Abs(testline - wallline) < 0.1 || Math.Abs(testline - wallline2) < 0.1)
                {
                    testline = testline / 2;
                    double value = CalTool.GetLineLength(pp, HQwallcenter) - wallwidth;
                    wallwidth = (float)Math.Pow(Math.Pow(value, 2) + Math.Pow((testline + wallwidth), 2), 0.5) - (float)Math.Pow(Math.Pow(value, 2) + Math.Pow((testline), 2), 0.5);
                }
            }
            
            // deltatest is 0 for a semicircle, positive when the arc is less than half a circle
            // and negated when it is more.
            if (Balconywidth / 2 == BalconyThickness - wallwidth)
            {
                deltatest = 0;
            }
            else if (Balconywidth / 2 > BalconyThickness - wallwidth)
            {
                deltatest =(float) (Math.Acos((double)(Balconywidth / 2) / middleR) - Math.Asin(middleR * Math.Sin(Math.Acos(Balconywidth / 2 / middleR)) / (middleR + wallwidth)));
                deltatest = deltatest * 180 / (float)(Math.PI);
            }
            else
            {
                deltatest = (float)(Math.Acos((double)(Balconywidth / 2) / middleR) - Math.Asin(middleR* Math.Sin(Math.Acos( Balconywidth / 2 / middleR)) / (middleR + wallwidth)));
                deltatest = -deltatest * 180 / (float)(Math.PI);
            }


            // Example: BalconyAngle 0 gives HQanglenumber −90. With deltaangle 80 that yields
            // start1 −170, end1 −130, start2 −10 and end2 −50.
            HQanglenumber = HQangle * 180 / (float)(Math.PI);
            HQstartangle1 = HQanglenumber -  deltaangle;
            HQendangle1 = HQanglenumber -  deltaangle / 2;
            HQstartangle2 = HQanglenumber +  deltaangle;
            HQendangle2 = HQanglenumber +  deltaangle / 2;


            // pts[0] and pts[1] are pushed away from pts[3] and pts[2] by wallwidth. For a
            // 1500-long edge with wallwidth 240 the factor is 1740/1500 = 1.16.
            float temppts = (float)CalTool.GetLineLength(new PointH(pts[0].X, pts[0].Y), new PointH(pts[3].X, pts[3].Y));
            pts[0] = new PointF(
                pts[3].X + (pts[0].X - pts[3].X) * (temppts + wallwidth) / temppts,
                pts[3].Y + (pts[0].Y - pts[3].Y) * (temppts + wallwidth) / temppts);
            pts[1] = new PointF(
                pts[2].X + (pts[1].X - pts[2].X) * (temppts + wallwidth) / temppts,
                pts[2].Y + (pts[1].Y - pts[2].Y) * (temppts + wallwidth) / temppts);


            // Inner points lie on radius middleR and outer ones on middleR + wallwidth. The outer
            // start points are shifted by deltatest, while the end points share their inner angle.
            HQstart1 = new PointH(HQwallcenter.X + middleR * (float)Math.Cos(HQstartangle1 * Math.PI / 180),
                HQwallcenter.Y + middleR * (float)Math.Sin(HQstartangle1 * Math.PI / 180));
            HQstart2 = new PointH(HQwallcenter.X + (middleR + wallwidth) * (float)Math.Cos((HQstartangle1 - deltatest) * Math.PI / 180),
                HQwallcenter.Y + (middleR + wallwidth) * (float)Math.Sin((HQstartangle1 - deltatest) * Math.PI / 180));
            HQend1 = new PointH(HQwallcenter.X + middleR * (float)Math.Cos(HQendangle1 * Math.PI / 180),
                HQwallcenter.Y + middleR * (float)Math.Sin(HQendangle1 * Math.PI / 180));
            HQend2 = new PointH(HQwallcenter.X + (middleR + wallwidth) * (float)Math.Cos(HQendangle1 * Math.PI / 180),
                HQwallcenter.Y + (middleR + wallwidth) * (float)Math.Sin(HQendangle1 * Math.PI / 180));

            HQstart11 = new PointH(HQwallcenter.X + middleR * (float)Math.Cos(HQstartangle2 * Math.PI / 180),
                HQwallcenter.Y + middleR * (float)Math.Sin(HQstartangle2 * Math.PI / 180));
            HQstart21 = new PointH(HQwallcenter.X + (middleR + wallwidth) * (float)Math.Cos((HQstartangle2 + deltatest) * Math.PI / 180),
                HQwallcenter.Y + (middleR + wallwidth) * (float)Math.Sin((HQstartangle2 + deltatest) * Math.PI / 180));
            HQend11 = new PointH(HQwallcenter.X + middleR * (float)Math.Cos(HQendangle2 * Math.PI / 180),
                HQwallcenter.Y + middleR * (float)Math.Sin(HQendangle2 * Math.PI / 180));
            HQend21 = new PointH(HQwallcenter.X + (middleR + wallwidth) * (float)Math.Cos(HQendangle2 * Math.PI / 180),
                HQwallcenter.Y + (middleR + wallwidth) * (float)Math.Sin(HQendangle2 * Math.PI / 180));
        }

        public void VALLELIA_Move(PointH newpt, PointH olept)
        {
            // Adds the offset returned by YYF_Move to m_center so the centre follows the shape.
            // The wall-derived points are not rebuilt here.
            PointH tempvalue = m_balcony.YYF_Move(newpt, olept);
            m_center = new PointH(m_center.X + tempvalue.X, m_center.Y + tempvalue.Y);
        }
        public void VALLELIA_Setscale(float W, float H, PointH center)
        {
            // Sizes the shape's body to W×H at center and copies those values into the fields
            // without calling lineToBalcony.
            m_balcony.YYF_SetetBodyRect(W, H, center);
            Balconywidth = W;
            BalconyThickness = H;
            Center = center;
        }

        public override void Delete()
        {
            // Only detaches the balcony from its wall, which must be set.
            getWall().RemoveBalcony(this);
        }
        /// <summary>
        /// Fills the scene's click message for the element bar. Name and ID are overridden by the
        /// Info keys PartsName and PartsNumber when present. The Z angle is given in degrees, e.g.
        /// π/2 becomes 90.
        /// </summary>
        internal void New_GetDetailValue()
        {
            m_scene.New_ClickMessage.optype = ClassName;
            m_scene.New_ClickMessage.N_IsLock = GetIsLock();
            var rect = getRect();
            m_scene.New_ShowEleBar(new PointH(rect.X, rect.Y));
            m_scene.New_ClickMessage.Y_N_Name = objCNname;
            m_scene.New_ClickMessage.Y_N_Pid3D = getObjectID().ToString();
            m_scene.New_ClickMessage.Y_N_Kuan = m_width;
            m_scene.New_ClickMessage.Y_N_Sheng = m_thickness;
            m_scene.New_ClickMessage.Y_N_Gao = m_height;
            m_scene.New_ClickMessage.Y_N_X = m_center.X;
            m_scene.New_ClickMessage.Y_N_Y = m_center.Y;
            m_scene.New_ClickMessage.Y_N_Z = 0;
            m_scene.New_ClickMessage.Y_N_XAng = 0;
            m_scene.New_ClickMessage.Y_N_YAng = 0;
            m_scene.New_ClickMessage.Y_N_ZAng = Convert.ToSingle(BalconyAngle / Math.PI * 180);
            if (N_Info != "")
            {
                if (N_Info_Message.Keys.Contains("PartsName"))
                {
                    m_scene.New_ClickMessage.Y_N_Name = N_Info_Message["PartsName"];
                }
                if (N_Info_Message.Keys.Contains("PartsNumber"))
                {
                    m_scene.New_ClickMessage.Y_N_Pid3D = N_Info_Message["PartsNumber"];
                }
            }
            // The distances run from the wall's start and end points to the insert point, minus
            // half the width. For a wall starting at (0,0), an insert point at (2000,0) and width
            // 3000, leftlength is 500.
            m_scene.New_ClickMessage.leftlength = (float)CalTool.GetLineLength(getWall().getStartpoint().Clone(), insertPt.Clone()) - Balconywidth / 2;
            m_scene.New_ClickMessage.Rightlength = (float)CalTool.GetLineLength(getWall().getEndpoint().Clone(), insertPt.Clone()) - Balconywidth / 2;
            m_scene.New_ClickMessage.Y_OptName = "阳台";
        }
    }
}
