using System.Collections.Generic;

namespace ZALNERO.Common.MIA.Shell
{
    /// <summary>
    /// The host's shell: the modules it has loaded (its database among them).
    /// </summary>
    public interface IShell
    {
        IEnumerable<IModule> Modules { get; }
    }
}
