/*
 * Writes every level unchanged to standard output; Error appends the exception message directly
 * after the text, without a separator.
 */
using System;
using SoltaRia;
using SoltaRia.Data;

namespace SoltaRia.Helpers {
	internal class ConsoleLogger : ILogger {
		public void Info(string message) {
			Console.WriteLine(message);
		}

		public void Warn(string message) {
			Console.WriteLine(message);
		}

		public void Error(string message, Exception e) {
			Console.WriteLine(message + e.Message);
		}
	}
}
