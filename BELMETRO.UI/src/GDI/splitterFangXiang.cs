/*
 * Five named directions, with None first and so the default zero value.
 */
namespace BELMETRO.UI.GDI
{
    public enum splitterFangXiang
    {
        None,
        Right,
        Left,
        Up,
        Bottom
    }
}
