using System.Drawing;
using PaintDotNet;
using Xunit;

namespace Effects.Tests
{
    /// <summary>025: the three selection effects, run on a selection inside the image.</summary>
    public class SelectionToolsTests
    {
        private static readonly ColorBgra Gray = ColorBgra.FromBgr(128, 128, 128);
        private static readonly Rectangle Selection = new Rectangle(10, 10, 30, 30);

        [Fact]
        public void BevelLightsOneSideAndShadesTheOther()
        {
            Surface d = TestImage.Render("Bevel Selection", TestImage.Solid(50, 50, Gray), Selection, null, "BevelWidth=4");
            Assert.True(d[11, 25].R > Gray.R && d[25, 11].R > Gray.R, $"{d[11, 25]} {d[25, 11]}");
            Assert.True(d[38, 25].R < Gray.R && d[25, 38].R < Gray.R, $"{d[38, 25]} {d[25, 38]}");
            Assert.Equal(Gray, d[25, 25]);
            Assert.Equal(Gray, d[5, 25]);
            d = TestImage.Render("Bevel Selection", TestImage.Solid(50, 50, Gray), Selection, null, "BevelWidth=4", "Direction=true");
            Assert.True(d[11, 25].R < Gray.R && d[38, 25].R > Gray.R, $"{d[11, 25]} {d[38, 25]}");
        }

        [Fact]
        public void FeatherFadesTheSelectionEdge()
        {
            Surface d = TestImage.Render("Feather Selection", TestImage.Solid(50, 50, Gray), Selection, null, "Amount1=4");
            Assert.True(d[10, 25].A < d[12, 25].A && d[12, 25].A < 255, $"{d[10, 25]} {d[12, 25]}");
            Assert.Equal(Gray, d[25, 25]);
            Assert.Equal(Gray, d[5, 25]);
        }

        [Fact]
        public void OutlineDrawsInsideTheSelectionEdge()
        {
            ColorBgra blue = ColorBgra.FromBgr(255, 0, 0);
            Surface d = TestImage.Render("Outline Selection", TestImage.Solid(50, 50, Gray), Selection, null, "Amount1=3", "Amount2=#0000ff", "Amount3=false");
            Assert.Equal(blue, d[10, 25]);
            Assert.Equal(blue, d[39, 25]);
            Assert.Equal(Gray, d[25, 25]);
            Assert.Equal(Gray, d[5, 25]);
        }
    }
}
