/*
 * Checks which speech engine the example client uses, and in what order it speaks, by comparing
 * the client's standard output lines with expected lines. Run starts the client under mono with
 * two environment variables set, closes its input, and collects its output; Spoken builds the
 * expected lines with an engine prefix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Delight.Speech.Tests {
	/// <summary>
	/// Runs the example client as a child process, since the native stand-in writes to the process's
	/// own standard output, outside Console.Out.
	/// </summary>
	public class SpeechTests {
		static string[] Run(string Windows, string Nvda, params string[] Args) {
			var Example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe");
			// Arguments are joined by spaces without quoting, so each must be a single word.
			var Start = new ProcessStartInfo("mono", "\"" + Example + "\" " + string.Join(" ", Args)) {
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true
			};
			Start.EnvironmentVariables["STUB_WINDOWS"] = Windows;
			Start.EnvironmentVariables["STUB_NVDA"] = Nvda;
			using(var Client = Process.Start(Start)) {
				// End of input stands for the user's Enter.
				Client.StandardInput.Close();
				// Splitting on newline with empty entries removed drops the trailing empty piece
				// after the last line.
				var Lines = Client.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
				Client.WaitForExit();
				Assert.Equal(0, Client.ExitCode);
				return Lines;
			}
		}

		static string[] Spoken(string Engine, params string[] Lines) {
			return Lines.Select(Line => Engine + ": " + Line).ToArray();
		}

		[Fact]
		public void OutputInterruptsThenQueuesOnTheSystemVoice() {
			// Expected order: the first argument interrupts ("stop"), then Hello and world, then
			// the stop that follows Enter.
			Assert.Equal(Spoken("SAPI", "stop", "Hello", "world", "stop"), Run("", "", "Hello", "world"));
		}

		[Fact]
		public void StopSpeakingSilencesTheRunningReader() {
			// With no arguments, only the stop after Enter is expected.
			Assert.Equal(Spoken("NVDA", "stop"), Run("", "1"));
		}

		[Theory]
		[InlineData("JFWUI2/JAWS;GWMExternalControl/External Control", "1", "JAWS")]
		[InlineData("JFWUI2/JAWS Home Use", "", "JAWS")]
		[InlineData("GWMExternalControl/External Control", "1", "NVDA")]
		[InlineData("GWMExternalControl/External Control", "", "Window-Eyes")]
		public void FirstRunningReaderSpeaksAndQueues(string Windows, string Nvda, string Engine) {
			Assert.Equal(Spoken(Engine, "stop", "Hello", "world", "stop"), Run(Windows, Nvda, "Hello", "world"));
		}
	}
}
