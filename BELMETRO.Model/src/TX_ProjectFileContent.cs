using System;
using System.Collections.Generic;
namespace BELMETRO.Model
{
    /// <summary>
    /// TX_ProjectFileContent:实体类(工程文件内容)
    /// </summary>
    [Serializable]
    public class TX_ProjectFileContent
    {
        #region Model
        public string Guid { set; get; }
        public string ProjectId { set; get; }
        public byte[] Content { set; get; }

        /// <summary>
        /// Shallow copy: the Content array is shared, so writing into the clone's bytes changes the
        /// original's too.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Equal by Guid alone, ignoring ProjectId and Content.
        /// </summary>
        public override bool Equals(object obj)
        {
            TX_ProjectFileContent other = obj as TX_ProjectFileContent;
            return other != null && other.Guid == Guid;
        }

        public override int GetHashCode()
        {
            return Guid == null ? 0 : Guid.GetHashCode();
        }
        #endregion Model
    }
}
