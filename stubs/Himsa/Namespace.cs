// Stand-in for HIMSA's Noah IMC module-server library (option definitions, named by the wrapper only in a using), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
namespace Himsa.IMC2.DataDefinitions.Options
{
}
