/*
 * Writes an old-format balcony file to a temp path, imports it into the fixture plan and checks
 * the result. The checks cover which records become balconies, which walls they attach to, their
 * sizes, and that a modal message was shown. A balcony placed afterwards must still take its
 * configured width.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelbeRio;
using Xunit;

public class OldFileTests
{
    [Fact]
    public void ImportPlacesBalconiesNearWallsAndSkipsFarOrWithoutTemplate()
    {
        using (PlanFixture p = new PlanFixture())
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<balconys>"
                + "<balcony name=\"阳台_\" class=\"YT-01\" center=\"3000,500\" width=\"2000\" length=\"1000\" height=\"1400\" />"
                + "<balcony name=\"阳台_\" class=\"YT-02\" center=\"7400,3400\" width=\"3000\" length=\"1200\" height=\"1500\" />"
                + "<balcony name=\"阳台_\" class=\"YT-03\" center=\"3000,-3000\" width=\"2400\" length=\"1200\" height=\"1500\" />"
                + "<balcony name=\"飘窗_\" class=\"PC-01\" center=\"300,3000\" width=\"1800\" length=\"600\" height=\"1500\" />"
                + "</balconys>");
            // The handler is registered before ImportOldFile because the dialog blocks that call;
            // told records that a dialog appeared.
            bool told = false;
            PlanFixture.OnModal(f => { told = true; PlanFixture.Close(f, DialogResult.OK); });
            p.Form.ImportOldFile(file);
            File.Delete(file);

            BALCONY[] b = p.Balconys();
            // The YT-03 and PC-01 records are expected to be dropped, the cases the test name
            // describes as far from walls or without a template.
            Assert.Equal(new[] { "YT-01", "YT-02" }, b.Select(x => x.N_Cx2dName));
            Assert.Same(p.Wall(1), b[0].getWall());
            Assert.Equal(new[] { 2000f, 1000f, 1400f }, new[] { b[0].Balconywidth, b[0].BalconyThickness, b[0].BalconyHeight });
            Assert.Equal(3000, b[0].insertPt.X, 1);
            Assert.Same(p.Wall(6), b[1].getWall());
            // YT-02 was written with width 3000 and length 1200, yet its expected width is 1200.
            Assert.Equal(1200, b[1].Balconywidth, 1);
            Assert.Contains(b[1], p.Wall(6).getBalconys());
            Assert.True(told);
            //之后新放的阳台仍取配置宽度
            Assert.Equal(2400, p.Place("阳台", 3000, -500).Balconywidth, 1);
        }
    }
}
