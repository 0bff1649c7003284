/*
 * Reads and edits a 512-byte registration buffer that OpenSoftKey fills through dog.FeRead and
 * wraps in the shared static MemoryStream ms. Its fields are found by walking length-prefixed
 * sections. The offsets chain through static pointers: GetUserName sets AreaPointer, GetAreaList
 * sets MoudlePointer and GetMoudleList sets IsRegPointer. Each later accessor calls the earlier
 * one while its pointer is still zero. OpenSoftKey must run first; before that ms is null, and the
 * accessors' try blocks turn the failure into a warning and a fallback value. Setters change only
 * the buffer, and WriteDog passes it back through dog.FeWrite.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace BELMETRO.UI
{
    public class KeyHelper
    {
        /// <summary>
        /// Once ms wraps this array, setters write into it in place, and the stream cannot grow, so
        /// a write past byte 512 throws and only raises a warning.
        /// </summary>
        private static byte[] regData = new byte[512] ;
        private static string FlagString = string.Empty ;
        /// <summary>
        /// Zero means "not yet computed". OpenSoftKey does not reset these pointers, so offsets
        /// found earlier are reused after another open.
        /// </summary>
        private static int AreaPointer;
        private static int MoudlePointer;
        private static int IsRegPointer;
        private static ui dog = new ui();
        private static MemoryStream ms;

        public static void OpenSoftKey()
        {
            // Passes regData with a count of 494 and FlagString to dog.FeRead, then wraps that
            // same array, so the getters see whatever the call left in it.
            dog.FeRead(regData,0,494,null,null,FlagString);
            ms = new MemoryStream(regData);
        }

        public static string GetFlag()
        {
            byte[] flag;

            string str;

            try
            {
                flag = new byte[4];
                ms.Seek(0, SeekOrigin.Begin);
                ms.Read(flag, 0, 4);
                str = Encoding.UTF8.GetString(flag);

            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
                return "";
            }


            return str;
        }

        public static bool useBtn
        {
            get { return IsOpen(); }
        }

        public static bool IsOpen()
        {
            string Strdata = String.Empty;
           // The key counts as open only when the call returns 0; the text returned through
           // Strdata is ignored.
           bool flag =  dog.IsOpen(0,ref Strdata)==0?true:false;
           return flag;
        }

        public static string GetVersion()
        {
            byte[] version;

            string str;
            try
            {
                version = new byte[1];
                // Offset 4 holds one byte, returned as its decimal value, so a byte of 3 gives
                // "3".
                ms.Seek(4, SeekOrigin.Begin);
                ms.Read(version, 0, 1);
                str = Convert.ToString(version[0], 10);
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
                return "";
            }

            return str;
        }

        public static string GetExtend()
        {
            byte[] extend;

            string str;
            try
            {
                extend = new byte[4];
                ms.Seek(5, SeekOrigin.Begin);
                ms.Read(extend, 0, 4);
                str = Encoding.UTF8.GetString(extend);
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
                return "";
            }

            return str;
        }

        public static string GetUserName()
        {
            byte[] userName;

            string temp;
            try
            {
                userName = new byte[1];
                // In this layout the length byte is at offset 5 and the name starts at offset 6.
                // With length 3 the name fills bytes 6 to 8, and AreaPointer becomes 9, the byte
                // right after it.
                ms.Seek(5, SeekOrigin.Begin);
                ms.Read(userName, 0, 1);
                int userNameLen = Convert.ToInt32(Convert.ToString(userName[0], 10));
                AreaPointer = 6 + userNameLen;
                ms.Seek(6, SeekOrigin.Begin);
                byte[] name = new byte[userNameLen];
                ms.Read(name, 0, userNameLen);
                temp = Encoding.UTF8.GetString(name);
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
                return "";
            }

            return temp;
        }

        public static string GetUserNameV3()
        {
            byte[] userName;
            string temp;
            try
            {
                userName = new byte[1];
                // Here the length byte is at 9 and the name starts at 10. With length 3 the name
                // ends at 12, and AreaPointer is set to 12, the last name byte, which is why
                // GetMoudleListV3 reads its count at AreaPointer + 1.
                ms.Seek(9, SeekOrigin.Begin);
                ms.Read(userName, 0, 1);
                int userNameLen = Convert.ToInt32(Convert.ToString(userName[0], 10));
                AreaPointer = 9 + userNameLen;
                ms.Seek(10, SeekOrigin.Begin);
                byte[] name = new byte[userNameLen];
                ms.Read(name, 0, userNameLen);
                temp = Encoding.UTF8.GetString(name);
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
                return "";
            }

            return temp;
        }

        public static List<string> GetAreaList()
        {
            if (AreaPointer == 0)
                GetUserName();
            List<string> list = new List<string>();
            try
            {
                byte[] AreaLen = new byte[1];
                ms.Seek(AreaPointer, SeekOrigin.Begin);
                ms.Read(AreaLen, 0, 1);
                // Going through decimal text just yields the byte value, 0 to 255. With the areas
                // stored from AreaPointer + 1, MoudlePointer lands on the last area byte:
                // AreaPointer 9 and two areas put them at 10 and 11 and MoudlePointer at 11.
                int AreaLength = Convert.ToInt32(Convert.ToString(AreaLen[0], 10));
                ms.Seek(AreaPointer + 1, SeekOrigin.Begin);
                byte[] AreaList = new byte[AreaLength];
                ms.Read(AreaList, 0, AreaLength);
                MoudlePointer = AreaPointer + AreaLength;
                // Each area is returned as the decimal text of its byte. If a read fails partway,
                // the entries added so far are still returned.
                for (int i = 0; i < AreaList.Length; i++)
                    list.Add(Convert.ToString(AreaList[i], 10));
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
            }
            return list;
        }

        public static List<string> GetMoudleList()
        {
            if (MoudlePointer == 0)
                GetAreaList();
            List<string> list = new List<string>();
            try
            {
                byte[] MoudleLen = new byte[1];
                // The module count sits one byte past MoudlePointer. Continuing the example, the
                // count is at 12, four modules fill 13 to 16, and IsRegPointer becomes 17, the
                // byte right after them.
                ms.Seek(MoudlePointer + 1 , SeekOrigin.Begin);
                ms.Read(MoudleLen, 0, 1);
                int MoudleLength = Convert.ToInt32(Convert.ToString(MoudleLen[0], 10));
                ms.Seek(MoudlePointer + 2, SeekOrigin.Begin);
                byte[] MoudleList = new byte[MoudleLength];
                ms.Read(MoudleList, 0, MoudleLength);
                IsRegPointer = MoudlePointer + 2 + MoudleList.Length;
                for (int i = 0; i < MoudleList.Length; i++)
                    list.Add(Convert.ToString(MoudleList[i], 10));
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
            }
            return list;
        }

        public static string GetSaleDate()
        {
            if (IsRegPointer == 0)
                GetMoudleList();
            try
            {
                // This is the 10-byte date just after the registration flag, decoded with the
                // system ANSI code page. SetRegDate writes to the same slot.
                byte[] SaleDate = new byte[10];
                ms.Seek(IsRegPointer + 1, SeekOrigin.Begin);
                ms.Read(SaleDate, 0, 10);
                string str = Encoding.Default.GetString(SaleDate);
                return str;
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
                return "1970-01-01";
            }
        }

        public static string GetIsReg()
        {
            if (IsRegPointer == 0)
                GetMoudleList();
            try
            {
                byte[] IsReg = new byte[1];
                ms.Seek(IsRegPointer, SeekOrigin.Begin);
                ms.Read(IsReg, 0, 1);


                // The byte is decoded as text, so a stored '1' comes back as "1".
                string str = Encoding.Default.GetString(IsReg);

                return str;
            }
            catch (Exception exp)
            {

                TBMessage.Waring(exp.Message);
                return "0";
            }
        }

        public static void SetIsReg(string flag)
        {
            if (IsRegPointer == 0)
                GetMoudleList();
            try
            {
                ms.Seek(IsRegPointer, SeekOrigin.Begin);

                // Every encoded byte is written, so a flag longer than one byte also overwrites
                // the date that follows.
                byte[] buffer = Encoding.Default.GetBytes(flag);

                ms.Write(buffer, 0, buffer.Length);

            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
            }

        }

        public static void SetRegDate(string regDate)
        {
            if (IsRegPointer == 0)
                GetMoudleList();
            try
            {
                int length = regDate.Length;
                // Writes as many bytes as the encoded string has, starting at the slot GetSaleDate
                // reads.
                ms.Seek(IsRegPointer + 1, SeekOrigin.Begin);
                byte[] buffer = Encoding.Default.GetBytes(regDate);
                ms.Write(buffer, 0, buffer.Length);
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
            }
        }

        public static void SetLogOffDate(string logOffDate)
        {
            if (IsRegPointer == 0)
                GetMoudleList();
            try
            {
                int length = logOffDate.Length;
                // The log-off date starts 12 bytes after the flag, at 29 when IsRegPointer is 17,
                // leaving room for the 10-byte date and one spare byte. GetLogOffDate reads 19
                // bytes there, the length of its fallback value.
                ms.Seek(IsRegPointer + 1 + 11, SeekOrigin.Begin);
                byte[] buffer = Encoding.Default.GetBytes(logOffDate);
                ms.Write(buffer, 0, buffer.Length);
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
            }
        }

        public static string GetLogOffDate()
        {
            if (IsRegPointer == 0)
                GetMoudleList();
            try
            {
                byte[] SaleDate = new byte[19];
                ms.Seek(IsRegPointer + 1 + 11, SeekOrigin.Begin);
                ms.Read(SaleDate, 0, 19);
                string str = Encoding.Default.GetString(SaleDate);
                return str;
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
                return "1900-01-01 12:00:00";
            }
        }

        public static void WriteDog()
        {
            // ToArray copies all 512 bytes, and a count of 494 is passed with them. Unlike the
            // accessors, this call has no try block, so a null ms throws to the caller.
            dog.FeWrite(ms.ToArray(), 0, 494, null, null, FlagString);
        }

        public static List<string> GetMoudleListV3()
        {
            // AreaPointer is shared with GetUserName, so whichever name reader sets it first fixes
            // the offsets used here.
            if (AreaPointer == 0)
                GetUserNameV3();
            List<string> list = new List<string>();
            try
            {
                byte[] AreaLen = new byte[1];
                // After the name come an area count and then, for each area, a code byte, a module
                // count byte and that many module bytes. For example, bytes 1,3,2,7,8 give "3,7"
                // and "3,8".
                ms.Seek(AreaPointer + 1, SeekOrigin.Begin);
                ms.Read(AreaLen, 0, 1);
                int nextPointer = 0;
                int AreaLength = Convert.ToInt32(Convert.ToString(AreaLen[0], 10));
                for (int n = 0; n < AreaLength; n++)
                {
                    ms.Seek(AreaPointer + 2 + nextPointer, SeekOrigin.Begin);
                    byte[] temp1 = new byte[1];
                    ms.Read(temp1, 0, 1);
                    string Area = Convert.ToString(temp1[0], 10);

                    byte[] MoudleLen1 = new byte[1];
                    ms.Seek(AreaPointer + 3 + nextPointer, SeekOrigin.Begin);
                    ms.Read(MoudleLen1, 0, 1);
                    int MoudleLength1 = Convert.ToInt32(Convert.ToString(MoudleLen1[0], 10));
                    byte[] MoudleList1 = new byte[MoudleLength1];
                    // No seek is needed here, because reading the count left the position on the
                    // first module byte.
                    ms.Read(MoudleList1, 0, MoudleLength1);
                    for (int i = 0; i < MoudleList1.Length; i++)
                        list.Add(Area + "," + Convert.ToString(MoudleList1[i], 10));
                    // Steps past this area's code byte, its count byte and its modules to reach
                    // the next entry.
                    nextPointer += 2 + MoudleLength1;
                }
            }
            catch (Exception exp)
            {
                TBMessage.Waring(exp.Message);
            }
            return list;
        }
    }
}
