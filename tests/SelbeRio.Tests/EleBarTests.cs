/*
 * Checks the properties bar (m_elebar) for a selected balcony. The tests cover the values it shows
 * after reopening with an Info attribute, that Close drops typed edits while Apply resizes around
 * the insertion point, that dragging hides the bar, and that its lock box sets a balcony lock that
 * survives save and open.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using ScenseBase;
using SelbeRio;
using Xunit;

public class EleBarTests : IDisposable
{
    PlanFixture p = new PlanFixture();

    public void Dispose() { p.Dispose(); }

    EleBar Bar { get { return p.Scene.m_elebar; } }

    //保存后改动balcony元素再打开，返回打开后的阳台
    BALCONY Reopen(Action<XmlElement> edit = null)
    {
        string file = Path.GetTempFileName();
        p.Scene.Save(file);
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        edit?.Invoke((XmlElement)doc.SelectSingleNode("//balcony"));
        doc.Save(file);
        p.Scene.Open(file);
        File.Delete(file);
        // Single fails unless the reopened plan holds exactly one balcony.
        return p.Balconys().Single();
    }

    [Fact]
    public void BarShowsTheBalconyAndAppliesSizeOrClosesWithoutChange()
    {
        p.Place("阳台", 3000, -500);
        // Info is read as comma-separated key=value pairs. The malformed "bad" entry must not stop
        // the rest from loading, and the key X must not be stored.
        BALCONY b = Reopen(e => e.SetAttribute("Info", "PartsName=A1,PartsNumber=N9,bad,X=1"));
        p.Down(3000, -600);
        p.Up(3000, -600);
        Assert.True(Bar.Visible);
        Assert.Equal(new[] { "名称: A1", "编号: N9", "2400", "1200", "1500", "左距: 1920", "右距: 4920" },
            new[] { Bar.m_name.Text, Bar.m_number.Text, Bar.m_kuan.Text, Bar.m_sheng.Text, Bar.m_gao.Text, Bar.m_left.Text, Bar.m_right.Text });
        Assert.False(b.N_Info_Message.ContainsKey("X"));

        Bar.m_kuan.Text = "3000";
        Bar.m_sheng.Text = "1500";
        // Close hides the bar and throws away the typed width and thickness.
        Bar.m_close.PerformClick();
        Assert.False(Bar.Visible);
        Assert.Equal(2400, b.Balconywidth);

        p.Down(3000, -600);
        p.Up(3000, -600);
        Bar.m_kuan.Text = "3000";
        Bar.m_sheng.Text = "1500";
        Bar.m_apply.PerformClick();
        Assert.Equal(3000, b.Balconywidth);
        Assert.Equal(1500, b.BalconyThickness);
        // Apply keeps the insertion point: start = 3000 − 1500 = 1500, and thickness 1500 puts the
        // centre at −630, the same as through the property dialog.
        Assert.Equal(new PointH(3000, 0), b.insertPt);
        Assert.Equal(1500, b.startPt.X, 1);
        Assert.Equal(-630, b.Center.Y, 1);
        Assert.Equal(-630, b.Balcony.Center.Y, 1);

        p.Drag(3000, -600, 3500, -600);
        // Dragging the balcony hides the bar.
        Assert.False(Bar.Visible);
    }

    [Fact]
    public void LockBoxLocksAndTheLockIsSaved()
    {
        BALCONY b = p.Place("阳台", 3000, -500);
        p.Down(3000, -600);
        p.Up(3000, -600);
        // Ticking the box locks the balcony at once, without Apply.
        Bar.m_lock.Checked = true;
        Assert.True(b.GetIsLock());
        b = Reopen();
        Assert.True(b.GetIsLock());
        p.Down(3000, -600);
        p.Up(3000, -600);
        // After reopening, the lock is read back from the file and the bar's box reflects it.
        Assert.True(Bar.m_lock.Checked);
        Bar.m_lock.Checked = false;
        Assert.False(b.GetIsLock());
    }
}
