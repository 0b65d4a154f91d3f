/*
 * Sends text to whichever screen reader is detected, and falls back to System.Speech synthesis
 * when none is found. DelightSpeech checks JAWS, then NVDA, then Window-Eyes, and uses the first
 * one that reports running, so that order decides which reader speaks when several run at once.
 * Detection runs again on every call, so a reader started or closed between calls is picked up.
 * Each backend is a static class, so all DelightSpeech instances share its client object or native
 * entry points.
 */
using System;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;

namespace Delight.Speech {
	[ClassInterface(ClassInterfaceType.None), Guid("EA4E7E65-2ACF-4905-A306-967B425313EA"), ComSourceInterfaces(typeof(IDelightSpeech))]
	public class DelightSpeech : IDelightSpeech {
		/// <summary>
		/// Interrupt is handed to the chosen backend unchanged, and each backend decides how to cut
		/// off speech already in progress.
		/// </summary>
		public void Output(string Text, bool Interrupt = true) {
			if(JAWS.IsRunning()) {
				JAWS.Speak(Text, Interrupt);
			} else if(NVDA.IsRunning()) {
				NVDA.Speak(Text, Interrupt);
			} else if(WindowEyes.IsRunning()) {
				WindowEyes.Speak(Text, Interrupt);
			} else {
				SAPI.Speak(Text, Interrupt);
			}
		}

		/// <summary>
		/// Uses the same detection order as Output, so it silences the backend Output would pick at
		/// that moment.
		/// </summary>
		public void StopSpeaking() {
			if(JAWS.IsRunning()) {
				JAWS.StopSpeaking();
			} else if(NVDA.IsRunning()) {
				NVDA.StopSpeaking();
			} else if(WindowEyes.IsRunning()) {
				WindowEyes.StopSpeaking();
			} else {
				SAPI.StopSpeaking();
			}
		}
	}

	internal class JAWS {
		[DllImport("user32.dll", SetLastError=true)]
		static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		/// <summary>
		/// One COM object shared by every JAWS call.
		/// </summary>
		static FSAPILib.JawsApi jaws = new FSAPILib.JawsApiClass();

		public static bool IsRunning() {
			// Looks for the JFWUI2 window class under two titles, and tries the second title only
			// when the first finds no window.
			var hWnd = FindWindow("JFWUI2", "JAWS");
			if(hWnd != IntPtr.Zero) {
				return true;
			} else {
				if(hWnd == IntPtr.Zero) {
					hWnd = FindWindow("JFWUI2", "JAWS Home Use");
					if(hWnd != IntPtr.Zero) {
						return true;
					} else {
						if(hWnd == IntPtr.Zero) {
							return false;
						}
					}
				}
			}
			return false;
		}

		public static void Speak(string Text, bool Interrupt = true) {
			jaws.SayString(Text, Interrupt);
		}

		public static void StopSpeaking() {
			jaws.StopSpeech();
		}

		public static void Disable() {
			jaws.Disable();
		}

		public static void Enable() {
			jaws.Enable(true);
		}
	};

	internal class NVDA {
		// For 32-bit applications - requires ScreenReaderLibs/nvdaControllerClient32.dll
		[DllImport("ScreenReaderLibs\\nvdaControllerClient32.dll", EntryPoint = "nvdaController_testIfRunning")]
		static extern uint nvdaController32_testIfRunning();
		[DllImport("ScreenReaderLibs\\nvdaControllerClient64.dll", EntryPoint = "nvdaController_testIfRunning")]
		static extern uint nvdaController64_testIfRunning();

		[DllImport("ScreenReaderLibs\\nvdaControllerClient32.dll", EntryPoint = "nvdaController_speakText", CharSet = CharSet.Auto)]
		static extern uint nvdaController32_speakText(string Text);
		[DllImport("ScreenReaderLibs\\nvdaControllerClient64.dll", EntryPoint = "nvdaController_speakText", CharSet = CharSet.Auto)]
		static extern uint nvdaController64_speakText(string Text);

		[DllImport("ScreenReaderLibs\\nvdaControllerClient32.dll", EntryPoint = "nvdaController_cancelSpeech")]
		static extern uint nvdaController32_cancelSpeech();
		[DllImport("ScreenReaderLibs\\nvdaControllerClient64.dll", EntryPoint = "nvdaController_cancelSpeech")]
		static extern uint nvdaController64_cancelSpeech();

		/// <summary>
		/// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one. Any other size throws, and
		/// so do IsRunning, Speak and StopSpeaking, because they all call this first.
		/// </summary>
		public static bool Is64Bit() {
			if(System.IntPtr.Size == 8) {
				return true;
			} else if(System.IntPtr.Size == 4) {
				return false;
			} else {
				throw new Exception("The system is not supported");
			}
		}
		/// <summary>
		/// A return of 0 counts as running, and any other code counts as not running.
		/// </summary>
		public static bool IsRunning() {
			if(Is64Bit()) {
				// Test whether a screen reader is running
				return (nvdaController64_testIfRunning() == 0);
			} else {
				return (nvdaController32_testIfRunning() == 0);
			}
		}
		/// <summary>
		/// speakText takes no interrupt flag, so interruption is done by cancelling speech first.
		/// </summary>
		public static void Speak(string Text, bool Interrupt = true) {
			if(Is64Bit()) {
				// Silence the last speech, say our text
				if(Interrupt) StopSpeaking();
				nvdaController64_speakText(Text);
			} else {
				// Silence the last speech, say our text
				if(Interrupt) StopSpeaking();
				nvdaController32_speakText(Text);
			}
		}

		public static void StopSpeaking() {
			if(Is64Bit()) {
				// Silence the last speech
				nvdaController64_cancelSpeech();
			} else {
				nvdaController32_cancelSpeech();
			}
		}
	};

	internal class SAPI {
		/// <summary>
		/// One synthesizer serves all calls, so SpeakAsyncCancelAll in StopSpeaking also drops text
		/// queued by earlier Speak calls.
		/// </summary>
		private static SpeechSynthesizer SAPI5 = new SpeechSynthesizer();
		public static void Speak(string Text, bool Interrupt = true) {
			if(Interrupt) {
				StopSpeaking();
				SAPI5.SpeakAsync(Text);
			} else {
				// SpeakAsync returns at once and queues Text behind any prompt still speaking.
				SAPI5.SpeakAsync(Text);
			}
		}

		public static void StopSpeaking() {
			SAPI5.SpeakAsyncCancelAll();
		}

		/// <summary>
		/// Always true, because no detection is done for SAPI.
		/// </summary>
		public static bool IsRunning() {
			return true;
		}
	}

	internal class WindowEyes {
		private static GWSPEAKLib.Speak GW = new GWSPEAKLib.SpeakClass();

		[DllImport("user32.dll", SetLastError=true)]
		static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		public static bool IsRunning() {
			// Window-Eyes counts as running only while a window with this class and title exists.
			var hWnd = FindWindow("GWMExternalControl", "External Control");
			if(hWnd != IntPtr.Zero) {
				return true;
			} else {
				if(hWnd == IntPtr.Zero) {
					return false;
				}
			}
			return false;
		}
		public static void Speak(string Text, bool Interrupt = true) {
			if(Interrupt) {
				GW.Silence();
				GW.SpeakString(Text);
			} else {
				GW.SpeakString(Text);
			}
		}

		public static void StopSpeaking() {
			GW.Silence();
		}
	}
}
