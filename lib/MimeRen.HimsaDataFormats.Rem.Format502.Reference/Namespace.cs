namespace MimeRen.HimsaDataFormats.Rem.Format502.Reference
{
}
