/*
 * Hosts a MIA2 module inside a MIA1 shell by forwarding the shell's calls to mia2Module. During
 * Initialize it wraps the MIA1 database in a MiaAdapter and the shell in a MIA2 Shell. While
 * mia2Module is null, every member does nothing or returns a default: false, an empty name or
 * null.
 */
using ZALNERO.Common.MIA;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;
using System;
using System.Windows.Forms;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    /// <summary>
    /// Can contain both Mia1.Module and Mia2.Module
    /// </summary>
    public class ModuleAdapter : EternalMarshalByRefObject, ZALNERO.Common.MIA.Shell.IModule, ZALNERO.Common.MIA2.Shell.IModuleContainer
    {
        protected ZALNERO.Common.MIA2.Shell.IModule mia2Module;

        private ZALNERO.Common.MIA2.IMia database;
        private ZALNERO.Common.MIA2.Shell.IShell shell;

        public bool ModuleEnabled
        {
            get
            {
                return this.mia2Module != null && this.mia2Module.ModuleEnabled;
            }
        }

        public string ModuleName
        {
            get
            {
                return this.mia2Module != null ? this.mia2Module.ModuleName : "";
            }
        }

        /// <summary>
        /// Must run before Activate, since database is assigned only here. Throws when no module of
        /// the shell implements the MIA1 IMia.
        /// </summary>
        public void Initialize(ZALNERO.Common.MIA.Shell.IShell shell)
        {
            if (this.mia2Module == null)
            {
                return;
            }

            ZALNERO.Common.MIA.IMia mia1Database = GetMia1Database(shell);

            database = new MiaAdapter(mia1Database);
            // The MIA1 shell serves both as the Form that Shell hides and shows and as the source
            // of the modules that GetInterface searches.
            this.shell = new Shell(shell as Form, database, shell);
            this.mia2Module.Initialize(this.shell, database);
        }

        public void Finalizer()
        {
            if (this.mia2Module != null)
            {
                this.mia2Module.Finalizer();
            }
        }

        public void Activate()
        {
            if (this.mia2Module == null)
            {
                return;
            }

            // With no current client the module is not activated. The session is finalized
            // instead, which also disposes the MiaAdapter unless the host form is closing.
            if (database.CurrentClientId == 0)
            {
                database.SessionFinalized();
                return;
            }
            
            this.mia2Module.Activate();
        }

        public void Deactivate()
        {
            if (this.mia2Module != null)
            {
                this.mia2Module.Deactivate();
            }
        }

        public ZALNERO.Common.MIA2.Shell.IModule Module
        {
            get
            {
                return this.mia2Module;
            }
        }

        private static MIA.IMia GetMia1Database(ZALNERO.Common.MIA.Shell.IShell shell)
        {
            foreach (var module in shell.Modules)
            {
                var mia = module as ZALNERO.Common.MIA.IMia;
                if (mia != null)
                {
                    return mia;
                }
            }

            throw new Exception("MIA database not loaded.");
        }
    }
}
