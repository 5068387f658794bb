using System.Drawing;
using System.Linq;
using RalroRex;
using Xunit;

public class SeamSizeTests
{
    // Full-height grey bands (first column, last column, grey) of the main image, 640 x 200, seam length 300:
    // the bright band at the left, three stripes, the belt at the right. Every edge has one column at a
    // quarter of its step, and a faint dip right of the third stripe gives the profile a weak edge pair.
    static readonly int[][] Main =
    {
        new[] { 0, 99, 220 }, new[] { 100, 100, 175 }, new[] { 101, 139, 40 }, new[] { 140, 140, 70 },
        new[] { 141, 179, 160 }, new[] { 180, 180, 130 }, new[] { 181, 219, 40 }, new[] { 220, 220, 70 },
        new[] { 221, 259, 160 }, new[] { 260, 260, 130 }, new[] { 261, 279, 40 }, new[] { 280, 280, 70 },
        new[] { 281, 294, 160 }, new[] { 295, 295, 159 }, new[] { 296, 304, 157 }, new[] { 305, 305, 158 },
        new[] { 306, 319, 160 }, new[] { 320, 320, 130 }, new[] { 321, 399, 40 }, new[] { 400, 400, 85 },
        new[] { 401, 639, 220 },
    };

    // The columns of the eight edges: band, stripe edges, belt.
    static readonly int[] Edges = { 100, 140, 180, 220, 260, 280, 320, 400 };

    static Bitmap Draw(params int[][] bands)
    {
        var bmp = new Bitmap(640, 200);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            foreach (int[] b in bands)
                using (var brush = new SolidBrush(Color.FromArgb(b[2], b[2], b[2])))
                    g.FillRectangle(brush, b[0], b.Length > 3 ? b[3] : 0, b[1] - b[0] + 1, b.Length > 3 ? b[4] - b[3] + 1 : 200);
        }
        return bmp;
    }

    static int Detect(Bitmap bmp, out Point[] points, bool sorted, bool all = false)
    {
        using (bmp) return XD_Seam.Instance.DT_SeamSize(bmp, 300, out points, sorted, all);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FindsTheEightEdgesAtTheMiddleCut(bool sorted)
    {
        Point[] points;
        Assert.Equal(1, Detect(Draw(Main), out points, sorted));
        Assert.Equal(8, points.Length);
        for (int k = 0; k < 8; k++)
        {
            Assert.InRange(points[k].X, Edges[k] - 1, Edges[k] + 1);
            Assert.InRange(points[k].Y, 100, 102);
        }
    }

    // Without the faint dip the belt edge is the last extremum of each cut and a run of its own:
    // it must still count, or each cut has only three rising edges.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LastEdgeOfTheCutCountsOnItsOwn(bool sorted)
    {
        Point[] points;
        Assert.Equal(1, Detect(Draw(Main.Concat(new[] { new[] { 295, 305, 160 } }).ToArray()), out points, sorted));
        for (int k = 0; k < 8; k++) Assert.InRange(points[k].X, Edges[k] - 1, Edges[k] + 1);
    }

    [Fact]
    public void AllPointsGiveEveryCutOfEveryEdge()
    {
        Point[] points;
        Assert.Equal(1, Detect(Draw(Main), out points, false, true));
        Assert.Equal(1600, points.Length);
        for (int k = 0; k < 8; k++)
            for (int i = 0; i < 200; i += 50)
            {
                Assert.InRange(points[k * 200 + i].X, Edges[k] - 1, Edges[k] + 1);
                Assert.InRange(points[k * 200 + i].Y, i, i + 2);
            }
    }

    [Fact]
    public void NoFullHeightBandGivesZeroAndZeroedPoints()
    {
        Point[] points;
        Assert.Equal(0, Detect(Draw(new[] { 0, 639, 40 }, new[] { 0, 99, 220, 0, 99 }), out points, false));
        Assert.Equal(8, points.Length);
        Assert.All(points, p => Assert.Equal(Point.Empty, p));
    }

    [Fact]
    public void PullRingRightOfTheSeamGivesMinusOne()
    {
        Point[] points;
        Assert.Equal(-1, Detect(Draw(Main.Concat(new[] { new[] { 404, 404, 165 }, new[] { 405, 639, 0 } }).ToArray()), out points, true));
        Assert.All(points, p => Assert.Equal(Point.Empty, p));
    }

    // The first stripe narrowed to 181..189 and the second widened to 200..259: the edges at 180, 190 and
    // 200 lie closer than the sorted version's limit of 21 pixels, so it replaces the blocks of 180 and 190 by
    // the middle of the band edge and 200, one pixel to either side.
    [Fact]
    public void SortedVersionMergesBlocksCloserThanItsDistanceLimit()
    {
        int[][] close = Main.Concat(new[]
        {
            new[] { 101, 179, 40 }, new[] { 180, 180, 70 }, new[] { 181, 189, 160 }, new[] { 190, 190, 130 },
            new[] { 191, 199, 40 }, new[] { 200, 200, 70 }, new[] { 201, 259, 160 },
        }).ToArray();
        Point[] points;
        Assert.Equal(1, Detect(Draw(close), out points, true));
        int[] expected = { 100, 149, 151, 200, 260, 280, 320, 400 };
        for (int k = 0; k < 8; k++) Assert.InRange(points[k].X, expected[k] - 1, expected[k] + 1);
    }
}
