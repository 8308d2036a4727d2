/*
 * Forwards log calls to the assignable Log sink one at a time under a shared lock, and does
 * nothing while Log is null.
 */
using System;
using SoltaRia;

namespace SoltaRia.Helpers {
	internal static class Logger {
		public static ILogger Log;
		private static object mutex = new Object();
		public static void Info(string message) {
			lock (mutex) {
				Log?.Info(message);
			}
		}

		public static void Warn(string message) {
			lock (mutex) {
				Log?.Warn(message);
			}
		}

		public static void Error(string message, Exception e) {
			lock (mutex) {
				Log?.Error(message, e);
			}
		}
	}
}
