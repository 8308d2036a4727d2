/*
 * Controls playback of an opened video file: play, pause, stop, seek by timestamp, single-frame
 * stepping and rate, raising PlaybackEnded when playback finishes.
 */
using System;

namespace ZALNERO.VO.Common.Interfaces
{
	public interface IVideoPlayer
	{
		event EventHandler PlaybackEnded;

		void OpenFile(string videoFilePath);
		void Play();
		void Stop();
		void Pause();
		void Exit();
		void SetPosition(double timestamp, long testStartTime = -1);
		double GetPosition();
		void PreviousFrame();
		void NextFrame();
		void SetRate(double rate);
	}
}
