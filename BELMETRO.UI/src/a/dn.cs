/*
 * The constructor and the static method have empty bodies, so calls to them do nothing.
 */
namespace a
{
    internal class dn
    {
        public dn()
        {
        }

        internal static void SLV0fFIsptsZtjvFft17()
        {
        }

        private static bool flag;
    }
}
