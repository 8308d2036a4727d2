/*
 * Routes conversions between Noah actions and session objects to a per-module converter taken from
 * a fixed table of eight modules. Export picks the converter from the session's module, Import
 * infers the module from the data types present in the actions, and Sessions queries every
 * module's converter in turn. Each lookup builds a fresh converter, passing the Noah version given
 * at construction. Export and Import log any failure and return an empty result instead of
 * throwing.
 */
namespace SoltaRia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dto;
    using Dto.ModuleTransferObjects;
    using DataTransferObjects;
    using Enums;
    using Extensions;
    using SoltaRia.Converters;
    using SoltaRia.Data.Converters;
    using SoltaRia.Data.Himsa;
    using SoltaRia.Extensions;
    using SoltaRia.Helpers;

	internal class NoahConverter : INoahConverter
    {
        private readonly int noahVersion;

        /// <summary>
        /// Each type listed here must have a public constructor taking one int, because
        /// GetConverter builds it with the Noah version.
        /// </summary>
        private readonly Dictionary<ModuleId, Type> supportedModules = new Dictionary<ModuleId, Type>()
        {
            { ModuleId.ABRIS,typeof(AbrisSessionConverter) },
            { ModuleId.AUD, typeof(AudSessionConverter) },
            { ModuleId.DPOAE, typeof(DpoaeSessionConverter) },
            { ModuleId.HIT, typeof(HitSessionConverter) },
            { ModuleId.IMP, typeof(ImpSessionConverter) },
            { ModuleId.REM, typeof(RemSessionConverter) },
            { ModuleId.TEOAE, typeof(ToaeSessionConverter) },
            { ModuleId.VO, typeof(VoSessionConverter) },
        };

		internal NoahConverter(int noahVersion, ILogger log)
        {
            // Logger.Log is static, so the most recently built converter sets the logger for all
            // code that uses Logger. It is set before the version check so that the warning below
            // reaches it.
            Logger.Log = log ?? new ConsoleLogger();
            this.noahVersion = noahVersion;

            // 400 stands for the 4.0 in the message: 399 throws, 400 passes.
            if (noahVersion < 400)
            {
                Logger.Log.Warn("Noah version below 4.0 is not supported");
                throw new NotSupportedException("Noah version below 4.0 is not supported");
            }
        }

        [Obsolete("SessionDTO has changed to a version 2")]
        public IEnumerable<ActionDTO> Export(SessionDTO session)
        {
            // A module missing from the table gives null and an empty list, not an exception.
            var converter = this.GetConverter(session);
            if (converter is null)
            {
                return new List<ActionDTO>();
            }
            try
            {
                return converter.Export(session);
            }
            catch (Exception e)
            {
                Logger.Error("Error converting session", e);
                return new List<ActionDTO>();
            }
        }

        public IEnumerable<ActionDTO> Export(SessionDTOv2 session)
        {
            // A null session throws here, outside the try.
            var converter = this.GetConverter(session.MainCategory);
            if (converter is null)
            {
                return new List<ActionDTO>();
            }

            try
            {
                return converter.Export(session);
            }
            catch (Exception e)
            {
                Logger.Error("Error converting session", e);
                return new List<ActionDTO>();
            }
		}

		public SessionDTOv2 Import(IEnumerable<ActionDTO> actions)
        {
            // The inferred module drives the converter choice. ModuleId.Undefined is not in the
            // table, so unrecognised actions reach the null branch and return an empty
            // SessionDTOv2.
            var converter = this.GetConverter(this.FindCategoryFromActions(actions));
            if (converter is null)
            {
                return new SessionDTOv2();
            }

            try
            {
                return converter.Import(actions);
            }
            catch (Exception ex)
            {
                Logger.Error("Error converting session", ex);
                return new SessionDTOv2();
            }
        }

        public IEnumerable<(SessionDTOv2 Session, IEnumerable<Guid> Ids)> Sessions(IEnumerable<ActionDTO> actions)
        {
			
			// Every converter gets the full action list. Nothing here removes the actions one
			// converter consumed before the next one sees them.
			var retVals = new List<(SessionDTOv2 session, IEnumerable<Guid> consumedActionIds)>();
			foreach (var moduleId in this.GetSupportedModules())
            {
                var converter = this.GetConverter(moduleId);
                // GetConverter cannot return null here because every module comes from the table's
                // keys. Unlike Export and Import, exceptions from Sessions are not caught.
                retVals.AddRange(converter.Sessions(actions));
            }

            return retVals;
        }

        public IEnumerable<ModuleId> GetSupportedModules()
        {
            // Returns the table's live key collection, the eight modules above.
            return this.supportedModules.Keys;
        }

        private INoahConcreteConverter GetConverter(ModuleId moduleId)
        {
            if (!this.supportedModules.TryGetValue(moduleId, out Type type))
            {
                Logger.Log.Warn($"Converter not found for Module id {moduleId}");
                return null;
            }

            // A new instance is made on every call, so converters share no state between calls.
            return (INoahConcreteConverter)Activator.CreateInstance(type, this.noahVersion);
        }

        private ModuleId FindCategoryFromActions(IEnumerable<ActionDTO> actions)
        {
            // The checks run in a fixed order and the first match wins. For example, actions
            // holding both an audiogram and impedance data resolve to AUD.
            if (actions.Contains(DataType.dtc_Audiogram))
            {
                return ModuleId.AUD;
            }

            if (actions.Contains(DataType.dtc_Impedance_L, DataType.dtc_Impedance_R))
            {
                return ModuleId.IMP;
            }

            if (actions.Contains(DataType.dtc_REM_L, DataType.dtc_REM_R))
            {
                return ModuleId.REM;
            }

            if (actions.Contains(DataType.dtc_HIT_L, DataType.dtc_HIT_R))
            {
                return ModuleId.HIT;
            }

            if (actions.Contains(DataType.dtc_OtherMeas_L, DataType.dtc_OtherMeas_R, DataType.dtc_VideoOtoscopy_L, DataType.dtc_VideoOtoscopy_R))
            {
                return ModuleId.VO;
            }

            if (actions.Contains(DataType.dtc_ERA_L, DataType.dtc_ERA_R))
            {
                return ModuleId.ABRIS;
            }

            if (actions.Contains(DataType.dtc_DPOAE_L, DataType.dtc_DPOAE_R))
            {
                return ModuleId.DPOAE;
            }

            if (actions.Contains(DataType.dtc_TEOAE_L, DataType.dtc_TEOAE_R))
            {
                return ModuleId.TEOAE;
            }

            Logger.Warn($"{nameof(this.FindCategoryFromActions)}(IEnumerable<ActionDTO> actions) does not support the data type");
            return ModuleId.Undefined;
        }

        /// <summary>
        /// Same lookup as the ModuleId overload, keyed by the older SessionDTO.ModuleId.
        /// </summary>
        private INoahConcreteConverter GetConverter(SessionDTO session)
        {
            if (!this.supportedModules.TryGetValue(session.ModuleId, out Type type))
            {
                Logger.Log.Warn($"Converter not found for Module id {session.ModuleId}");
                return null;
            }

            return (INoahConcreteConverter)Activator.CreateInstance(type, this.noahVersion);
        }
    }
}
