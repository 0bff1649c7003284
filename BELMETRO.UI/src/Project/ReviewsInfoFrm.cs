/*
 * Opens the project's review items, basic-info type 5, through BasicInfoItemsForm; the
 * parameterless constructor passes a null file and a null cell position.
 */
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 审查意见: the project's review items (BasicInfoType 5).
    /// </summary>
    public class ReviewsInfoFrm : BasicInfoItemsForm
    {
        public ReviewsInfoFrm()
            : this(null, null)
        {
        }

        public ReviewsInfoFrm(TX_ProjectFile projectFile, string position)
            : base("审查意见", 5, projectFile, position)
        {
        }
    }
}
