// Stand-in for the dongle device API that KeyHelper wraps: no dongle is present here, so it never
// opens, reads nothing and writes nothing.

/// <summary>加密锁 (dongle) device access.</summary>
public class ui
{
    /// <summary>Error code returned when no dongle is found.</summary>
    const int NoDevice = -1;

    /// <summary>0 when a dongle is open; otherwise an error code and its message in info.</summary>
    public int IsOpen(int index, ref string info)
    {
        info = "未找到加密锁";
        return NoDevice;
    }

    /// <summary>Reads length bytes of the dongle's memory into buffer at offset; fails without a dongle, leaving buffer unchanged.</summary>
    public int FeRead(byte[] buffer, int offset, int length, string readPassword, string writePassword, string flag)
    {
        return NoDevice;
    }

    /// <summary>Writes length bytes of buffer from offset to the dongle's memory; fails without a dongle.</summary>
    public int FeWrite(byte[] buffer, int offset, int length, string readPassword, string writePassword, string flag)
    {
        return NoDevice;
    }
}
