using System.Drawing;
using ScenseBase;

namespace SelbeRio
{
    //通用的选择操作；按在阳台上时交给BalconyOpreate
    class Operator : BaseOperate
    {
        public Operator()
            : base(null, "Operator")
        {
        }

        public override void mousedown(MOUSE_TYPE mousetype, int x, int y)
        {
            Hitinfo hit = m_scene.isHit(new PointH(x, y), 10.0f, false);
            if (hit != null && hit.m_hitobject.gettype() == Object_Type.TYPE_BALCONY)
            {
                m_scene.setcuroperate("BalconyOpreate");
                m_scene.getcuroperate().mousedown(mousetype, x, y);
                return;
            }
            m_scene.ResetTempObject();
            m_scene.New_ClickMessage.ShowElement = false;
            m_scene.isHit(new PointH(x, y), 10.0f, true);
            m_scene.draw();
        }
    }
}
