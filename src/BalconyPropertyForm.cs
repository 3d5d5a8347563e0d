/*
 * A WinForms dialog that edits one balcony set into a wall: its width, thickness, height and
 * opening height, and its distance from either end of that wall. The caller passes the balcony and
 * scene through setbalcony before the form is shown, because the Load handler reads the wall
 * geometry from them. Load fills the boxes, sets the bounds of the two distance spinners, then
 * sets m_flag to 1, which arms the spinner and radio handlers. Changing the active spinner moves
 * the balcony along the wall at once, refreshes the other spinner and redraws the scene. OK
 * validates the size boxes and writes them back, optionally after maxKK has computed a width and
 * insert point from the wall.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ScenseBase;

namespace SelbeRio
{
    public class BalconyPropertyForm : Form
    {
        private Label labeldoorwidth;
        private TextBox textboxwidth;
        private GroupBox Groupdoordistance;
        private Button btnOK;
        private NumericUpDown numericUpDownrightdim;
        private NumericUpDown numericUpDownleftdim;
        private RadioButton radioButtonrightdim;
        private RadioButton radioButtonleftdim;
        private TextBox textBoxthickness;
        private Label label1;
        private TextBox textBoxKKheight;
        private Label label2;
        private TextBox textBoxheight;
        private Label label3;
        private CheckBox checkBoxmaxKK;
        /// <summary>
        /// Only references are stored, so spinner moves change the caller's balcony directly and
        /// stay in place even if the dialog is not closed with OK.
        /// </summary>
        public void setbalcony(BALCONY door, Scene scene)
        {
            this.m_balcony = door;
            this.m_scence = scene;
        }
        private BALCONY m_balcony = null;
        private Scene m_scence = null;
        /// <summary>
        /// Stays 0 until OnDoorLoad has finished. Setting Minimum, Maximum and Value during Load
        /// fires ValueChanged, and this guard stops those events from moving the balcony while the
        /// controls are half set up.
        /// </summary>
        private int m_flag=0;

        private System.ComponentModel.IContainer components = null;

        public BalconyPropertyForm()
        {            
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedSingle;
     
        }
        #region 初始化窗口
        private void OnDoorLoad(object sender, EventArgs e)
        {
            // This is the wall length minus the balcony width, the largest gap left on one side
            // when the balcony touches the other end. For a 3000 wall and a 1000 balcony it is
            // 2000.
            float f = (float)CalTool.GetLineLength(m_balcony.getWall().getStartpoint(), m_balcony.getWall().getEndpoint()) - m_balcony.Balconywidth;
            this.numericUpDownleftdim.Maximum = (decimal)f;
            this.numericUpDownrightdim.Maximum = (decimal)f;
            this.textboxwidth.Text = this.m_balcony.Balconywidth.ToString();
            this.textBoxthickness.Text = this.m_balcony.BalconyThickness.ToString();
            this.textBoxheight.Text = this.m_balcony.BalconyHeight.ToString();
            this.textBoxKKheight.Text = this.m_balcony.BalconyKKheight.ToString();
           
            #region 设置离墙角距离
             // Each gap runs from a wall end to insertPt, less half the width. Example: wall 3000,
             // insertPt 1200 from the start, width 1000, so left = 700 and right = 1800 - 500 =
             // 1300.
             float leftdim = (float)CalTool.GetLineLength(this.m_balcony.getWall().getStartpoint(), this.m_balcony.insertPt) - this.m_balcony.Balconywidth / 2;
             float rightdim = (float)CalTool.GetLineLength(this.m_balcony.getWall().getEndpoint(), this.m_balcony.insertPt) - this.m_balcony.Balconywidth / 2;
             // The bounds are widened rather than the value clamped, because NumericUpDown throws
             // when Value lies outside Minimum..Maximum. A balcony that overhangs an end gives a
             // negative gap, which lowers the minimum.
             if ((decimal)leftdim < this.numericUpDownleftdim.Minimum)
             {
                 this.numericUpDownleftdim.Minimum = (decimal)leftdim;
             }
             if ((decimal)leftdim > this.numericUpDownleftdim.Maximum)
             {
                 this.numericUpDownleftdim.Maximum = (decimal)leftdim;
             }
             if ((decimal)rightdim < this.numericUpDownrightdim.Minimum)
             {
                 this.numericUpDownrightdim.Minimum = (decimal)rightdim;
             }
             if ((decimal)rightdim > this.numericUpDownrightdim.Maximum)
             {
                 this.numericUpDownrightdim.Maximum = (decimal)rightdim;
             }
            // These assignments raise ValueChanged, but m_flag is still 0, so nothing moves.
            this.numericUpDownleftdim.Value=(decimal)leftdim;
            this.numericUpDownrightdim.Value=(decimal)rightdim;
            // Left starts as the editable side. Setting Checked in code raises no Click, so the
            // radio handlers do not run here.
            this.radioButtonleftdim.Checked = true;
            this.numericUpDownrightdim.Enabled = false;
            this.m_flag = 1;

            
            #endregion
        
        }
        #endregion
        #region 当点击确认按钮后，修改阳台参数
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every size box is checked before anything changes, so a wrong entry leaves the
            // balcony as it was and the dialog does not return OK. maxKK writes its own width.
            float value;
            // The parsed value is thrown away; only success matters. The width box is skipped when
            // maxKK is checked, because maxKK replaces its text.
            if (!float.TryParse(this.textBoxthickness.Text, out value) || !float.TryParse(this.textBoxheight.Text, out value)
                || !float.TryParse(this.textBoxKKheight.Text, out value) || (!this.checkBoxmaxKK.Checked && !float.TryParse(this.textboxwidth.Text, out value)))
            {
                MessageBox.Show("请输入正确的大小");
                // btnOK carries DialogResult.OK, so this reset is what keeps the dialog open after
                // a bad entry.
                this.DialogResult = DialogResult.None;
                return;
            }
            if (this.checkBoxmaxKK.Checked)
            {
                // maxKK must run before the width parse below, because it writes the computed
                // width into textboxwidth and sets insertPt.
                maxKK();
                this.m_balcony.init();
            }
            // The thickness, height and opening-height boxes passed TryParse above. The width text
            // was either validated there or written by maxKK.
            this.m_balcony.Balconywidth = float.Parse(this.textboxwidth.Text);
            this.m_balcony.BalconyThickness = float.Parse(this.textBoxthickness.Text);
            this.m_balcony.BalconyHeight = float.Parse(this.textBoxheight.Text);
            this.m_balcony.BalconyKKheight = float.Parse(this.textBoxKKheight.Text);
        }
        #endregion
        #region 当离左侧墙面距离修改时，阳台移动
        private void numericUpDownleftdim_ValueChanged(object sender, EventArgs e)
        {
            // The radio test stops a loop. The right handler sets this spinner's Value, which
            // fires this handler, and it returns at once while right is the active side.
            if (this.m_flag != 1) return;
            if (!this.radioButtonleftdim.Checked) return;
            //distance of the boundle point
            float distance = (float)CalTool.GetLineLength(this.m_balcony.insertPt, this.m_balcony.getWall().getStartpoint());
            float X = (this.m_balcony.insertPt.X -this.m_balcony.getWall().getStartpoint().X) * ((float)this.numericUpDownleftdim.Value + this.m_balcony.Balconywidth / 2) / distance;
            float Y = (this.m_balcony.insertPt.Y - this.m_balcony.getWall().getStartpoint().Y) * ((float)this.numericUpDownleftdim.Value + this.m_balcony.Balconywidth / 2) / distance;
            PointH newpt = new PointH(this.m_balcony.getWall().getStartpoint().X + X, this.m_balcony.getWall().getStartpoint().Y + Y);
            // The centre is shifted by the same offset as the insert point (200 along X in the
            // example), so the balcony keeps its shape while it moves.
            PointH movpt = new PointH(this.m_balcony.Center.X + (newpt.X- this.m_balcony.insertPt.X), this.m_balcony.Center.Y + (newpt.Y - this.m_balcony.insertPt.Y));
            // insertPt is updated before Move, and the two refresh calls follow the move, so the
            // scene draws the new placement.
            this.m_balcony.insertPt = newpt;
            this.m_balcony.Move(movpt);
            this.m_balcony.lineToBalcony();
            this.m_balcony.getWall().DoorToPts(); 
            //the right
            float rightdim = (float)CalTool.GetLineLength(this.m_balcony.getWall().getEndpoint(), this.m_balcony.insertPt) - this.m_balcony.Balconywidth / 2;
            if ((decimal)rightdim < this.numericUpDownrightdim.Minimum)
            {
                this.numericUpDownrightdim.Minimum = (decimal)rightdim;
            }
            if ((decimal)rightdim > this.numericUpDownrightdim.Maximum)
            {
                this.numericUpDownrightdim.Maximum = (decimal)rightdim;
            }
            this.numericUpDownrightdim.Value = (decimal)rightdim;
            // The scene is redrawn on each step, so the user sees the move while the dialog is
            // still open.
            m_scence.draw();
        }
        #endregion
        #region 当离右侧墙面距离修改时，阳台移动
        private void numericUpDownrightdim_ValueChanged(object sender, EventArgs e)
        {
            if (this.m_flag != 1) return;
            // This mirrors the left handler, measured from the wall's end point. It acts only
            // while the right side is selected.
            if (!this.radioButtonrightdim.Checked) return;
            //distance of the boundle point
            float distance = (float)CalTool.GetLineLength(this.m_balcony.insertPt, this.m_balcony.getWall().getEndpoint());
            // The scale is (value + width/2) / current distance from the end point, applied to the
            // vector from the end point to insertPt.
            float X = (this.m_balcony.insertPt.X - this.m_balcony.getWall().getEndpoint().X) * ((float)this.numericUpDownrightdim.Value + this.m_balcony.Balconywidth / 2) / distance;
            float Y = (this.m_balcony.insertPt.Y - this.m_balcony.getWall().getEndpoint().Y) * ((float)this.numericUpDownrightdim.Value + this.m_balcony.Balconywidth / 2) / distance;
            PointH newpt = new PointH(this.m_balcony.getWall().getEndpoint().X + X, this.m_balcony.getWall().getEndpoint().Y + Y);
            PointH movpt = new PointH(this.m_balcony.Center.X + (newpt.X - this.m_balcony.insertPt.X), this.m_balcony.Center.Y + (newpt.Y - this.m_balcony.insertPt.Y));
            this.m_balcony.insertPt = newpt;
            this.m_balcony.Move(movpt);
            this.m_balcony.lineToBalcony();
            this.m_balcony.getWall().DoorToPts();
            //the left
            float leftdim = (float)CalTool.GetLineLength(this.m_balcony.getWall().getStartpoint(), this.m_balcony.insertPt) - this.m_balcony.Balconywidth / 2;
            if ((decimal)leftdim < this.numericUpDownleftdim.Minimum)
            {
                this.numericUpDownleftdim.Minimum = (decimal)leftdim;
            }
            if ((decimal)leftdim > this.numericUpDownleftdim.Maximum)
            {
                this.numericUpDownleftdim.Maximum = (decimal)leftdim;
            }
            this.numericUpDownleftdim.Value = (decimal)leftdim;
            m_scence.draw();
        }
        #endregion
        #region 当选择左侧修改时，左边值可修改，右侧值不可修改
        private void radioButtonleftdim_Click(object sender, EventArgs e)
        {
            // Both radios and both Enabled flags are set by hand, so at any time only one spinner
            // can be edited and only its handler moves the balcony.
            if (this.m_flag != 1) return;
            this.radioButtonleftdim.Checked = true;
            this.numericUpDownleftdim.Enabled = true;
            this.radioButtonrightdim.Checked = false;
            this.numericUpDownrightdim.Enabled = false;
          
        }
        #endregion
        #region 当选择右侧修改时，右边值可修改，左侧值不可修改
        private void radioButtonrightdim_Click(object sender, EventArgs e)
        {
            if (this.m_flag != 1) return;
            this.radioButtonrightdim.Checked = true;
            this.numericUpDownrightdim.Enabled = true;
            this.radioButtonleftdim.Checked = false;
            this.numericUpDownleftdim.Enabled = false;
        }
        #endregion
        /// <summary>
        /// max KK
        /// </summary>
        private void maxKK()
        {
            // With no wall the method returns without changing anything. btnOK still calls init
            // and then reads the existing width text.
            if (this.m_balcony.getWall() == null) return;
            PointH pt = new PointH();
            PointH pt1 = new PointH();
            // GetClosePt is applied to the wall's two start-side points against the start–end
            // line. Of the two results, the one nearer the end point becomes pt1.
            PointH pt100 = CalTool.GetClosePt(this.m_balcony.getWall().getStartpoint(), this.m_balcony.getWall().getEndpoint(), this.m_balcony.getWall().getstart2point(), true);
            PointH pt2 = CalTool.GetClosePt(this.m_balcony.getWall().getStartpoint(), this.m_balcony.getWall().getEndpoint(), this.m_balcony.getWall().getstart1point(), true);
            if (CalTool.GetLineLength(pt100, this.m_balcony.getWall().getEndpoint())<CalTool.GetLineLength(pt2, this.m_balcony.getWall().getEndpoint()))
            {
                pt1 = pt100;
            }
            else
            {
                pt1 = pt2;
            }
            PointH pt3 = new PointH();
            // The same is done for the two end-side points, keeping the result nearer the start
            // point as pt3. pt1–pt3 is therefore the shorter span between the two ends.
            PointH pt4 = CalTool.GetClosePt(this.m_balcony.getWall().getStartpoint(), this.m_balcony.getWall().getEndpoint(), this.m_balcony.getWall().getend2point(), true);
            PointH pt5 = CalTool.GetClosePt(this.m_balcony.getWall().getStartpoint(), this.m_balcony.getWall().getEndpoint(), this.m_balcony.getWall().getend1point(), true);
            if (CalTool.GetLineLength(pt4, this.m_balcony.getWall().getStartpoint()) < CalTool.GetLineLength(pt5, this.m_balcony.getWall().getStartpoint()))
            {
                pt3 = pt4;
            }
            else
            {
                pt3 = pt5;
            }
            // The midpoint of that span goes through GetClosePt against each side line
            // (start1–end1 and start2–end2). The midpoint of those two results becomes the new
            // insertPt.
            pt = new PointH((pt1.X + pt3.X) / 2, (pt1.Y + pt3.Y) / 2);
            PointH newpt = CalTool.GetClosePt(this.m_balcony.getWall().getstart1point(), this.m_balcony.getWall().getend1point(), pt,true);
            PointH newpt1 = CalTool.GetClosePt(this.m_balcony.getWall().getstart2point(), this.m_balcony.getWall().getend2point(), pt, true);
            pt = new PointH((newpt.X + newpt1.X) / 2, (newpt.Y + newpt1.Y) / 2);
            this.m_balcony.insertPt = pt.Clone();
            // The width is the pt1–pt3 length. Example: pt1 120 and pt3 2880 along the wall give a
            // width of 2760, centred at 1500.
            this.textboxwidth.Text = CalTool.GetLineLength(pt1, pt3).ToString();
        }

        /// <summary>
        /// The width box is locked while the option is checked, since maxKK will overwrite it when
        /// OK is pressed.
        /// </summary>
        private void checkBoxmaxKK_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxmaxKK.Checked)
            {
                this.textboxwidth.Enabled = false;
            }
            else
            {
                this.textboxwidth.Enabled = true;
            }
        }
        /// <summary>
        /// InitializeComponent never assigns components, so it stays null here. The child controls
        /// are disposed through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labeldoorwidth = new System.Windows.Forms.Label();
            this.textboxwidth = new System.Windows.Forms.TextBox();
            this.Groupdoordistance = new System.Windows.Forms.GroupBox();
            this.radioButtonrightdim = new System.Windows.Forms.RadioButton();
            this.radioButtonleftdim = new System.Windows.Forms.RadioButton();
            this.numericUpDownrightdim = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownleftdim = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.textBoxthickness = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxKKheight = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxheight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxmaxKK = new System.Windows.Forms.CheckBox();
            this.Groupdoordistance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownrightdim)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownleftdim)).BeginInit();
            this.SuspendLayout();
            // 
            // labeldoorwidth
            // 
            this.labeldoorwidth.AutoSize = true;
            this.labeldoorwidth.Location = new System.Drawing.Point(18, 102);
            this.labeldoorwidth.Name = "labeldoorwidth";
            this.labeldoorwidth.Size = new System.Drawing.Size(53, 12);
            this.labeldoorwidth.TabIndex = 0;
            this.labeldoorwidth.Text = "阳台宽度";
            // 
            // textboxwidth
            // 
            this.textboxwidth.Location = new System.Drawing.Point(77, 98);
            this.textboxwidth.Name = "textboxwidth";
            this.textboxwidth.Size = new System.Drawing.Size(61, 21);
            this.textboxwidth.TabIndex = 3;
            // 
            // Groupdoordistance
            // 
            this.Groupdoordistance.Controls.Add(this.radioButtonrightdim);
            this.Groupdoordistance.Controls.Add(this.radioButtonleftdim);
            this.Groupdoordistance.Controls.Add(this.numericUpDownrightdim);
            this.Groupdoordistance.Controls.Add(this.numericUpDownleftdim);
            this.Groupdoordistance.Location = new System.Drawing.Point(12, 10);
            this.Groupdoordistance.Name = "Groupdoordistance";
            this.Groupdoordistance.Size = new System.Drawing.Size(137, 82);
            this.Groupdoordistance.TabIndex = 6;
            this.Groupdoordistance.TabStop = false;
            this.Groupdoordistance.Text = "离墙端距离";
            // 
            // radioButtonrightdim
            // 
            this.radioButtonrightdim.AutoSize = true;
            this.radioButtonrightdim.Location = new System.Drawing.Point(8, 47);
            this.radioButtonrightdim.Name = "radioButtonrightdim";
            this.radioButtonrightdim.Size = new System.Drawing.Size(47, 16);
            this.radioButtonrightdim.TabIndex = 12;
            this.radioButtonrightdim.TabStop = true;
            this.radioButtonrightdim.Text = "右端";
            this.radioButtonrightdim.UseVisualStyleBackColor = true;
            this.radioButtonrightdim.Click += new System.EventHandler(this.radioButtonrightdim_Click);
            // 
            // radioButtonleftdim
            // 
            this.radioButtonleftdim.AutoSize = true;
            this.radioButtonleftdim.Location = new System.Drawing.Point(7, 20);
            this.radioButtonleftdim.Name = "radioButtonleftdim";
            this.radioButtonleftdim.Size = new System.Drawing.Size(47, 16);
            this.radioButtonleftdim.TabIndex = 11;
            this.radioButtonleftdim.TabStop = true;
            this.radioButtonleftdim.Text = "左端";
            this.radioButtonleftdim.UseVisualStyleBackColor = true;
            this.radioButtonleftdim.Click += new System.EventHandler(this.radioButtonleftdim_Click);
            // 
            // numericUpDownrightdim
            // 
            this.numericUpDownrightdim.Location = new System.Drawing.Point(56, 45);
            this.numericUpDownrightdim.Name = "numericUpDownrightdim";
            this.numericUpDownrightdim.Size = new System.Drawing.Size(71, 21);
            this.numericUpDownrightdim.TabIndex = 10;
            this.numericUpDownrightdim.ValueChanged += new System.EventHandler(this.numericUpDownrightdim_ValueChanged);
            // 
            // numericUpDownleftdim
            // 
            this.numericUpDownleftdim.Location = new System.Drawing.Point(56, 18);
            this.numericUpDownleftdim.Name = "numericUpDownleftdim";
            this.numericUpDownleftdim.Size = new System.Drawing.Size(71, 21);
            this.numericUpDownleftdim.TabIndex = 9;
            this.numericUpDownleftdim.ValueChanged += new System.EventHandler(this.numericUpDownleftdim_ValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(33, 248);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(93, 28);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // textBoxthickness
            // 
            this.textBoxthickness.Location = new System.Drawing.Point(77, 152);
            this.textBoxthickness.Name = "textBoxthickness";
            this.textBoxthickness.Size = new System.Drawing.Size(61, 21);
            this.textBoxthickness.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 156);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "阳台厚度";
            // 
            // textBoxKKheight
            // 
            this.textBoxKKheight.Location = new System.Drawing.Point(77, 210);
            this.textBoxKKheight.Name = "textBoxKKheight";
            this.textBoxKKheight.Size = new System.Drawing.Size(61, 21);
            this.textBoxKKheight.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 214);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "开口高度";
            // 
            // textBoxheight
            // 
            this.textBoxheight.Location = new System.Drawing.Point(77, 181);
            this.textBoxheight.Name = "textBoxheight";
            this.textBoxheight.Size = new System.Drawing.Size(61, 21);
            this.textBoxheight.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 185);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "阳台高度";
            // 
            // checkBoxmaxKK
            // 
            this.checkBoxmaxKK.AutoSize = true;
            this.checkBoxmaxKK.Location = new System.Drawing.Point(19, 125);
            this.checkBoxmaxKK.Name = "checkBoxmaxKK";
            this.checkBoxmaxKK.Size = new System.Drawing.Size(72, 16);
            this.checkBoxmaxKK.TabIndex = 16;
            this.checkBoxmaxKK.Text = "最大宽度";
            this.checkBoxmaxKK.UseVisualStyleBackColor = true;
            this.checkBoxmaxKK.CheckedChanged += new System.EventHandler(this.checkBoxmaxKK_CheckedChanged);
            // 
            // BalconyPropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(161, 288);
            this.Controls.Add(this.checkBoxmaxKK);
            this.Controls.Add(this.textBoxKKheight);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxheight);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxthickness);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.Groupdoordistance);
            this.Controls.Add(this.textboxwidth);
            this.Controls.Add(this.labeldoorwidth);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BalconyPropertyForm";
            this.Text = "阳台参数";
            this.Load += new System.EventHandler(this.OnDoorLoad);
            this.Groupdoordistance.ResumeLayout(false);
            this.Groupdoordistance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownrightdim)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownleftdim)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
