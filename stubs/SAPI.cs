using System;

// Stand-in for System.Speech, which Mono lacks: reports what the system voice was told on standard output.
namespace System.Speech.Synthesis {
	public class SpeechSynthesizer {
		public void SpeakAsync(string Text) {
			Console.WriteLine("SAPI: " + Text);
		}

		public void SpeakAsyncCancelAll() {
			Console.WriteLine("SAPI: stop");
		}
	}
}
