/*
 * Mirrors Windows HID and SetupAPI structures for platform invoke. With no StructLayout attribute,
 * these structs keep the default sequential layout, so the field order here is the order the
 * native side sees. ByValArray fields are laid out inline at their fixed sizes.
 */
using System;
using System.Runtime.InteropServices;

namespace BELMETRO.UI
{
    /// <summary>
    /// Holds a GUID as four inline byte arrays of 4, 2, 2 and 8 bytes, sixteen in all, matching the
    /// native GUID size; Data1 to Data3 are raw bytes here rather than integers.
    /// </summary>
    public struct GUID
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Data1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Data2;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Data3;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data4;
    }

    public struct HIDD_ATTRIBUTES
    {
        public int Size;
        public ushort VendorID;
        public ushort ProductID;
        public ushort VersionNumber;
    }

    public struct HIDP_CAPS
    {
        public short Usage;
        public short UsagePage;
        public short InputReportByteLength;
        public short OutputReportByteLength;
        public short FeatureReportByteLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public short[] Reserved;

        public short NumberLinkCollectionNodes;
        public short NumberInputButtonCaps;
        public short NumberInputValueCaps;
        public short NumberInputDataIndices;
        public short NumberOutputButtonCaps;
        public short NumberOutputValueCaps;
        public short NumberOutputDataIndices;
        public short NumberFeatureButtonCaps;
        public short NumberFeatureValueCaps;
        public short NumberFeatureDataIndices;
    }

    public struct SP_DEVICE_INTERFACE_DETAIL_DATA
    {
        public int cbSize;

        /// <summary>
        /// A fixed 255-byte inline buffer, so the marshaled path can hold at most 255 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public byte[] DevicePath;
    }

    public struct SP_DEVINFO_DATA
    {
        public int cbSize;
        public GUID ClassGuid;
        public int DevInst;
        public int Reserved;
    }

    public struct SP_INTERFACE_DEVICE_DATA
    {
        public int cbSize;
        public GUID InterfaceClassGuid;
        public int Flags;
        public int Reserved;
    }

    public struct SP_INTERFACE_DEVICE_DATA_64
    {
        /// <summary>
        /// cbSize is an eight-byte long here, against the four-byte int in
        /// SP_INTERFACE_DEVICE_DATA, which shifts the offset of every later field.
        /// </summary>
        public long cbSize;
        public GUID InterfaceClassGuid;
        public int Flags;
        public int Reserved;
    }
}
