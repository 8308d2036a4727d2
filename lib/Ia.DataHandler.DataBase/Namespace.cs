namespace Ia.DataHandler.DataBase
{
}
