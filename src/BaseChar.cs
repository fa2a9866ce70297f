/*
 * Holds one player character's looks, outfit lists, accessories, stats, records and medals, and
 * turns them into a flat byte record and back. char_write writes the fields in a fixed order and
 * state_write appends the stat block; chr_read must read them in exactly that order, so the two
 * methods change together. The chr_readfile overloads feed chr_read bytes taken from a file or
 * from an entry of the network character data list. BasicWear and RandomWear refill the outfit
 * lists through Clear and AddAccessory, and the FindAccessory methods look accessories back up by
 * type. The constructor creates every list and array before init_state fills the default stats.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One worn accessory. type holds an Accessory.Type value stored as a short, so each accessory
/// serializes as two 16-bit values.
/// </summary>
public struct Accessory
{
    public enum Type
    {
        HAT, 
        GOGGLE,
        POL,
        GUN,
        CANOE,
        ROW,
        BOW,
        /// <summary>
        /// MAX counts the real types; GetAccessoryStrToIdx's name list uses the same order, with
        /// HAT at 0 and BOW at 6.
        /// </summary>
        MAX
    };

    public short type;
    public short index;

    public void Set(Type type_, short index_)
    {
        type = (short)type_;
        index = index_;
    }
};


public class BaseChar{

    #region enum   

    public enum EN_GENDER
    {
        DEF_MALE,
        DEF_FEMALE,
        DEF_GENDER_MAX
    };

    public enum EN_ETHNICITY
    {
        DEF_WHITE_1,
        DEF_WHITE_2,
        DEF_WHITE_3,
        DEF_YELLOW_1,
        DEF_YELLOW_2,
        DEF_YELLOW_3,
        DEF_BLACK_1,
        DEF_BLACK_2,
        DEF_BLACK_3,
    };

    #endregion   
    
    /// <summary>
    /// A new character is female; the gender property returns "female" for any value other than
    /// DEF_MALE.
    /// </summary>
    public EN_GENDER _gender = EN_GENDER.DEF_FEMALE;
    public EN_ETHNICITY _ethnicity;

    public byte _nationality;
    public string _playerName = string.Empty;
    public short _hairIndex;
    public short _faceIndex;
    public short _makeupIndex;
    public short _shoesIndex;
    public List<short> _maskIndex;
    public List<short> _bustIndex;
    public List<short> _pantsIndex;
    public List<Accessory> _accessoryList;

    public long _character_id;
    public byte _mainstet;
    /// <summary>
    /// Seven stat rows by four columns, indexed by BASE_STATE and BASE_VALUE; init_state,
    /// state_write and state_read all assume these sizes.
    /// </summary>
    public int[,] _playerStats;
    /// <summary>
    /// Nine records, set to -1 by init_state; the three medals below start at 0.
    /// </summary>
    public int[] _my_record;
    public int[] _playerMedal;

    public Vector4 _hair_color = Vector4.zero;

    /// <summary>
    /// Keeps the last bytes loaded by a chr_readfile overload; chr_read called directly leaves it
    /// unchanged.
    /// </summary>
    public byte[] readChrdata;
    
    public BaseChar()
    {
        _maskIndex = new List<short>();
        // The mask list starts with a single 0 entry, the same entry BasicWear puts back after
        // Clear.
        _maskIndex.Add(0);
        _bustIndex = new List<short>();
        _pantsIndex = new List<short>();
        _accessoryList = new List<Accessory>();
        
        _playerStats = new int[7,4];
        _my_record = new int[9];
        _playerMedal = new int[3];
        
        // init_state writes into the arrays above, so it must run after they are allocated.
        init_state();
    }

    public string gender
    {
       get
       { 
           if (_gender == EN_GENDER.DEF_MALE) 
               return "male";
           else
               return "female";
       }
    }

    ~BaseChar(){
        _accessoryList.Clear();
        _accessoryList = null;
		_maskIndex.Clear(); 
		_maskIndex = null;
        _bustIndex.Clear();
        _bustIndex = null;
        _pantsIndex.Clear();
        _pantsIndex = null;
        _makeupIndex = 0;
        _character_id = 0;
        _playerStats.Initialize();
        _playerStats = null;
        _my_record = null;
    }

    /// <summary>
    /// Empties only the four lists; the hair, face, makeup and shoe indices and the stats keep
    /// their values.
    /// </summary>
    public void Clear()
    {
        _accessoryList.Clear();
        _maskIndex.Clear();
        _bustIndex.Clear();
        _pantsIndex.Clear();
    }

    /// <summary>
    /// Record layout: gender, ethnicity and nationality as one byte each; a name length byte and
    /// the name bytes; an 8-byte id; hair, face and makeup as 16-bit values; the mask, bust and
    /// pants lists, each as a 16-bit count followed by 16-bit entries; shoes; the accessory count
    /// followed by type and index pairs; then the stat block.
    /// </summary>
    public byte[] char_write()
    {
        MemoryStream memory_stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(memory_stream); 

        writer.Write((byte)_gender);
        writer.Write((byte)_ethnicity);
        writer.Write(_nationality);

        // The length prefix is a single byte and counts the name's encoded bytes; a longer name is
        // cut at 255 bytes.
        byte[] nameByte = Util.StrToByteArray(_playerName);
        int name_length = Mathf.Min(nameByte.Length, 255);
        writer.Write((byte)name_length);
        writer.Write(nameByte, 0, name_length);

        writer.Write(_character_id);
        writer.Write(_hairIndex);
        writer.Write(_faceIndex);

        writer.Write(_makeupIndex);

        // Each count is written as a 16-bit value, followed by that many entries. For example, the
        // default mask list with its single 0 writes the bytes 01 00 00 00, since BinaryWriter
        // writes little-endian.
        short size = (short)_maskIndex.Count;
        writer.Write(size);
        foreach (short idx in _maskIndex)
        {
            writer.Write(idx);
        }

        size = (short)_bustIndex.Count;
        writer.Write(size);
        foreach (short idx in _bustIndex)
        {
            writer.Write(idx);
        }

        size = (short)_pantsIndex.Count;
        writer.Write(size);
        foreach (short idx in _pantsIndex)
        {
            writer.Write(idx);
        }

        writer.Write(_shoesIndex);

        size = (short)_accessoryList.Count;
        writer.Write(size);
        foreach (Accessory accessory in _accessoryList)
        {
            writer.Write(accessory.type);
            writer.Write(accessory.index);
        }

        // The stat block goes last, so chr_read calls state_read only after it has read the
        // accessories.
        state_write(writer);
        return memory_stream.ToArray();
    }

    public void chr_writefile(string filename)
    {       
        byte[] result = char_write();
        // File.WriteAllBytes creates the file or replaces an existing one.
        File.WriteAllBytes(filename,result );
    }

    /// <summary>
    /// Reads fields in the same order char_write wrote them. If the array is too short,
    /// BinaryReader throws EndOfStreamException partway through, and the fields read before that
    /// point are already overwritten.
    /// </summary>
    public void chr_read(byte[] chardata)
    {
        MemoryStream memory_stream = new MemoryStream(chardata);
        BinaryReader reader = new BinaryReader(memory_stream); 
        
        _gender = (EN_GENDER)reader.ReadByte();
        _ethnicity = (EN_ETHNICITY)reader.ReadByte();
        _nationality = reader.ReadByte();

        // The length byte is 0 to 255 and matches the value char_write capped.
        int size = reader.ReadByte();
        _playerName = Util.ByteArrayToStr(reader.ReadBytes(size));   
        
        _character_id = reader.ReadInt64();

        _hairIndex = reader.ReadInt16();
        // Hair colour is not stored in the record. It is looked up from the gender and hair index,
        // so gender must be read before this call.
        _hair_color = Avatar.instance().GetHairColor(_gender, _hairIndex);

        _faceIndex = reader.ReadInt16();
        
        _makeupIndex = reader.ReadInt16();   

        // Each list is cleared before it is filled, so reading into an existing character replaces
        // its entries instead of adding to them. A negative count reads no entries.
        _maskIndex.Clear();
        short count = reader.ReadInt16();
        for (int i = 0; i < count; ++i)
        {
            _maskIndex.Add(reader.ReadInt16());
        }

        _bustIndex.Clear();
        count = reader.ReadInt16();
        for (int i = 0; i < count; ++i)
        {
            _bustIndex.Add(reader.ReadInt16());
        }

        _pantsIndex.Clear();
        count = reader.ReadInt16();
        for (int i = 0; i < count; ++i)
        {
            _pantsIndex.Add(reader.ReadInt16());
        }

        _shoesIndex = reader.ReadInt16();

        _accessoryList.Clear();
        count = reader.ReadInt16();
        for (int i = 0; i < count; ++i)
        {
            Accessory data = new Accessory();
            data.type = reader.ReadInt16();
            data.index = reader.ReadInt16();
            _accessoryList.Add(data);
        }        
        
        state_read(reader);
    }

    public void chr_readfile(string filename)
    {
        // Both overloads store the raw bytes in readChrdata before parsing them.
        readChrdata = null;
        readChrdata = System.IO.File.ReadAllBytes(filename);
        chr_read(readChrdata);
    }

    public void chr_readfile(int _index)
    {
        // Takes the encoded string at _index from the network data list, decodes it to bytes, and
        // parses those bytes like a file's contents.
        string encodedChrData = Data_NetWork.instance.ChrData[_index];
        readChrdata = Util_Network.DecodeFrom64(encodedChrData);
        chr_read(readChrdata);
    }

    /// <summary>
    /// Default outfit. Indices step by 9, which picks the first item of each block of nine;
    /// RandomWear draws from the same blocks.
    /// </summary>
    public void BasicWear()
    {
        Clear();

        // Clear emptied the mask list, so its single 0 entry is added back.
        _maskIndex.Add(0);

        short[] bustIndex = new short[]{ 0, 9, 18, 27, 36 };
        for (int i = 0; i < bustIndex.Length; i++)
            _bustIndex.Add(bustIndex[i]);

        short[] bottomIndex = new short[]{ 0, 9, 18, 27 };
        for (int i = 0; i < bottomIndex.Length; i++)
            _pantsIndex.Add(bottomIndex[i]);

        // Clear does not touch the shoe index, so it is reset here.
        _shoesIndex = 0;

        // Four hats, then two goggles, then one accessory of each remaining type: 11 accessories
        // in type order.
        int[] headIndex = new int[] { 0, 9, 18, 27 };
        for (int i = 0; i < headIndex.Length; i++)
            AddAccessory(Accessory.Type.HAT, headIndex[i]);

        int[] goggleIndex = new int[] { 0, 9 };
        for (int i = 0; i < goggleIndex.Length; i++)
            AddAccessory(Accessory.Type.GOGGLE, goggleIndex[i]);

        AddAccessory(Accessory.Type.POL, 0);
        AddAccessory(Accessory.Type.GUN, 0);
        AddAccessory(Accessory.Type.CANOE, 0);
        AddAccessory(Accessory.Type.ROW, 0);
        AddAccessory(Accessory.Type.BOW, 0);
    }

    /// <summary>
    /// Unity's integer Random.Range(0, 8) returns 0 to 7, so slot i gets an index from i*9 to
    /// i*9+7; for example, bust slot 2 gets 18 to 25. The mask list stays empty after Clear.
    /// </summary>
    public void RandomWear()
    {
        Clear();

        for (int i = 0; i < 5; i++) _bustIndex.Add((short)(Random.Range(0, 8) + i * 9));
        for (int i = 0; i < 4; i++) _pantsIndex.Add((short)(Random.Range(0, 8) + i * 9));
        _shoesIndex = 0;
        for (int i = 0; i < 4; i++) AddAccessory(Accessory.Type.HAT, Random.Range(0, 8) + i * 9);
        for (int i = 0; i < 2; i++) AddAccessory(Accessory.Type.GOGGLE, Random.Range(0, 8) + i * 9);
        AddAccessory(Accessory.Type.POL, Random.Range(0, 8));
        AddAccessory(Accessory.Type.GUN, Random.Range(0, 8));
        AddAccessory(Accessory.Type.CANOE, Random.Range(0, 8));
        AddAccessory(Accessory.Type.ROW, Random.Range(0, 8));
        AddAccessory(Accessory.Type.BOW, Random.Range(0, 8));

    }

    /// <summary>
    /// The index is truncated to a short to match the stored field.
    /// </summary>
    public void AddAccessory(Accessory.Type type_, int index_)
    {
        Accessory accessory = new Accessory();
        accessory.Set(type_, (short)index_);
        _accessoryList.Add(accessory);
    }
    
    /// <summary>
    /// Matches case-sensitively. An unknown name returns 0, the same result as "hat", so
    /// FindAccessoryToStr then searches hats. A null name throws, because Equals is called on it.
    /// </summary>
    public int GetAccessoryStrToIdx(string name_)
    {
        string[] name_list = { "hat", "goggle", "pol", "gun", "canoe", "row", "bow" };
        for (int i = 0; i < name_list.Length; ++i)
        {
            if (name_.Equals(name_list[i]))
            {
                return i;
            }
        }
        return 0;
    }

    public int FindAccessoryToStr(string name_)
    {
        int idx = GetAccessoryStrToIdx(name_);
        return FindAccessory((Accessory.Type)idx);
    }
    /// <summary>
    /// Returns the index of the first accessory of the given type, or -1 if there is none. After
    /// BasicWear, HAT gives 0.
    /// </summary>
    public int FindAccessory(Accessory.Type type_)
    {
        foreach (Accessory accessory in _accessoryList)
        {
            if (accessory.type != (short)type_)
                continue;
            
            return accessory.index;
        }

        return -1;
    }

    /// <summary>
    /// Returns the index of the zero-based nth accessory of the given type. After BasicWear, (HAT,
    /// 2) passes hats 0 and 9 and returns 18, while (GOGGLE, 2) returns -1 because only two goggles
    /// exist.
    /// </summary>
    public int FindAccessory(Accessory.Type type_, int index)
    {
        int idx = 0;

        foreach (Accessory accessory in _accessoryList)
        {
            if (accessory.type != (short)type_)
                continue;

            if (index == idx)
                return accessory.index;
            idx++;
        }

        return -1;
    }

    #region stats
    /// <summary>
    /// Entry 0 of the limit table is 100 and entries 1 to 6 are 400. The level row starts at 1 with
    /// zero experience; every other row up to STATE_MAX starts at 200, and each row's experience
    /// cap comes from Util.Check_MaxStetLv for that row and value.
    /// </summary>
    void init_state()
    {
        int[] originMaxLimitByTypeStat = new int[] { 100, 400, 400, 400, 400, 400, 400 };

        _playerStats[(int)BASE_STATE.LV, (int)BASE_VALUE.NUM] = 1;
        _playerStats[(int)BASE_STATE.LV, (int)BASE_VALUE.EXPNOW] = 0;
        _playerStats[(int)BASE_STATE.LV, (int)BASE_VALUE.EXPMAX] = Util.Check_MaxStetLv((int)BASE_STATE.LV, 1);
        _playerStats[(int)BASE_STATE.LV, (int)BASE_VALUE.NUMMAX] = originMaxLimitByTypeStat[(int)BASE_STATE.LV];

        for (int i = 1; i < (int)BASE_STATE.STATE_MAX; ++i)
        {
            _playerStats[i, (int)BASE_VALUE.NUMMAX] = originMaxLimitByTypeStat[i];

            _playerStats[i, (int)BASE_VALUE.NUM] = 200;
            _playerStats[i, (int)BASE_VALUE.EXPNOW] = 0;
            _playerStats[i, (int)BASE_VALUE.EXPMAX] = Util.Check_MaxStetLv(i, _playerStats[i, (int)BASE_VALUE.NUM]);
        }

        for (int i = 0; i < 9; ++i)
        {
            _my_record[i] = -1;
        }

        for (int i = 0; i < 3; ++i)
        {
            _playerMedal[i] = 0;
        }
    }

    /// <summary>
    /// The stat block is 1 byte of main stat followed by 3 medals, 9 records and 28 stats, each as
    /// 16 bits: 1 + 40 × 2 = 81 bytes.
    /// </summary>
    void state_write(BinaryWriter writer)
    {
        writer.Write(_mainstet);
        // Medals and records are cast to short. A record of -1 is written as FF FF and reads back
        // as -1.
        for (int i = 0; i < 3; ++i) writer.Write((short)_playerMedal[i]);
        for (int i = 0; i < 9; ++i) writer.Write((short)_my_record[i]);
        for (int i = 0; i < 7; ++i)
            for (int j = 0; j < 4; ++j)
            {
                // Caps each stat at 32767 before the cast so the cast cannot wrap it. The capped
                // value is also stored back, so writing changes the object; for example, 40000
                // becomes 32767 in both the record and _playerStats.
                _playerStats[i, j] = Mathf.Min(32767, _playerStats[i, j]);
                writer.Write((short)_playerStats[i, j]);
            }
    }

    /// <summary>
    /// Reads the stat block in the order state_write wrote it; ReadInt16 values widen to int with
    /// their sign kept.
    /// </summary>
    void state_read(BinaryReader reader)
    {
        _mainstet = reader.ReadByte();
        for (int i = 0; i < 3; ++i) _playerMedal[i] = reader.ReadInt16();
        for (int i = 0; i < 9; ++i) _my_record[i] = reader.ReadInt16();
        for (int i = 0; i < 7; ++i)
            for (int j = 0; j < 4; ++j)
                _playerStats[i, j] =  reader.ReadInt16();
    }
    #endregion 

}
