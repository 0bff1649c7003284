using System;

namespace BELMETRO.Model
{
    /// <summary>
    /// 随机填写参数: one auto-fill rule as applied to a file, kept so the fill can be replayed on its copies.
    /// </summary>
    [Serializable]
    public class RandomParams
    {
        public string Key { get; set; }
        public string[] CellArea { get; set; }
        public float Start { get; set; }
        public float End { get; set; }
        public float End2 { get; set; }
        public bool IsFloat { get; set; }
        public bool IsLessStart { get; set; }
        public bool IsLessEnd { get; set; }
        public int DecCount { get; set; }
        public int ImageIndex { get; set; }
    }
}
