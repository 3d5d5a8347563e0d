/*
 * Holds the plan's objects in a House, draws them into an off-screen bitmap and passes mouse input
 * to whichever registered operation is current. Mouse events on m_drawpanel are turned from pixels
 * into world units through m_viewscale and m_viewoffset, then handed to m_curoperate. draw
 * re-renders m_buffer and invalidates the panel, and the Paint handler copies the buffer. Objects
 * draw themselves through getGraphics, which returns a Graphics only while render is running.
 * Operations are found by name for setcuroperate and by object class name for Open, so an
 * operation for a class must be registered before Open or that class's elements load as walls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CYNENORTextLine;
using CYNENORWall;

namespace ScenseBase
{
    //平面视图：保存房屋对象、临时对象和已注册的操作，绘制到m_drawpanel并把鼠标事件交给当前操作
    public class Scene
    {
        public Control m_drawpanel;
        /// <summary>
        /// Copied once from systeminfo in the constructor, so later edits to the configuration
        /// object do not reach it.
        /// </summary>
        public int m_WallDrawType = 0;
        public Hitinfo m_HItInfo_VALLELIA = null;
        /// <summary>
        /// ShowElement is set by New_ShowEleBar and read by draw to decide whether the properties
        /// bar stays visible.
        /// </summary>
        public ClickMessage New_ClickMessage = new ClickMessage();
        public OldObjData VALLELIA_OldObjData = new OldObjData();
        /// <summary>
        /// Entries are only added here, never twice for the same object; this class does not read
        /// the list.
        /// </summary>
        public List<DrawObject> m_exceptionobjects = new List<DrawObject>();
        /// <summary>
        /// Drawn after the house objects so they appear on top. Cleared by ResetTempObject, which
        /// Open also calls, and never written to a file.
        /// </summary>
        public List<DrawObject> m_tempobjects = new List<DrawObject>();
        /// <summary>
        /// When not null, render marks each point with an orange square 120 world units wide and
        /// draws a line from Hold_StartPT to Hold_EndPT.
        /// </summary>
        public List<PointF> HoldPoint = null;
        public PointH Hold_StartPT = new PointH();
        public PointH Hold_EndPT = new PointH();
        public EleBar m_elebar;
        /// <summary>
        /// World units to pixels: 1000 world units span 70 pixels, and world (0,0) lands on pixel
        /// (100,100).
        /// </summary>
        float m_viewscale = 0.07f;
        PointF m_viewoffset = new PointF(100, 100);

        House m_house;
        systeminfo m_systeminfo;
        string m_apppath;
        /// <summary>
        /// Highest object id handed out or reported through UseObjectID; NewObjectID pre-increments
        /// it, so the first id is 1.
        /// </summary>
        long m_maxid = 0;
        /// <summary>
        /// Position waiting to be shown by the next draw, which then resets it to null, so each
        /// request shows the bar once.
        /// </summary>
        PointH m_elebarpos = null;
        /// <summary>
        /// Not null only inside render's using block, so an object's draw that calls getGraphics
        /// outside render gets null.
        /// </summary>
        Graphics m_graphics = null;
        /// <summary>
        /// Back buffer that Paint copies to the panel; render recreates it whenever the client size
        /// changes.
        /// </summary>
        Bitmap m_buffer = null;
        BaseOperate m_curoperate = null;
        Dictionary<string, BaseOperate> m_operates = new Dictionary<string, BaseOperate>();
        Dictionary<string, BaseOperate> m_classoperates = new Dictionary<string, BaseOperate>();

        /// <summary>
        /// The trailing separator is trimmed so that appending "\\product\\system.xml" yields a
        /// single separator. The systeminfo file is opened here, so a missing file makes the
        /// constructor throw.
        /// </summary>
        public Scene(Control drawpanel, string apppath)
        {
            m_drawpanel = drawpanel;
            m_apppath = apppath.TrimEnd('\\', '/');
            m_systeminfo = new systeminfo(m_apppath + "\\product\\system.xml");
            m_WallDrawType = m_systeminfo.m_WallDrawType;
            m_house = new House();
            m_elebar = new EleBar(this);
            m_drawpanel.Paint += (s, e) =>
            {
                // A Paint before any draw renders on demand, so the first paint is never of an
                // absent buffer.
                if (m_buffer == null) render();
                e.Graphics.DrawImage(m_buffer, 0, 0);
            };
            // Resize goes through draw so render replaces the buffer at the new size before the
            // panel repaints.
            m_drawpanel.Resize += (s, e) => draw();
            m_drawpanel.MouseDown += (s, e) => OnMouse(e, MOUSE_TYPE.LEFT_DOWN, MOUSE_TYPE.RIGHT_DOWN);
            m_drawpanel.MouseUp += (s, e) => OnMouse(e, MOUSE_TYPE.LEFT_UP, MOUSE_TYPE.RIGHT_UP);
            m_drawpanel.MouseMove += (s, e) => OnMouse(e, MOUSE_TYPE.MOUSE_MOVE, MOUSE_TYPE.MOUSE_MOVE);
        }

        /// <summary>
        /// Middle-button events and all events with no current operation are dropped. Right-button
        /// events take the right-hand type, every other button the left-hand one, and move events
        /// use MOUSE_MOVE for both. Example: pixel (170,100) becomes world (1000,0), which reaches
        /// the operation as ints truncated toward zero.
        /// </summary>
        void OnMouse(MouseEventArgs e, MOUSE_TYPE left, MOUSE_TYPE right)
        {
            if (m_curoperate == null || e.Button == MouseButtons.Middle) return;
            PointH p = ScreenToWorld(e.Location);
            MOUSE_TYPE t = e.Button == MouseButtons.Right ? right : left;
            if (t == MOUSE_TYPE.LEFT_DOWN || t == MOUSE_TYPE.RIGHT_DOWN) m_curoperate.mousedown(t, (int)p.X, (int)p.Y);
            else if (t == MOUSE_TYPE.MOUSE_MOVE) m_curoperate.mousemove(t, (int)p.X, (int)p.Y);
            else m_curoperate.mouseup(t, (int)p.X, (int)p.Y);
        }

        /// <summary>
        /// Inverse of WorldToScreen: (170 − 100) / 0.07 = 1000.
        /// </summary>
        public PointH ScreenToWorld(Point p)
        {
            return new PointH((p.X - m_viewoffset.X) / m_viewscale, (p.Y - m_viewoffset.Y) / m_viewscale);
        }

        /// <summary>
        /// The int cast truncates toward zero, so a round trip through ScreenToWorld can be off by
        /// up to a pixel.
        /// </summary>
        public Point WorldToScreen(PointH p)
        {
            return new Point((int)(p.X * m_viewscale + m_viewoffset.X), (int)(p.Y * m_viewscale + m_viewoffset.Y));
        }

        public House getcurhouse() { return m_house; }
        public systeminfo getsysteminfo() { return m_systeminfo; }
        public string getAppPath() { return m_apppath; }
        public long NewObjectID() { return ++m_maxid; }
        /// <summary>
        /// Only raises the counter, so after loading an object with id 50, NewObjectID returns at
        /// least 51.
        /// </summary>
        public void UseObjectID(long id) { m_maxid = Math.Max(m_maxid, id); }

        /// <summary>
        /// Linear scan of the house list; returns the first object with that id, or null when none
        /// matches.
        /// </summary>
        public DrawObject GetObjectByID(long id)
        {
            return m_house.m_objects.FirstOrDefault(o => o.getObjectID() == id);
        }

        #region 操作
        //注册操作；classname为由该操作创建的对象类名
        public void RegisterOperate(BaseOperate op, string classname = null)
        {
            op.m_scene = this;
            m_operates[op.m_name] = op;
            if (classname != null) m_classoperates[classname] = op;
            op.InitUI();
        }

        public BaseOperate GetOperate(string name)
        {
            return m_operates.ContainsKey(name) ? m_operates[name] : null;
        }

        public BaseOperate GetOperateByClass(string classname)
        {
            return m_classoperates.ContainsKey(classname) ? m_classoperates[classname] : null;
        }

        public BaseOperate getcuroperate() { return m_curoperate; }

        public void setcuroperate(string name)
        {
            // An unregistered name gives null here.
            BaseOperate op = GetOperate(name);
            if (op == m_curoperate) return;
            // The previous operation is finished before the switch, so its OnFinshOp runs while it
            // is still current and before the new one's OnBeginOp.
            if (m_curoperate != null) m_curoperate.OnFinshOp();
            m_curoperate = op;
            op.OnBeginOp();
        }

        public void ActCommand(string cmd)
        {
            if (m_curoperate != null) m_curoperate.ActCommand(cmd);
        }
        #endregion

        #region 对象
        /// <summary>
        /// Appends to the drawing order, so the new object draws on top and is tested first by
        /// isHit. It neither assigns an id nor clears other selections.
        /// </summary>
        public void addObject(DrawObject obj, bool bSelect)
        {
            m_house.m_objects.Add(obj);
            obj.setSelected(bSelect);
        }

        public void AddTempObject(DrawObject obj)
        {
            if (!m_tempobjects.Contains(obj)) m_tempobjects.Add(obj);
        }

        /// <summary>
        /// TextLine temp objects own a showtxt control on the panel; it is hidden before the list
        /// is dropped, or it would stay on screen with no owner.
        /// </summary>
        public void ResetTempObject()
        {
            foreach (TextLine t in m_tempobjects.OfType<TextLine>())
            {
                if (t.showtxt != null) t.showtxt.Visible = false;
            }
            m_tempobjects.Clear();
        }

        public void New_AddExceptionObject(DrawObject obj)
        {
            if (!m_exceptionobjects.Contains(obj)) m_exceptionobjects.Add(obj);
        }

        public List<DrawObject> getselectobjects()
        {
            // Returns a new list each call, so callers may change selections while walking it.
            return m_house.m_objects.Where(o => o.isSelected()).ToList();
        }

        public void ClearSelect()
        {
            foreach (DrawObject o in m_house.m_objects) o.setSelected(false);
        }

        //返回该点击中的对象链，最上面的对象在前；bAddSelect为true时最上面的对象成为选择集
        public Hitinfo isHit(PointH p, float w, bool bAddSelect)
        {
            Hitinfo head = null, tail = null;
            // The list is walked from its end because render draws in list order, so later objects
            // are painted on top. Each object's Hitinfo is linked through m_next. Example: with
            // [wall, balcony] both hit, the chain is balcony then wall, and with bAddSelect only
            // the balcony is left selected.
            for (int i = m_house.m_objects.Count - 1; i >= 0; i--)
            {
                Hitinfo h = m_house.m_objects[i].isHit(p, w, bAddSelect);
                // An object may return a Hitinfo with no m_hitobject; such results are left out of
                // the chain.
                if (h == null || h.m_hitobject == null) continue;
                if (head == null) head = h; else tail.m_next = h;
                tail = h;
            }
            if (bAddSelect)
            {
                ClearSelect();
                if (head != null) head.m_hitobject.setSelected(true);
            }
            return head;
        }

        //消息在调用之后才填好，属性栏在下一次绘制时显示
        public void New_ShowEleBar(PointH p)
        {
            // draw shows the bar at p only while ShowElement is still true at that time.
            m_elebarpos = p;
            New_ClickMessage.ShowElement = true;
        }
        #endregion

        #region 绘制
        public Graphics getGraphics() { return m_graphics; }

        /// <summary>
        /// Drawing on this Graphics bypasses m_buffer, so it lasts only until the next Paint copies
        /// the buffer over it.
        /// </summary>
        public Graphics getWinGraphics()
        {
            Graphics g = m_drawpanel.CreateGraphics();
            g.Transform = new Matrix(m_viewscale, 0, 0, m_viewscale, m_viewoffset.X, m_viewoffset.Y);
            return g;
        }

        public void draw()
        {
            // When ShowElement is false the bar is hidden. When it is true but no new position is
            // pending, the bar is left as it is.
            if (!New_ClickMessage.ShowElement) m_elebar.Visible = false;
            else if (m_elebarpos != null) m_elebar.ShowMessage(m_elebarpos);
            m_elebarpos = null;
            render();
            // Invalidate only queues a Paint; the buffer rendered on the previous line is what
            // that Paint copies.
            m_drawpanel.Invalidate();
        }

        void render()
        {
            Size sz = m_drawpanel.ClientSize;
            if (m_buffer == null || m_buffer.Size != sz)
            {
                if (m_buffer != null) m_buffer.Dispose();
                // Clamped to 1×1 because Bitmap throws for a zero width or height, which a
                // minimised panel reports.
                m_buffer = new Bitmap(Math.Max(sz.Width, 1), Math.Max(sz.Height, 1));
            }
            using (m_graphics = Graphics.FromImage(m_buffer))
            {
                m_graphics.Clear(Color.White);
                m_graphics.Transform = new Matrix(m_viewscale, 0, 0, m_viewscale, m_viewoffset.X, m_viewoffset.Y);
                // ToList copies are iterated so an object's draw may add or remove objects without
                // breaking the loop.
                foreach (DrawObject o in m_house.m_objects.ToList()) o.draw();
                foreach (DrawObject o in m_tempobjects.ToList()) o.draw();
                if (HoldPoint != null)
                {
                    // A pen width of 0 draws one pixel wide whatever the scale transform is.
                    Pen pen = new Pen(Color.Orange, 0);
                    foreach (PointF p in HoldPoint) m_graphics.DrawRectangle(pen, p.X - 60, p.Y - 60, 120, 120);
                    m_graphics.DrawLine(pen, Hold_StartPT, Hold_EndPT);
                }
            }
            m_graphics = null;
        }
        #endregion

        #region 文件
        //打开平面图：按类名由注册的操作创建对象，其余作为墙；全部读入后再执行init
        public void Open(string file)
        {
            XmlDocument doc = new XmlDocument();
            // Load runs before anything is reset, so a file that cannot be parsed leaves the
            // current plan and temp objects untouched.
            doc.Load(file);
            ResetTempObject();
            m_house = new House();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("object"))
            {
                BaseOperate op = GetOperateByClass(e.GetAttribute("classname"));
                DrawObject obj = op != null ? op.instanceobject() : new Wall(this, "墙");
                // An object whose loadfromxml returns false is dropped silently, and the remaining
                // objects still load.
                if (obj.loadfromxml(e)) m_house.m_objects.Add(obj);
            }
            // init runs only after every element has been read, so any object's init can find
            // objects that appear later in the file. The ToList copy lets init add or remove
            // objects.
            foreach (DrawObject obj in m_house.m_objects.ToList()) obj.ActCommand("init");
            draw();
        }

        //整个平面图的PNG图片，1像素10毫米，由各对象的DrawHouseImage绘制
        public void SaveImage(string file)
        {
            // An empty plan yields a default empty RectangleF at the origin. After the inflation
            // below it becomes 1000×1000, giving a 101×101 image.
            RectangleF r = m_house.m_objects.Select(o => o.getRect()).DefaultIfEmpty().Aggregate(RectangleF.Union);
            r.Inflate(500, 500);
            // At 10 world units per pixel, a union 10240 wide gives (int)(10240 / 10) + 1 = 1025
            // pixels.
            using (Bitmap bmp = new Bitmap((int)(r.Width / 10) + 1, (int)(r.Height / 10) + 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Scaling by 0.1 and shifting by −r.X/10 and −r.Y/10 places the union's top-left
                // corner at pixel (0,0); for example, r.X = −620 shifts by 62 pixels.
                g.Transform = new Matrix(0.1f, 0, 0, 0.1f, -r.X / 10, -r.Y / 10);
                foreach (DrawObject obj in m_house.m_objects) obj.DrawHouseImage(g);
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        public void Save(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("house"));
            // Elements are written in list order, which Open reads back in the same order, so
            // drawing order survives a save. Temp objects are not saved.
            foreach (DrawObject obj in m_house.m_objects) doc.DocumentElement.AppendChild(obj.savetoxml(doc));
            doc.Save(file);
        }
        #endregion
    }

    //当前平面图的对象
    public class House
    {
        /// <summary>
        /// List order is drawing order; isHit tests it in reverse.
        /// </summary>
        public List<DrawObject> m_objects = new List<DrawObject>();

        public void delObject(DrawObject obj)
        {
            // Removes only the first occurrence, and does nothing if the object is absent.
            m_objects.Remove(obj);
        }

        //maxdist内最近的指定类型对象，near为其上的垂足
        public DrawObject GetNearObject(PointH p, ref PointH near, float maxdist, Object_Type type)
        {
            // Because the test is d <= min, a distance exactly equal to maxdist still counts, and
            // on a tie the later object in the list wins. When nothing qualifies, near is left
            // unchanged and null is returned.
            DrawObject ret = null;
            float min = maxdist;
            foreach (DrawObject o in m_objects.Where(o => o.gettype() == type))
            {
                PointH foot = new PointH();
                float d = o.getNearverticalPoint(p, ref foot);
                if (d <= min)
                {
                    min = d;
                    near = foot;
                    ret = o;
                }
            }
            return ret;
        }

        //由father复制出的最后一个对象
        public DrawObject FindCloneByFater(DrawObject father)
        {
            // Returns the most recently added clone of father, or null if none remains in the
            // list.
            return m_objects.LastOrDefault(o => o.m_father == father);
        }
    }
}
