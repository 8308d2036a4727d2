/*
 * Carries an action's id, data type triple and public bytes into the Convert delegate and back out
 * as its result; private data is never part of it, so ConvertTo keeps the original private bytes.
 */
namespace Syrora.HimsaConverters.Core.Data
{
    public class ActionConversionDto {
        public ActionConversionDto(int noahActionId, short code, short format, short formatExt, byte[] publicData) {
            this.NoahActionId = noahActionId;
            this.Code = code;
            this.Format = format;
            this.FormatExt = formatExt;
            this.PublicData = publicData;
        }

        public int NoahActionId { get; }

        public short Code { get; }

        public short Format { get; }

        public short FormatExt { get; }

        public byte[] PublicData { get; }
    }
}
