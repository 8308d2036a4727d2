/*
 * Module-specific session generators, each a subclass of SessionsGeneratorEx that passes its
 * constructor arguments straight to the base. Each subclass supplies the pair of identifiers the
 * base asks for: a database module ID and a format-extension module ID, always for the same
 * module. The audiometer, impedance and REM generators also override TryToLoadTestData. When a
 * named XML file exists under the debugging path, they load it into the caller's document,
 * replacing the session data about to be saved. Any error during that load is logged and
 * swallowed.
 */
using System;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;
using Logging;
using SoltaRia;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using MimeRen.Properties;
using MimeRen.ExceptionFreeExecution;
using SELDAVEX.Common.Framework;
using MimeRen.SubThreading;
using IA.ConverterCommon.NoahConvertExtensions;
namespace MimeRen.SessionsFactoryEx
{
    /// <summary>
    /// Like every class below, it adds no state; it differs from its siblings only in the
    /// identifiers it returns.
    /// </summary>
    internal class ABRISSessionGeneratorEx : SessionsGeneratorEx
    {
        public ABRISSessionGeneratorEx(  INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
            : base( noahModuleInterface, converter, logger)
        {
        }

        #region Abstract
        /// <summary>
        /// Database module ID for this generator; must stay consistent with the format-extension ID
        /// returned below.
        /// </summary>
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.ABRIS;
        }

        /// <summary>
        /// Format-extension module ID paired with the module ID above.
        /// </summary>
        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.ABRIS;
        }
        #endregion
    }
    internal class ABRSessionGeneratorEx : SessionsGeneratorEx
    {
        public ABRSessionGeneratorEx( INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
            : base(noahModuleInterface, converter, logger)
        {
        }

        #region Abstract
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.ABR;
        }

        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.ABR;
        }
        #endregion
    }
    internal class ASSRSessionGeneratorEx : SessionsGeneratorEx
    {
        public ASSRSessionGeneratorEx( INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
            : base( noahModuleInterface, converter,logger)
        { }

        #region Abstract
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.ASSR;
        }

        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.ASSR;
        }
        #endregion
    }
    internal class AudSessionGeneratorEx : SessionsGeneratorEx
    {
        public AudSessionGeneratorEx( INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
            : base( noahModuleInterface, converter, logger)
        { }

        #region Overrides
        /// <summary>
        /// The path is a plain concatenation, so DebuggingPath must end with a separator for the
        /// file to be found. A successful Load replaces the contents of the caller's document with
        /// the file's data. The ref is not reassigned; the same object is modified.
        /// </summary>
        protected override void TryToLoadTestData(ref XmlDocument XmlDoc)
        {
            try
            {
                if (File.Exists(SettingsDictionaryFactory.Instance.DebuggingPath + "Audloadme.xml"))
                {
                    XmlDoc.Load(SettingsDictionaryFactory.Instance.DebuggingPath + "Audloadme.xml");
                    log.Info("Audloadme.xml was found, saving data from this file instead!");
                }
            }
            catch (Exception e)
            {
                log.Error("Error loading test data set (audloadme.xml)", e);
            }
        }
        #endregion
        #region Abstract
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.Audiometer;
        }

        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.AUD;
        }
        #endregion
    }
    internal class DPOAESessionGeneratorEx : SessionsGeneratorEx
    {
        public DPOAESessionGeneratorEx(INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
            : base( noahModuleInterface, converter, logger)
        { }

        #region Abstract
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.DPOAE;
        }

        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.DPOAE;
        }
        #endregion
    }
    internal class HitSessionGeneratorEx : SessionsGeneratorEx
    {
        public HitSessionGeneratorEx( INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
            : base( noahModuleInterface, converter,logger)
        { }

        #region Abstract
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.HIT;
        }

        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.HIT;
        }
        #endregion
    }
    internal class ImpSessionGeneratorEx : SessionsGeneratorEx
    {
        public ImpSessionGeneratorEx( INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)  
            : base(noahModuleInterface, converter, logger)
        {
        }
        #region Overrides
        /// <summary>
        /// Same pattern as the audiometer override but with Imploadme.xml. When found, the file's
        /// data is saved in place of the real session.
        /// </summary>
        protected override void TryToLoadTestData(ref XmlDocument XmlDoc)
        {
            try
            {
                if (File.Exists(SettingsDictionaryFactory.Instance.DebuggingPath + "Imploadme.xml"))
                {
                    XmlDoc.Load(SettingsDictionaryFactory.Instance.DebuggingPath + "Imploadme.xml");
                    log.Info("imploadme.xml was found, saving data from this file instead!");
                }
            }
            catch (Exception e)
            {
                log.Error("Error loading test data set (imploadme.xml)", e);
            }
        }
        #endregion

        #region Abstract
        /// <summary>
        /// Impedance module identifiers; both IDs must refer to the same module.
        /// </summary>
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.IMP;
        }

        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.IMP;
        }
        #endregion
    }
    /// <summary>
    /// REM generator; the only one here that both overrides TryToLoadTestData and declares its
    /// identifiers first.
    /// </summary>
    internal class RemSessionGeneratorEx : SessionsGeneratorEx
    {
        public RemSessionGeneratorEx( INoahXModuleInterface noahModuleInterface, INoahConverter converter, ILogger logger)
            : base(noahModuleInterface, converter, logger)
        { }
        #region Abstract
        protected override SELDAVEX.Common.DatabaseInterface.ModuleId GetModuleId()
        {
            return SELDAVEX.Common.DatabaseInterface.ModuleId.REM;
        }

        protected override FormatExtModuleIdTypes GetFormatExtModuleId()
        {
            return FormatExtModuleIdTypes.REM;
        }
        #endregion
        /// <summary>
        /// Loads Remloadme.xml from the debugging path into the caller's document when it exists.
        /// DebuggingPath needs a trailing separator, and failures are logged without rethrowing.
        /// </summary>
        protected override void TryToLoadTestData(ref XmlDocument XmlDoc)
        {
            try
            {
                if (File.Exists(SettingsDictionaryFactory.Instance.DebuggingPath + "Remloadme.xml"))
                {
                    XmlDoc.Load(SettingsDictionaryFactory.Instance.DebuggingPath + "Remloadme.xml");
                    log.Info("remloadme.xml was found, saving data from this file instead!");
                }
            }
            catch (Exception e)
            {
                log.Error("Error loading test data set (remloadme.xml)", e);
            }
        }
    }
}
