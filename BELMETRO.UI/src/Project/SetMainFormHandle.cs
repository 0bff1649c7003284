/*
 * Declares a callback that receives one untyped object and returns nothing.
 */
namespace BELMETRO.UI.Project
{
    public delegate void SetMainFormHandle(object target);
}
