/*
 * Drives the balcony context menu. A right click opens the operation's ContextMenuStrip, read from
 * a private field by reflection, and the modal form behind the chosen item is handled by a
 * callback registered before the click. The tests cover the property dialog's linked dimensions,
 * its validation and its apply, and deletion with confirmation.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelbeRio;
using Xunit;

public class ContextMenuTests : IDisposable
{
    PlanFixture p = new PlanFixture();

    public void Dispose() { p.Dispose(); }

    //右键单击阳台，从弹出的菜单中选择一项
    void Menu(float x, float y, string item, Action<Form> modal)
    {
        p.Click(MouseButtons.Right, x, y);
        // The menu is read from the private field m_CtrcontextMenuwall by name, so renaming that
        // field breaks these tests.
        ContextMenuStrip menu = PlanFixture.Field<ContextMenuStrip>(p.Scene.GetOperate("BalconyOpreate"), "m_CtrcontextMenuwall");
        Assert.True(menu.Visible);
        // Registered before PerformClick so the callback is in place when the item opens its modal
        // form.
        PlanFixture.OnModal(modal);
        menu.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
    }

    /// <summary>
    /// Searches nested controls too and takes the first match; Find returning nothing makes the [0]
    /// index throw.
    /// </summary>
    static T Ctrl<T>(Form f, string name) where T : Control
    {
        return (T)f.Controls.Find(name, true)[0];
    }

    [Fact]
    public void PropertyDialogMovesLiveAndAppliesSizesOnConfirm()
    {
        BALCONY b = p.Place("阳台", 3000, -500);
        string shown = null;
        decimal right = 0;
        float liveX = 0;
        bool told = false, kept = false;
        Menu(3000, -600, "属性", f =>
        {
            shown = string.Join(",", new[] { "textboxwidth", "textBoxthickness", "textBoxheight", "textBoxKKheight" }.Select(n => Ctrl<TextBox>(f, n).Text))
                + "," + Ctrl<NumericUpDown>(f, "numericUpDownleftdim").Value + "," + Ctrl<NumericUpDown>(f, "numericUpDownrightdim").Value;
            // Setting the left distance to 500 updates the right box to 9240 − 500 − 2400 = 6340
            // and moves the balcony at once to −120 + 500 + 1200 = 1580, before OK is pressed.
            Ctrl<NumericUpDown>(f, "numericUpDownleftdim").Value = 500;
            right = Ctrl<NumericUpDown>(f, "numericUpDownrightdim").Value;
            liveX = b.insertPt.X;
            //空的厚度：提示，不返回OK，阳台不变
            Ctrl<TextBox>(f, "textboxwidth").Text = "3000";
            Ctrl<TextBox>(f, "textBoxthickness").Text = "";
            PlanFixture.OnModal(m => { told = true; PlanFixture.Close(m, DialogResult.OK); });
            Ctrl<Button>(f, "btnOK").PerformClick();
            // The form must still be open (DialogResult None) and the width unchanged, even though
            // 3000 had been typed.
            kept = f.DialogResult == DialogResult.None && b.Balconywidth == 2400;
            Ctrl<TextBox>(f, "textBoxthickness").Text = "1500";
            Ctrl<TextBox>(f, "textBoxheight").Text = "1000";
            Ctrl<TextBox>(f, "textBoxKKheight").Text = "900";
            Ctrl<Button>(f, "btnOK").PerformClick();
        });
        Assert.Equal("2400,1200,1500,1500,1920,4920", shown);
        Assert.Equal(6340, right);
        Assert.Equal(1580, liveX, 1);
        Assert.True(told && kept);
        Assert.Equal(new[] { 3000f, 1500f, 1000f, 900f }, new[] { b.Balconywidth, b.BalconyThickness, b.BalconyHeight, b.BalconyKKheight });
        // The width grows to 3000 around the same centre, 1580, so start = 1580 − 1500 = 80.
        // Thickness 1200 → 1500 moves the centre Y from −480 to −630, which is half of the 300
        // increase.
        Assert.Equal(80, b.startPt.X, 1);
        Assert.Equal(-630, b.Center.Y, 1);

        Menu(1580, -600, "属性", f =>
        {
            // Left distance 80 − (−120) = 200.
            shown = Ctrl<TextBox>(f, "textboxwidth").Text + "," + Ctrl<NumericUpDown>(f, "numericUpDownleftdim").Value;
            Ctrl<RadioButton>(f, "radioButtonrightdim").PerformClick();
            // With the right box driving, a right distance of 1000 makes the left 9240 − 3000 −
            // 1000 = 5240.
            Ctrl<NumericUpDown>(f, "numericUpDownrightdim").Value = 1000;
            right = Ctrl<NumericUpDown>(f, "numericUpDownleftdim").Value;
            // The max checkbox wins over the distances: the width becomes the whole wall, 9240,
            // centred at 4500 and starting at −120.
            Ctrl<CheckBox>(f, "checkBoxmaxKK").Checked = true;
            Ctrl<Button>(f, "btnOK").PerformClick();
        });
        Assert.Equal("3000,200", shown);
        Assert.Equal(5240, right);
        Assert.Equal(9240, b.Balconywidth, 1);
        Assert.Equal(4500, b.insertPt.X, 1);
        Assert.Equal(-120, b.startPt.X, 1);
    }

    [Fact]
    public void DeleteAsksAndRemovesFromPlanAndWall()
    {
        BALCONY b = p.Place("阳台", 3000, -500);
        // Cancelling the confirmation leaves the balcony in place; OK removes it from both the
        // plan and wall 1's list.
        Menu(3000, -600, "删除", f => PlanFixture.Close(f, DialogResult.Cancel));
        Assert.Contains(b, p.Balconys());
        Menu(3000, -600, "删除", f => PlanFixture.Close(f, DialogResult.OK));
        Assert.DoesNotContain(b, p.Balconys());
        Assert.DoesNotContain(b, p.Wall(1).getBalconys());
    }
}
