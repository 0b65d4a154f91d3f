using System;

// Stand-in for Window-Eyes's GWSpeak interop assembly: reports what Window-Eyes was told on standard output.
namespace GWSPEAKLib {
	public interface Speak {
		void SpeakString(string Text);
		void Silence();
	}

	public class SpeakClass : Speak {
		public void SpeakString(string Text) {
			Console.WriteLine("Window-Eyes: " + Text);
		}

		public void Silence() {
			Console.WriteLine("Window-Eyes: stop");
		}
	}
}
