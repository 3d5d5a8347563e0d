/*
 * Builds the main window: a white panel hosts the Scene, and a menu bar drives it. File items open
 * a dialog and pass the chosen path to Scene.Open, Scene.Save, ImportOldFile or Scene.SaveImage.
 * Edit items switch to the "Operator" operation and send it a command string, while balcony items
 * hand control to "BalconyOpreate" with the balcony kind. A plan path given on the command line is
 * opened once everything is set up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScenseBase;

namespace SelbeRio
{
    //主窗口：平面视图和菜单
    public class MainForm : Form
    {
        public Scene m_scene;

        public MainForm(string planfile)
        {
            Text = "户型图";
            ClientSize = new Size(1000, 720);
            Panel panel = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            MenuStrip menu = new MenuStrip();
            Controls.Add(panel);
            // The menu is added after the fill panel, so it is docked first along the top and the
            // panel fills the rest.
            Controls.Add(menu);
            m_scene = new Scene(panel, AppDomain.CurrentDomain.BaseDirectory);
            m_scene.RegisterOperate(new Operator());
            m_scene.RegisterOperate(new BalconyOpreate(), "BALCONY");
            // "Operator" is the default operation between balcony actions.
            m_scene.setcuroperate("Operator");

            ToolStripMenuItem file = new ToolStripMenuItem("文件");
            file.DropDownItems.Add("打开", null, (s, e) => FileDialog(new OpenFileDialog(), m_scene.Open));
            file.DropDownItems.Add("保存", null, (s, e) => FileDialog(new SaveFileDialog(), m_scene.Save));
            file.DropDownItems.Add("导入旧文件", null, (s, e) => FileDialog(new OpenFileDialog(), ImportOldFile));
            file.DropDownItems.Add("保存图片", null, (s, e) => FileDialog(new SaveFileDialog { DefaultExt = "png" }, m_scene.SaveImage, "PNG (*.png)|*.png"));
            ToolStripMenuItem edit = new ToolStripMenuItem("编辑");
            // Each pair holds the menu text and the command string that Operator.ActCommand tests
            // for.
            foreach (string[] cmd in new[] { new[] { "复制", "copy" }, new[] { "旋转", "rotate" }, new[] { "镜像", "mirror" }, new[] { "删除", "delete" } })
            {
                edit.DropDownItems.Add(cmd[0], null, (s, e) => Edit(cmd[1]));
            }
            ToolStripMenuItem balcony = new ToolStripMenuItem("阳台");
            foreach (string kind in new[] { "阳台", "弧形带窗阳台", "弧形无窗阳台" })
            {
                balcony.DropDownItems.Add(kind, null, (s, e) => StartBalcony(kind));
            }
            menu.Items.AddRange(new ToolStripItem[] { file, edit, balcony });
            if (planfile != null) m_scene.Open(planfile);
        }

        /// <summary>
        /// The action runs only when the dialog returns OK; the filter defaults to XML plan files.
        /// </summary>
        void FileDialog(FileDialog dlg, Action<string> act, string filter = "平面图 (*.xml)|*.xml")
        {
            dlg.Filter = filter;
            if (dlg.ShowDialog(this) == DialogResult.OK) act(dlg.FileName);
        }

        //编辑选中的墙和墙上的阳台：copy、rotate、mirror、delete
        public void Edit(string cmd)
        {
            // Switching first makes sure the command reaches Operator even while a balcony
            // operation is current.
            m_scene.setcuroperate("Operator");
            m_scene.ActCommand(cmd);
        }

        //读入旧文件的阳台，交给BalconyOpreate放到最近的墙上
        public void ImportOldFile(string file)
        {
            m_scene.VALLELIA_OldObjData.Read(file);
            // The old-file data has to be read into the scene before "readoldfile" runs, and
            // Operator is restored afterwards so normal mouse handling continues.
            m_scene.setcuroperate("BalconyOpreate");
            m_scene.ActCommand("readoldfile");
            m_scene.setcuroperate("Operator");
            m_scene.draw();
        }

        //放置阳台：交给BalconyOpreate，以阳台种类名作为sender
        public void StartBalcony(string kind)
        {
            m_scene.setcuroperate("BalconyOpreate");
            // The kind name is passed as the sender of the sender-taking mousemove overload, with
            // an empty point; BalconyOpreate stays the current operation afterwards.
            m_scene.getcuroperate().mousemove(kind, Point.Empty, MOUSE_TYPE.MOUSE_MOVE);
        }
    }

    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The first command-line argument, if there is one, is the plan file to open.
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
