/*
 * Checks how BaseChar is saved and read back: chr_writefile and chr_readfile(path) through a file,
 * and char_write with chr_readfile(int) through the session's base64 ChrData slots. Sample fills
 * identity, look, medals, records and stats, and calls BasicWear so bust indices and accessories
 * are set. Each test reads into a fresh BaseChar and compares it field by field. A third test
 * checks that RandomWear keeps each item inside its group.
 */
using System.IO;
using Xunit;

public class CharacterRecordTests : EngineTest
{
    static BaseChar Sample()
    {
        var c = new BaseChar
        {
            _gender = BaseChar.EN_GENDER.DEF_MALE,
            _ethnicity = BaseChar.EN_ETHNICITY.DEF_BLACK_2,
            _nationality = 82,
            _playerName = "Runner",
            _character_id = 123456789012L,
            _hairIndex = 2,
            _faceIndex = 3,
            _mainstet = 4,
        };
        // Worn before the other edits; the read-back compares bust indices and accessory count
        // with what this sets.
        c.BasicWear();
        c._playerMedal[0] = 2;
        c._my_record[5] = 981;
        c._playerStats[4, 0] = 250;
        // 40000 is above a short's 32767, so the read-back shows the clamp.
        c._playerStats[4, 1] = 40000;
        return c;
    }

    [Fact]
    public void WrittenToFileAndReadBack()
    {
        BaseChar c = Sample();
        string path = Path.Combine(Util.writeablePath, "chr0.dat");
        c.chr_writefile(path);

        var back = new BaseChar();
        back.chr_readfile(path);
        Assert.Equal(BaseChar.EN_GENDER.DEF_MALE, back._gender);
        Assert.Equal(BaseChar.EN_ETHNICITY.DEF_BLACK_2, back._ethnicity);
        Assert.Equal((byte)82, back._nationality);
        Assert.Equal("Runner", back._playerName);
        Assert.Equal(123456789012L, back._character_id);
        Assert.Equal(c._bustIndex, back._bustIndex);
        Assert.Equal(c._accessoryList.Count, back._accessoryList.Count);
        // After read-back the goggle entries are expected at 0 and 9.
        Assert.Equal(0, back.FindAccessory(Accessory.Type.GOGGLE, 0));
        Assert.Equal(9, back.FindAccessory(Accessory.Type.GOGGLE, 1));
        Assert.Equal(2, back._playerMedal[0]);
        Assert.Equal(981, back._my_record[5]);
        Assert.Equal(250, back._playerStats[4, 0]);
        // Stats are clamped to a short on the way out.
        Assert.Equal(32767, back._playerStats[4, 1]);
        // The read-back hair colour equals Avatar's colour for a male with hair index 2.
        Assert.Equal(Avatar.instance().GetHairColor(BaseChar.EN_GENDER.DEF_MALE, 2), back._hair_color);
    }

    [Fact]
    public void ReadFromTheSessionsBase64SlotWithAKoreanNameWhole()
    {
        BaseChar c = Sample();
        c._playerName = "김민아";
        // The written bytes go into slot 1 as base64, and chr_readfile(1) decodes them; a
        // multi-byte Korean name survives whole.
        Data_NetWork.instance.ChrData[1] = Util_Network.EncodeTo64(c.char_write());
        var back = new BaseChar();
        back.chr_readfile(1);
        Assert.Equal("김민아", back._playerName);
        // readChrdata keeps the decoded bytes that were read.
        Assert.Equal(back.readChrdata, Util_Network.DecodeFrom64(Data_NetWork.instance.ChrData[1]));

        // A name over the prefix's 255 bytes is cut there, and the fields after it read back.
        c._playerName = new string('a', 300);
        Data_NetWork.instance.ChrData[1] = Util_Network.EncodeTo64(c.char_write());
        back.chr_readfile(1);
        // 300 one-byte characters come back as 255, and the id read after the name is still right,
        // so the reader stays in step past a cut name.
        Assert.Equal(new string('a', 255), back._playerName);
        Assert.Equal(123456789012L, back._character_id);
    }

    [Fact]
    public void RandomWearStaysInEachGroup()
    {
        // A fixed seed makes RandomWear repeatable.
        UnityEngine.Random.InitState(5);
        var c = new BaseChar();
        c.RandomWear();
        // Each of the five bust groups starts at i * 9 and allows eight values, for example group
        // 2 allows 18 to 25.
        for (int i = 0; i < 5; i++) Assert.InRange(c._bustIndex[i], i * 9, i * 9 + 7);
        Assert.InRange(c.FindAccessoryToStr("bow"), 0, 7);
        // A new character has no hat, so the search gives -1.
        Assert.Equal(-1, new BaseChar().FindAccessory(Accessory.Type.HAT));
    }
}
