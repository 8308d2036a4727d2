/*
 * Groups the three short values Code, Format and FormatExt that together identify an action's data
 * type; only the constructor sets them.
 */
namespace Syrora.HimsaConverters.Core.Data
{
    public class DataTypeDto {
        public DataTypeDto(short code, short format, short formatExt) {
            this.Code = code;
            this.Format = format;
            this.FormatExt = formatExt;
        }

        public short Code { get; private set; }

        public short Format { get; private set; }

        public short FormatExt { get; private set; }
    }
}
