/*
 * Base types for plan objects and mouse operations. DrawObject carries identity, lock and
 * selection state, shared XML attribute handling, and do-nothing virtual hooks that Wall and other
 * objects override. BaseOperate is the base for the named mouse/command handlers that the Scene
 * switches between with setcuroperate. The Operator and EleBar code call these hooks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ScenseBase
{
    //平面图中所有对象的基类
    public class DrawObject
    {
        public Scene m_scene;
        public string m_name;
        public Graphics m_g;
        public string ClassName = "DrawObject";
        public string N_Cx2dName = "";
        /// <summary>
        /// Set by CopyBase to the object a copy was made from.
        /// </summary>
        public DrawObject m_father = null;//复制来源
        Object_Type m_type = Object_Type.TYPE_NONE;
        long m_id;
        bool m_lock = false;
        bool m_select = false;

        public DrawObject(Scene sc, string name)
        {
            m_scene = sc;
            m_name = name;
            // A new id is taken from the scene; with a null scene it stays 0 until LoadBaseXml
            // sets one.
            if (sc != null) m_id = sc.NewObjectID();
        }

        public long getObjectID() { return m_id; }
        public void settype(Object_Type t) { m_type = t; }
        public Object_Type gettype() { return m_type; }
        public void setname(string name) { m_name = name; }
        public bool isSelected() { return m_select; }
        public void setSelected(bool b) { m_select = b; }
        public bool GetIsLock() { return m_lock; }
        public void SetLock(bool b) { m_lock = b; }

        /// <summary>
        /// Copies name, class name, cx2d name and lock state, and sets this object as the copy's
        /// m_father; id, type and selection are not copied.
        /// </summary>
        public void CopyBase(DrawObject o)
        {
            o.m_name = m_name;
            o.ClassName = ClassName;
            o.N_Cx2dName = N_Cx2dName;
            o.m_lock = m_lock;
            o.m_father = this;
        }

        public void LoadBaseXml(XmlElement e)
        {
            ClassName = e.GetAttribute("classname");
            // The id from the file replaces the one given at construction and is reported to the
            // scene through UseObjectID. A missing or non-numeric id throws.
            m_id = long.Parse(e.GetAttribute("id"));
            m_scene.UseObjectID(m_id);
            m_name = e.GetAttribute("name");
            N_Cx2dName = e.GetAttribute("cx2dname");
            // Only "1" means locked; any other value, or a missing attribute, loads as unlocked.
            m_lock = e.GetAttribute("lock") == "1";
        }

        public void SavetBaseXml(XmlElement e)
        {
            // These attribute names must match the ones LoadBaseXml reads.
            e.SetAttribute("classname", ClassName);
            e.SetAttribute("id", m_id.ToString());
            e.SetAttribute("name", m_name);
            e.SetAttribute("cx2dname", N_Cx2dName);
            e.SetAttribute("lock", m_lock ? "1" : "0");
        }

        /// <summary>
        /// The defaults return nothing useful; Operator treats a null Hitinfo as a miss.
        /// </summary>
        public virtual DrawObject clone() { return null; }
        public virtual void ActCommand(string strcommand) { }
        public virtual bool loadfromxml(XmlNode Module) { return false; }
        public virtual XmlNode savetoxml(XmlDocument outdoc) { return null; }
        public virtual Hitinfo isHit(PointH p, float w = 10, bool bAddSelect = true) { return null; }
        public virtual bool onhitrect(RectangleF selectrec) { return false; }
        /// <summary>
        /// float.MaxValue as the default distance makes an object that does not override this never
        /// count as nearest.
        /// </summary>
        public virtual float getNearverticalPoint(PointH inpoint, ref PointH nearPoint) { return float.MaxValue; }
        public virtual void onProperty() { }
        public virtual void draw() { }
        public virtual void DrawHouseImage(Graphics graph) { }
        public virtual RectangleF getRect() { return RectangleF.Empty; }
        public virtual void Move(PointH center, PointH p) { }
        public virtual void Move(PointH p) { }
        public virtual void rotate(float angle) { }
        public virtual void rotate(PointH center, float angle) { }
        public virtual void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.NONE) { }
        public virtual void scale(float scalex, float scaley) { }
        public virtual void scale(float scale) { }
        public virtual void Delete() { }
    }

    //鼠标操作的基类，由Scene按名称注册
    public class BaseOperate
    {
        public Scene m_scene;
        public string m_name;

        public BaseOperate(Scene sc, string name)
        {
            m_scene = sc;
            m_name = name;
        }

        public virtual void InitUI() { }
        public virtual void OnBeginOp() { }
        public virtual void OnFinshOp() { }
        public virtual DrawObject instanceobject() { return null; }
        public virtual void New_DeleteObj() { }
        /// <summary>
        /// This overload receives a caller-chosen sender; MainForm.StartBalcony uses it to pass the
        /// balcony kind name.
        /// </summary>
        public virtual void mousemove(object sender, Point e, MOUSE_TYPE pt) { }
        public virtual void mousemove(MOUSE_TYPE mousetype, int x, int y) { }
        public virtual void mouseup(MOUSE_TYPE mousetype, int x, int y) { }
        public virtual void mousedown(MOUSE_TYPE mousetype, int x, int y) { }
        public virtual void OnkeyDown(int e) { }
        public virtual void OnDragDrop(Object sender, DragEventArgs e) { }
        public virtual void ActCommand(string strcommand) { }
        /// <summary>
        /// EleBar calls this with false on apply and true on close.
        /// </summary>
        public virtual void New_UpObjValue(bool isClose) { }
        /// <summary>
        /// Called from EleBar's lock checkbox with its new state.
        /// </summary>
        public virtual void AddLock(bool isadd) { }
    }
}
