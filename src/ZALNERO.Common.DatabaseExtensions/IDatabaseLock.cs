/*
 * Contract reporting whether a client is locked, with notifications before closing and after
 * changes.
 */
namespace ZALNERO.Common.DatabaseExtensions
{
    public interface IDatabaseLock
	{
		bool IsClientLocked { get; }
		event CurrentClientChangingDelegate CurrentClientClosing;
		event CurrentClientChangedDelegate CurrentClientChanged;
	}
}
