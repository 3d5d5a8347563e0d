/*
 * Exercises wall edits that must carry their attached balconies: box selection and dragging, copy,
 * rotate, mirror, delete and image export. OnWall reduces a balcony to its position relative to
 * its own wall, so values taken before and after a wall moves or turns can be compared directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using CYNENORWall;
using ScenseBase;
using SelbeRio;
using Xunit;

public class EditTests : IDisposable
{
    PlanFixture p = new PlanFixture();

    public void Dispose() { p.Dispose(); }

    //阳台到其墙起点的距离、宽度、离墙线的距离，以及朝外箭头是否离墙更远
    static float[] OnWall(BALCONY b)
    {
        Wall w = b.getWall();
        // The arrow is 300 from the centre along BalconyAngle − π/2; the last flag is 1 only when
        // the arrow is over 299 further from the wall line than the centre, which allows for
        // rounding.
        PointH arrow = CalTool.New_CalPoint_ByAngAndLenth(b.Center, 300, (float)(b.BalconyAngle - Math.PI / 2));
        float off = CalTool.GetLengthPtToLine(w.getStartpoint(), w.getEndpoint(), b.Center);
        return new[] { (float)Math.Round(CalTool.GetLineLength(w.getStartpoint(), b.insertPt)), b.Balconywidth,
            (float)Math.Round(CalTool.GetLengthPtToLine(w.getStartpoint(), w.getEndpoint(), b.insertPt)), (float)Math.Round(off),
            CalTool.GetLengthPtToLine(w.getStartpoint(), w.getEndpoint(), arrow) > off + 299 ? 1 : 0 };
    }

    [Fact]
    public void DraggingABoxSelectedWallCarriesItsBalconies()
    {
        BALCONY a = p.Place("阳台", 2000, -500), b = p.Place("阳台", 6500, -500);
        // The box from (−500,−1500) to (9500,500) encloses all of wall 1 but not wall 2, which
        // reaches y = 6000.
        p.Drag(-500, -1500, 9500, 500);
        Assert.True(p.Wall(1).isSelected());
        Assert.False(p.Wall(2).isSelected());
        p.Drag(4000, 0, 4000, -1000);
        Assert.Equal(-1000, p.Wall(1).getStartpoint().Y);
        // After wall 1 moves to y = −1000: 2120 = 2000 − (−120) and 6620 = 6500 + 120, with both
        // offsets from the line unchanged.
        Assert.Equal(new[] { 2120f, 2400, 0, 480, 1 }, OnWall(a));
        Assert.Equal(new[] { 6620f, 2400, 0, 480, 1 }, OnWall(b));
        Assert.Equal(-1000, a.insertPt.Y, 1);
    }

    [Fact]
    public void CopyOfAWallTakesCopiesOfItsBalconiesThroughSaveAndOpen()
    {
        BALCONY a = p.Place("阳台", 2000, -500);
        p.Place("弧形无窗阳台", 2000, -500);
        a.BalconyKKheight = 900;
        p.Drag(-500, -1500, 9500, 500);
        // The copy is left as the only selected wall, so the drag that follows moves the copy and
        // not wall 1.
        p.Form.Edit("copy");
        Wall copy = p.Scene.getselectobjects().OfType<Wall>().Single();
        Assert.NotSame(p.Wall(1), copy);
        p.Drag(8000, 0, 8000, 2000);
        Assert.Equal(2000, copy.getStartpoint().Y);
        Assert.Equal(0, p.Wall(1).getStartpoint().Y);
        Assert.Equal(new[] { 2120f, 2400, 0, 480, 1 }, OnWall(a));
        // 4620 is the arc balcony at the wall middle, 4500 + 120.
        Assert.Equal(new[] { 2120f, 4620 }, copy.getBalconys().Select(b => (float)Math.Round(CalTool.GetLineLength(copy.getStartpoint(), b.insertPt))));
        Assert.All(copy.getBalconys(), b => Assert.Equal(2000, b.insertPt.Y, 1));

        long id = copy.getObjectID();
        string file = Path.GetTempFileName();
        p.Scene.Save(file);
        p.Scene.Open(file);
        File.Delete(file);
        // After a save and open, the copy still has both balconies, one of them keeping KKheight
        // 900, and wall 1 keeps its own two.
        Assert.Equal(2, p.Wall(id).getBalconys().Count);
        Assert.Contains(p.Wall(id).getBalconys(), b => b.BalconyKKheight == 900);
        Assert.All(p.Wall(id).getBalconys(), b => Assert.Equal(2000, b.insertPt.Y, 1));
        Assert.Equal(2, p.Wall(1).getBalconys().Count);
    }

    [Fact]
    public void RotateAndMirrorKeepBalconiesOnTheWallFacingAway()
    {
        BALCONY a = p.Place("阳台", 2000, -500), c = p.Place("弧形带窗阳台", 2000, -500);
        p.Drag(-500, -1500, 9500, 500);
        float[] a0 = OnWall(a), c0 = OnWall(c);
        p.Form.Edit("rotate");
        // Rotation turns wall 1 vertical; OnWall must not change, because the balconies turn with
        // it.
        Assert.Equal(p.Wall(1).getStartpoint().X, p.Wall(1).getEndpoint().X, 1);
        Assert.Equal(a0, OnWall(a));
        Assert.Equal(c0, OnWall(c));
        p.Form.Edit("mirror");
        Assert.Equal(a0, OnWall(a));
        Assert.Equal(c0, OnWall(c));

        //带窗弧形阳台的弧顶在墙外约1080到1320
        PointH wall = c.insertPt, away = new PointH(c.Center.X - wall.X, c.Center.Y - wall.Y);
        float k = 1200 / (float)Math.Sqrt(away.X * away.X + away.Y * away.Y);
        Bitmap bmp = PlanFixture.Render(c, wall.X + away.X * k, wall.Y + away.Y * k);
        Assert.Contains(Enumerable.Range(38, 25), i => bmp.GetPixel(away.X == 0 ? 50 : i, away.X == 0 ? i : 50).ToArgb() != Color.White.ToArgb());
    }

    [Fact]
    public void DeleteRemovesASelectedBalconyOrAWallWithItsBalconies()
    {
        // The second balcony is placed next to wall 2 at x = 9000.
        BALCONY a = p.Place("阳台", 2000, -500), b = p.Place("阳台", 9500, 3000);
        p.Down(2000, -600);
        p.Up(2000, -600);
        // Deleting the selected balcony also takes it out of its wall's list.
        p.Form.Edit("delete");
        Assert.DoesNotContain(a, p.Balconys());
        Assert.Empty(p.Wall(1).getBalconys());
        p.Down(9000, 1000);
        p.Up(9000, 1000);
        // Deleting wall 2 removes its balcony as well, so neither can appear in the saved file.
        p.Form.Edit("delete");
        Assert.Null(p.Wall(2));
        Assert.Empty(p.Balconys());
        string file = Path.GetTempFileName();
        p.Scene.Save(file);
        string text = File.ReadAllText(file);
        File.Delete(file);
        Assert.DoesNotContain("BALCONY", text);
        Assert.DoesNotContain("墙2", text);
    }

    [Fact]
    public void SavedImageShowsWallsAndBalconies()
    {
        p.Place("阳台", 5000, 3000);
        string file = Path.GetTempFileName();
        p.Scene.SaveImage(file);
        using (Bitmap bmp = new Bitmap(file))
        {
            // 1025 = (9240 + 1000) / 10 + 1: the walls span from −120 to 9120, and SaveImage adds
            // 500 on each side.
            Assert.Equal(1025, bmp.Width);
            int[] colours = Enumerable.Range(0, bmp.Width).SelectMany(x => Enumerable.Range(0, bmp.Height).Select(y => bmp.GetPixel(x, y).ToArgb())).Distinct().ToArray();
            // Both colours must appear somewhere in the exported image.
            Assert.Contains(ColorTranslator.FromHtml("#A0A0A0").ToArgb(), colours);
            Assert.Contains(Color.FromArgb(191, 239, 255).ToArgb(), colours);
        }
        File.Delete(file);
    }
}
