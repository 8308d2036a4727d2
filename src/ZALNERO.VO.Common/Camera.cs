/*
 * Declares camera contracts. IImageData describes a captured image with angle, free-stroke
 * drawing, ear side, creation time and a read-only flag. ICamera captures images, shows stored
 * images, plays videos, and raises events for captured images, captured videos and camera button
 * presses or clicks.
 */
using System;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.VO.Common
{
	public delegate void ImageCapturedDelegate(Image image);

	public interface IImageData
	{
		int Angle { get; set; }
		IFreeStrokeData FreeStroke { get; set; }
		Image Image { get; }
		EarSide Earside { get; set; }
		DateTime CreatedDateTime { get; set; }
		bool ReadOnly {get;}
		int CompareTo(object obj);
		void Dispose();
		IFreeStrokeData GetFreeStroke();
	}

	public interface ICamera
	{
		bool CaptureVideo { set; get; }
		CameraSettings Settings {get; set;}
		bool Connected {get; set;}
		void CaptureImage();
		void ShowImage(IImageData data);
		void PlayVideo(IVideoData data);
		void SetVideoPath(string pathVideo);
		event ImageCapturedDelegate ImageCaptured;
		event VideoCapturedDelegate VideoCaptured;

		event ButtonPressedDelegate ButtonPressed;
		event ButtonClickedDelegate ButtonClicked;
	}

	public enum CameraType
	{
		/// <summary>
		/// Unknown is -1, outside the zero-based range of named camera kinds.
		/// </summary>
		Unknown = -1,
		Xion = 0,
		IT_Concepts = 1
	}
}
