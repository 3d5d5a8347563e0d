/*
 * Reads the configuration file: the root's walldrawtype, named struct sizes and named wall styles.
 * In OldObjData it also reads balcony records from an older file layout. All values are parsed
 * when the file is read, so a missing or malformed numeric attribute throws instead of falling
 * back to a default. Unknown names are handled differently by the two lookups: getStructSize gives
 * an all-zero BuildStruoct, while getWallStyle throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ScenseBase
{
    /// <summary>
    /// Size record for one named struct; getStructSize returns a fresh instance with all three
    /// fields zero for names the file does not define.
    /// </summary>
    public class BuildStruoct
    {
        public float m_witdth = 0;//宽
        public float m_heigth = 0;//厚
        public float m_length = 0;//底高
    }

    /// <summary>
    /// Colours and widths for one named wall style, filled from the wallstyle element of the same
    /// name.
    /// </summary>
    public class WallStyle
    {
        public Color m_wallcolor;
        public Color m_linecolor;
        public float m_linewidth;
        public float m_Wallwith;
    }

    //product\system.xml中的系统配置
    public class systeminfo
    {
        /// <summary>
        /// Required: int.Parse throws when the root has no walldrawtype attribute, because
        /// GetAttribute then returns an empty string.
        /// </summary>
        public int m_WallDrawType = 0;
        Dictionary<string, BuildStruoct> m_structs = new Dictionary<string, BuildStruoct>();
        Dictionary<string, WallStyle> m_wallstyles = new Dictionary<string, WallStyle>();

        public systeminfo(string file)
        {
            XmlDocument doc = new XmlDocument();
            using (Stream s = File.OpenRead(file)) doc.Load(s);
            m_WallDrawType = int.Parse(doc.DocumentElement.GetAttribute("walldrawtype"));
            // A later element with a name already seen replaces the earlier one. float.Parse uses
            // the current culture, so the decimal separator written in the file must match it.
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("struct"))
            {
                m_structs[e.GetAttribute("name")] = new BuildStruoct
                {
                    m_witdth = float.Parse(e.GetAttribute("width")),
                    m_heigth = float.Parse(e.GetAttribute("height")),
                    m_length = float.Parse(e.GetAttribute("length"))
                };
            }
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("wallstyle"))
            {
                m_wallstyles[e.GetAttribute("name")] = new WallStyle
                {
                    m_wallcolor = ColorTranslator.FromHtml(e.GetAttribute("wallcolor")),
                    m_linecolor = ColorTranslator.FromHtml(e.GetAttribute("linecolor")),
                    m_linewidth = float.Parse(e.GetAttribute("linewidth")),
                    m_Wallwith = float.Parse(e.GetAttribute("width"))
                };
            }
        }

        public BuildStruoct getStructSize(string name)
        {
            // A new zeroed object is returned on every miss, so changing it never affects the
            // stored table.
            return m_structs.ContainsKey(name) ? m_structs[name] : new BuildStruoct();
        }

        public WallStyle getWallStyle(string name)
        {
            // Unlike getStructSize, a name missing from the file throws KeyNotFoundException.
            return m_wallstyles[name];
        }
    }

    //属性栏显示和修改的对象信息
    public class ClickMessage
    {
        public string optype = "";
        public bool N_IsLock = false;
        public bool ShowElement = false;
        public string Y_N_Name = "";
        public string Y_N_Pid3D = "";
        public string Y_OptName = "";
        /// <summary>
        /// Width, thickness and height shown in the properties bar.
        /// </summary>
        public float Y_N_Kuan, Y_N_Sheng, Y_N_Gao;
        public float Y_N_X, Y_N_Y, Y_N_Z, Y_N_XAng, Y_N_YAng, Y_N_ZAng;
        /// <summary>
        /// Distances from the object's ends to the ends of its wall, as shown in the bar's left and
        /// right fields.
        /// </summary>
        public float leftlength, Rightlength;
    }

    //旧文件中的阳台
    public class OldBalconyDT
    {
        public PointF CenterPT;
        public string BalconyName = "";
        public string ClassName = "";
        public float Width, Length, Height;
    }

    public class OldObjData
    {
        /// <summary>
        /// Replaced, not appended to, by each Read.
        /// </summary>
        public List<OldBalconyDT> Balconys = new List<OldBalconyDT>();

        //旧文件：每个阳台一个balcony元素（name带后缀_、class、center "x,y"、width、length、height）
        public void Read(string file)
        {
            XmlDocument doc = new XmlDocument();
            using (Stream s = File.OpenRead(file)) doc.Load(s);
            // The list is cleared before parsing, so a bad attribute partway through leaves only
            // the records read before it.
            Balconys.Clear();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("balcony"))
            {
                Balconys.Add(new OldBalconyDT
                {
                    BalconyName = e.GetAttribute("name"),
                    ClassName = e.GetAttribute("class"),
                    CenterPT = PointTool.getPoint("center", e, ','),
                    Width = float.Parse(e.GetAttribute("width")),
                    Length = float.Parse(e.GetAttribute("length")),
                    Height = float.Parse(e.GetAttribute("height"))
                });
            }
        }
    }
}
