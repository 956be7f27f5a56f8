/*
 * Tests the bevel, feather and outline selection effects on a 50x50 gray image with a selection
 * covering x and y 10 through 39. Each test checks pixels just inside the selection edges, at the
 * centre, which must stay untouched, and at x = 5, outside the selection.
 */
using System.Drawing;
using PaintDotNet;
using Xunit;

namespace Effects.Tests
{
    /// <summary>025: the three selection effects, run on a selection inside the image.</summary>
    public class SelectionToolsTests
    {
        /// <summary>
        /// A mid gray lets lighter and darker results both show.
        /// </summary>
        private static readonly ColorBgra Gray = ColorBgra.FromBgr(128, 128, 128);
        private static readonly Rectangle Selection = new Rectangle(10, 10, 30, 30);

        [Fact]
        public void BevelLightsOneSideAndShadesTheOther()
        {
            Surface d = TestImage.Render("Bevel Selection", TestImage.Solid(50, 50, Gray), Selection, null, "BevelWidth=4");
            // The left and top edges get lighter.
            Assert.True(d[11, 25].R > Gray.R && d[25, 11].R > Gray.R, $"{d[11, 25]} {d[25, 11]}");
            // The right and bottom edges get darker.
            Assert.True(d[38, 25].R < Gray.R && d[25, 38].R < Gray.R, $"{d[38, 25]} {d[25, 38]}");
            Assert.Equal(Gray, d[25, 25]);
            Assert.Equal(Gray, d[5, 25]);
            d = TestImage.Render("Bevel Selection", TestImage.Solid(50, 50, Gray), Selection, null, "BevelWidth=4", "Direction=true");
            // Direction=true swaps which sides are lit and shaded.
            Assert.True(d[11, 25].R < Gray.R && d[38, 25].R > Gray.R, $"{d[11, 25]} {d[38, 25]}");
        }

        [Fact]
        public void FeatherFadesTheSelectionEdge()
        {
            Surface d = TestImage.Render("Feather Selection", TestImage.Solid(50, 50, Gray), Selection, null, "Amount1=4");
            // Alpha rises from the edge column inward and is still below opaque two pixels in.
            Assert.True(d[10, 25].A < d[12, 25].A && d[12, 25].A < 255, $"{d[10, 25]} {d[12, 25]}");
            Assert.Equal(Gray, d[25, 25]);
            Assert.Equal(Gray, d[5, 25]);
            // Radius 2: at the edge 10 of the window's 25 pixels are unselected, so 40% of alpha goes.
            Assert.Equal(153, TestImage.Render("Feather Selection", TestImage.Solid(50, 50, Gray), Selection, null, "Amount1=2")[10, 25].A);
        }

        [Fact]
        public void OutlineDrawsInsideTheSelectionEdge()
        {
            // FromBgr takes blue first, so this is pure blue, the same colour as #0000ff.
            ColorBgra blue = ColorBgra.FromBgr(255, 0, 0);
            Surface d = TestImage.Render("Outline Selection", TestImage.Solid(50, 50, Gray), Selection, null, "Amount1=3", "Amount2=#0000ff", "Amount3=false");
            // Columns 10 and 39 are the first and last selected columns.
            Assert.Equal(blue, d[10, 25]);
            Assert.Equal(blue, d[39, 25]);
            Assert.Equal(Gray, d[25, 25]);
            Assert.Equal(Gray, d[5, 25]);
            // Preserving canvas edges skips x <= 3; x = 4 still sees the unselected columns 0-1.
            d = TestImage.Render("Outline Selection", TestImage.Solid(50, 50, Gray), new Rectangle(2, 10, 30, 30), null, "Amount1=3", "Amount2=#0000ff", "Amount3=false", "Amount4=true");
            Assert.Equal(Gray, d[3, 25]);
            Assert.Equal(blue, d[4, 25]);
        }
    }
}
