namespace MimeRen.ExceptionFreeExecution
{
}
