/*
 * Handles the default mouse and edit behavior. A press on a balcony hands the event to
 * BalconyOpreate. A press on empty space starts a box selection that mouseup resolves, and a press
 * on an already selected object starts a drag that moves the selected walls and their balconies.
 * ActCommand applies copy, rotate, mirror and delete to the selected walls and the balconies on
 * them. Each path that changes geometry ends with DoorToPts, so balconies follow their walls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYNENORWall;
using ScenseBase;

namespace SelbeRio
{
    //通用的选择操作：单击选择，空白处拖框选择，拖动选中的墙连同墙上的阳台；按在阳台上时交给BalconyOpreate
    class Operator : BaseOperate
    {
        PointH m_dragpoint = null;//拖动选中墙时上一个鼠标点
        PointH m_boxstart = null;//框选的起点

        public Operator()
            : base(null, "Operator")
        {
        }

        public override void ActCommand(string strcommand)
        {
            // Any command cancels a drag or box in progress.
            m_dragpoint = m_boxstart = null;
            List<DrawObject> selection = m_scene.getselectobjects();
            List<Wall> walls = selection.OfType<Wall>().ToList();
            List<BALCONY> balconys = walls.SelectMany(w => w.getBalconys()).ToList();
            // Only selected walls take part in copy, rotate and mirror, each together with all of
            // its balconies; a balcony selected on its own is left out.
            List<DrawObject> objs = walls.Cast<DrawObject>().Concat(balconys).ToList();
            if (strcommand == "copy")
            {
                m_scene.ClearSelect();
                foreach (DrawObject o in objs) m_scene.addObject(o.clone(), true);
            }
            else if ((strcommand == "rotate" || strcommand == "mirror") && objs.Count > 0)
            {
                // The turn center is the middle of the union of the bounding boxes. For boxes
                // (0,0,100,10) and (0,50,10,100), the union is (0,0,100,150) and the center is
                // (50,75).
                RectangleF r = objs.Select(o => o.getRect()).Aggregate(RectangleF.Union);
                PointH center = new PointH(r.X + r.Width / 2, r.Y + r.Height / 2);
                foreach (DrawObject o in objs)
                {
                    // Rotation is a quarter turn, π/2 radians; mirroring flips left to right about
                    // the same center.
                    if (strcommand == "rotate") o.rotate(center, (float)(Math.PI / 2));
                    else o.mirror(center, Mirror_Type.LEFT_RIGHT);
                }
            }
            else if (strcommand == "delete")
            {
                foreach (DrawObject o in selection)
                {
                    // Delete acts on every selected object, not only walls; Wall.Delete also
                    // removes the wall's balconies.
                    m_scene.getcurhouse().delObject(o);
                    o.Delete();
                }
                // Walls that held deleted balconies are added, so their remaining balconies are
                // re-placed by DoorToPts below.
                walls.AddRange(selection.OfType<BALCONY>().Select(b => b.getWall()));
            }
            else
            {
                // Unknown commands return without redrawing.
                return;
            }
            foreach (Wall w in walls) w.DoorToPts();
            m_scene.ResetTempObject();
            m_scene.draw();
        }

        public override void mousedown(MOUSE_TYPE mousetype, int x, int y)
        {
            PointH cur = new PointH(x, y);
            // The first hit test passes false, so it finds the object without changing the
            // selection.
            Hitinfo hit = m_scene.isHit(cur, 10.0f, false);
            if (hit != null && hit.m_hitobject.gettype() == Object_Type.TYPE_BALCONY)
            {
                m_scene.setcuroperate("BalconyOpreate");
                m_scene.getcuroperate().mousedown(mousetype, x, y);
                return;
            }
            m_scene.ResetTempObject();
            m_scene.New_ClickMessage.ShowElement = false;
            if (mousetype == MOUSE_TYPE.LEFT_DOWN)
            {
                // A left press on empty space starts a box; a left press on a selected object
                // starts a drag.
                if (hit == null) m_boxstart = cur;
                else if (hit.m_hitobject.isSelected()) m_dragpoint = cur;
            }
            // Selection is updated only when the press is not on an already selected object, so
            // dragging a multi-selection keeps it intact.
            if (hit == null || !hit.m_hitobject.isSelected()) m_scene.isHit(cur, 10.0f, true);
            m_scene.draw();
        }

        public override void mousemove(MOUSE_TYPE mousetype, int x, int y)
        {
            if (m_dragpoint == null) return;
            PointH cur = new PointH(x, y);
            List<Wall> walls = m_scene.getselectobjects().OfType<Wall>().ToList();
            // All walls are moved before any balcony is re-placed.
            foreach (Wall w in walls) w.Move(m_dragpoint, cur);
            foreach (Wall w in walls)
            {
                foreach (BALCONY b in w.getBalconys()) b.Move(m_dragpoint, cur);
                w.DoorToPts();
            }
            // Storing the current point makes each move apply only the change since the last
            // event; dragging from (100,100) to (110,105) moves everything by (10,5).
            m_dragpoint = cur;
            m_scene.draw();
        }

        public override void mouseup(MOUSE_TYPE mousetype, int x, int y)
        {
            if (m_boxstart != null)
            {
                // The corners are normalised, so a box dragged in any direction gives the same
                // rectangle.
                RectangleF rect = RectangleF.FromLTRB(Math.Min(m_boxstart.X, x), Math.Min(m_boxstart.Y, y), Math.Max(m_boxstart.X, x), Math.Max(m_boxstart.Y, y));
                // Every object in the house gets its selection set from the box test, so the
                // earlier selection is replaced.
                foreach (DrawObject o in m_scene.getcurhouse().m_objects) o.setSelected(o.onhitrect(rect));
                m_scene.draw();
            }
            m_dragpoint = m_boxstart = null;
        }
    }
}
