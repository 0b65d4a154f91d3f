using System;

// Stand-in for JAWS's COM API interop assembly: reports what JAWS was told on standard output.
namespace FSAPILib {
	public interface JawsApi {
		void SayString(string Text, bool Interrupt);
		void StopSpeech();
		void Disable();
		void Enable(bool Enabled);
	}

	public class JawsApiClass : JawsApi {
		private bool Muted;

		public void SayString(string Text, bool Interrupt) {
			if(Interrupt) StopSpeech();
			Report(Text);
		}

		public void StopSpeech() {
			Report("stop");
		}

		public void Disable() {
			Muted = true;
		}

		public void Enable(bool Enabled) {
			Muted = false;
		}

		private void Report(string Line) {
			if(!Muted) Console.WriteLine("JAWS: " + Line);
		}
	}
}
