/*
 * Keeps one process-wide list of ISettingObserver objects and forwards settings-changed and
 * protocol-load notifications to each of them in subscription order.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
	public sealed class SettingObserver
	{
		#region static members

		/// <summary>
		/// volatile together with the second null check inside the lock means only one instance is
		/// created even if several threads call Instance at once.
		/// </summary>
		private static volatile SettingObserver settingsObserver;
		private static object syncRoot = new Object();

		#endregion

		#region members
		
		private List<ISettingObserver> observerList;

		#endregion

		#region ctors

		private SettingObserver()
		{
			observerList = new List<ISettingObserver>();		
		}

		#endregion

		#region methods

		public void Subscribe(ISettingObserver observer)
		{
			// There is no duplicate check: an observer added twice is notified twice, and
			// UnSubscribe removes one entry per call.
			observerList.Add(observer);
		}

		public void UnSubscribe(ISettingObserver observer)
		{
			if (observerList.Contains(observer))
			{
				observerList.Remove(observer);
			}
		}

		public static SettingObserver Instance()
		{
			if (settingsObserver == null)
			{
				lock (syncRoot)
				{
					if (settingsObserver == null)
					{
						settingsObserver = new SettingObserver();
					}
				}
			}

			return settingsObserver;
		}

		public void SettingsChanged()
		{
			foreach (ISettingObserver observer in observerList)
			{
				observer.SettingsChanged();
			}
		}

		public void LoadProtocol(string selectedTestName)
		{
			// Iterating a copy lets an observer subscribe or unsubscribe inside its LoadProtocol
			// callback without breaking the enumeration.
			ISettingObserver[] observersSnapshot = new ISettingObserver[observerList.Count];
			observerList.CopyTo(observersSnapshot, 0);

			foreach (ISettingObserver observer in observersSnapshot)
			{
				observer.LoadProtocol(selectedTestName);
			}
		}

		#endregion

	}
}
