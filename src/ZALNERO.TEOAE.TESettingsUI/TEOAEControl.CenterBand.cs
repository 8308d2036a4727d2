/*
 * Declares a private five-member enum nested inside the partial TEOAEControl user control.
 */
using System.Windows.Forms;
using TESettingsUI;
using ZALNERO.TEOAE.TETestData;
using TECommon = ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommon;
namespace ZALNERO.TEOAE.TESettingsUI
{
	using TECommonResources = ZALNERO.TEOAE.TECommon.Properties.Resources;
	using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

	public sealed partial class TEOAEControl : UserControl, TestControlInterface
	{
		/// <summary>
		/// The members get implicit values 0 to 4 in the order they are declared, so reordering
		/// them changes each member's number.
		/// </summary>
		private enum CenterBand
		{
			_1000,
			_1500,
			_2000,
			_3000,
			_4000
		}
	}
}
