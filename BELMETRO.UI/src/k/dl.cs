/*
 * Gathers static helpers that decode Base64 text, read whole files and run Rijndael encryption and
 * decryption. It also holds many one-line wrappers that take object arguments, cast them to
 * streams, readers, assemblies, encodings or cipher objects, and make one framework call each. The
 * wrappers come in three near-identical sets marked NoInlining, so each stays a separate call;
 * euz, evt and evu route into the private esx, esr and esw. Several instance methods return null
 * or a fixed two-byte array.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace k
{
    internal partial class dl
    {
        public dl()
        {
        }

        /// <summary>
        /// Decodes Base64 into bytes and reads them as UTF-16 little-endian, two bytes per
        /// character; for example "QQA=" gives the bytes 41 00 and so "A". Malformed Base64 makes
        /// Convert.FromBase64String throw.
        /// </summary>
        internal static string esq(string b)
        {
            "{11111-22222-50001-00000}".Trim();
            byte[] array = Convert.FromBase64String(b);
            return Encoding.Unicode.GetString(array, 0, array.Length);
        }

        /// <summary>
        /// Reads a public property named Location by reflection and returns its text, such as an
        /// Assembly's file path. A null argument, a missing property or a null value throws inside
        /// the try and yields an empty string instead.
        /// </summary>
        internal static object esr(object b)
        {
            try
            {
                return b.GetType().GetProperty("Location").GetValue(b, null).ToString();
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Reads a whole file into one array sized from the stream length. The loop is needed
        /// because Read may return fewer bytes than asked, so it advances the offset num and
        /// shrinks the remaining count i until i reaches zero. An empty file skips the loop and
        /// gives an empty array.
        /// </summary>
        private static byte[] esw(string b)
        {
            byte[] result;
            using (FileStream fileStream = new FileStream(b, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int num = 0;
                int i = (int)fileStream.Length;
                byte[] array = new byte[i];
                while (i > 0)
                {
                    int num2 = fileStream.Read(array, num, i);
                    num += num2;
                    i -= num2;
                }
                result = array;
            }
            return result;
        }

        /// <summary>
        /// Decrypts a whole buffer with Rijndael at its defaults: a 128-bit block, CBC mode and
        /// PKCS7 padding. Closing the CryptoStream flushes the last padded block into the
        /// MemoryStream, and ToArray still works after the close. Invalid padding, as from a
        /// mismatched key, throws CryptographicException on Close.
        /// </summary>
        private static byte[] esx(byte[] b)
        {
            MemoryStream memoryStream = new MemoryStream();
            Rijndael rijndael = Rijndael.Create();
            // placeholder key
            rijndael.Key = new byte[32];
            // placeholder IV
            rijndael.IV = new byte[16];
            CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(b, 0, b.Length);
            cryptoStream.Close();
            return memoryStream.ToArray();
        }


        /// <summary>
        /// This method and the next three return null and do nothing else.
        /// </summary>
        private byte[] esy()
        {
            return null;
        }


        private byte[] esz()
        {
            return null;
        }


        private byte[] eta()
        {
            return null;
        }


        private byte[] etb()
        {
            return null;
        }


        /// <summary>
        /// The literal is not empty, and both branches return the same array {1, 2} in any case.
        /// Each call allocates a fresh array. etd, ete and etf have the same shape with their own
        /// strings.
        /// </summary>
        private byte[] etc()
        {
            string text = "{11111-22222-30001-00001}";
            if (text.Length > 0)
            {
                return new byte[]
                {
                    1,
                    2
                };
            }
            return new byte[]
            {
                1,
                2
            };
        }


        private byte[] etd()
        {
            string text = "{11111-22222-30001-00002}";
            if (text.Length > 0)
            {
                return new byte[]
                {
                    1,
                    2
                };
            }
            return new byte[]
            {
                1,
                2
            };
        }


        internal byte[] ete()
        {
            string text = "{11111-22222-40001-00001}";
            if (text.Length > 0)
            {
                return new byte[]
                {
                    1,
                    2
                };
            }
            return new byte[]
            {
                1,
                2
            };
        }


        internal byte[] etf()
        {
            string text = "{11111-22222-40001-00002}";
            if (text.Length > 0)
            {
                return new byte[]
                {
                    1,
                    2
                };
            }
            return new byte[]
            {
                1,
                2
            };
        }


        /// <summary>
        /// Encrypts the UTF-16 bytes of b with Rijndael and returns Base64. The IV is the MD5 of
        /// the UTF-16 bytes of c, always 16 bytes, so it fits the 128-bit block whatever the length
        /// of c. Example: b = "ab" gives 4 bytes, PKCS7 pads them to one 16-byte block, and Base64
        /// of 16 bytes is 24 characters.
        /// </summary>
        internal static string etg(string b, string c)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(b);
            byte[] array = bytes;
            // placeholder key
            byte[] array2 = new byte[32];
            byte[] key = new MD5CryptoServiceProvider().ComputeHash(Encoding.Unicode.GetBytes(c));
            MemoryStream memoryStream = new MemoryStream();
            Rijndael rijndael = Rijndael.Create();
            rijndael.Key = array2;
            rijndael.IV = key;
            CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(array, 0, array.Length);
            cryptoStream.Close();
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <summary>
        /// Each wrapper from here to eub casts its object arguments to the named framework type and
        /// makes one call, and NoInlining keeps each one a distinct method on the call stack. An
        /// argument of the wrong type throws InvalidCastException at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type eth(RuntimeTypeHandle b)
        {
            return Type.GetTypeFromHandle(b);
        }

        /// <summary>
        /// Returns null rather than throwing when the assembly has no resource of that name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eti(object b, object c)
        {
            return ((Assembly)b).GetManifestResourceStream((string)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object etj(object b)
        {
            return ((BinaryReader)b).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void etk(object b, long c)
        {
            ((Stream)b).Position = c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long etl(object b)
        {
            return ((Stream)b).Length;
        }

        /// <summary>
        /// ReadBytes returns fewer than c bytes if the stream ends first, and an empty array at end
        /// of stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object etm(object b, int c)
        {
            return ((BinaryReader)b).ReadBytes(c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object etn(object b)
        {
            return ((Assembly)b).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eto(object b)
        {
            return ((AssemblyName)b).GetPublicKeyToken();
        }

        /// <summary>
        /// The mode has to be set before CreateDecryptor, because the transform takes the mode when
        /// it is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void etp(object b, CipherMode c)
        {
            ((SymmetricAlgorithm)b).Mode = c;
        }

        /// <summary>
        /// Builds a decryptor from explicit key and IV arrays instead of the algorithm's own Key
        /// and IV; their lengths must suit the algorithm's key and block sizes, or it throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object etq(object b, object c, object e)
        {
            return ((SymmetricAlgorithm)b).CreateDecryptor((byte[])c, (byte[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void etr(object b, object c, int e, int g)
        {
            ((Stream)b).Write((byte[])c, e, g);
        }

        /// <summary>
        /// FlushFinalBlock writes the last padded block, so the output is complete only after this
        /// call; a second call throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ets(object b)
        {
            ((CryptoStream)b).FlushFinalBlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ett(object b)
        {
            return ((MemoryStream)b).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void etu(object b)
        {
            ((Stream)b).Close();
        }

        /// <summary>
        /// Closing a BinaryReader also closes the stream it wraps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void etv(object b)
        {
            ((BinaryReader)b).Close();
        }

        /// <summary>
        /// Reads four bytes at offset c as an int in the machine's byte order, which is
        /// little-endian on x86 and x64, so the bytes 01 00 00 00 give 1. It throws when fewer than
        /// four bytes remain after c.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int etw(object b, int c)
        {
            return BitConverter.ToInt32((byte[])b, c);
        }

        /// <summary>
        /// Copies i elements from b, starting at c, into e, starting at g; Array.Copy gives the
        /// right result even when the source and destination ranges overlap in one array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void etx(object b, int c, object e, int g, int i)
        {
            Array.Copy((Array)b, c, (Array)e, g, i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ety()
        {
            return Encoding.Unicode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object etz(object b, object c, int e, int g)
        {
            return ((Encoding)b).GetString((byte[])c, e, g);
        }

        /// <summary>
        /// eua returns true and eub returns false, with no other work; evc/evd and evw/evx repeat
        /// this pair.
        /// </summary>
        internal static bool eua()
        {
            return true;
        }

        internal static bool eub()
        {
            return false;
        }

        /// <summary>
        /// A second set of the same cast-and-call wrappers starts here, with module, process and
        /// pointer-size helpers added from eur to euy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type euc(RuntimeTypeHandle b)
        {
            return Type.GetTypeFromHandle(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eud(object b, object c)
        {
            return ((Assembly)b).GetManifestResourceStream((string)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eue(object b)
        {
            return ((BinaryReader)b).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void euf(object b, long c)
        {
            ((Stream)b).Position = c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long eug(object b)
        {
            return ((Stream)b).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object euh(object b, int c)
        {
            return ((BinaryReader)b).ReadBytes(c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eui(object b)
        {
            return ((Assembly)b).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object euj(object b)
        {
            return ((AssemblyName)b).GetPublicKeyToken();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void euk(object b, CipherMode c)
        {
            ((SymmetricAlgorithm)b).Mode = c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eul(object b, object c, object e)
        {
            return ((SymmetricAlgorithm)b).CreateDecryptor((byte[])c, (byte[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void eum(object b, object c, int e, int g)
        {
            ((Stream)b).Write((byte[])c, e, g);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void eun(object b)
        {
            ((CryptoStream)b).FlushFinalBlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object euo(object b)
        {
            return ((MemoryStream)b).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void eup(object b)
        {
            ((Stream)b).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void euq(object b)
        {
            ((BinaryReader)b).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eur(object b)
        {
            return ((Assembly)b).GetModules();
        }

        /// <summary>
        /// Gets the module's HINSTANCE, or -1 when it has none; euu then compares two such pointers
        /// by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr eus(object b)
        {
            return Marshal.GetHINSTANCE((Module)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int eut(object b, int c)
        {
            return BitConverter.ToInt32((byte[])b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool euu(IntPtr b, IntPtr c)
        {
            return b == c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object euv()
        {
            return Process.GetCurrentProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int euw(object b)
        {
            return ((Process)b).Id;
        }

        /// <summary>
        /// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int eux()
        {
            return IntPtr.Size;
        }

        /// <summary>
        /// Convert.ToUInt32 checks the range, so a negative b such as -1 throws OverflowException
        /// instead of wrapping to 4294967295.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint euy(int b)
        {
            return Convert.ToUInt32(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object euz(object b)
        {
            return esx((byte[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eva()
        {
            return Encoding.Unicode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evb(object b, object c, int e, int g)
        {
            return ((Encoding)b).GetString((byte[])c, e, g);
        }

        internal static bool evc()
        {
            return true;
        }

        internal static bool evd()
        {
            return false;
        }

        /// <summary>
        /// A third set of the same wrappers; evt and evu forward to esr and esw, so a missing file
        /// surfaces here as the exception FileStream throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type eve(RuntimeTypeHandle b)
        {
            return Type.GetTypeFromHandle(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evf(object b, object c)
        {
            return ((Assembly)b).GetManifestResourceStream((string)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evg(object b)
        {
            return ((BinaryReader)b).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void evh(object b, long c)
        {
            ((Stream)b).Position = c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long evi(object b)
        {
            return ((Stream)b).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evj(object b, int c)
        {
            return ((BinaryReader)b).ReadBytes(c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evk(object b)
        {
            return ((Assembly)b).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evl(object b)
        {
            return ((AssemblyName)b).GetPublicKeyToken();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void evm(object b, CipherMode c)
        {
            ((SymmetricAlgorithm)b).Mode = c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evn(object b, object c, object e)
        {
            return ((SymmetricAlgorithm)b).CreateDecryptor((byte[])c, (byte[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void evo(object b, object c, int e, int g)
        {
            ((Stream)b).Write((byte[])c, e, g);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void evp(object b)
        {
            ((CryptoStream)b).FlushFinalBlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evq(object b)
        {
            return ((MemoryStream)b).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void evr(object b)
        {
            ((Stream)b).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void evs(object b)
        {
            ((BinaryReader)b).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evt(object b)
        {
            return esr(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object evu(object b)
        {
            return esw((string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int evv(object b, int c)
        {
            return BitConverter.ToInt32((byte[])b, c);
        }

        internal static bool evw()
        {
            return true;
        }

        internal static bool evx()
        {
            return false;
        }
    }
}
