/*
 * Declares the contract for a two-ear test session: per-side results, point series, protocol,
 * transducer, electrode and noise settings, plus loading from and saving to XML.
 */
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZALNERO.ABRIS.ABRISTestData
{
	public interface IAbrisSession
	{
		ISession Session { get; }
		ABRISTestResult LeftResult { get; }
		ABRISTestResult RightResult { get; }
		/// <summary>
		/// Point series come in four lists, a high and a low one for each ear side.
		/// </summary>
		List<XYPoint> DataRightHi { get; }
		List<XYPoint> DataRightLo { get; }
		List<XYPoint> DataLeftHi { get; }
		List<XYPoint> DataLeftLo { get; }
		string Name { get; }
		DateTime Created { get; set; }
		bool IsSaved { get; set; }
		string Report { get; set; }
		IHardwareInfo HardwareInfo { get; set; }

		string ToString();
		void SetProtocolSettings(IAbrisProtocolSettings ps, EarSide side);
		void SetTransducer(TransducerType trd, EarSide side);
		/// <summary>
		/// Electrode numbers are set per ear side and per isBefore flag, four at a time.
		/// </summary>
		void SetElectrodes(EarSide side, bool isBefore, int el1, int el2, int el3, int el4);
		int[] GetElectrodes(EarSide side, bool isBefore);
		void AddPoint(double time, double value, bool isLow, EarSide side);
		bool HasData(EarSide side);
		void Clear(EarSide side);
		void SetResult(ABRISTestResult res, EarSide side);
		/// <summary>
		/// Unlike SetProtocolSettings, this getter takes no ear side.
		/// </summary>
		IAbrisProtocolSettings GetProtocolSettings();
		/// <summary>
		/// Callers that omit isHistoric pass false.
		/// </summary>
		TransducerType GetTransducer(EarSide side,bool isHistoric = false);
		void SetResidualNoise(int noise, EarSide side);
		int GetResidualNoise(EarSide side);
		void LoadProtocol(XmlElement element);
		void LoadFromXML(XmlElement element);
		void SaveToXML(XmlElement parent);
		int GetTestTime(EarSide side);
	}
}
