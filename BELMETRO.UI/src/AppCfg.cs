/*
 * A serializable holder for one set of settings: a text value, two pairs of float bounds, two
 * flags and a decimal percentage. Each property reads or writes its own private field directly.
 * The class does no validation, so any value a caller sets is kept as given. A start may exceed
 * its end, and a percentage may lie outside 0 to 100.
 */
using System;

namespace BELMETRO.UI
{
    /// <summary>
    /// Because the type is marked Serializable, a runtime formatter stores its private fields, not
    /// the properties.
    /// </summary>
    [Serializable]
    public class AppCfg
    {
        private string checkValue;

        private float fail1End;

        private float fail1Start;

        private float fail2End;

        private float fail2Start;

        private bool isAddImage;

        private bool isFloat;

        private decimal percentValue;

        public string CheckValue
        {
            get
            {
                return this.checkValue;
            }
            set
            {
                this.checkValue = value;
            }
        }

        public float Fail1Start
        {
            get
            {
                return this.fail1Start;
            }
            set
            {
                this.fail1Start = value;
            }
        }

        public float Fail1End
        {
            get
            {
                return this.fail1End;
            }
            set
            {
                this.fail1End = value;
            }
        }

        public float Fail2Start
        {
            get
            {
                return this.fail2Start;
            }
            set
            {
                this.fail2Start = value;
            }
        }

        public float Fail2End
        {
            get
            {
                return this.fail2End;
            }
            set
            {
                this.fail2End = value;
            }
        }

        public bool IsAddImage
        {
            get
            {
                return this.isAddImage;
            }
            set
            {
                this.isAddImage = value;
            }
        }

        public decimal PercentValue
        {
            get
            {
                return this.percentValue;
            }
            set
            {
                this.percentValue = value;
            }
        }

        public bool IsFloat
        {
            get
            {
                return this.isFloat;
            }
            set
            {
                this.isFloat = value;
            }
        }

        /// <summary>
        /// The constructor assigns no field, so a new instance holds null for CheckValue, 0 for
        /// each float, false for both flags and 0m for PercentValue.
        /// </summary>
        public AppCfg()
        {
            a.dn.SLV0fFIsptsZtjvFft17();
        }
    }
}
