/*
 * Base for the adapter classes: keeps the wrapped object of type T that each derived adapter
 * forwards its members to.
 */
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal abstract class AdapterObject<T> : EternalMarshalByRefObject
    {
        protected T mia1Object;

        protected AdapterObject(T mia1Object)
        {
            this.mia1Object = mia1Object;
        }
    }
}
