using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Packs bytes into a zip archive of one entry and back. The password is the one the caller gives;
/// an empty one means the archive is not encrypted.
/// </summary>
public static class FillZipTool
{
    private const string EntryName = "data";

    public static byte[] ZipBytes(byte[] data, string password)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (ZipOutputStream zip = new ZipOutputStream(output))
            {
                zip.IsStreamOwner = false;
                if (!string.IsNullOrEmpty(password))
                {
                    zip.Password = password;
                }
                zip.PutNextEntry(new ZipEntry(EntryName));
                zip.Write(data, 0, data.Length);
                zip.CloseEntry();
            }
            return output.ToArray();
        }
    }

    public static byte[] UnZipBytes(byte[] data, string password)
    {
        using (ZipInputStream zip = new ZipInputStream(new MemoryStream(data)))
        {
            if (!string.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
            if (zip.GetNextEntry() == null)
            {
                return new byte[0];
            }
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
