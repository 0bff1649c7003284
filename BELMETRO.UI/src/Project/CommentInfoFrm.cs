using System;
using BELMETRO.Model;

namespace BELMETRO.UI.Project
{
    /// <summary>
    /// 评论说明: the project's comment items (BasicInfoType 4); 刷新 hands the work over to the work
    /// area (UpdateAllBasicInfo).
    /// </summary>
    public class CommentInfoFrm : BasicInfoItemsForm
    {
        public event ProjectEventHandler UpdateAllBasicInfo;

        public CommentInfoFrm()
            : this(null, null)
        {
        }

        public CommentInfoFrm(TX_ProjectFile projectFile, string position)
            : base("评论说明", 4, projectFile, position)
        {
            AddButton("btnRefresh", "刷新", btnRefresh_Click);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            SaveSelected();
            if (UpdateAllBasicInfo == null)
                return;
            WaitingForm.Show(this);
            UpdateAllBasicInfo(this, e);
            WaitingForm.Hide(this);
        }
    }
}
