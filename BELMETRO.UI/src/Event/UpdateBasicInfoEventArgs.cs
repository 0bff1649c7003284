/*
 * Event data pairing a TX_ProjectBasicInfo with a full name string. Both are set once by the
 * constructor and passed through without checks, so either one may be null.
 */
using BELMETRO.Model;
using System;

namespace BELMETRO.UI.Event
{
    public class UpdateBasicInfoEventArgs : EventArgs
    {
        private readonly TX_ProjectBasicInfo pbi;

        private readonly string fullName;

        public TX_ProjectBasicInfo Pbi
        {
            get
            {
                return this.pbi;
            }
        }

        public string FullName
        {
            get
            {
                return this.fullName;
            }
        }

        public UpdateBasicInfoEventArgs(TX_ProjectBasicInfo pbi, string fullName)
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.pbi = pbi;
            this.fullName = fullName;
        }
    }

}
