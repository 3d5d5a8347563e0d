/*
 * Places, moves, resizes and edits balconies on walls as a mouse-driven operation. A draw starts
 * in mousemove(object, Point, MOUSE_TYPE), which builds a balcony from its XML skeleton and enters
 * the draw state. Later mouse moves snap it to the nearest wall through dwgmove, and the left
 * button release commits it to the wall and the scene. When idle, a press on an existing balcony
 * starts either a whole-body move or an end resize, and the two dimension lines then let the user
 * type distances to the wall ends. m_cur, m_state, m_flag and m_tempwidth are shared across the
 * handlers, and each finished action calls FinishCreate to hand control back to the general
 * operator; balconies from old data are rebuilt through CreateBalcony, New_CreateBalcony and
 * New_MoveDoor.
 */
using ScenseBase;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYNENORWall;
using CYNENORTextLine;
using CYNENORBaseDWG;
using Forms = System.Windows.Forms;
using CXML_XMLHelper;
using System.IO;
namespace SelbeRio
{
    //阳台操作类

    class BalconyOpreate : BaseOperate
    {
        /// <summary>
        /// Position of the last right button release; Property_Click hit-tests here to find the
        /// balcony the context menu applies to.
        /// </summary>
        private PointH m_mouserightpos = new PointH(0, 0);
        /// <summary>
        /// Width the user asked for, saved when dwgmove shrinks a balcony to fit a short wall.
        /// While drawing, a later move onto a longer wall scales the balcony back to this width. It
        /// is cleared when a draw starts and when a draw ends.
        /// </summary>
        private float m_tempwidth = 0;//窗户宽度参数
        /// <summary>
        /// Balcony being drawn, moved or resized. It is set by NewBalcony, a mouse press or
        /// Property_Click, and cleared after a draw is committed or a balcony is deleted.
        /// </summary>
        private BALCONY m_cur = null;
        private ContextMenuStrip m_CtrcontextMenuwall;
        private ToolStripMenuItem m_CtrDelBalcony;
        private ToolStripMenuItem m_CtrProperty;
        private TextLine m_leftdim = null;//左侧标注尺寸
        private TextLine m_rightdim = null;//右侧标注尺寸
        /// <summary>
        /// Drives the mouse handlers: DRAW while a new balcony follows the cursor, MOVE and
        /// MOVE_Point while an existing one is dragged whole or by an end, and OPERATE when idle.
        /// </summary>
        private BALCONY_CREATE_STATE m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_OPERATE;
        /// <summary>
        /// dwgmove or New_MoveDoor set this to 1 once the balcony is placed on a wall, and it drops
        /// to 0 when no wall is near. On a left release in the draw state, only a value of 1
        /// commits the balcony.
        /// </summary>
        private int m_flag = 0;//阳台是否已吸附到墙体的标识符
        /// <summary>
        /// Cursor position at the last press. MOVE ignores moves that land exactly on it, and
        /// MOVE_Point updates it after each move so repeated events at one point are skipped.
        /// </summary>
        public PointH VALLELIA_Mouse_Down_Point = new PointH();
        /// <summary>
        /// Edit point picked at the press. It is compared with m_cur.startPt and m_cur.endPt to
        /// tell which end is dragged, and re-read after each drag because that end moves.
        /// </summary>
        public PointH VALLELIA_Cur_Point = new PointH();
        /// <summary>
        /// Builds the right-click menu with delete and property items; the MouseUp handler below
        /// shows it.
        /// </summary>
        public override void InitUI()
        {
            m_CtrDelBalcony = new ToolStripMenuItem("删除", null, DelBalcony_Click);
            m_CtrProperty = new ToolStripMenuItem("属性", null, Property_Click);
            m_CtrcontextMenuwall = new ContextMenuStrip();
            m_CtrcontextMenuwall.Items.AddRange(new ToolStripItem[] { m_CtrDelBalcony, m_CtrProperty });
            // A right click handed over by the Operator ends with this operation current.
            m_scene.m_drawpanel.MouseUp += (sender, e) =>
            {
                // The menu opens only while this operation is current, so a right click under
                // another operation leaves it hidden.
                if (e.Button == MouseButtons.Right && m_scene.getcuroperate() == this)
                    m_CtrcontextMenuwall.Show(m_scene.m_drawpanel, e.Location);
            };
        }

        private void DelBalcony_Click(object sender, EventArgs e)
        {
            this.New_DeleteObj();
        }

        /// <summary>
        /// Asks for confirmation, then removes m_cur from the current house and from its wall and
        /// returns to the general operator. Nothing happens when no balcony is selected or the user
        /// cancels.
        /// </summary>
        public override void New_DeleteObj()
        {
            if (m_cur != null)
            {
                //询问是否删除
                if (MessageBox.Show("确定删除阳台?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    m_scene.getcurhouse().delObject(m_cur);//删除根节点中的对象
                    if (m_cur.getWall() != null)
                    {
                        m_cur.getWall().RemoveBalcony(m_cur);
                    }
                    // AddLock and New_UpObjValue test m_cur for null, so clearing it stops them
                    // acting on the deleted balcony.
                    m_cur = null;
                    m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_OPERATE;//置空状态
                    FinishCreate();
                    redraw();
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// 修改阳台属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Property_Click(object sender, EventArgs e)
        {


            // Passing false includes door and window objects in the test, the opposite of the flag
            // used in mousedown.
            Hitinfo blninfo = m_scene.isHit(this.m_mouserightpos, 10.0f, false);
            if (blninfo != null)
            {
                if (blninfo.m_hitstate == HIT_STATE.HIT_BORDER)
                    return;
                DrawObject hitobj = blninfo.m_hitobject;
                if (hitobj.gettype() != Object_Type.TYPE_BALCONY) 
                    return;
                this.m_cur = (BALCONY)hitobj;

                // The old size is kept so the skeleton can be scaled by the ratio the dialog
                // applied. Example: width 1800 changed to 2400 gives xscale 1.333, and an
                // unchanged thickness gives yscale 1.
                float pre_width = m_cur.Balconywidth;
                float pre_thick = m_cur.BalconyThickness;
                m_cur.onProperty();//弹窗
                float now_width = m_cur.Balconywidth;
                float now_thick = m_cur.BalconyThickness;
                float yscale = now_thick / pre_thick;
                float xscale = now_width / pre_width;
                m_cur.scale(xscale, yscale);
                // The length of the side from corner 0 to corner 3 is the divisor that turns the
                // corner 3 to corner 0 vector into a unit direction.
                float CurDoorLeng = (float)CalTool.GetLineLength(new PointH(m_cur.BalconyFourPts[0].X, m_cur.BalconyFourPts[0].Y),
                    new PointH(m_cur.BalconyFourPts[3].X, m_cur.BalconyFourPts[3].Y));
                // Half of what the balcony is thicker than the wall. With thickness 1240 and wall
                // width 240 this is 500, so the center ends 500 from insertPt along the corner 3
                // to corner 0 direction.
                float subsection = (m_cur.BalconyThickness - m_cur.getWall().getwallwidth()) / 2;
                // A zero-length side would divide by zero, so the re-centering is skipped in that
                // case.
                if (CurDoorLeng!=0)
                {
                    PointH EndP = new PointH(m_cur.insertPt.X + (m_cur.BalconyFourPts[0].X - m_cur.BalconyFourPts[3].X) * subsection / CurDoorLeng,
                    m_cur.insertPt.Y + (m_cur.BalconyFourPts[0].Y - m_cur.BalconyFourPts[3].Y) * subsection / CurDoorLeng);
                    m_cur.Move(EndP);
                }
                
                // The outline is rebuilt and the wall updates through DoorToPts only after the
                // move, so both use the final position.
                m_cur.lineToBalcony();
                m_cur.getWall().DoorToPts();
                redraw();

            }
        }
        public BalconyOpreate()
            : base(null, "BalconyOpreate")
        {

        }
        public BalconyOpreate(Scene sc)
            : base(sc, "BalconyOpreate")
        {
            
        }
        /// <summary>
        /// Passes the class name as the second argument, while NewBalcony and New_CreateBalcony
        /// pass the display name and also load and size the skeleton.
        /// </summary>
        public override DrawObject instanceobject()
        {

            BALCONY balcony = new BALCONY(m_scene, "BALCONY");
            return balcony;
        }
        public void redraw()
        {
            if (m_scene != null)
            {
                m_scene.draw();
            }
        }

        /// <summary>
        /// Creates both dimension lines; NewBalcony replaces them whenever a new balcony is
        /// started.
        /// </summary>
        public override void OnBeginOp()
        {
            m_leftdim = new TextLine(m_scene, "尺寸");
            m_rightdim = new TextLine(m_scene, "尺寸");


        }

        public override void OnFinshOp()
        {

        }

        /// <summary>
        /// Starts a draw. The sender carries the skeleton name, which NewBalcony resolves to an XML
        /// file and a standard size. The Point and MOUSE_TYPE arguments are not read.
        /// </summary>
        public override void mousemove(object sender, Point e, MOUSE_TYPE pt)
        {
            string ballconyname = (string)sender;
            m_cur = NewBalcony(ballconyname);
            // A width saved for an earlier balcony does not carry over to the new one.
            m_tempwidth = 0;
            // From here the coordinate overload of mousemove makes the balcony follow the cursor.
            m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_DRAW;
        }

        /// <summary>
        /// Snaps m_cur onto wall w near cur. It fits the width to the wall, clamps the balcony
        /// between the wall ends, pushes it out toward the face nearer the cursor and turns it to
        /// that side. It is also used while dragging an existing balcony, where the saved width is
        /// not restored.
        /// </summary>
        public void dwgmove(Wall w, PointH cur)
        {
            // Restores a width shrunk for an earlier, shorter wall, but not during MOVE, so
            // dragging an existing balcony keeps its current size.
            if (m_tempwidth != 0 && m_state != BALCONY_CREATE_STATE.BALCONY_CREATE_MOVE )
            {
                m_cur.Balconywidth = m_tempwidth;
                m_cur.scale(m_cur.Balconywidth / m_cur.Balcony.BodyRect.Width, m_cur.BalconyThickness / m_cur.Balcony.BodyRect.Height);
            }



            // The shorter of the two wall faces limits how wide the balcony may be.
            float WallLength1 = (float)CalTool.GetLineLength(w.getstart1point(), w.getend1point());
            float WallLength2 = (float)CalTool.GetLineLength(w.getstart2point(), w.getend2point());
            float WallLength = (WallLength1 < WallLength2) ? WallLength1 : WallLength2;
            // A balcony too wide for the wall keeps the asked width in m_tempwidth and uses two
            // thirds of the wall. Example: width 3000 on faces 2400 and 2600 saves 3000 and sets
            // 1600; moving later onto a 4000 wall while drawing restores 3000 through the check
            // above.
            if (m_cur.Balconywidth > WallLength)
            {
                m_tempwidth = m_cur.Balconywidth;
                m_cur.Balconywidth = WallLength * 2 / 3;
                m_cur.scale(m_cur.Balconywidth / m_cur.Balcony.BodyRect.Width, m_cur.BalconyThickness / m_cur.Balcony.BodyRect.Height);
            }

            if (m_cur.Balconywidth > WallLength)
            {
                m_cur.Move(cur);
                m_cur.setAngle(0);
                m_flag = 0;
                return;
            }

            // The dimension lines are shown as temporary objects while the balcony is on a wall.
            m_scene.AddTempObject(m_leftdim);
            m_scene.AddTempObject(m_rightdim);
            PointH m_wallStartPoint = new PointH();//墙体起始点
            PointH m_wallEndPoint = new PointH();//墙体结束点
            // With DWType 1 the wall's own start and end form the center line; otherwise the
            // center line runs between the midpoints of the two faces' start and end corners.
            if (w.DWType == 1)
            {
                m_wallStartPoint = w.getStartpoint();
                m_wallEndPoint = w.getEndpoint();
            }
            else
            {
                m_wallStartPoint = new PointH((w.getstart1point().X + w.getstart2point().X) / 2, (w.getstart1point().Y + w.getstart2point().Y) / 2);
                m_wallEndPoint = new PointH((w.getend1point().X + w.getend2point().X) / 2, (w.getend1point().Y + w.getend2point().Y) / 2);
            }
            WallLength = (float)CalTool.GetLineLength(m_wallStartPoint, m_wallEndPoint);

            // The foot of the cursor on the center line is the default balcony center.
            PointH pt = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, cur, false);
            PointH CurPT = new PointH();//阳台插入点


            //计算阳台插入点
            float Wangle = CalTool.GetLineAngle(m_wallStartPoint, m_wallEndPoint);//墙体旋转角计算

            int iswhat_side = 0;

            //求出偏移量
            PointH wallone1 = CalTool.GetClosePt(w.getstart1point(), w.getend1point(), m_wallStartPoint);
            // wallone1 and wallone2 are the feet of the center-line start on face 1 and face 2, so
            // each vector from m_wallStartPoint points across the wall toward that face.
            PointH wallone2 = CalTool.GetClosePt(w.getstart2point(), w.getend2point(), m_wallStartPoint);
            float offx = 0;
            float offy = 0;
            // The face nearer the cursor decides the side. The vector to that face is scaled by
            // (thickness - wallwidth) / wallwidth. Example: a face 120 from the center line, wall
            // width 240 and thickness 1240 give an offset of 120 * 1000 / 240 = 500, which is half
            // the excess thickness, toward that face.
            if (CalTool.GetLengthPtToLine(w.getstart1point(), w.getend1point(), cur) < CalTool.GetLengthPtToLine(w.getstart2point(), w.getend2point(), cur))
            {
                offx = (wallone1.X - m_wallStartPoint.X) * (m_cur.BalconyThickness - w.wallwidth) / w.wallwidth;
                offy = (wallone1.Y - m_wallStartPoint.Y) * (m_cur.BalconyThickness - w.wallwidth) / w.wallwidth;
                iswhat_side = 1;
            }
            else
            {
                offx = (wallone2.X - m_wallStartPoint.X) * (m_cur.BalconyThickness - w.wallwidth) / w.wallwidth;
                offy = (wallone2.Y - m_wallStartPoint.Y) * (m_cur.BalconyThickness - w.wallwidth) / w.wallwidth;
                iswhat_side = 0;
            }
            // StartPt1 and StartPt2 project the end-side corners of both faces onto the center
            // line, and EndPt1 and EndPt2 project the start-side corners.
            PointH StartPt1 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, w.getend1point());
            PointH StartPt2 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, w.getend2point());
            PointH EndPt1 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, w.getstart1point());
            PointH EndPt2 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, w.getstart2point());

            PointH pt1 = new PointH();
            PointH pt2 = new PointH();
            // pt1 is the end-side projection lying nearer the start, so it is the nearer of the
            // two face ends on that side. pt2 is chosen the same way at the other end.
            if (CalTool.GetLineLength(m_wallStartPoint, StartPt1) < CalTool.GetLineLength(m_wallStartPoint, StartPt2))
            {
                pt1 = StartPt1;
            }
            else
            {
                pt1 = StartPt2;
            }
            if (CalTool.GetLineLength(m_wallEndPoint, EndPt1) < CalTool.GetLineLength(m_wallEndPoint, EndPt2))
            {
                pt2 = EndPt1;
            }
            else
            {
                pt2 = EndPt2;
            }


            // Within half a width of pt1, the center is set half a width from pt1 toward the
            // start, so the balcony edge stops at pt1; pt2 is handled the same way toward the end.
            // Example: width 1800 and a cursor foot 500 from pt1 give a center 900 from pt1.
            // Anywhere else the center stays at the cursor foot.
            if ((float)CalTool.GetLineLength(pt, pt1) <= m_cur.Balconywidth / 2)
            {
                CurPT.X = pt1.X + (m_wallStartPoint.X - m_wallEndPoint.X) * m_cur.Balconywidth / (2 * WallLength);
                CurPT.Y = pt1.Y + (m_wallStartPoint.Y - m_wallEndPoint.Y) * m_cur.Balconywidth / (2 * WallLength);
            }
            else if ((float)CalTool.GetLineLength(pt, pt2) <= m_cur.Balconywidth / 2)
            {
                CurPT.X = pt2.X + (m_wallEndPoint.X - m_wallStartPoint.X) * m_cur.Balconywidth / (2 * WallLength);
                CurPT.Y = pt2.Y + (m_wallEndPoint.Y - m_wallStartPoint.Y) * m_cur.Balconywidth / (2 * WallLength);
            }
            else
            {
                CurPT = pt;
            }
            PointH nPT = new PointH();
            // nPT is the drawn center, pushed off the wall line by the side offset, while insertPt
            // keeps the point on the center line.
            nPT.X = CurPT.X + offx;
            nPT.Y = CurPT.Y + offy;
            //阳台为中点
            m_cur.insertPt = CurPT;
            m_cur.setWall(w);
            m_cur.Move(nPT);

            // BalconyMove records which side of the center line the balcony ended on. It is read
            // from the angle of the line from the foot xPT to nPT: 0 for angles in [0, π) and 1
            // otherwise.
            PointH xPT = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, nPT);
            if (CalTool.GetLineAngle(xPT, nPT) >= 0 && CalTool.GetLineAngle(xPT, nPT) < (float)Math.PI)
            {
                m_cur.BalconyMove = 0;
            }
            else
            {
                m_cur.BalconyMove = 1;
            }
            // Flips the balcony between the two sides: face 2 gives 2π - Wangle and face 1 gives π
            // - Wangle, which differ by π.
            if (iswhat_side == 0)
            {
                m_cur.setAngle(2 * (float)Math.PI - Wangle);
            }
            else
            {
                m_cur.setAngle((float)Math.PI - Wangle);
            }

            m_flag = 1;//旋转角度参数

            // The outline is regenerated for the new placement before the wall updates itself
            // through DoorToPts.
            m_cur.lineToBalcony();
            w.DoorToPts();

        }
        /// <summary>
        /// Handles cursor motion according to m_state; the OPERATE state does nothing here.
        /// </summary>
        public override void mousemove(MOUSE_TYPE mousetype, int x, int y)
        {
            PointH cur = new PointH(x, y);
            if (m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_DRAW)
            {
                if (m_cur == null)
                    return;
                // Temporary objects are rebuilt on every move, so only the current preview and the
                // dimensions dwgmove adds are drawn.
                m_scene.ResetTempObject();
                m_scene.AddTempObject(m_cur);

                PointH e2 = new PointH();
                // Looks for a wall within 1000 units of the cursor. With none, the balcony floats
                // under the cursor unrotated.
                DrawObject o = m_scene.getcurhouse().GetNearObject(cur, ref e2, 1000, Object_Type.TYPE_WALL);
                if (o == null)
                {
                    m_cur.Move(cur);
                    m_cur.setAngle(0);
                    //绘制图形位于矩形中心，重新设置顶点，保证伸缩时仍以矩形中心进行伸缩
                    m_cur.BalconyFourPts[0] = new System.Drawing.PointF(m_cur.Center.X - m_cur.Balconywidth / 2, m_cur.Center.Y - m_cur.BalconyThickness / 2);
                    m_cur.BalconyFourPts[1] = new System.Drawing.PointF(m_cur.Center.X + m_cur.Balconywidth / 2, m_cur.Center.Y - m_cur.BalconyThickness / 2);
                    m_cur.BalconyFourPts[2] = new System.Drawing.PointF(m_cur.Center.X + m_cur.Balconywidth / 2, m_cur.Center.Y + m_cur.BalconyThickness / 2);
                    m_cur.BalconyFourPts[3] = new System.Drawing.PointF(m_cur.Center.X - m_cur.Balconywidth / 2, m_cur.Center.Y + m_cur.BalconyThickness / 2);
                    // Marked as not on a wall, so a release at this point discards the balcony.
                    m_flag = 0;
                    m_cur.init();
                    m_scene.HoldPoint = null;
                }
                else
                {
                    Wall w1 = (Wall)o;
                    dwgmove(w1, cur);
                    // The four corners become snap hold points. A guide runs from the center for
                    // 300 units at the balcony angle less a quarter turn.
                    m_scene.HoldPoint = new List<PointF>();
                    m_scene.HoldPoint.Add(m_cur.getend1point());
                    m_scene.HoldPoint.Add(m_cur.getend2point());
                    m_scene.HoldPoint.Add(m_cur.getstart2point());
                    m_scene.HoldPoint.Add(m_cur.getstart1point());

                    PointH HoldEndPT = CalTool.New_CalPoint_ByAngAndLenth(m_cur.Center, 300, Convert.ToSingle(m_cur.BalconyAngle - (Math.PI / 2)));
                    m_scene.Hold_StartPT = m_cur.Center;
                    m_scene.Hold_EndPT = HoldEndPT;
                }
                redraw();
            }
            else if (m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_MOVE)
            {
                // Only the press position is compared here because this branch never updates it,
                // so only a move that lands back on it is ignored.
                if (VALLELIA_Mouse_Down_Point == cur)
                    return;
                Wall w = m_cur.getWall();
                //鼠标抓住阳台中心点，操作，隐藏显示标注文字
                m_scene.New_ClickMessage.ShowElement = false;
                m_leftdim.m_IsAddTxtLine = false;
                m_rightdim.m_IsAddTxtLine = false;

                // Dragging uses the same wall snapping as drawing, limited to the balcony's own
                // wall. SetDim(false) then refreshes the dimensions without their text boxes.
                dwgmove(w, cur);
                VALLELIA_SetDim(false);
                redraw();
            }
            else if (m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_MOVE_Point)
            {
                if (VALLELIA_Mouse_Down_Point == cur)
                    return;
                // Dragging the end point keeps corner 3 fixed and measures along corner 3 to
                // corner 2. Dragging the start point keeps corner 2 fixed and measures along
                // corner 2 to corner 3.
                PointF[] pt = m_cur.pts;
                if (VALLELIA_Cur_Point == m_cur.endPt)
                {
                    PointH PT2 = new PointH(pt[2].X, pt[2].Y);
                    PointH PT3 = new PointH(pt[3].X, pt[3].Y);
                    PointH PT0 = new PointH(pt[0].X, pt[0].Y);
                    VALLELIA_MoveOnePoint(cur, PT2, PT3, PT0);
                    // Re-read because the resize moved that end, so the next move still matches
                    // it.
                    VALLELIA_Cur_Point = m_cur.endPt;
                }
                else if (VALLELIA_Cur_Point == m_cur.startPt)
                {
                    PointH PT3 = new PointH(pt[3].X, pt[3].Y);
                    PointH PT2 = new PointH(pt[2].X, pt[2].Y);
                    PointH PT1 = new PointH(pt[1].X, pt[1].Y);
                    VALLELIA_MoveOnePoint(cur, PT3, PT2, PT1);
                    VALLELIA_Cur_Point = m_cur.startPt;
                }
                VALLELIA_Mouse_Down_Point = cur;
                redraw();
            }

        }

        /// <summary>
        /// Resizes m_cur from one end. The cursor is projected onto the side through PT3 and PT2,
        /// its distance from PT3 becomes the new width, and the center moves to the midpoint of PT0
        /// and that projection. Widths of 250 or less are refused and nothing changes. Example: PT3
        /// at (0,0), PT2 on the x axis and the cursor at (2000, 80) give width 2000.
        /// </summary>
        private void VALLELIA_MoveOnePoint(PointH cur, PointH PT2, PointH PT3, PointH PT0)
        {
            PointH PT = CalTool.GetClosePt(PT3, PT2, cur);
            double BalconyWidth = CalTool.GetLineLength(PT, PT3);
            float BalconyThickness = m_cur.BalconyThickness;
            if (BalconyWidth <= 250)
            {
                return;
            }
            else
            {

                // In both callers PT0 is the corner opposite the moved corner in the corner order,
                // so this midpoint is the new rectangle center.
                PointH Lenth_MiddlePoint = new PointH((PT0.X + PT.X) / 2, (PT0.Y + PT.Y) / 2);
                m_cur.VALLELIA_Setscale((float)BalconyWidth, BalconyThickness, Lenth_MiddlePoint);
                Wall BalconyWall = m_cur.getWall();
                // insertPt stays on the wall line, at the foot of the new center.
                m_cur.insertPt = CalTool.GetClosePt(BalconyWall.getStartpoint(), BalconyWall.getEndpoint(), Lenth_MiddlePoint);
                m_cur.lineToBalcony();
                m_cur.getWall().DoorToPts();
                VALLELIA_SetDim();
            }
        }
        /// <summary>
        /// A right release only records the point and returns to idle. A left release commits a
        /// drawn balcony, ends a drag, or otherwise clears the highlight.
        /// </summary>
        public override void mouseup(MOUSE_TYPE mousetype, int x, int y)
        {
            PointH cur = new PointH(x, y);
            if (mousetype == MOUSE_TYPE.RIGHT_UP)
            {

                // Saved for Property_Click, which runs from the context menu.
                m_mouserightpos = cur;
                m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_OPERATE;
                return;
            }

            if (mousetype == MOUSE_TYPE.LEFT_UP)
            {
                // Snap hold points are cleared on any left release.
                m_scene.HoldPoint = null;
                if (m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_DRAW)
                {
                    // A finished draw drops any saved width, so the next balcony starts from its
                    // own standard size.
                    m_tempwidth = 0;
                    if (m_flag == 1 && m_cur != null)
                    {
                        // The balcony is linked to its wall first, so the steps below can reach
                        // the wall through getWall.
                        m_cur.getWall().addBalcony(m_cur);
                        //确定阳台插插入位置，重定义视口长度
                        if (m_cur.objCNname == "弧形带窗阳台" || m_cur.objCNname == "弧形无窗阳台")
                        {
                            // For the two names checked above, the balcony is re-centered on the
                            // wall between its end limits, whatever the cursor position was.
                            float bwidth = m_cur.Balconywidth;
                            PointH pt1 = new PointH();
                            PointH pt2 = new PointH();
                            // Of the two start corners projected onto the wall line, pt1 is the
                            // one nearer the wall end. pt1e below is the end-corner projection
                            // nearer the wall start, so together they bound the shorter run of the
                            // wall.
                            PointH pt1p = CalTool.GetClosePt(m_cur.getWall().getStartpoint(), m_cur.getWall().getEndpoint(), m_cur.getWall().getstart2point());
                            PointH pt2s = CalTool.GetClosePt(m_cur.getWall().getStartpoint(), m_cur.getWall().getEndpoint(), m_cur.getWall().getstart1point());
                            if (CalTool.GetLineLength(pt1p, m_cur.getWall().getEndpoint()) < CalTool.GetLineLength(pt2s, m_cur.getWall().getEndpoint()))
                            {
                                pt1 = pt1p;
                            }
                            else
                            {
                                pt1 = pt2s;
                            }
                            PointH pt1e = new PointH();
                            PointH pt1u = CalTool.GetClosePt(m_cur.getWall().getStartpoint(), m_cur.getWall().getEndpoint(), m_cur.getWall().getend2point());
                            PointH pt2o = CalTool.GetClosePt(m_cur.getWall().getStartpoint(), m_cur.getWall().getEndpoint(), m_cur.getWall().getend1point());
                            if (CalTool.GetLineLength(pt1u, m_cur.getWall().getStartpoint()) < CalTool.GetLineLength(pt2o, m_cur.getWall().getStartpoint()))
                            {
                                pt1e = pt1u;//墙体中心线端点
                            }
                            else
                            {
                                pt1e = pt2o;//墙体中心线端点
                            }
                            //墙体中心点
                            PointH pts = new PointH((pt1.X + pt1e.X) / 2, (pt1.Y + pt1e.Y) / 2);
                            // The midpoint is projected onto both faces and averaged again, which
                            // places insertPt halfway between the faces.
                            PointH pt12 = CalTool.GetClosePt(m_cur.getWall().getstart1point(), m_cur.getWall().getend1point(), pts);
                            PointH pt23 = CalTool.GetClosePt(m_cur.getWall().getstart2point(), m_cur.getWall().getend2point(), pts);
                            pts = new PointH((pt12.X + pt23.X) / 2, (pt12.Y + pt23.Y) / 2);
                            //阳台中点
                            m_cur.insertPt = pts.Clone();

                            float bnewwidth = m_cur.Balconywidth;
                            float scaless = bnewwidth / bwidth;
                            m_cur.scale(scaless, 1);
                            // Same offset as in Property_Click: the center moves half the excess
                            // thickness from insertPt along corner 3 to corner 0.
                            float CurDoorLeng = (float)CalTool.GetLineLength(new PointH(m_cur.BalconyFourPts[0].X, m_cur.BalconyFourPts[0].Y),
                               new PointH(m_cur.BalconyFourPts[3].X, m_cur.BalconyFourPts[3].Y));
                            float subsection = (m_cur.BalconyThickness - m_cur.getWall().getwallwidth()) / 2;
                            if (CurDoorLeng != 0)
                            {
                                PointH EndP = new PointH(m_cur.insertPt.X + (m_cur.BalconyFourPts[0].X - m_cur.BalconyFourPts[3].X) * subsection / CurDoorLeng,
                               m_cur.insertPt.Y + (m_cur.BalconyFourPts[0].Y - m_cur.BalconyFourPts[3].Y) * subsection / CurDoorLeng);
                                m_cur.Move(EndP);
                            }
                            m_cur.init();
                        }

                        m_cur.lineToBalcony();
                        // The scene gets the balcony only after the wall link, and the wall
                        // updates last.
                        addBalcony(m_cur);
                        m_cur.getWall().DoorToPts();
                    }
                    else
                    {
                        // Not on a wall: the preview is dropped and nothing is added.
                        m_scene.ResetTempObject();
                    }
                    redraw();

                    // m_cur is cleared after every left release in the draw state, committed or
                    // not, and control returns to the general operator.
                    m_cur = null;
                    m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_OPERATE;//置空状态
                    FinishCreate();
                }
                else
                {
                    // A drag ends here, and the balcony keeps the position set by the last move.
                    if (m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_MOVE || m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_MOVE_Point)
                    {
                        m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_OPERATE;
                        FinishCreate();
                    }
                    else
                    {
                        //バルコニーハイライト消す

                        VALLELIA_SetDim();
                        // SetDim has just repositioned the dimensions, and this reset then clears
                        // every temporary object, those dimensions included.
                        m_scene.ResetTempObject();
                        redraw();
                    }

                }


            }


        }
        /// <summary>
        /// Ignored during a draw. When idle, a press either hands control back when nothing is hit,
        /// or picks the first balcony in the hit chain and starts a drag.
        /// </summary>
        public override void mousedown(MOUSE_TYPE mousetype, int x, int y)
        {
            if (m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_DRAW)
                return;
            if (m_state == BALCONY_CREATE_STATE.BALCONY_CREATE_OPERATE)
            {
                PointH cur = new PointH(x, y);//取出鼠标点击的具体坐标值
                Hitinfo blninfo = m_scene.isHit(cur, 10.0f, true);//true参数表示不判断门窗对象

                if (blninfo == null)
                {
                    m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_OPERATE;
                    FinishCreate();
                    redraw();
                }
                else
                {
                    // Hits form a list through m_next. Non-balcony hits before the first balcony
                    // are recorded on the scene, and the last one recorded is the one that
                    // remains.
                    while (true)
                    {
                        if (blninfo.m_hitobject.gettype() == Object_Type.TYPE_BALCONY)
                        {
                            m_cur = (BALCONY)blninfo.m_hitobject;
                            break;
                        }
                        else
                        {
                            m_scene.m_HItInfo_VALLELIA = blninfo;
                        }
                        blninfo = blninfo.m_next;
                        if (blninfo == null)
                        {
                            break;
                        }
                    }

                    // When the chain holds no balcony, the loop ends with blninfo null and the
                    // press does nothing more.
                    if (m_cur == null || blninfo == null)
                        return;
                    // An edit point starts an end resize, a hit inside the outline starts a whole
                    // move, and any other hit state leaves m_state idle.
                    if (blninfo.m_hitstate == HIT_STATE.HIT_EDIT_POINT)
                    {
                        m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_MOVE_Point;
                        VALLELIA_Cur_Point = blninfo.m_hitpoint;
                        VALLELIA_Mouse_Down_Point = cur;
                        redraw();
                    }
                    else
                    {
                        if (blninfo.m_hitstate == HIT_STATE.HIT_INNERPOLY)
                        {
                            m_state = BALCONY_CREATE_STATE.BALCONY_CREATE_MOVE;

                            m_cur.New_GetDetailValue();
                            // Only balconies with other names get editable dimension text.
                            if (m_cur.objCNname != "弧形带窗阳台" && m_cur.objCNname != "弧形无窗阳台")
                            {
                                VALLELIA_SetDim(true);
                            }
                            redraw();

                            VALLELIA_Mouse_Down_Point = cur;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// 预留尺寸线处理键盘输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void leftshowtxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    double dim = Convert.ToDouble(m_leftdim.showtxt.Text);
                    Wall w = m_cur.getWall();
                    PointH Startpos = new PointH();
                    PointH Endpos = new PointH();
                    // WallDrawType 0 measures along the wall's start and end, and 1 along its
                    // inner start and end. Other values leave both points at their defaults.
                    if (m_scene.m_WallDrawType == 0)
                    {
                        Startpos = w.getStartpoint();
                        Endpos = w.getEndpoint();
                    }
                    else
                    {
                        if (m_scene.m_WallDrawType == 1)
                        {
                            Startpos = w.Get_VALLELIAInStart();
                            Endpos = w.Get_VALLELIAInEnd();
                        }
                    }
                    double len = CalTool.GetLineLength(Startpos, Endpos) - m_cur.Balconywidth;
                    if (dim >= len)
                        dim = len;
                    // Half a width is added because newp is the balcony center, not its edge.
                    dim += m_cur.Balconywidth / 2;
                    float angle = CalTool.GetLineAngle(Startpos, Endpos);
                    double xlen = dim * Math.Cos(angle);
                    double ylen = -dim * Math.Sin(angle);
                    PointH newp = new PointH((float)(Startpos.X + xlen), (float)(Startpos.Y + ylen));
                    // The old insertPt is cloned before it is replaced, so VALLELIA_Move gets both
                    // positions.
                    PointH oldp = m_cur.insertPt.Clone();
                    m_cur.VALLELIA_Move(newp, oldp);
                    m_cur.insertPt = newp;


                    m_cur.lineToBalcony();
                    m_cur.getWall().DoorToPts();
                    VALLELIA_SetDim();
                    redraw();
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("请输入正确的大小");
                }
            }
        }
        /// <summary>
        /// Places the left dimension from the wall start to the balcony start and the right one
        /// from the balcony end to the wall end, then makes them the only temporary objects. With
        /// isshowtext the text boxes become editable; without it they are hidden and focus goes to
        /// the draw panel. Any exception marks m_cur on the scene instead of escaping.
        /// </summary>
        public void VALLELIA_SetDim(bool isshowtext = false)
        {
            try
            {
                Wall w = m_cur.getWall();
                if (w is null) { return; }
                if (m_leftdim is null)
                {
                    m_leftdim = Newdim();
                }

                if (m_rightdim is null)
                {
                    m_rightdim = Newdim();
                }


                PointH BalconyPTStart = m_cur.startPt;
                PointH BalconyPTEnd = m_cur.endPt;

                // WallDrawType 0 dimensions to the wall ends. Otherwise VALLELIA_CalWallMinLength
                // runs first, and the inner start and end are projected onto the wall line.
                if (m_scene.m_WallDrawType == 0)
                {
                    m_leftdim.startPt = w.getStartpoint();
                    m_leftdim.endPt = BalconyPTStart;
                    m_rightdim.startPt = BalconyPTEnd;
                    m_rightdim.endPt = w.getEndpoint();
                }


                else
                {

                    w.VALLELIA_CalWallMinLength();
                    PointH WallStart = w.getStartpoint();
                    PointH WallEnd = w.getEndpoint();
                    PointH WallInStart = w.VALLELIA_InStart.Clone();
                    PointH WallInEnd = w.VALLELIA_InEnd.Clone();
                    PointH WallinPTStart = CalTool.GetClosePt(WallStart, WallEnd, WallInStart);
                    PointH WallinPTEnd = CalTool.GetClosePt(WallStart, WallEnd, WallInEnd);

                    //左右修改标注线点的方向

                    m_leftdim.startPt = WallinPTStart;
                    m_leftdim.endPt = BalconyPTStart;
                    m_rightdim.startPt = BalconyPTEnd;
                    m_rightdim.endPt = WallinPTEnd;
                }
                // Both labels share one anchor, offset by +350 in x and -350 in y from insertPt.
                m_leftdim.positionPt = new PointH(m_cur.insertPt.X + 350, m_cur.insertPt.Y - 350);
                m_rightdim.positionPt = new PointH(m_cur.insertPt.X + 350, m_cur.insertPt.Y - 350);
                m_leftdim.DimSetting();
                m_rightdim.DimSetting();

                if (isshowtext)
                {
                    m_leftdim.m_IsAddTxtLine = true;
                    m_rightdim.m_IsAddTxtLine = true;
                    // Removing the handlers before adding them keeps one subscription each, since
                    // this method runs on every press and removing a handler that was never added
                    // does nothing.
                    m_leftdim.showtxt.KeyDown -= new KeyEventHandler(leftshowtxt_KeyDown);
                    m_rightdim.showtxt.KeyDown -= new KeyEventHandler(rightshowtxt_KeyDown);
                    m_leftdim.showtxt.KeyDown += new KeyEventHandler(leftshowtxt_KeyDown);
                    m_rightdim.showtxt.KeyDown += new KeyEventHandler(rightshowtxt_KeyDown);
                }
                else
                {
                    m_scene.m_drawpanel.Focus();
                    m_leftdim.m_IsAddTxtLine = false;
                    m_rightdim.m_IsAddTxtLine = false;
                    m_leftdim.showtxt.Visible = false;
                    m_rightdim.showtxt.Visible = false;
                }
                // The reset removes the balcony preview and any older temporary objects, leaving
                // only the two dimensions.
                m_scene.ResetTempObject();
                m_scene.AddTempObject(m_leftdim);
                m_scene.AddTempObject(m_rightdim);
            }
            catch (Exception)
            {
                m_scene.New_AddExceptionObject(m_cur);
            }
        }
        /// <summary>
        /// A case-insensitive match on readoldfile rebuilds every balcony held in the scene's old
        /// object data.
        /// </summary>
        public override void ActCommand(string strcommand)
        {
            if (strcommand.ToLower().Contains("readoldfile"))
            {
                List<OldBalconyDT> oldbalconys = m_scene.VALLELIA_OldObjData.Balconys;

                if (oldbalconys.Count > 0)
                {
                    New_ReadOldFile(oldbalconys);
                }
            }
        }
        /// <summary>
        /// Mirror of leftshowtxt_KeyDown measured from the wall end. The typed value is the gap
        /// between the balcony's end edge and the wall end, clamped the same way.
        /// </summary>
        private void rightshowtxt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    double dim = Convert.ToDouble(m_rightdim.showtxt.Text);
                    Wall w = m_cur.getWall();
                    PointH Startpos = new PointH();
                    PointH Endpos = new PointH();
                    if (m_scene.m_WallDrawType == 0)
                    {
                        Startpos = w.getEndpoint();
                        Endpos = w.getStartpoint();
                    }
                    else
                    {
                        if (m_scene.m_WallDrawType == 1)
                        {
                            Startpos = w.Get_VALLELIAInEnd();
                            Endpos = w.Get_VALLELIAInStart();
                        }
                    }
                    double len = CalTool.GetLineLength(Startpos, Endpos) - m_cur.Balconywidth;
                    if (dim >= len)
                        dim = len;
                    dim += m_cur.Balconywidth / 2;
                    float angle = CalTool.GetLineAngle(Startpos, Endpos);
                    double xlen = dim * Math.Cos(angle);
                    double ylen = -dim * Math.Sin(angle);
                    PointH newp = new PointH((float)(Startpos.X + xlen), (float)(Startpos.Y + ylen));
                    PointH oldp = m_cur.insertPt.Clone();
                    m_cur.VALLELIA_Move(newp, oldp);
                    m_cur.insertPt = newp;


                    m_cur.lineToBalcony();
                    m_cur.getWall().DoorToPts();
                    VALLELIA_SetDim();
                    redraw();
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("请输入正确的大小");
                }
            }
        }
        public override void OnkeyDown(int e)
        {
        }
        public override void OnDragDrop(Object sender, DragEventArgs e)
        {
        }
        #region 功能性函数
        public void addBalcony(BALCONY balcony)
        {
            m_scene.addObject(balcony, false);//调用了scense类下的方法，向场景里增加传入参数内的那个balcony
        }

        /// <summary>
        /// Builds a balcony from the skeleton file product\dwg\&lt;name&gt;.xml under the
        /// application path and sizes it from the system's standard size for that name. Both
        /// dimension lines are replaced, so each draw gets fresh ones.
        /// </summary>
        public BALCONY NewBalcony(string balconyname)
        {//new一个balcony实例
            BALCONY balcony = new BALCONY(m_scene, "阳台");
            string name = "阳台" + balcony.getObjectID();
            balcony.setname(name);
            //定义骨架节点路径
            string doorfullname = m_scene.getAppPath() + "\\product\\dwg\\" + balconyname + ".xml";
            balcony.Balcony.LoadXML(doorfullname);
            //将系统配置中对应的标准尺寸配置信息赋给buildstructor
            BuildStruoct buildstructor = m_scene.getsysteminfo().getStructSize(balconyname);
            // m_length feeds both BalconyHeight and BalconyKKheight.
            balcony.Balconywidth = buildstructor.m_witdth;//宽
            balcony.BalconyThickness = buildstructor.m_heigth;//高度
            balcony.BalconyHeight = buildstructor.m_length;//底高
            balcony.BalconyKKheight = buildstructor.m_length;
            balcony.objCNname = balconyname;//属性字符串给名字和标识
            //根据骨架图尺寸给骨架图放大
            balcony.scale(buildstructor.m_witdth / balcony.Balcony.BodyRect.Width, buildstructor.m_heigth / balcony.Balcony.BodyRect.Height);
            // Only the exact name checked here is typed as a common balcony; any other name keeps
            // the default type.
            if (balconyname == "阳台")
            {
                balcony.BalconyType = BALCONY_TYPE.COMMON_BALCONY;
            }

            m_leftdim = Newdim();
            m_rightdim = Newdim();
            return balcony;//将阳台初始化好的对象返回
        }

        /// <summary>
        /// 标注方法
        /// </summary>
        /// <returns></returns>
        public TextLine Newdim()
        {
            // Each dimension gets a unique name built from its object ID.
            TextLine dim = new TextLine(m_scene, "尺寸");
            string name = "尺寸" + dim.getObjectID();
            dim.setname(name);
            return dim;
        }
        /// <summary>
        /// 完成创建
        /// </summary>
        private void FinishCreate()
        {
            m_scene.setcuroperate("Operator");
            m_scene.ActCommand("move");

        }

        /// <summary>
        /// Applies values edited in the scene's click panel to m_cur unless isClose is set. Width,
        /// thickness and height are copied in, the skeleton is scaled by the width and thickness
        /// ratios, and the center moves to half the excess thickness from insertPt.
        /// </summary>
        public override void New_UpObjValue(bool isClose)
        {
            if (isClose)
            {
                return;
            }

            if (m_cur != null && m_cur.ClassName == "BALCONY")
            {

                float pre_width = m_cur.Balconywidth;
                float pre_thick = m_cur.BalconyThickness;

                m_cur.BalconyThickness = m_scene.New_ClickMessage.Y_N_Sheng;
                m_cur.Balconywidth = m_scene.New_ClickMessage.Y_N_Kuan;
                m_cur.BalconyHeight = m_scene.New_ClickMessage.Y_N_Gao;

                float now_width = m_cur.Balconywidth;
                float now_thick = m_cur.BalconyThickness;
                float yscale = now_thick / pre_thick;
                float xscale = now_width / pre_width;
                m_cur.scale(xscale, yscale);


                // Unlike Property_Click, the direction runs from insertPt to the current center,
                // so the balcony stays on its side. Example: thickness 1440 on a 240 wall moves
                // the center to 600 from insertPt. If the center lies on insertPt the move is
                // skipped.
                float CurDoorLeng = (float)CalTool.GetLineLength(m_cur.Center,
                    m_cur.insertPt);
                float subsection = (m_cur.BalconyThickness - m_cur.getWall().getwallwidth()) / 2;
                if (CurDoorLeng != 0)
                {
                    PointH EndP = new PointH(m_cur.insertPt.X + (m_cur.Center.X - m_cur.insertPt.X) * subsection / CurDoorLeng,
                    m_cur.insertPt.Y + (m_cur.Center.Y - m_cur.insertPt.Y) * subsection / CurDoorLeng);
                    m_cur.Move(EndP);
                }

                m_cur.lineToBalcony();
                m_cur.getWall().DoorToPts();
            }
        }

        public void New_ReadOldFile(List<OldBalconyDT> olddata)
        {
            foreach (OldBalconyDT balcony in olddata)
            {
                CreateBalcony(balcony);
            }
        }
        /// <summary>
        /// Rebuilds one stored balcony. It is created only when a wall lies within 1000 units of
        /// its stored center, and skipped when its skeleton file is missing.
        /// </summary>
        public void CreateBalcony(OldBalconyDT balcony)
        {
            PointH basep = CalTool.PointFToPointH(balcony.CenterPT);
            PointH nearp = new PointH();
            //  大判断
            DrawObject o = m_scene.getcurhouse().GetNearObject(basep, ref nearp, 1000, Object_Type.TYPE_WALL);
            if (o != null)
            {
                //  去掉后缀
                string doorname = balcony.BalconyName.TrimEnd('_');
                //  按宽高厚新建
                BALCONY balconyobj = New_CreateBalcony(doorname, balcony.Width, balcony.Length, balcony.Height);
                if (balconyobj != null)
                {
                    //  移动至计算后的位置
                    balconyobj.N_Cx2dName = balcony.ClassName;
                    Wall dowall = (Wall)o;
                    // The stored center is shifted using twice its distance to the nearest wall
                    // point, and New_MoveDoor then snaps it onto that wall.
                    double dis = CalTool.GetLineLength(basep, nearp);
                    PointH movep = CalTool.Get_PointMovePoint(basep, nearp, dis * 2);//指定点沿着指定向量偏移
                    New_MoveDoor(balconyobj, dowall, movep);
                    //  添加入视图中
                    balconyobj.getWall().addBalcony(balconyobj);
                    this.addBalcony(balconyobj);
                }
            }
        }

        /// <summary>
        /// Like NewBalcony, but sized from an explicit width, thickness (length) and height. It
        /// returns null with a message when the skeleton file is missing and does not touch the
        /// dimension lines.
        /// </summary>
        public BALCONY New_CreateBalcony(string balconyname, float width, float length, float height)
        {
            BALCONY balcony = new BALCONY(m_scene, "阳台");
            string name = "阳台" + balcony.getObjectID();
            balcony.setname(name);
            //查找阳台模型图库文件，不存在则返回
            string doorfullname = N_SelectDoorPath(balconyname);
            if (string.IsNullOrWhiteSpace(doorfullname))
            {
                System.Windows.Forms.MessageBox.Show(m_scene.getAppPath() + "\\product\\dwg\\" + balconyname + ".xml" + "  目录下缺少门文件");
                return null;
            }
            //定义骨架节点路径
            balcony.Balcony.LoadXML(doorfullname);
            balcony.Balconywidth = width;
            balcony.BalconyThickness = length;
            balcony.BalconyHeight = height;
            //名称赋值操作
            balcony.objCNname = balconyname;
            //根据传入的参数放大骨架图模型（width为标准宽，length为标准厚）
            balcony.scale(width / balcony.Balcony.BodyRect.Width, length / balcony.Balcony.BodyRect.Height);
            if (balconyname == "阳台")
            {
                balcony.BalconyType = BALCONY_TYPE.COMMON_BALCONY;
            }

            return balcony;
        }
        /// <summary>
        /// 返回阳台模型图库文件路径
        /// </summary>
        /// <param name="doorname"></param>
        /// <returns></returns>
        public string N_SelectDoorPath(string doorname)
        {

            // Returns an empty string when the file is missing, which New_CreateBalcony tests with
            // IsNullOrWhiteSpace.
            string path = m_scene.getAppPath() + "\\product\\dwg\\" + doorname + ".xml";
            if (!File.Exists(path))
            {
                return "";
            }
            return path;
        }

        /// <summary>
        ///  移动指定门
        /// </summary>
        public void New_MoveDoor(BALCONY optObj, Wall OpeWall, PointH CurPt)
        {
            #region 缩放宽度计算
            float WallLength1 = (float)CalTool.GetLineLength(OpeWall.getstart1point(), OpeWall.getend1point());
            float WallLength2 = (float)CalTool.GetLineLength(OpeWall.getstart2point(), OpeWall.getend2point());
            float WallLength = (WallLength1 < WallLength2) ? WallLength1 : WallLength2;
            // A width over the shorter face length drops to two thirds of it, as in dwgmove, but
            // no saved width is restored here.
            if (optObj.Balconywidth > WallLength)
            {
                m_tempwidth = optObj.Balconywidth;
                optObj.Balconywidth = WallLength * 2 / 3;
                optObj.scale(optObj.Balconywidth / optObj.Balcony.BodyRect.Width, optObj.BalconyThickness / optObj.Balcony.BodyRect.Height);
            }

            if (optObj.Balconywidth > WallLength)
            {
                optObj.Move(CurPt);
                optObj.setAngle(0);
                m_flag = 0;
                return;
            }
            #endregion


            PointH m_wallStartPoint = new PointH();//墙体起始点
            PointH m_wallEndPoint = new PointH();//墙体结束点
            if (OpeWall.DWType == 1)
            {
                m_wallStartPoint = OpeWall.getStartpoint();
                m_wallEndPoint = OpeWall.getEndpoint();
            }
            else
            {
                m_wallStartPoint = new PointH((OpeWall.getstart1point().X + OpeWall.getstart2point().X) / 2, (OpeWall.getstart1point().Y + OpeWall.getstart2point().Y) / 2);
                m_wallEndPoint = new PointH((OpeWall.getend1point().X + OpeWall.getend2point().X) / 2, (OpeWall.getend1point().Y + OpeWall.getend2point().Y) / 2);
            }
            WallLength = (float)CalTool.GetLineLength(m_wallStartPoint, m_wallEndPoint);

            PointH pt = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, CurPt, false);
            PointH CurPT = new PointH();//阳台插入点

            //计算阳台插入点
            float Wangle = CalTool.GetLineAngle(m_wallStartPoint, m_wallEndPoint);//墙体旋转角计算

            int iswhat_side = 0;

            //求出偏移量
            PointH wallone1 = CalTool.GetClosePt(OpeWall.getstart1point(), OpeWall.getend1point(), m_wallStartPoint);
            PointH wallone2 = CalTool.GetClosePt(OpeWall.getstart2point(), OpeWall.getend2point(), m_wallStartPoint);
            float offx = 0;
            float offy = 0;
            // The side offset and the clamping below follow the same numbers as the worked
            // examples in dwgmove.
            if (CalTool.GetLengthPtToLine(OpeWall.getstart1point(), OpeWall.getend1point(), CurPt) < CalTool.GetLengthPtToLine(OpeWall.getstart2point(), OpeWall.getend2point(), CurPt))
            {
                offx = (wallone1.X - m_wallStartPoint.X) * (optObj.BalconyThickness - OpeWall.wallwidth) / OpeWall.wallwidth;
                offy = (wallone1.Y - m_wallStartPoint.Y) * (optObj.BalconyThickness - OpeWall.wallwidth) / OpeWall.wallwidth;
                iswhat_side = 1;
            }
            else
            {
                offx = (wallone2.X - m_wallStartPoint.X) * (optObj.BalconyThickness - OpeWall.wallwidth) / OpeWall.wallwidth;
                offy = (wallone2.Y - m_wallStartPoint.Y) * (optObj.BalconyThickness - OpeWall.wallwidth) / OpeWall.wallwidth;
                iswhat_side = 0;
            }
            PointH StartPt1 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, OpeWall.getend1point());
            PointH StartPt2 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, OpeWall.getend2point());
            PointH EndPt1 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, OpeWall.getstart1point());
            PointH EndPt2 = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, OpeWall.getstart2point());

            PointH pt1 = new PointH();
            PointH pt2 = new PointH();
            if (CalTool.GetLineLength(m_wallStartPoint, StartPt1) < CalTool.GetLineLength(m_wallStartPoint, StartPt2))
            {
                pt1 = StartPt1;
            }
            else
            {
                pt1 = StartPt2;
            }
            if (CalTool.GetLineLength(m_wallEndPoint, EndPt1) < CalTool.GetLineLength(m_wallEndPoint, EndPt2))
            {
                pt2 = EndPt1;
            }
            else
            {
                pt2 = EndPt2;
            }


            if ((float)CalTool.GetLineLength(pt, pt1) <= optObj.Balconywidth / 2)
            {
                CurPT.X = pt1.X + (m_wallStartPoint.X - m_wallEndPoint.X) * optObj.Balconywidth / (2 * WallLength);
                CurPT.Y = pt1.Y + (m_wallStartPoint.Y - m_wallEndPoint.Y) * optObj.Balconywidth / (2 * WallLength);
            }
            else if ((float)CalTool.GetLineLength(pt, pt2) <= optObj.Balconywidth / 2)
            {
                CurPT.X = pt2.X + (m_wallEndPoint.X - m_wallStartPoint.X) * optObj.Balconywidth / (2 * WallLength);
                CurPT.Y = pt2.Y + (m_wallEndPoint.Y - m_wallStartPoint.Y) * optObj.Balconywidth / (2 * WallLength);
            }
            else
            {
                CurPT = pt;
            }
            PointH nPT = new PointH();
            nPT.X = CurPT.X + offx;
            nPT.Y = CurPT.Y + offy;

            //阳台为中点
            optObj.insertPt = CurPT;
            optObj.setWall(OpeWall);
            optObj.Move(nPT);

            PointH xPT = CalTool.GetClosePt(m_wallStartPoint, m_wallEndPoint, nPT);
            if (CalTool.GetLineAngle(xPT, nPT) >= 0 && CalTool.GetLineAngle(xPT, nPT) < (float)Math.PI)
            {
                optObj.BalconyMove = 0;
            }
            else
            {
                optObj.BalconyMove = 1;
            }
            if (iswhat_side == 0)
            {
                optObj.setAngle(2 * (float)Math.PI - Wangle);
            }
            else
            {
                optObj.setAngle((float)Math.PI - Wangle);
            }

            m_flag = 1;//旋转角度参数

            optObj.lineToBalcony();
            OpeWall.DoorToPts();
        }
        /// <summary>
        /// Locks or unlocks the selected balcony; with none selected nothing happens.
        /// </summary>
        public override void AddLock(bool isadd)
        {
            if (m_cur != null)
            {
                m_cur.SetLock(isadd);
            }
        }
        #endregion

    }
}
