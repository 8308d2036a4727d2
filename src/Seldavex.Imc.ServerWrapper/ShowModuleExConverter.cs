using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Himsa.IMC2.DataDefinitions;

namespace Seldavex.Imc.ServerWrapper
{
    /// <summary>
    /// Serializes a ShowModuleEX to JSON for output only; reading JSON back is not supported.
    /// </summary>
    public class ShowModuleExConverter : JsonConverter<ShowModuleEX>
    {
        /// <inheritdoc />
        public override ShowModuleEX Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Any attempt to deserialize through this converter fails.
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public override void Write(Utf8JsonWriter writer, ShowModuleEX value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            // Both properties are written as their ToString text, so the JSON holds plain strings
            // rather than numbers or nested objects.
            writer.WriteString("ModulePosition", value.ModulePosition.ToString());
            writer.WriteString("ShowMode", value.ShowMode.ToString());
            writer.WriteEndObject();
        }
    }
}
