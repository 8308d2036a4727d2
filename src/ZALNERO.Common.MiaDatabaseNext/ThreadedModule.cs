/*
 * Runs a module's form on its own STA thread with a message loop and forwards the host's Activate,
 * Deactivate and Finalizer calls onto that thread through Form.Invoke. The first Activate starts
 * the thread and blocks until the form's Load event signals that the UI exists. When the form
 * closes, the thread clears the form and inner module, so the next Activate starts a new thread.
 * Initialize must run first because the thread passes the stored shell and database to the inner
 * module.
 */
using System;
using System.Threading;
using ZALNERO.Common.MIA2.Shell;
using ZALNERO.Common.MIA2;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using ZALNERO.Common.Logic.Tools;
using EternalMarshalByRefObject = SELDAVEX.Common.DatabaseInterface.EternalMarshalByRefObject;

namespace ZALNERO.Common.MiaDatabaseNext
{
	public abstract class ThreadedModule : EternalMarshalByRefObject, IModule
	{
		private ManualResetEvent uiCreated = new ManualResetEvent(false);
        private  Form mainForm;
		private IModule mainModule;
		private IShell shell;
		private IMia database;
		private bool initialized;
		private Thread formThread;

		public abstract bool ModuleEnabled{get;}

        public abstract string HardwareName { get; }

        public  abstract string ModuleName { get; }
		public abstract Bitmap Icon { get; }

		protected abstract Form CreateForm();
		protected abstract IModule GetModule();

		public void Initialize( IShell shell, IMia database)
		{
			this.shell = shell;
			this.database = database;
			database.RegisterModule( HardwareName, ModuleName, ModuleName, Icon );
		}

		public void Finalizer()
		{
			if( initialized)
			{
				if(mainForm != null)
				{
					// Join blocks until the form's message loop returns and the thread exits.
					mainForm.Invoke( (CrossAppDomainDelegate)mainModule.Finalizer);
					formThread.Join( );
				}
				formThread = null;
				initialized = false;
			}
		}

		public void Activate()
		{
			Environment.CurrentDirectory = Path.GetDirectoryName(this.GetType().Assembly.Location);
			if(!initialized || mainForm == null)
			{
				uiCreated.Reset();
				formThread = new Thread(this.ModuleThread);
				formThread.Name = ModuleName +" UI Thread";
				formThread.SetApartmentState( ApartmentState.STA);
				formThread.Start();
				uiCreated.WaitOne();
				initialized = true;
			}

			mainForm.Invoke( (CrossAppDomainDelegate)mainModule.Activate);
		}

		public void Deactivate()
		{
			if( mainForm != null)
				mainForm.Invoke( (CrossAppDomainDelegate)mainModule.Deactivate);
		}


		private void ModuleThread()
		{
			try
			{
				mainForm = CreateForm();
				mainModule = GetModule();
				mainModule.Initialize(shell, database);
				// Load fires once Application.Run shows the form, which releases Activate's wait.
				mainForm.Load += delegate{uiCreated.Set(); };
				Application.Run( mainForm); 
				AutoDispose.Cleanup();
			}
			finally
			{
				mainForm = null;
				mainModule = null;
			}
		}
	}
}
