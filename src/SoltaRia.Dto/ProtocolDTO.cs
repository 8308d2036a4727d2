/*
 * Carries a session protocol's settings as raw serialized bytes.
 */
namespace SoltaRia.Dto
{
	public class ProtocolDTO
    {
        public byte[] Settings { get; set; }
    }
}
