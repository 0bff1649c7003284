// Writes a form's .resx with blank placeholder images for the keys its InitializeComponent reads.
// Build and run with Mono:  mcs ResxGen.cs -r:System.Windows.Forms -r:System.Drawing && mono ResxGen.exe out.resx KEY...
// A key "name.ImageStream=N" gets an image list of N blank 16x16 images, "name.Icon" a blank icon, any other key a blank bitmap.
// Mono reads an ImageListStreamer but cannot write one: its Data is written here by hand ("MSFt", then run-length
// pairs (count, byte) of the "IL" header and a 24-bit BMP strip of the images, four to a row).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

[Serializable]
class ImageStreamData : ISerializable
{
    private readonly byte[] data;

    public ImageStreamData(byte[] data)
    {
        this.data = data;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Setting FullTypeName and AssemblyName makes BinaryFormatter record the WinForms
        // ImageListStreamer type instead of this class, so reading the .resx builds an
        // ImageListStreamer from the "Data" bytes.
        info.FullTypeName = "System.Windows.Forms.ImageListStreamer";
        info.AssemblyName = "System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
        info.AddValue("Data", data);
    }
}

static class ResxGen
{
    /// <summary>
    /// Builds the whole serialized image list for count images: the IL header and the BMP strip go
    /// into raw, that stream is run-length packed behind "MSFt", and the packed bytes are wrapped
    /// in ImageStreamData and serialized.
    /// </summary>
    private static byte[] ImageStream(int count)
    {
        MemoryStream raw = new MemoryStream();
        BinaryWriter w = new BinaryWriter(raw);
        w.Write(Encoding.ASCII.GetBytes("IL"));
        w.Write((short)0x101);
        w.Write((short)count);
        w.Write((short)Math.Max(count, 4));
        w.Write((short)4);
        w.Write((short)16);
        w.Write((short)16);
        w.Write(-1);
        w.Write((short)0x18);
        for (int i = 0; i < 4; i++)
        {
            w.Write((short)-1);
        }
        // The strip is 64 pixels wide, four 16-pixel images, and 16 pixels tall per row of four,
        // rounded up and never less than one row: count 5 gives (5+3)/4 = 2 rows, 64x32, and count
        // 0 still gives 64x16.
        using (Bitmap strip = Blank(64, 16 * Math.Max(1, (count + 3) / 4)))
        {
            strip.Save(raw, ImageFormat.Bmp);
        }
        byte[] plain = raw.ToArray();
        MemoryStream packed = new MemoryStream();
        packed.Write(Encoding.ASCII.GetBytes("MSFt"), 0, 4);
        // Each run of equal bytes becomes one (length, byte) pair, and a run ends at the end of
        // the data or at 255 so the length fits in a byte. For example, 00 00 00 41 packs to 03 00
        // 01 41, and 300 zero bytes pack to FF 00 2D 00.
        for (int p = 0, n; p < plain.Length; p += n)
        {
            for (n = 1; p + n < plain.Length && plain[p + n] == plain[p] && n < 255; n++)
            {
            }
            packed.WriteByte((byte)n);
            packed.WriteByte(plain[p]);
        }
        MemoryStream ms = new MemoryStream();
        new BinaryFormatter().Serialize(ms, new ImageStreamData(packed.ToArray()));
        return ms.ToArray();
    }

    private static Bitmap Blank(int width, int height)
    {
        // Filled 24-bit RGB, which is the format the image-list strip is saved in.
        Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.LightGray);
        }
        return bmp;
    }

    private static void Main(string[] args)
    {
        StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<root>\n");
        sb.Append("  <resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>\n");
        sb.Append("  <resheader name=\"version\"><value>2.0</value></resheader>\n");
        sb.Append("  <resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n");
        sb.Append("  <resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n");
        // args[0] is the output path, so keys start at index 1; with no keys the file holds only
        // the resheaders.
        for (int i = 1; i < args.Length; i++)
        {
            string key = args[i];
            MemoryStream ms = new MemoryStream();
            string attrs;
            // Checked first, so "il.ImageStream=3" becomes the entry "il.ImageStream" with 3
            // images. The text after the first '=' must parse as an int; otherwise int.Parse
            // throws and no file is written.
            if (key.Contains(".ImageStream="))
            {
                int count = int.Parse(key.Substring(key.IndexOf('=') + 1));
                key = key.Substring(0, key.IndexOf('='));
                byte[] data = ImageStream(count);
                ms.Write(data, 0, data.Length);
                // binary.base64 marks BinaryFormatter output. The other two branches use
                // bytearray.base64 with a type, so the reader builds the Icon or Bitmap from the
                // raw bytes.
                attrs = "mimetype=\"application/x-microsoft.net.object.binary.base64\"";
            }
            else if (key.EndsWith(".Icon"))
            {
                using (Bitmap bmp = Blank(16, 16))
                {
                    Icon.FromHandle(bmp.GetHicon()).Save(ms);
                }
                attrs = "type=\"System.Drawing.Icon, System.Drawing\" mimetype=\"application/x-microsoft.net.object.bytearray.base64\"";
            }
            else
            {
                using (Bitmap bmp = Blank(16, 16))
                {
                    bmp.Save(ms, ImageFormat.Png);
                }
                attrs = "type=\"System.Drawing.Bitmap, System.Drawing\" mimetype=\"application/x-microsoft.net.object.bytearray.base64\"";
            }
            sb.AppendFormat("  <data name=\"{0}\" {1}>\n    <value>{2}</value>\n  </data>\n", key, attrs, Convert.ToBase64String(ms.ToArray()));
        }
        sb.Append("</root>\n");
        // UTF8Encoding(false) writes no byte-order mark ahead of the utf-8 XML declaration.
        File.WriteAllText(args[0], sb.ToString(), new UTF8Encoding(false));
    }
}
