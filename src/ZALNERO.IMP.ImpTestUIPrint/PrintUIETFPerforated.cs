/*
 * Builds and prints a chart of pressure in daPa over time in seconds for one test, chosen by the
 * 1-based index and ear side in the element settings, from the tests in the given sessions. The
 * sessions constructor parses each test's XML and keeps only Imp-module tests whose settings
 * contain an Etf2 node, then builds the chart once. Each print sizes the control to the print
 * rectangle, rebuilds the chart from the current settings and renders it. The PrintType setter
 * works as a set of commands that open selectors or change the border and rotation used by the
 * next print.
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
	public class PrintUIETFPerforated : PrintElementBase, IPrintable
	{
		/// <summary>
		/// These type names are matched in the PrintType setter; the default type has no case
		/// there, so setting it does nothing.
		/// </summary>
		private const string defaultType = "default";
		private const string border = "Border";
		private const string rotateText = "Rotate";
		private const string selectEarSide = "SelectEarSide";
		private const string selectIndex = "SelectIndex";
		private const string printElementName = "ETFPerforated";

		private Chart chart;
		private CoordinateSystem coordinateSystem;
		private LineCurve lineCurve;

		/// <summary>
		/// Matching tests in the order they were found across all sessions; ElementSettings.Index
		/// picks from this list, counting from 1.
		/// </summary>
		List<TestData> testDataList;
		private TestData testData;
		private EarSide chartEarSide;
		private int chartTestDataIndex;

		/// <summary>
		/// Set by InitializeChart, either from the chosen test's settings or from the 300 daPa and
		/// 45 s defaults, and used to scale both axes.
		/// </summary>
		int startPressure;
		int timeDuration;
		private ETF2TestDataLine testDataLine;

		public PrintUIETFPerforated()
		{
			PrintName = printElementName;
			PrintDisplayName = Texts.ETFPerforated;

			SetPrintTypes = new PageElementTypeCollection(new PageElementType[]
				{
					new PageElementType(PrintUIETFPerforated.defaultType,Texts.Reflex,true),
					new PageElementType(PrintUIETFPerforated.selectEarSide,Texts.SelectEarSide,false),
					new PageElementType(PrintUIETFPerforated.selectIndex,Texts.SelectIndex,false),
					new PageElementType(PrintUIETFPerforated.border,Texts.ToggleBorder,false),
					new PageElementType(PrintUIETFPerforated.rotateText,Texts.Rotate,false)
				});
			// This is the only write to base.PrintType; the PrintType setter declared below runs a
			// command and does not store the value it is given.
			base.PrintType = GetPrintTypes[0];

			testDataList = new List<TestData>();
		}

		/// <summary>
		/// Tests are loaded before InitializeComponent because building the chart reads
		/// testDataList. The parameterless constructor skips both steps and leaves chart null.
		/// </summary>
		public PrintUIETFPerforated(IEnumerable<ISession> sessions) : this()
		{
			this.PopulateSessions(sessions);
			this.InitializeComponent();
			this.Resize += new System.EventHandler(ResizeGraph);
		}

		/// <summary>
		/// Creates the chart, adds it as a child control and builds it once from the current
		/// ElementSettings.
		/// </summary>
		private void InitializeComponent()
		{
			this.chart = new ZALNERO.Common.IaGraph.Chart();
			this.chart.Dock = DockStyle.Top;
			this.Controls.Add(this.chart);
			InitializeChart();
			this.Resize += new System.EventHandler(ResizeGraph);
			this.ResumeLayout(false);
		}

		private void InitializeChart()
		{
			// Any exception abandons the rest of the chart setup; the catch resumes the layout and
			// passes the exception on to the constructor or to Print.
			try
			{

				chartEarSide = ElementSettings.EarSide;
				chartTestDataIndex = ElementSettings.Index;

				int div;
				Axis yAxis;
				Axis xAxis;
				XYPoint xyPoint;
				// Index is 1-based. An index past the loaded tests gives an empty line with a 300
				// daPa start and a 45 s duration, and so does index 0. A test without a line for
				// the chosen ear gives an empty line with the test's own settings.
				if (chartTestDataIndex < 1 || chartTestDataIndex > testDataList.Count)
				{
					testDataLine = new ETF2TestDataLine();
					startPressure = 300;
					timeDuration = 45;
				}
				else
				{
					testData = testDataList[chartTestDataIndex - 1];
					// A null line falls back to an empty one, but a line of any other type fails
					// the cast with InvalidCastException, which the catch rethrows.
					testDataLine = (ETF2TestDataLine)testData.GetTestDataLineEarSide(ElementSettings.EarSide) ?? new ETF2TestDataLine();
					ETF2Settings settings = (ETF2Settings)testData.GetTestSettings();
					startPressure = settings.StartPressure;
					timeDuration = settings.TestDuration;
				}

				// Layout is suspended only after the test lookup, so the chart is cleared and
				// rebuilt without intermediate layout passes.
				this.SuspendLayout();

				// Cleared first because InitializeChart runs again on every print and adds a new
				// coordinate system and curve each time.
				chart.ClearAll();

				chart.BackColor = Color.Transparent;
				chart.ShowCoordinateSystems = true;
				chart.TabIndex = 0;

				// Any ear side other than Right gets the left title and a blue curve.
				if (ElementSettings.EarSide == EarSide.Right)
				{
					chart.TitleText = Texts.ETFPerforated + " " + Texts.StringRight;
				}
				else
				{
					chart.TitleText = Texts.ETFPerforated + " " + Texts.StringLeft;
				}
				coordinateSystem = chart.NewCoordinateSystem();
				xAxis = coordinateSystem.XAxis;
				xAxis.Min = 0.0;
				xAxis.Max = timeDuration;
				xAxis.SetUnits(Texts.StringSecondShort, 1.0);
				xAxis.Logarithmic = false;
				xAxis.LabelFormat = "0";
				xAxis.OrderIndex = -1;
				xAxis.AxisPlacement = Placement.BottomLeft;
				xAxis.FloatingAxisLocation = 0.0;
				// For 45 s, div is 4 and the label and grid calls get 4, 44 and 10, so the end is
				// the duration rounded down to a multiple of div. Durations under 10 s make div 0,
				// which is raised to 1 because the next lines divide by it.
				div = timeDuration / 10;
				if (div == 0)
				{
					div = 1;
				}
				xAxis.AddLabels(div, (timeDuration / div * div), (timeDuration / div) - 1);
				xAxis.SetAutoGrid(div, (timeDuration / div * div), ((timeDuration / div) - 1));
				yAxis = coordinateSystem.YAxis;
				// A 300 daPa start spans -50 to 350, with labels given -50, 300 and 7. A -200
				// start spans -250 to 50, with -200, 50 and 5. A start of 0 takes the else branch,
				// giving -50 to 50 with 0, 50 and 1.
				if (startPressure > 0)
				{
					yAxis.Min = -50.0;
					yAxis.Max = startPressure + 50.0;
					yAxis.AddLabels(-50, startPressure, (startPressure / 50) + 1);
					yAxis.SetAutoGrid(-50, startPressure, (startPressure / 50) + 1);
				}
				else
				{
					yAxis.Min = startPressure - 50.0;
					yAxis.Max = 50;
					yAxis.AddLabels(startPressure, 50, (-startPressure / 50) + 1);
					yAxis.SetAutoGrid(startPressure, 50, (-startPressure / 50) + 1);
				}
				yAxis.SetUnits(Texts.StringDapa, 1.0);
				yAxis.Logarithmic = false;
				yAxis.LabelFormat = "0";
				yAxis.TextPlacement = Placement.Auto;
				yAxis.TextPlacementSide = Placement.Auto;
				yAxis.AxisPlacement = Placement.BottomLeft;
				yAxis.FloatingAxisLocation = 0.0;

				for (int i = 0; i < testDataLine.TubeOpenList.PointList.Count; i++)
				{
					xyPoint = testDataLine.TubeOpenList.PointList[i];
					if ((xyPoint.X / 1000.0) > coordinateSystem.XAxis.Max)
					{
						xyPoint.X = coordinateSystem.XAxis.Max - 10;
					}
					else if ((xyPoint.X / 1000.0) < coordinateSystem.XAxis.Min)
					{
						xyPoint.X = coordinateSystem.XAxis.Min + 10;
					}
					if (xyPoint.Y > coordinateSystem.YAxis.Max)
					{
						xyPoint.Y = coordinateSystem.YAxis.Max - 10;
					}
					else if (xyPoint.Y < coordinateSystem.YAxis.Min)
					{
						xyPoint.Y = coordinateSystem.YAxis.Min + 10;
					}
				}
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
				// Called directly so the chart takes this control's current size even when no
				// Resize event follows the rebuild.
				this.ResizeGraph(null, null);

				this.ResumeLayout(false);
			}
			catch
			{
				this.ResumeLayout(false);
				throw;
			}

		}

		/// <summary>
		/// Null sessions leave testDataList empty, so the chart shows the default empty line. One
		/// XmlDocument per Imp session is reloaded for each test, and each Load replaces its
		/// earlier content. Tests without Settings/TypeSettings/Etf2 are not counted by Index.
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


							if (XmlHelper.SelectSingleNode(rootElement, "Settings/TypeSettings/Etf2") != null)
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
				testDataList.Add(testData);
			}
		}

		/// <summary>
		/// Keeps the chart the same size as this control; Print relies on this when it sets Size
		/// and then reads chart.Size.
		/// </summary>
		private void ResizeGraph(Object sender, EventArgs e)
		{
			Size size;
			size = Size;
			chart.Size = size;
		}


		private void Print(Graphics content, Rectangle rect)
		{
			// Setting Size raises Resize when the size changes, and ResizeGraph copies it to the
			// chart, so chart.Size on the next line matches rect's width and height.
			Size = new System.Drawing.Size(rect.Width, rect.Height);
			Rectangle chartBounds = new Rectangle(rect.Location, chart.Size);

			// Rebuilt on every print, so an ear side or index picked through the selectors shows
			// up on the next print.
			InitializeChart();
			chart.RenderForPrint(content, chartBounds);
		}

		private void PrintForDesignMode(Graphics content, Rectangle rect)
		{
			Print(content, rect);
		}


		#region IPrintable Members

		public PageElementType PrintType
		{
			get { return base.PrintType; }
			// Rotation cycles through 0, 90, 180 and 270: for example, 270 plus 90 reaches 360 and
			// wraps to 0.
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
			// Printing touches the control and its chart, so a call from another thread is re-sent
			// through Invoke with the same arguments and waits for it, and this call then returns.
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
