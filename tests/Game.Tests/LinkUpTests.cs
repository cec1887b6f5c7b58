/*
 * Tests a tile-matching link board and the LinkUpUtil path helpers. Board turns a slash-separated
 * row string into BarrierData. Init resets the engine and hands that data to the shared
 * LinkUpProcessor from getInstance. Link turns four coordinates into two LinkPoints for the
 * processor's link call. The tests cover refused links, links with zero, one and two turns, and
 * the recommend-and-link loop until no pair remains. They also check how compareLinkPath orders
 * paths, that sortLinkPath is stable, and the two swap helpers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The link-up board through LinkUpProcessor, and LinkUpUtil.</summary>
[Collection("Engine")]
public class LinkUpTests
{
    /// <summary>Board from rows (top first): a digit is a tile of that item, '.' no tile.</summary>
    static BarrierData Board(string rows, int maxDegree)
    {
        // The first row is the top row and sets the width, so every later row must be at least
        // that long or r[y][x] throws.
        string[] r = rows.Split('/');
        var data = new BarrierData { horizontalMax = r[0].Length, verticalMax = r.Length, maxDegree = maxDegree,
            boardColumn = new BoardColumn[r[0].Length] };
        var items = new List<int>();
        // Columns are the outer loop, so items runs column by column, top to bottom. For
        // "2923/453./459." it starts 2, 4, 4, then 9, 5, 5.
        for (int x = 0; x < r[0].Length; x++)
        {
            data.boardColumn[x] = new BoardColumn { patches = new PatchData[r.Length] };
            for (int y = 0; y < r.Length; y++)
            {
                // A '.' gives a patch with inPattern false and adds nothing to items, so items
                // holds exactly one entry per digit cell.
                data.boardColumn[x].patches[y] = new PatchData { inPattern = r[y][x] != '.' };
                // Subtracting '0' turns the digit character into its item number: '9' becomes 9.
                if (r[y][x] != '.') items.Add(r[y][x] - '0');
            }
        }
        data.items = items.ToArray();
        return data;
    }

    static LinkUpProcessor Init(string rows, int maxDegree)
    {
        Engine.Reset();
        LinkUpProcessor processor = LinkUpProcessor.getInstance();
        processor.init(Board(rows, maxDegree));
        return processor;
    }

    static LinkDesc Link(LinkUpProcessor p, int x1, int y1, int x2, int y2) =>
        p.link(new LinkPoint(x1, y1), new LinkPoint(x2, y2));

    [Fact]
    public void LinksByTurnsAndRecommendsUntilNoPairIsLeft()
    {
        // Rows top to bottom are 2 9 2 3, then 4 5 3 and a blank, then 4 5 9 and a blank. Each
        // item appears exactly twice.
        var p = Init("2923/453./459.", 2);
        Assert.Null(Link(p, 0, 0, 0, 1));                          // different items
        // (1,0) and (2,2) are both 9, but every route between them needs three turns, and this
        // board allows two.
        Assert.Null(Link(p, 1, 0, 2, 2));                          // needs three turns
        // Both refusals left their tiles: (0,1) and the nines link later.
        Assert.NotNull(Link(p, 0, 1, 0, 2));                       // straight
        Assert.NotNull(Link(p, 2, 1, 3, 0));                       // one turn
        // The 9 between the two 2s blocks the row, so the path leaves the top edge: up, across,
        // down.
        Assert.NotNull(Link(p, 0, 0, 2, 0));                       // two turns, over the top edge
        int links = 0;
        // After the three links only the two 5s in column 1 and the 9s at (1,0) and (2,2) remain.
        // That is two pairs, hence two rounds.
        while (p.linkExist())
        {
            LinkPoint[] pair = p.recommand();
            Assert.NotNull(Link(p, pair[0].x, pair[0].y, pair[1].x, pair[1].y));
            links++;
        }
        Assert.Equal(2, links);
        Assert.False(p.linkExist());
        // Once no pair is left, recommand returns null rather than an empty pair.
        Assert.Null(p.recommand());
    }

    [Fact]
    public void RecommandOnEmptyAndStuckBoards()
    {
        // A 2x2 board with no tiles has no pair and no recommended link at all.
        var p = Init("../..", 2);
        Assert.False(p.linkExist());
        Assert.Null(p.linkBoard.recommandLink);
        Assert.Null(p.recommand());
        p = Init("12/21", 2);                                      // each pair needs three turns
        // A point paired with itself is refused.
        Assert.False(p.isCanLink(new LinkPoint(0, 0), new LinkPoint(0, 0)));
        Assert.Null(p.recommand());
        // Raising maxDegree to 3 makes the diagonal 1s at (0,0) and (1,1) linkable, and they come
        // back as the first recommendation.
        p = Init("12/21", 3);
        LinkPoint[] pair = p.recommand();
        Assert.Equal(LinkState.Available, p.linkBoard.recommandLink.state);
        Assert.Equal("0,0 1,1", string.Join(" ", pair.Select(q => q.x + "," + q.y)));
    }

    /// <summary>
    /// P sets only the three fields that the comparison cases below vary.
    /// </summary>
    static LinkPath P(bool exist, int low, int degree) =>
        new LinkPath { degreePathExist = exist, lowDegree = low, degree = degree };

    [Fact]
    public void CompareLinkPathBranches()
    {
        Engine.Reset();
        // A null path sorts after any path, whichever side it is on.
        Assert.Equal(-1, LinkUpUtil.compareLinkPath(P(false, 1, 1), null));
        Assert.Equal(1, LinkUpUtil.compareLinkPath(null, P(false, 1, 1)));
        Assert.Equal(-1, LinkUpUtil.compareLinkPath(P(true, 1, 1), P(false, 1, 1)));
        Assert.Equal(1, LinkUpUtil.compareLinkPath(P(false, 1, 1), P(true, 1, 1)));
        // Both have a path here, and the result is 2, not 1. This branch returns more than plus or
        // minus one.
        Assert.Equal(2, LinkUpUtil.compareLinkPath(P(true, 3, 0), P(true, 5, 0)));   // longer first
        // Neither has a path and the degree is 2: the lower lowDegree (1 against 3) comes first,
        // and swapping the arguments flips the sign.
        Assert.Equal(-1, LinkUpUtil.compareLinkPath(P(false, 1, 2), P(false, 3, 2)));
        Assert.Equal(1, LinkUpUtil.compareLinkPath(P(false, 3, 2), P(false, 1, 2)));
        Assert.Equal(-1, LinkUpUtil.compareLinkPath(P(false, 1, 3), P(false, 2, 3))); // both below degree: shorter first
        Assert.Equal(-1, LinkUpUtil.compareLinkPath(P(false, 3, 2), P(false, 4, 2))); // otherwise
    }

    [Fact]
    public void SortLinkPathIsStableAndSwapsSwap()
    {
        Engine.Reset();
        // a1 and a2 are equal in every field, so their order after sorting shows whether the sort
        // is stable.
        LinkPath c = P(false, 1, 1), a1 = P(true, 2, 0), b = P(true, 5, 0), a2 = P(true, 2, 0);
        var list = new List<LinkPath> { c, a1, b, a2 };
        LinkUpUtil.sortLinkPath(list);
        // b has a path with the larger lowDegree and leads. a1 and a2 keep their original order,
        // and c, with no path, is last.
        Assert.Equal(new[] { b, a1, a2, c }, list);
        var points = new List<LinkPoint> { new LinkPoint(0, 0), new LinkPoint(1, 1) };
        LinkPoint first = points[0];
        LinkUpUtil.swapLinkPoint(points, 0, 1);
        // Assert.Same checks reference identity: the swap moves the same objects rather than new
        // ones.
        Assert.Same(first, points[1]);
        var links = new List<Link> { new Link(), new Link() };
        Link second = links[1];
        LinkUpUtil.swapLink(links, 0, 1);
        Assert.Same(second, links[0]);
    }
}
