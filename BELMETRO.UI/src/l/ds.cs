/*
 * The static constructor sets ewn to an empty array, so it is not null when first read.
 */
namespace l
{
    internal class ds
    {
        public ds()
        {
            a.dn.SLV0fFIsptsZtjvFft17();
        }

        static ds()
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            ds.ewn = new byte[0];
        }

        internal static byte[] ewn;
    }
}
