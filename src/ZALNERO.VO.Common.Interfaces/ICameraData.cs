/*
 * Describes one camera frame as raw image bytes plus a timestamp, disposable so holders can
 * release it.
 */
using System;

namespace ZALNERO.VO.Common.Interfaces
{
	public interface ICameraData : IDisposable
	{
		byte[] RawImageData { get; }

		long TimeStamp { get; }
	}
}
