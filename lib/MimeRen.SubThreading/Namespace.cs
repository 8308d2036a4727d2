namespace MimeRen.SubThreading
{
}
