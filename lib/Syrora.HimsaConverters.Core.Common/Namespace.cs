namespace Syrora.HimsaConverters.Core.Common
{
}
