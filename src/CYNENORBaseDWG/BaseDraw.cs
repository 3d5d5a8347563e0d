/*
 * Holds a template drawing: polylines and a body size read from an XML file, placed by a center,
 * an angle and x/y scale factors. LoadXML must run first to fill the shape. The move, angle and
 * scale methods only change the placement. Draw maps each template point through scale, rotation
 * about the template origin, then translation to the center. Template coordinates are therefore
 * relative to the center.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using ScenseBase;

namespace CYNENORBaseDWG
{
    //模板图：从product\dwg\<名称>.xml读入的图形，以中心、旋转角和缩放放置；模板的-y一侧朝外
    public class BaseDraw
    {
        /// <summary>
        /// Each array is one polyline in template coordinates, parsed from a "pts" attribute such
        /// as "0,0 10,0 10,5".
        /// </summary>
        List<PointF[]> m_lines = new List<PointF[]>();
        /// <summary>
        /// Unscaled template size from the root's width and height attributes; BodyRect and
        /// YYF_SetetBodyRect multiply or divide it by the scale factors.
        /// </summary>
        SizeF m_body = new SizeF(1, 1);
        /// <summary>
        /// Scale factors build up by multiplication in Scale, so Scale(2) twice gives 4.
        /// </summary>
        float m_sx = 1;
        float m_sy = 1;
        float m_angle = 0;
        PointH m_center = new PointH();

        public PointH Center
        {
            get { return m_center; }
        }

        //当前（缩放后）的图形尺寸
        public RectangleF BodyRect
        {
            get
            {
                float w = m_body.Width * m_sx, h = m_body.Height * m_sy;
                return new RectangleF(m_center.X - w / 2, m_center.Y - h / 2, w, h);
            }
        }

        /// <summary>
        /// Returns false only when the file is missing; a bad number or a "pts" entry without a
        /// comma throws from float.Parse or the index. Scale is reset to 1, but angle and center
        /// are kept.
        /// </summary>
        public bool LoadXML(string file)
        {
            if (!File.Exists(file)) return false;
            XmlDocument doc = new XmlDocument();
            using (Stream s = File.OpenRead(file)) doc.Load(s);
            m_body = new SizeF(float.Parse(doc.DocumentElement.GetAttribute("width")), float.Parse(doc.DocumentElement.GetAttribute("height")));
            m_lines = doc.DocumentElement.SelectNodes("line").Cast<XmlElement>().Select(e =>
                e.GetAttribute("pts").Split(' ').Select(p => p.Split(',')).Select(xy => new PointF(float.Parse(xy[0]), float.Parse(xy[1]))).ToArray()).ToList();
            m_sx = m_sy = 1;
            return true;
        }

        public BaseDraw clone()
        {
            // MemberwiseClone shares m_lines and copies the other fields. The center is cloned
            // because cal.Angle changes a PointH in place, and a shared center would move both
            // drawings.
            BaseDraw b = (BaseDraw)MemberwiseClone();
            b.m_center = m_center.Clone();
            return b;
        }

        public void move(PointH center)
        {
            m_center = center.Clone();
        }

        public float getAngle() { return m_angle; }
        public void setAngle(float angle) { m_angle = angle; }
        public void angle(float a) { m_angle += a; }

        /// <summary>
        /// Rotates the center itself about the given point and adds the same angle to the drawing's
        /// own rotation, so the shape turns as a rigid body.
        /// </summary>
        public void angle(PointH center, float a)
        {
            cal.Angle(center, a, m_center);
            m_angle += a;
        }

        public void Scale(float sx, float sy)
        {
            m_sx *= sx;
            m_sy *= sy;
        }

        public void Scale(float s)
        {
            Scale(s, s);
        }

        /// <summary>
        /// Shifts the center by newpt minus oldpt and returns that offset; with old (0,0) and new
        /// (5,3), the center moves by (5,3).
        /// </summary>
        public PointH YYF_Move(PointH newpt, PointH oldpt)
        {
            PointH v = new PointH(newpt.X - oldpt.X, newpt.Y - oldpt.Y);
            m_center = new PointH(m_center.X + v.X, m_center.Y + v.Y);
            return v;
        }

        public PointH YYF_SetetBodyRect(float w, float h, PointH center)
        {
            // Sets the scale so that the scaled body equals w by h; a body 100 wide with w 250
            // gives m_sx 2.5. The return value is the move from the old center to the new one.
            m_sx = w / m_body.Width;
            m_sy = h / m_body.Height;
            PointH v = new PointH(center.X - m_center.X, center.Y - m_center.Y);
            m_center = center.Clone();
            return v;
        }

        public void Draw(Graphics g)
        {
            // Pen width 0 draws one-pixel lines whatever the Graphics transform.
            Pen pen = new Pen(Color.Black, 0);
            foreach (PointF[] line in m_lines)
            {
                g.DrawLines(pen, line.Select(p => (PointF)cal.Angle(new PointH(), m_angle, new PointH(p.X * m_sx, p.Y * m_sy)))
                    .Select(p => new PointF(p.X + m_center.X, p.Y + m_center.Y)).ToArray());
            }
        }
    }
}
