using System;

namespace BELMETRO.UI
{
    // TEMPORARY (exchange): ProjectEventHandler as Delegates.cs declares it; dropped when Delegates.cs compiles.
    public delegate void ProjectEventHandler(object sender, EventArgs e);
}
