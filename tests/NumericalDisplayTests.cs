/*
 * Checks the Numerical Display dialog, which reads the bytes chosen in a pad's hex grid as
 * hexadecimal, unsigned and signed 32- and 64-bit numbers and a DateTime. Values are read both
 * big-endian and little-endian. TestDisplay builds the dialog straight from bytes and reads its
 * labels in a fixed order.
 */
using System;
using System.Linq;
using Xunit;
using WF = System.Windows.Forms;

public class NumericalDisplayTests
{
    /// <summary>Reaches the window's value labels.</summary>
    private class TestDisplay : NumericalDisplayDialog
    {
        public TestDisplay(params byte[] bytes) : base(bytes) { }
        public string[] BigEndian
        {
            get { return new[] { HexLabel2, U32_DecLabel2, I32_DecLabel2, U64_DecLabel2, I64_DecLabel2, DT_Label2 }.Select(l => l.Label).ToArray(); }
        }
        public string[] LittleEndian
        {
            get { return new[] { HexLabel2_LE, U32_DecLabel2_LE, I32_DecLabel2_LE, U64_DecLabel2_LE, I64_DecLabel2_LE }.Select(l => l.Label).ToArray(); }
        }
    }

    /// <summary>
    /// Selecting cells (0,0) to (1,1) picks 48, 65 from row 0 and 72, 6C from row 1, so 4865726C
    /// gives 1214607980 and, read the other way, 6C726548 gives 1819436360.
    /// </summary>
    [Fact]
    public void DisplayConversionsShowsTheSelectedBytesInTextOrder()
    {
        TestPad pad = new TestPad();
        pad.Type("Hello World");
        pad.Hex.SelectBlock(0, 0, 1, 1);
        pad.Display();
        WF.Form window = WF.Application.OpenForms.Cast<WF.Form>().Last(f => f.Text == "Numerical Display");
        string[] labels = window.Controls.OfType<WF.Label>().Select(l => l.Text).ToArray();
        Assert.Contains("4865726C", labels);
        Assert.Contains("1214607980", labels);
        Assert.Contains("6C726548", labels);
        Assert.Contains("1819436360", labels);
        window.Controls.OfType<WF.Button>().Single().PerformClick();
        Assert.True(window.IsDisposed);
    }

    /// <summary>
    /// Inputs shorter than the number width are filled with zero bytes at the top: {1, 2} is 0x0102
    /// = 258 big-endian and 0x0201 = 513 little-endian, the same in every decimal label.
    /// </summary>
    [Theory]
    [InlineData(new byte[] { 0, 0, 0, 1 }, "1", "16777216")]
    [InlineData(new byte[] { 1, 2 }, "258", "513")]
    public void BothByteOrdersZeroFillShortInputAtTheTop(byte[] bytes, string bigEndian, string littleEndian)
    {
        TestDisplay display = new TestDisplay(bytes);
        Assert.Equal(new[] { bigEndian, bigEndian, bigEndian, bigEndian }, display.BigEndian.Skip(1).Take(4));
        Assert.Equal(new[] { littleEndian, littleEndian, littleEndian, littleEndian }, display.LittleEndian.Skip(1));
        display.Destroy();
    }

    /// <summary>
    /// Four FF bytes give -1 only as a signed 32-bit value; filled with zeros to 8 bytes, the
    /// 64-bit labels both show 4294967295.
    /// </summary>
    [Fact]
    public void SignedValuesOfFFFFFFFF()
    {
        TestDisplay display = new TestDisplay(0xFF, 0xFF, 0xFF, 0xFF);
        Assert.Equal(new[] { "FFFFFFFF", "4294967295", "-1", "4294967295", "4294967295" }, display.BigEndian.Take(5));
        display.Destroy();
    }

    /// <summary>
    /// Bytes {1, 0} read big-endian give 256 ticks, while eight FF bytes are out of the DateTime
    /// range and show tick zero instead.
    /// </summary>
    [Fact]
    public void DateTimeReadsTheTicksBigEndian_AndOutOfRangeGivesTickZero()
    {
        Assert.Equal(new DateTime(256).ToString(), new TestDisplay(1, 0).BigEndian[5]);
        Assert.Equal(new DateTime(0).ToString(), new TestDisplay(0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF).BigEndian[5]);
    }
}
