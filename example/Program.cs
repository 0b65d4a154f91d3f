using System;
using System.Linq;
using Delight.Speech;

namespace Delight.Speech.Example {
	/// <summary>
	/// A client's part: speaks the first argument, queues the rest, and stops speech at Enter.
	/// </summary>
	internal class Program {
		static void Main(string[] Args) {
			IDelightSpeech Speech = new DelightSpeech();
			if(Args.Length > 0) Speech.Output(Args[0]);
			foreach(var Text in Args.Skip(1)) {
				Speech.Output(Text, false);
			}
			Console.ReadLine();
			Speech.StopSpeaking();
		}
	}
}
