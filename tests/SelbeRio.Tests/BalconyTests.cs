/*
 * Checks balcony placement on the sample plan described in the class comment: snapping to the
 * nearest wall within range, the resulting insertion point, width and outward offset, drawing
 * colours, arc variants centred on the wall, body and handle dragging, typed distances in the
 * dimension boxes, and saving then reopening. Each test gets a new PlanFixture, disposed through
 * IDisposable, so no plan state is shared between tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ScenseBase;
using SelbeRio;
using Xunit;

//附带的平面图：墙1 (-120,0)-(9120,0) 外墙；墙3 (9120,6000)-(-120,6000)；墙2 x=9000；墙6 (6500,3000)-(8300,3000) 长1800；墙5 x=4500 分户墙
public class BalconyTests : IDisposable
{
    PlanFixture p = new PlanFixture();

    public void Dispose() { p.Dispose(); }

    [Fact]
    public void PlacedBalconySnapsToTheNearestWallOrIsNotKept()
    {
        // (3000,−500) is 500 outside wall 1 at y = 0, the nearest wall, so the balcony attaches
        // there with its insertion point projected to (3000,0) and a width of 2400.
        BALCONY b = p.Place("阳台", 3000, -500);
        Assert.Same(p.Wall(1), b.getWall());
        Assert.Contains(b, p.Wall(1).getBalconys());
        Assert.Equal(new PointH(3000, 0), b.insertPt);
        Assert.Equal(2400, b.Balconywidth);
        Assert.Equal(-480, b.Center.Y, 1);
        // The point 300 along BalconyAngle − π/2 must lie almost 300 further toward −Y than the
        // centre, so the balcony faces the side that was clicked.
        Assert.True(CalTool.New_CalPoint_ByAngAndLenth(b.Center, 300, (float)(b.BalconyAngle - Math.PI / 2)).Y < b.Center.Y - 299);
        Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), PlanFixture.Render(b, 3000, 0).GetPixel(50, 50).ToArgb());

        // Clicking on the +Y side of the same wall mirrors the offset to +480, so the side follows
        // the click.
        Assert.Equal(480, p.Place("阳台", 2000, 500).Center.Y, 1);
        // A width of 2400 centred at 300 would start at −900, past the wall start at −120. It is
        // pushed back to start at −120, which gives an insertion X of −120 + 1200 = 1080.
        Assert.Equal(1080, p.Place("阳台", 300, -300).insertPt.X, 1);
        // Wall 6 is only 1800 long, and a balcony placed on it gets width 1200 instead of 2400.
        Assert.Equal(1200, p.Place("阳台", 7400, 3500).Balconywidth, 1);

        // 500 from wall 5 at x = 4500; the centre pixel rendered there must have the colour
        // (191,239,255).
        BALCONY f = p.Place("阳台", 5000, 3000);
        Assert.Same(p.Wall(5), f.getWall());
        Assert.Equal(Color.FromArgb(191, 239, 255).ToArgb(), PlanFixture.Render(f, 4500, 3000).GetPixel(50, 50).ToArgb());

        // 3000 from every wall, so nothing is placed. The count of 5 confirms that the failed
        // placement added nothing.
        Assert.Null(p.Place("阳台", 3000, -3000));
        Assert.Equal(5, p.Balconys().Length);
    }

    [Theory]
    [InlineData("弧形带窗阳台")]
    [InlineData("弧形无窗阳台")]
    public void ArcBalconyIsCentredOnTheWallMiddleWithItsArcs(string kind)
    {
        BALCONY b = p.Place(kind, 2000, -500);
        // Whatever the click X, arc balconies centre on the middle of wall 1: (−120 + 9120) / 2 =
        // 4500.
        Assert.Equal(4500, b.insertPt.X, 1);
        Assert.Equal(0, b.insertPt.Y, 1);
        //弧顶在墙外约1080到1320之间
        Bitmap bmp = PlanFixture.Render(b, 4500, -1200);
        // Some pixel in rows 38 to 62 of the centre column must be non-white; the comment above
        // gives this band as where the arc top lies.
        Assert.Contains(Enumerable.Range(38, 25), y => bmp.GetPixel(50, y).ToArgb() != Color.White.ToArgb());
        //墙端的接缝用墙色盖住
        Bitmap end = PlanFixture.Render(b, 3300, -120);
        // The render is centred 1200 left of the middle, at the balcony's end for a width of 2400,
        // and no pixel of the 100×100 image may be pure blue.
        Assert.DoesNotContain(Enumerable.Range(0, 10000), i => end.GetPixel(i % 100, i / 100).ToArgb() == Color.Blue.ToArgb());
    }

    [Fact]
    public void PressingTheBodyShowsHandlesAndDimensionsAndDragSlidesAlongTheWall()
    {
        BALCONY b = p.Place("阳台", 3000, -500);
        // Pressing inside the body selects the balcony and creates two dimensions: 1920 = start
        // 1800 − wall start (−120), and 4920 = wall end 9120 − balcony end 4200.
        p.Down(3000, -600);
        Assert.True(b.isSelected());
        Assert.Equal(new[] { "1920", "4920" }, p.Dims().Select(d => d.showtxt.Text));
        Assert.All(p.Dims(), d => Assert.True(d.m_IsAddTxtLine));
        p.MoveTo(4000, -700);
        p.Up(4000, -700);
        // Only the position along the wall follows the drag; the −700 in Y is ignored and the
        // offset stays −480. The dimensions become 2800 + 120 = 2920 and 9120 − 5200 = 3920.
        Assert.Equal(4000, b.insertPt.X, 1);
        Assert.Equal(-480, b.Center.Y, 1);
        Assert.Equal(new[] { 2920f, 3920f }, p.Dims().Select(d => (float)Math.Round(d.getLength())));
        // Once the mouse is released, the current operation is back to the one named "Operator".
        Assert.Equal("Operator", p.Scene.getcuroperate().m_name);
    }

    [Fact]
    public void DraggingAnEndHandleResizesAndRefusesTooNarrow()
    {
        BALCONY b = p.Place("阳台", 3000, -500);
        // Dragging the end handle from 4200 to 4700 keeps the start at 1800, so width = 2900 and
        // insert = (1800 + 4700) / 2 = 3250; the −50 in Y has no effect.
        p.Drag(4200, 0, 4700, -50);
        Assert.Equal(2900, b.Balconywidth, 1);
        Assert.Equal(1800, b.startPt.X, 1);
        Assert.Equal(3250, b.insertPt.X, 1);
        // Ending at 1900 would leave a width of 100, which is refused, so the width stays 2900.
        p.Drag(4700, 0, 1900, 0);
        Assert.Equal(2900, b.Balconywidth, 1);
    }

    [Fact]
    public void TypingADistanceMovesTheBalconyClampedAndRefusesText()
    {
        BALCONY b = p.Place("阳台", 3000, -500);
        p.Down(3000, -600);
        p.Up(3000, -600);
        // A left distance of 1000 puts the start at −120 + 1000 = 880, so the insert is 880 + 1200
        // = 2080, with the offset unchanged.
        PlanFixture.Type(p.Dims()[0].showtxt, "1000");
        Assert.Equal(2080, b.insertPt.X, 1);
        Assert.Equal(-480, b.Center.Y, 1);
        // A right distance of 1000 puts the end at 9120 − 1000 = 8120, so the insert is 6920.
        PlanFixture.Type(p.Dims()[1].showtxt, "1000");
        Assert.Equal(6920, b.insertPt.X, 1);
        // 99999 is clamped so the end meets the wall end: 9120 − 1200 = 7920.
        PlanFixture.Type(p.Dims()[0].showtxt, "99999");
        Assert.Equal(7920, b.insertPt.X, 1);

        bool asked = false;
        // Non-numeric text raises a modal message; the handler closes it with OK, and the position
        // must stay where it was.
        PlanFixture.OnModal(f => { asked = true; PlanFixture.Close(f, DialogResult.OK); });
        PlanFixture.Type(p.Dims()[0].showtxt, "abc");
        Assert.True(asked);
        Assert.Equal(7920, b.insertPt.X, 1);
    }

    [Fact]
    public void SavedPlanOpensWithTheSameBalconiesKeepsUnknownAttributesAndSkipsBrokenOnes()
    {
        // One balcony each on walls 1, 3 and 2.
        p.Place("阳台", 3000, -500);
        p.Place("弧形带窗阳台", 3000, 6500);
        p.Place("弧形无窗阳台", 9500, 2000);
        string file = Path.GetTempFileName();
        p.Scene.Save(file);
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        XmlElement first = (XmlElement)doc.SelectSingleNode("//balcony");
        // An attribute no loader knows about, to check that it is written back on the next save.
        first.SetAttribute("future", "1");
        // Copy of the owning object element with a new id and a pid3D reaching outside its folder.
        XmlElement outside = (XmlElement)first.ParentNode.CloneNode(true);
        outside.SetAttribute("id", "99");
        ((XmlElement)outside.SelectSingleNode("balcony")).SetAttribute("pid3D", "..\\阳台");
        doc.DocumentElement.AppendChild(outside);
        // Another copy, this time without its kkheight attribute.
        XmlElement partial = (XmlElement)first.ParentNode.CloneNode(true);
        partial.SetAttribute("id", "98");
        ((XmlElement)partial.SelectSingleNode("balcony")).RemoveAttribute("kkheight");
        doc.DocumentElement.AppendChild(partial);
        doc.Save(file);
        var before = p.Balconys().Select(b => new { W = b.getWall().getObjectID(), b.objCNname, b.Balconywidth, b.BalconyThickness, b.insertPt.X, b.insertPt.Y }).ToList();

        p.Scene.Open(file);
        var after = p.Balconys().Select(b => new { W = b.getWall().getObjectID(), b.objCNname, b.Balconywidth, b.BalconyThickness, b.insertPt.X, b.insertPt.Y }).ToList();
        // The lists match only if neither altered copy was kept and the three originals returned
        // on the same walls with the same sizes and positions.
        Assert.Equal(before, after);
        Assert.All(p.Balconys(), b => Assert.Contains(b, b.getWall().getBalconys()));
        p.Scene.Save(file);
        doc.Load(file);
        // The unknown attribute survives both Open and the next Save.
        Assert.Equal("1", ((XmlElement)doc.SelectSingleNode("//balcony")).GetAttribute("future"));
        File.Delete(file);
    }
}
