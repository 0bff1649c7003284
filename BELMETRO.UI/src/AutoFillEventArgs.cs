/*
 * Carries one AutoFillConfigFrm.AutoFillCfg to event handlers, holding the reference exactly as
 * passed, including null.
 */
using BELMETRO.UI.Project;
using System;

namespace BELMETRO.UI
{
    public class AutoFillEventArgs : EventArgs
    {
        /// <summary>
        /// Read-only, so handlers cannot swap the config, although they can still change its
        /// contents.
        /// </summary>
        private readonly AutoFillConfigFrm.AutoFillCfg afc;

        public AutoFillConfigFrm.AutoFillCfg AFC
        {
            get
            {
                return this.afc;
            }
        }

        public AutoFillEventArgs(AutoFillConfigFrm.AutoFillCfg afc)
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.afc = afc;
        }
    }

}
