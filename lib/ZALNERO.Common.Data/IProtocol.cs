namespace ZALNERO.Common.Data
{
    /// <summary>
    /// Marks a module's test protocol settings.
    /// </summary>
    public interface IProtocol
    {
        /// <summary>The protocol's name as the user sees it.</summary>
        string Name { get; set; }

        /// <summary>The id of the print template the protocol prints with.</summary>
        string PrintTemplateID { get; set; }
    }
}
