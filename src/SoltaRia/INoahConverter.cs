using System;
using System.Collections.Generic;
using SoltaRia.Dto;
using SoltaRia.DataTransferObjects;
using SoltaRia.Enums;

namespace SoltaRia
{
    /// <summary>
    /// The main interface for VG / Random to handle converting between Noah and Data Model
    /// </summary>
    public interface INoahConverter
    {
        /// <summary>
        /// Converts VG data to Noah actions that will be executed on Noah database.
        /// </summary>
        /// <param name="session">Session that contains data, and Metadata to connect to Noah database.</param>
        /// <returns>List of actions that will be executed</returns>
        [Obsolete("SessionDTO has changed to a version 2", false)]
        IEnumerable<ActionDTO> Export(SessionDTO session);
        /// <summary>
        /// Session version 2 overload; the SessionDTO overload above is obsolete but still part of
        /// the contract.
        /// </summary>
        IEnumerable<ActionDTO> Export(SessionDTOv2 session);

        /// <summary>
        /// Converts Noah data to VG data.
        /// </summary>
        /// <param name="actions">List of data, fetched from Noah expecting all data loaded up to the 15 minutes before & after the LastOrDefault(ActionTime)</param>
        /// <returns>Session containing all the audiograms that was found in the list.</returns>
        SessionDTOv2 Import(IEnumerable<ActionDTO> actions);

        /// <summary>
        /// Converts list of actions, to list of sessions grouped by measurement time.
        /// </summary>
        /// <param name="switchDomain">Actions read from database, expecting all data loaded up to the last loaded ActionTime and up to the 15 minutes before & after the LastOrDefault(ActionTime)</param>
        /// <returns></returns>
        IEnumerable<(SessionDTOv2 Session, IEnumerable<Guid> Ids)> Sessions(IEnumerable<ActionDTO> switchDomain);

        /// <summary>
        /// Gets supported focus modules that the converter supports.
        /// </summary>
        IEnumerable<ModuleId> GetSupportedModules();
    }
}
