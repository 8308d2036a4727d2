/*
 * Base for wrappers that hold a MIA1 object and expose it as a remoted object that never expires.
 */
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal class AdapterObject<T1> : EternalMarshalByRefObject
    {
        protected T1 mia1Object;

        public AdapterObject(T1 mia1Object)
        {
            this.mia1Object = mia1Object;
        }
    }
}
