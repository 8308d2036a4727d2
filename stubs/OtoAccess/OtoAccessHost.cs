// Stand-in for the OtoAccess host program: its shell window, which loads module assemblies the
// way the host does (public classes marked with ModuleTypeAttribute that implement the host's
// module interface), initializes them with itself and opens them. Not the real host's code;
// written from the calls the module proxy makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZALNERO.Common.MIA;
using ZALNERO.Common.MIA.Shell;

namespace OtoAccessStandIn
{
    /// <summary>
    /// The host's shell: its database is its first module; loaded modules follow in priority order.
    /// </summary>
    public class OtoAccessHost : Form, IShell
    {
        private readonly List<IModule> modules = new List<IModule>();

        public OtoAccessHost(OtoAccessMiaDatabase database)
        {
            Database = database;
            modules.Add(database);
        }

        public OtoAccessMiaDatabase Database { get; }

        public IEnumerable<IModule> Modules
        {
            get { return modules; }
        }

        /// <summary>
        /// Creates every module class of the assembly file and adds it to the shell.
        /// </summary>
        public IList<IModule> LoadModules(string assemblyPath)
        {
            return LoadModules(Assembly.LoadFrom(assemblyPath));
        }

        /// <summary>
        /// Creates every module class of the assembly (public, not abstract, marked with
        /// ModuleTypeAttribute, implementing IModule), lowest Priority first, and adds them to the
        /// shell, each with a button that opens it.
        /// </summary>
        public IList<IModule> LoadModules(Assembly assembly)
        {
            var loaded = assembly.GetExportedTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IModule).IsAssignableFrom(t))
                .Select(t => new { Type = t, Attribute = t.GetCustomAttribute<ModuleTypeAttribute>() })
                .Where(m => m.Attribute != null)
                .OrderBy(m => m.Attribute.Priority)
                .Select(m => (IModule)Activator.CreateInstance(m.Type))
                .ToList();
            modules.AddRange(loaded);
            foreach (IModule module in loaded)
            {
                var button = new Button { Text = module.ModuleName, Dock = DockStyle.Top };
                button.Click += (sender, args) => OpenModule(module);
                Controls.Add(button);
            }
            return loaded;
        }

        /// <summary>
        /// Hands the shell to each loaded module (the database included).
        /// </summary>
        public void InitializeModules()
        {
            foreach (IModule module in modules.ToList())
            {
                module.Initialize(this);
            }
        }

        /// <summary>
        /// Opens a module for the current client, as the host does when its button is pressed.
        /// </summary>
        public void OpenModule(IModule module)
        {
            module.Activate();
        }

        public void CloseModule(IModule module)
        {
            module.Deactivate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IModule module in modules.ToList())
                {
                    module.Finalizer();
                }
            }
            base.Dispose(disposing);
        }
    }
}
