/*
 * Checks the pad's hex grid, which shows the text's character codes in two-digit hex, eight to a
 * row, as text is typed, replaced or set. Also checks how the pad's width and the text box's size
 * follow the grid.
 */
using System.Drawing;
using Xunit;

public class NapkinPadTests
{
    /// <summary>
    /// "Hello World" has 11 characters, so it takes 2 rows, and the last five cells of the second
    /// row stay empty.
    /// </summary>
    [Fact]
    public void HexDumpShowsEveryCharacterEightToARow()
    {
        TestPad pad = new TestPad();
        pad.Type("Hello World");
        Assert.Equal(2, pad.Hex.NumberRows);
        Assert.Equal(new[] { "48", "65", "6C", "6C", "6F", "20", "57", "6F" }, pad.Row(0));
        Assert.Equal(new[] { "72", "6C", "64", "", "", "", "", "" }, pad.Row(1));
    }

    /// <summary>
    /// Eight characters fill exactly one row, and the ninth opens a second row.
    /// </summary>
    [Fact]
    public void HexDumpUpdatePaths()
    {
        TestPad pad = new TestPad();
        pad.Type("abcdefgh");
        Assert.Equal(1, pad.Hex.NumberRows);
        pad.Type("i");
        Assert.Equal(2, pad.Hex.NumberRows);
        Assert.Equal("69", pad.Hex.GetCellValue(1, 0));
        pad.Type("j");
        // Shortening the text empties the cell of the removed character, and going back to eight
        // characters removes the second row.
        pad.Box.Value = "abcdefghi";
        Assert.Equal("", pad.Hex.GetCellValue(1, 1));
        pad.Box.Value = "abcdefgh";
        Assert.Equal(1, pad.Hex.NumberRows);
        pad.Text = "XY";
        Assert.Equal(1, pad.Hex.NumberRows);
        Assert.Equal(new[] { "58", "59", "", "", "", "", "", "" }, pad.Row(0));
        // A character above 255 adds no cell, so the row keeps the codes it had.
        pad.Type("\u0100");
        Assert.Equal(new[] { "58", "59", "", "", "", "", "", "" }, pad.Row(0));
        pad.Text = "abcdefgh";
        pad.Type("\u0100");
        Assert.Equal(1, pad.Hex.NumberRows);
        // Setting shorter text after longer text must leave no stale code in the eighth cell.
        pad.Text = "ab\u0100";
        pad.Text = "abcdefg";
        Assert.Equal(new[] { "61", "62", "63", "64", "65", "66", "67", "" }, pad.Row(0));
    }

    /// <summary>
    /// Hiding the grid narrows the pad by 218 pixels, and showing it again gives that width back.
    /// </summary>
    [Fact]
    public void HexDumpVisibleHidesTheGridAndGivesItsRoomBack()
    {
        TestPad pad = new TestPad();
        int width = pad.Width;
        pad.HexDumpVisible = false;
        Assert.Equal(width - 218, pad.Width);
        pad.HexDumpVisible = true;
        Assert.Equal(width, pad.Width);
    }

    /// <summary>
    /// The text box takes the pad's width less the grid and 24 pixels of margin, and both controls
    /// take its height less 12.
    /// </summary>
    [Fact]
    public void ResizingGivesTheTextBoxTheWidthLeftOfTheGrid()
    {
        TestPad pad = new TestPad();
        pad.SetSize(new Size(1000, 500));
        Assert.Equal(1000 - 24 - pad.Hex.Width, pad.Box.Width);
        Assert.Equal(500 - 12, pad.Box.Height);
        Assert.Equal(500 - 12, pad.Hex.Height);
    }
}
