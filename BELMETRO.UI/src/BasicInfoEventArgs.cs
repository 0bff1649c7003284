/*
 * Event data made of a position string, a value string and an integer index, all fixed at
 * construction. The constructor does no checks, so null strings and negative indexes pass through
 * unchanged.
 */
using System;

namespace BELMETRO.UI
{
    public class BasicInfoEventArgs : EventArgs
    {
        private readonly string position;

        private readonly string value;

        private readonly int index;

        /// <summary>
        /// Returns the position field; the property name is spelled Postion, and callers must use
        /// that spelling.
        /// </summary>
        public string Postion
        {
            get
            {
                return this.position;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
        }

        public BasicInfoEventArgs(string position, string value, int index)
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.position = position;
            this.value = value;
            this.index = index;
        }
    }
}
