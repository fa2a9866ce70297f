/*
 * Builds binary tables in memory in the layout the table readers parse, then checks that the
 * bad-word and trophy readers load their rows, that a trophy goal reset keeps the other fields,
 * that a wrong header or first version word is refused, and that a short stream keeps only whole
 * rows. Table writes the fixed header and row count, then hands the same writer to a callback that
 * writes the row bytes. Str writes one string with the length prefix the readers expect.
 */
using System.IO;
using System.Text;
using NMB_Reader;
using Xunit;

public class NmbTableTests : EngineTest
{
    /// <summary>The layout the plain readers take: header, two version words, class name, row count, rows.</summary>
    internal static byte[] Table(string className, int rows, System.Action<BinaryWriter> writeRows, int version1 = 1)
    {
        // The stream is never closed; ToArray still returns every byte written so far.
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms, Encoding.UTF8);
        // The header is written as raw ASCII bytes with no length prefix, so a reader can only
        // recognise it by comparing these exact bytes.
        w.Write(Encoding.ASCII.GetBytes(CommonVariables.global.g_sHeaderString));
        // A version1 of 99 gives a table the reader must refuse; every other test keeps the
        // default of 1.
        w.Write(version1);
        w.Write(CommonVariables.global.g_nVersion2);
        byte[] name = Encoding.UTF8.GetBytes(className);
        // The name's length is cast to one byte, so a class name must stay under 256 UTF-8 bytes.
        w.Write((byte)name.Length);
        w.Write(name);
        // The count is written as given, whatever the callback writes, so a test can promise more
        // rows than it supplies.
        w.Write(rows);
        writeRows(w);
        return ms.ToArray();
    }

    /// <summary>
    /// Strings under 128 bytes get a one-byte length; the 200-byte string in the bad-word test gets
    /// the byte 128, then the int 200, then its 200 bytes.
    /// </summary>
    internal static void Str(BinaryWriter w, string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s);
        if (b.Length >= 128) { w.Write((byte)128); w.Write(b.Length); }
        else w.Write((byte)b.Length);
        w.Write(b);
    }

    [Fact]
    public void BadWordTableReadsEachRowAndLongStrings()
    {
        string longWord = new string('x', 200);
        // Each row is two strings, Korean then English: row 1 keeps the 200-byte string as Korean,
        // and row 0's English is "bad".
        byte[] bytes = Table("CNGWORD", 2, w => { Str(w, "나쁜"); Str(w, "bad"); Str(w, longWord); Str(w, "long"); });
        var table = new CNMB_NGWORD();
        Assert.True(table.Open_Bytes(bytes));
        Assert.Equal(2, table.m_Container.Count);
        var row = (CommonVariables.CNGWORD)table.m_Container[1];
        Assert.Equal(longWord, row.Korean);
        Assert.Equal("bad", ((CommonVariables.CNGWORD)table.m_Container[0]).English);
    }

    [Fact]
    public void TrophyTableFieldsAndGoalReset()
    {
        // Eight ints make one trophy row; the first is read as Goal (7), the second as Id (100)
        // and the last as Point (50).
        byte[] bytes = Table("CTROPHY", 1, w => { foreach (int v in new[] { 7, 100, 11, 12, 13, 14, 15, 50 }) w.Write(v); });
        var table = new CNMB_TROPHY();
        Assert.True(table.Open_Bytes(bytes));
        var t = (CommonVariables.CTROPHY)table.m_Container[0];
        Assert.Equal(7, t.Goal);
        Assert.Equal(100, t.Id);
        Assert.Equal(50, t.Point);
        table.ResetGoal();
        // t is the row object held in the container, so ResetGoal must change the stored rows in
        // place.
        Assert.Equal(0, t.Goal);
        Assert.Equal(100, t.Id);
    }

    [Fact]
    public void WrongHeaderOrVersionIsRefused()
    {
        var table = new CNMB_TROPHY();
        Assert.False(table.Open_Bytes(Table("CTROPHY", 0, w => { }, version1: 99)));
        byte[] bytes = Table("CTROPHY", 0, w => { });
        // Only the first header byte is changed; the version words are valid, so the refusal comes
        // from the header alone.
        bytes[0] = (byte)'X';
        Assert.False(table.Open_Bytes(bytes));
    }

    [Fact]
    public void ShortTableKeepsTheRowsRead()
    {
        // Two rows promised, one and a half present: the whole row is kept, the partial one is not.
        byte[] bytes = Table("CTROPHY", 2, w => { for (int i = 0; i < 12; i++) w.Write(i); });
        var table = new CNMB_TROPHY();
        // Twelve ints are 48 bytes, one full 32-byte row plus 16 bytes of a second, yet Open_Bytes
        // still reports success.
        Assert.True(table.Open_Bytes(bytes));
        Assert.Single(table.m_Container);
    }
}
