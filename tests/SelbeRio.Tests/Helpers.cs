/*
 * Opens the bundled plan in a shown MainForm and gives tests ways to drive it. Down, MoveTo and Up
 * pass world coordinates straight to the scene's current operation, while Click converts to screen
 * coordinates and calls the draw panel's protected mouse handlers through reflection. Place
 * combines the menu command with a move and release, and returns whichever balcony is new. OnModal
 * polls for a modal form so that a test can answer a dialog that blocks the call which opened it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CYNENORTextLine;
using CYNENORWall;
using ScenseBase;
using SelbeRio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//打开附带的平面图，并像视图一样把鼠标事件交给当前操作（世界坐标）
public class PlanFixture : IDisposable
{
    public MainForm Form;
    public Scene Scene;

    public PlanFixture()
    {
        // The plan is read from a "product" folder under the test assembly's base directory.
        Form = new MainForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "product", "plan.xml"));
        Scene = Form.m_scene;
        Form.Show();
    }

    public void Dispose()
    {
        Form.Dispose();
    }

    public Wall Wall(long id)
    {
        return (Wall)Scene.GetObjectByID(id);
    }

    public BALCONY[] Balconys()
    {
        return Scene.getcurhouse().m_objects.OfType<BALCONY>().ToArray();
    }

    /// <summary>
    /// Coordinates are truncated to int before reaching the operation, so 2999.9 arrives as 2999.
    /// </summary>
    public void Down(float x, float y, MOUSE_TYPE t = MOUSE_TYPE.LEFT_DOWN) { Scene.getcuroperate().mousedown(t, (int)x, (int)y); }
    public void MoveTo(float x, float y) { Scene.getcuroperate().mousemove(MOUSE_TYPE.MOUSE_MOVE, (int)x, (int)y); }
    public void Up(float x, float y, MOUSE_TYPE t = MOUSE_TYPE.LEFT_UP) { Scene.getcuroperate().mouseup(t, (int)x, (int)y); }

    //在视图上单击（屏幕事件经Scene交给当前操作）
    public void Click(MouseButtons button, float x, float y)
    {
        Point pt = Scene.WorldToScreen(new PointH(x, y));
        MouseEventArgs e = new MouseEventArgs(button, 1, pt.X, pt.Y, 0);
        // Mouse-down and then mouse-up are raised with the same arguments; reflection is needed
        // because these handlers are protected on Control.
        foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
            typeof(Control).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Scene.m_drawpanel, new object[] { e });
    }

    public static T Field<T>(object o, string name)
    {
        // If no such instance field exists, GetField returns null and the call throws
        // NullReferenceException.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    public void Drag(float x0, float y0, float x1, float y1)
    {
        Down(x0, y0);
        MoveTo(x1, y1);
        Up(x1, y1);
    }

    //从菜单选择阳台种类，移到(x, y)并单击；返回新放置的阳台
    public BALCONY Place(string kind, float x, float y)
    {
        BALCONY[] before = Balconys();
        Form.StartBalcony(kind);
        MoveTo(x, y);
        // Only a move and a mouse-up follow the menu command; no mouse-down is sent.
        Up(x, y);
        // Returns null when nothing new was placed, and throws if more than one balcony appeared.
        return Balconys().Except(before).SingleOrDefault();
    }

    public TextLine[] Dims()
    {
        return Scene.m_tempobjects.OfType<TextLine>().ToArray();
    }

    //在文本框中输入并按回车
    public static void Type(TextBox box, string text)
    {
        box.Text = text;
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
    }

    //下一个模态窗口出现时执行act（如回答消息框）
    public static void OnModal(Action<Form> act)
    {
        // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
        // dialog's message loop.
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
            if (f == null) return;
            // The timer is stopped before act so that the callback runs only once.
            t.Stop();
            act(f);
        };
        t.Start();
    }

    public static void Close(Form f, DialogResult r)
    {
        // Setting DialogResult on a modal form closes it.
        f.DialogResult = r;
    }

    //以世界坐标(x, y)为中心、0.1倍绘制对象，返回该点附近的图
    public static Bitmap Render(DrawObject o, float x, float y)
    {
        Bitmap bmp = new Bitmap(100, 100);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            // World (x, y) maps to pixel (50, 50). For x=3000 the offset is -250, so world x 3500
            // lands at pixel 100; the image covers ±500 world units around the point.
            g.Transform = new Matrix(0.1f, 0, 0, 0.1f, 50 - 0.1f * x, 50 - 0.1f * y);
            o.DrawHouseImage(g);
        }
        return bmp;
    }
}
