/*
 * Declares a callback that receives one AutoFillCfg object and returns nothing.
 */
namespace BELMETRO.UI
{
    public delegate void ActionPara(BELMETRO.UI.Project.AutoFillConfigFrm.AutoFillCfg o);
}
