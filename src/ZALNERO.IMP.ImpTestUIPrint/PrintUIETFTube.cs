/*
 * Builds and prints a chart of volume over time in seconds for one test, chosen by the 1-based
 * index and ear side in the element settings, from the Imp-module tests in the given sessions
 * whose settings contain an Etf3 node. The sessions constructor loads those tests and builds the
 * chart once. Each print sizes the control to the print rectangle and rebuilds the chart only if
 * the ear side or index has changed since the last build. InitializeChart records those two values
 * in chartEarSide and chartTestDataIndex. The PrintType setter runs commands that open selectors
 * or change the border and rotation applied on the next print.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI;
using ZALNERO.Common.IaGraph;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ImpCommon.Properties;
using ZALNERO.Common.XmlTools;
using Texts = ImpCommon.Properties.Resources;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using System.Linq;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	public class PrintUIETFTube : PrintElementBase, IPrintable
	{
		/// <summary>
		/// Type names matched in the PrintType setter; setting the default type does nothing.
		/// </summary>
		private const string defaultType = "default";
		private const string border = "Border";
		private const string rotateText = "Rotate";
		private const string selectEarSide = "SelectEarSide";
		private const string selectIndex = "SelectIndex";
		private const string printElementName = "ETFTube";

		private Chart chart;
		private CoordinateSystem coordinateSystem;
		private LineCurve lineCurve;

		/// <summary>
		/// Matching tests in the order they were found; ElementSettings.Index picks from this list,
		/// counting from 1.
		/// </summary>
		List<TestData> testDataList;
		private TestData testData;
		private TestDataLine testDataLine;

		int timeDuration;

		/// <summary>
		/// Ear side and index the chart was last built for. Print compares them with
		/// ElementSettings to decide whether to rebuild.
		/// </summary>
		private int chartTestDataIndex;
		private EarSide chartEarSide;

		public PrintUIETFTube()
		{
			PrintName = printElementName;
			PrintDisplayName = Texts.ETFTube;

			SetPrintTypes = new PageElementTypeCollection(new PageElementType[]
				{
					new PageElementType(PrintUIETFTube.defaultType,Texts.Reflex,true),
					new PageElementType(PrintUIETFTube.selectEarSide,Texts.SelectEarSide,false),
					new PageElementType(PrintUIETFTube.selectIndex,Texts.SelectIndex,false),
					new PageElementType(PrintUIETFTube.border,Texts.ToggleBorder,false),
					new PageElementType(PrintUIETFTube.rotateText,Texts.Rotate,false)
				});
			base.PrintType = GetPrintTypes[0];

			testDataList = new List<TestData>();
		}

		/// <summary>
		/// Tests are loaded first because InitializeComponent builds the chart from testDataList.
		/// The parameterless constructor leaves chart null.
		/// </summary>
		public PrintUIETFTube(IEnumerable<ISession> sessions) : this()
		{
			this.PopulateSessions(sessions);
			this.InitializeComponent();
		}

		/// <summary>
		/// Dock Fill makes layout keep the chart at the size of this control's client area.
		/// </summary>
		private void InitializeComponent()
		{
			chart = new Chart();
			chart.Dock = DockStyle.Fill;
			this.Controls.Add(chart);
			InitializeChart();
			this.ResumeLayout(false);
		}

		private void InitializeChart()
		{

			this.chartEarSide = this.ElementSettings.EarSide;
			this.chartTestDataIndex = this.ElementSettings.Index;

			int labelCount;

			// Index is 1-based. An index past the end gives an empty line with a 15 s duration,
			// and so does index 0. A test without a line for the chosen ear gives an empty line
			// with the test's own duration.
			if (chartTestDataIndex < 1 || chartTestDataIndex > testDataList.Count)
			{
				testDataLine = new TestDataLine();
				timeDuration = 15;
			}
			else
			{
				testData = testDataList[chartTestDataIndex - 1];
				// A null line falls back to an empty one. The settings must be ETF3Settings, and a
				// failed cast throws before layout is suspended.
				testDataLine = testData.GetTestDataLineEarSide(ElementSettings.EarSide) ?? new TestDataLine();
				ETF3Settings settings = (ETF3Settings)testData.GetTestSettings();
				timeDuration = settings.TestDuration;
			}



			this.SuspendLayout();

			// Cleared first because each rebuild adds a new coordinate system and curve.
			chart.ClearAll();

			chart.BackColor = Color.Transparent;
			chart.ShowCoordinateSystems = true;
			chart.TabIndex = 0;

			// Any ear side other than Right gets the left title and a blue curve.
			if (ElementSettings.EarSide == EarSide.Right)
			{
				chart.TitleText = Texts.ETFTube + " " + Texts.StringRight;
			}
			else
			{
				chart.TitleText = Texts.ETFTube + " " + Texts.StringLeft;
			}
			coordinateSystem = chart.NewCoordinateSystem();
			Axis xAxis = coordinateSystem.XAxis;
			xAxis.Min = 0;
			xAxis.Max = timeDuration;
			xAxis.SetUnits(Texts.StringSecondShort, 1.0);
			xAxis.Logarithmic = false;
			xAxis.LabelFormat = "0";
			xAxis.OrderIndex = -1;
			xAxis.AxisPlacement = Placement.BottomLeft;
			xAxis.FloatingAxisLocation = 0;
			// A 15 s duration gives labelCount 3, and the label and grid calls get 3, 15 and 5.
			// Durations under 5 s give 0, which is raised to 1 because the next lines divide by
			// it; 4 s then gives 1, 4 and 4.
			labelCount = timeDuration / 5;
			if (labelCount == 0)
			{
				labelCount = 1;
			}
			xAxis.AddLabels(labelCount, timeDuration, timeDuration / labelCount);
			xAxis.SetAutoGrid(labelCount, timeDuration, (timeDuration / labelCount));

			Axis yAxis = coordinateSystem.YAxis;
			// The y range is fixed at -0.25 to 0.25 whatever the test, and labels and grid are
			// given -0.2, 0.2 and 4.
			yAxis.Min = -0.25;
			yAxis.Max = 0.25;
			yAxis.SetUnits(Texts.StringMl, 1.0);
			yAxis.Logarithmic = false;
			yAxis.LabelFormat = "0.0";
			yAxis.AxisPlacement = Placement.BottomLeft;
			yAxis.FloatingAxisLocation = 0;
			yAxis.AddLabels(-0.2, 0.2, 4);
			yAxis.SetAutoGrid(-0.2, 0.2, 4);

			lineCurve = chart.NewCurve<LineCurve>();
			lineCurve.CoordinateSystem = coordinateSystem;
			lineCurve.DataList = testDataLine.ResultData.DataList;
			if (ElementSettings.EarSide == EarSide.Right)
			{
				lineCurve.Color = Color.Red;
			}
			else
			{
				lineCurve.Color = Color.Blue;
			}
			chart.AddCurve(lineCurve);

			this.ResumeLayout(false);
		}


		#region IPrintable Members

		public PageElementType PrintType
		{
			get { return base.PrintType; }
			set
			{
				if (value != null)
				{
					switch (value.Name)
					{
						case selectEarSide:
							DisplayEarSideSelector(false);
							break;

						case selectIndex:
							DisplayIndexSelector();
							break;

						case border:
							ElementSettings.Border = !ElementSettings.Border;
							SetData();
							break;

						case rotateText:
							// Rotation cycles through 0, 90, 180 and 270: for example, 270 plus 90
							// reaches 360 and wraps to 0.
							ElementSettings.Rotation += 90;
							if (ElementSettings.Rotation >= 360)
							{
								ElementSettings.Rotation = 0;
							}
							SetData();
							break;
					}
				}
			}
		}

		public void Print(Graphics content, IControl controlRef, PrintMode printMode)
		{
			Print(content, controlRef, (printMode == PrintMode.Design));
		}

		public void Print(Graphics content, IControl controlRef, bool designMode)
		{
			// A call from another thread is re-sent through Invoke with the same arguments, which
			// runs on the control's thread and waits; this call then returns.
			if (InvokeRequired)
			{
				Invoke(new PrintElementBase.PrintDelegate(Print), new object[] { content, controlRef, designMode });
				return;
			}

			content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// Truncate drops the fractional parts of the float bounds. Shapes.Rotate takes rect by
			// ref, so the chart and the border both use the rectangle it leaves.
			Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
			Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

			if (designMode)
			{
				PrintForDesignMode(content, rect);
			}
			else
			{
				Print(content, rect);
			}

			//Draw Border if needed
			if (ElementSettings.Border)
			{
				DrawBorder(content, rect);
			}
		}
		#endregion

		private void Print(Graphics content, Rectangle rect)
		{
			// Size is set before chart.Size is read on the next line because the chart is docked
			// to fill this control and follows its size.
			Size = new System.Drawing.Size(rect.Width, rect.Height);
			Rectangle chartBounds = new Rectangle(rect.Location, chart.Size);

			// The rebuild is skipped when ear side and index match the last build, so an unchanged
			// selection reuses the existing chart. Border and rotation are applied outside the
			// chart and need no rebuild.
			if (this.chartEarSide != this.ElementSettings.EarSide || this.chartTestDataIndex != this.ElementSettings.Index)
				InitializeChart();
			
			chart.RenderForPrint(content, chartBounds);
		}

		private void PrintForDesignMode(Graphics content, Rectangle rect)
		{
			Print(content, rect);
		}

		/// <summary>
		/// Null sessions leave testDataList empty, so the chart shows the 15 s empty default. One
		/// XmlDocument per Imp session is reloaded for each test, and tests without
		/// Settings/TypeSettings/Etf3 are not counted by Index.
		/// </summary>
		private void PopulateSessions(IEnumerable<ISession> Isessions)
		{
			if (Isessions != null)
			{
				foreach (ISession iSession in Isessions)
				{
					if (iSession.ModuleId == (ModuleId.Imp).ToGuid())
					{
						XmlDocument document = new XmlDocument();
						foreach (ITest iTest in iSession.Tests)
						{
							MemoryStream stream = new MemoryStream(iTest.Data);
							document.Load(stream);
							XmlElement rootElement = document.DocumentElement;


							if (XmlHelper.SelectSingleNode(rootElement, "Settings/TypeSettings/Etf3") != null)
							{
								Populate(rootElement);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// A null element adds nothing. The local testData is a new object and leaves the field of
		/// the same name untouched.
		/// </summary>
		private void Populate(XmlElement dataElement)
		{
			if (dataElement != null)
			{
				TestData testData = new TestData();
				testData.LoadFromXML(dataElement);
				this.testDataList.Add(testData);
			}
		}

		/// <summary>
		/// The chart is disposed whatever the value of disposing; setting it to null makes a second
		/// call skip it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (chart != null)
			{
				chart.Dispose();
				chart = null;
			}
			base.Dispose(disposing);
		}
	}
}
