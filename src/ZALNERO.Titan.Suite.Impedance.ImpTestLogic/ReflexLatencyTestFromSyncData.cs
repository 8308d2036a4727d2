/*
 * Handles the events of the per-row measurements built by InitHardwareMeasurements when test data
 * arrives as sync data. Every handler writes to the last line of the row given by
 * measurementCounter in the matrix for earSide. EndMeasurementFromSyncData moves that row forward
 * after each successful measurement. PrepareSyncDataChangeSide should run first for the chosen
 * ear, so each row holds a fresh line for the handlers to fill.
 */
using System;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ImpCommon;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
	public partial class ReflexLatencyTest
	{
		/// <summary>
		/// A nonzero code is reported and the counter is not advanced, so later data stays in the
		/// same row. On success the next row starts with the first-sample flags set again, and
		/// reaching the row count clears isStartCalled.
		/// </summary>
		public void EndMeasurementFromSyncData(int errorCode)
		{
			if (errorCode != 0)
			{
				MessageHandler.Instance().Report(errorCode, null);
				return;
			}

			this.measurementCounter++;
			this.isFirstTime = true;

			this.IsFirstTimeInNMFromSyncData = true;

			if (this.measurementCounter == testSettings.SubReflexSettingsList.Count)
			{
				isStartCalled = false;
			}
		}

		/// <summary>
		/// Stores the latency on the current row's line. Unlike the live path, DataReady is not
		/// called here.
		/// </summary>
		void hwMeas_NewMeasurementFromSyncData(double latency)
		{
			if (this.earSide == EarSide.ES_LEFT)
				((ReflexLatencyTestDataLine)this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;
			else
				((ReflexLatencyTestDataLine)this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).GetLastDataLine()).LatencyValue = latency;
		}


		/// <summary>
		/// The pressure reported at reflex start becomes the line's TestPressure. The level is not
		/// stored.
		/// </summary>
		void hwMeasurement_ReflexStart(double level, double pressure)
		{
			if (this.earSide == EarSide.ES_LEFT)
				((ReflexLatencyTestDataLine)this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).GetLastDataLine()).TestPressure = pressure;
			else
				((ReflexLatencyTestDataLine)this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).GetLastDataLine()).TestPressure = pressure;
		}		

		/// <summary>
		/// Update the reflex matrix and the graph	
		/// </summary>
		/// <param name="time">Time sinse reflect start</param>
		/// <param name="impedance">Impedance value</param>
		/// <param name="stimulusLevel">the level of the stimulus</param>
		/// <param name="pressureLevel">current air pressure in the ear canal (not used for the moment)</param>
		void hwMeas_NewReflexMeasurementFromSyncData(int time, double impedance, double stimulusLevel, double pressureLevel)
		{
			// Abort measurement if impedance == 32700
			if (impedance == 32700)
				return;

			if (this.EarSide == EarSide.ES_LEFT)
				((ReflexLatencyTestDataLine)this.reflexMatrixDataLeft.GetTestData(measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));
			else
				((ReflexLatencyTestDataLine)this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).GetLastDataLine()).ResultData.AddXYPoint(new XYPoint(time, impedance));

			// As on the live path, the stimulus trace is limited to time 300.
			if (time <= 300)
			{
				if (this.EarSide == EarSide.ES_LEFT)
					((ReflexTestDataLine)this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));
				else
					((ReflexTestDataLine)this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new XYPoint(time, 0));
			}
			else
			{
				if (this.EarSide == EarSide.ES_LEFT)
					((ReflexTestDataLine)this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(300, 0));
				else
					((ReflexTestDataLine)this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).GetLastDataLine()).AddStimulusXYPoint(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(300, 0));
			}

			// Save for LogReport
			if (isFirstTime)
			{
				// Only the first sample records the stimulus level and hwMeas.TestPressure, where
				// hwMeas is the last measurement created in InitHardwareMeasurements. DataReady is
				// called at the same point.
				if (this.EarSide == EarSide.ES_LEFT)
				{
					((ReflexTestDataLine)this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;
					((ReflexTestDataLine)this.reflexMatrixDataLeft.GetTestData(this.measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
				}
				else
				{
					((ReflexTestDataLine)this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).GetLastDataLine()).Level = (int)stimulusLevel;
					((ReflexTestDataLine)this.reflexMatrixDataRight.GetTestData(this.measurementCounter, 0).GetLastDataLine()).Pressure = (int)hwMeas.TestPressure;
				}

				this.testObserver.DataReady(this.measurementCounter);
				isFirstTime = false;
			}

			ReflexTestDataInfo tdInfo = new ReflexTestDataInfo();
			tdInfo.Row = measurementCounter;
			tdInfo.Col = 0;
			tdInfo.TestType = testType;
			tdInfo.RtTestId = testIndex;
			tdInfo.Earside = earSide;

			tdInfo.SetReflexXYPoint(time, impedance);
			tdInfo.SetStimulusXYPoint(time, 0);
		}		

		/// <summary>
		/// Switches the side, moves the counter back to row 0, and gives each row a fresh line for
		/// this ear with the settings pressure, stimulus and output. Earlier data of this ear in
		/// those rows is cleared.
		/// </summary>
		public override void PrepareSyncDataChangeSide(EarSide eSide)
		{
			this.earSide = eSide;

			measurementCounter = 0;
			for (int i = 0; i < testSettings.SubReflexSettingsList.Count; i++)
			{
				ReflexLatencyTestDataLine latencyLine = new ReflexLatencyTestDataLine();
				latencyLine.earSide = this.EarSide;
				latencyLine.TestPressure = testSettings.TestPressure;
				latencyLine.Stimulus = testSettings.SubReflexSettingsList[i].Stimulus;
				latencyLine.Output = testSettings.SubReflexSettingsList[i].Output;

				if (this.earSide == EarSide.ES_LEFT)
				{
					this.reflexMatrixDataLeft.GetTestData(i, 0).ClearSideData(EarSide);
					this.reflexMatrixDataLeft.GetTestData(i, 0).AddTestDataLine(latencyLine);
				}
				else
				{
					this.reflexMatrixDataRight.GetTestData(i, 0).ClearSideData(EarSide);
					this.reflexMatrixDataRight.GetTestData(i, 0).AddTestDataLine(latencyLine);
				}
			}
		}
	}
}
