// Stand-in for Olympic_ShopItem_DES, the cipher the game reads its shop tables and its
// owned-items file through. The project writes no cipher and no key for it: this stand-in hands
// the bytes through unchanged, so the shop tables and the owned-items file are plain.
using System.IO;

public class Olympic_ShopItem_DES
{
    static Olympic_ShopItem_DES s_instance;
    public static Olympic_ShopItem_DES Instance { get { return s_instance ?? (s_instance = new Olympic_ShopItem_DES()); } }

    /// <summary>The bytes unchanged, as a stream to read.</summary>
    public MemoryStream Decrypt(byte[] bytes) { return new MemoryStream(bytes); }
    /// <summary>The file's bytes unchanged, as a stream to read.</summary>
    public MemoryStream FileOpenDecrypt(string path) { return new MemoryStream(File.ReadAllBytes(path)); }
    /// <summary>Writes the bytes to the file unchanged.</summary>
    public void FileWriterEncrypt(string path, byte[] bytes) { File.WriteAllBytes(path, bytes); }
}
