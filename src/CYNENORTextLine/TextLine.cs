/*
 * Draws a length dimension: the distance from startPt to endPt, shown on a line parallel to that
 * segment that passes through positionPt. DimSetting must run after the three points are set,
 * because draw skips everything until the dimension ends exist. The length appears either as
 * painted text or in an editable TextBox on the scene's draw panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScenseBase;

namespace CYNENORTextLine
{
    //尺寸标注：startPt到endPt的长度，标在经过positionPt且与其平行的线上
    public class TextLine : DrawObject
    {
        public PointH startPt = null;
        public PointH endPt = null;
        public PointH positionPt = null;
        public TextBox showtxt = null;//可输入长度的文本框，m_IsAddTxtLine为true时显示
        public bool m_IsAddTxtLine = false;
        /// <summary>
        /// Ends of the dimension line; both stay null until DimSetting runs.
        /// </summary>
        PointH m_dimstart = null;
        PointH m_dimend = null;

        public TextLine(Scene sc, string name)
            : base(sc, name)
        {
            ClassName = "TextLine";
            settype(Object_Type.TYPE_TEXTLINE);
        }

        public float getLength()
        {
            return (float)CalTool.GetLineLength(startPt, endPt);
        }

        //计算标注线位置和文字
        public void DimSetting()
        {
            // The offset from the perpendicular foot to positionPt is added to both ends. With
            // start (0,0), end (100,0) and position (50,30), the foot is (50,0), and the dimension
            // ends become (0,30) and (100,30).
            PointH foot = CalTool.GetClosePt(startPt, endPt, positionPt);
            m_dimstart = cal.CalVectorPoint(foot, positionPt, startPt);
            m_dimend = cal.CalVectorPoint(foot, positionPt, endPt);
            // The TextBox is created once, hidden, and added to the scene's draw panel; later
            // calls only update its text.
            if (showtxt == null)
            {
                showtxt = new TextBox { Width = 60, Visible = false };
                m_scene.m_drawpanel.Controls.Add(showtxt);
            }
            // The length is rounded to a whole number, so 99.6 is shown as 100.
            showtxt.Text = Math.Round(getLength()).ToString();
        }

        public override void draw()
        {
            if (startPt == null || endPt == null || m_dimstart == null) return;
            Graphics g = m_scene.getGraphics();
            Pen pen = new Pen(Color.Green, 0);
            g.DrawLine(pen, startPt, m_dimstart);
            g.DrawLine(pen, endPt, m_dimend);
            g.DrawLine(pen, m_dimstart, m_dimend);
            PointH mid = new PointH((m_dimstart.X + m_dimend.X) / 2, (m_dimstart.Y + m_dimend.Y) / 2);
            if (m_IsAddTxtLine)
            {
                // The TextBox is centered on the midpoint converted to screen pixels, because
                // controls are placed in panel coordinates, not world coordinates.
                Point p = m_scene.WorldToScreen(mid);
                showtxt.Location = new Point(p.X - showtxt.Width / 2, p.Y - showtxt.Height / 2);
                showtxt.Visible = true;
                showtxt.BringToFront();
            }
            else
            {
                // The text is painted at the midpoint through the Graphics, using a 180-pixel
                // font.
                g.DrawString(Math.Round(getLength()).ToString(), new Font(FontFamily.GenericSansSerif, 180, GraphicsUnit.Pixel), Brushes.Green, mid);
            }
        }
    }
}
