/*
 * This is an internal per-table strategy with the same export, import and session-grouping calls
 * as the public converter, but with no module listing. Sessions pairs each session it builds with
 * a set of Guid ids.
 */
using System;
using System.Collections.Generic;
using SoltaRia.DataTransferObjects;
using SoltaRia.Dto;

namespace SoltaRia
{
    /// <summary>
    /// Strategy for parsing details from a table within NOAH.
    /// </summary>
    internal interface INoahConcreteConverter
    {
        [Obsolete("We plan an simpler session DTO object")]
        IEnumerable<ActionDTO> Export(SessionDTO session);
        IEnumerable<ActionDTO> Export(SessionDTOv2 session);
        SessionDTOv2 Import(IEnumerable<ActionDTO> actions);
        IEnumerable<(SessionDTOv2 Session, IEnumerable<Guid> Ids)> Sessions(IEnumerable<ActionDTO> actions);
    }
}
