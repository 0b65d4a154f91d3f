/*
 * Declares, under a fixed COM GUID, the two calls for speaking text and silencing speech.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Speech.Synthesis;

namespace Delight.Speech {
	[Guid("309109EB-2503-45D9-9A25-333F2C996842")]

	public interface IDelightSpeech {
		void Output(string Text, bool Interrupt = true);
		void StopSpeaking();
	}
}
