namespace ZALNERO.Common.PrintWizard.Wizard
{
}
