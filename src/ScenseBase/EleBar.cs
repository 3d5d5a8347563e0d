/*
 * Shows the element property bar on the scene's draw panel. ShowMessage copies the scene's current
 * ClickMessage into the controls and places the bar above a world point. Apply writes the three
 * edited sizes back into the message, then asks the operation registered under the message's
 * optype to update the object. Close and lock also go through that operation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScenseBase
{
    //属性栏：显示Scene.New_ClickMessage；应用、关闭和锁定交给消息的optype注册的操作
    public class EleBar : FlowLayoutPanel
    {
        public Label m_name = new Label { AutoSize = true };
        public Label m_number = new Label { AutoSize = true };
        /// <summary>
        /// The width, thickness and height fields, matching the labels placed before them.
        /// </summary>
        public TextBox m_kuan = new TextBox { Width = 50 };
        public TextBox m_sheng = new TextBox { Width = 50 };
        public TextBox m_gao = new TextBox { Width = 50 };
        public Label m_left = new Label { AutoSize = true };
        public Label m_right = new Label { AutoSize = true };
        public CheckBox m_lock = new CheckBox { Text = "锁定", AutoSize = true };
        public Button m_apply = new Button { Text = "应用" };
        public Button m_close = new Button { Text = "关闭" };
        Scene m_scene;
        /// <summary>
        /// Stays true while ShowMessage fills the controls, so setting the lock checkbox there does
        /// not call AddLock.
        /// </summary>
        bool m_filling = false;

        public EleBar(Scene sc)
        {
            m_scene = sc;
            WrapContents = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Control;
            Visible = false;
            Controls.AddRange(new Control[] { m_name, m_number, new Label { Text = "宽", AutoSize = true }, m_kuan, new Label { Text = "厚", AutoSize = true }, m_sheng,
                new Label { Text = "高", AutoSize = true }, m_gao, m_left, m_right, m_lock, m_apply, m_close });
            m_apply.Click += (s, e) =>
            {
                ClickMessage msg = m_scene.New_ClickMessage;
                // float.Parse throws on empty or non-numeric text, which stops the update before
                // New_UpObjValue.
                msg.Y_N_Kuan = float.Parse(m_kuan.Text);
                msg.Y_N_Sheng = float.Parse(m_sheng.Text);
                msg.Y_N_Gao = float.Parse(m_gao.Text);
                Operate().New_UpObjValue(false);
                m_scene.draw();
            };
            m_close.Click += (s, e) =>
            {
                m_scene.New_ClickMessage.ShowElement = false;
                Visible = false;
                Operate().New_UpObjValue(true);
            };
            m_lock.CheckedChanged += (s, e) =>
            {
                if (!m_filling) Operate().AddLock(m_lock.Checked);
            };
            sc.m_drawpanel.Controls.Add(this);
        }

        BaseOperate Operate()
        {
            // The operation is looked up on every click, so the bar talks to whichever operation
            // last filled the message.
            return m_scene.GetOperateByClass(m_scene.New_ClickMessage.optype);
        }

        //在p上方显示消息中的值
        public void ShowMessage(PointH p)
        {
            ClickMessage msg = m_scene.New_ClickMessage;
            m_filling = true;
            m_name.Text = "名称: " + msg.Y_N_Name;
            m_number.Text = "编号: " + msg.Y_N_Pid3D;
            m_kuan.Text = msg.Y_N_Kuan.ToString();
            m_sheng.Text = msg.Y_N_Sheng.ToString();
            m_gao.Text = msg.Y_N_Gao.ToString();
            m_left.Text = "左距: " + Math.Round(msg.leftlength);
            m_right.Text = "右距: " + Math.Round(msg.Rightlength);
            m_lock.Checked = msg.N_IsLock;
            m_filling = false;
            Visible = true;
            Point pt = m_scene.WorldToScreen(p);
            // The bar sits 4 pixels above the point and is clamped inside the panel. With the
            // point at x 950, a panel 1000 wide and a bar 300 wide, the bar goes to x 700; y never
            // goes below 0.
            Location = new Point(Math.Max(0, Math.Min(pt.X, Parent.ClientSize.Width - Width)), Math.Max(0, pt.Y - Height - 4));
            BringToFront();
        }
    }
}
