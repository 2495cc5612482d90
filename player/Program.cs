using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs frames in real time (about 30 a second) until Application.Quit
/// or the end of input, and carries out one command from standard input after each frame.
/// </summary>
public static class Program
{
	public static void Main()
	{
		ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
		bool inputEnded = false;
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) commands.Enqueue(line);
			inputEnded = true;
		}) { IsBackground = true }.Start();

		Scene scene = Scene.Build();
		Stopwatch clock = Stopwatch.StartNew();
		double waitUntil = 0, last = 0;
		while (!FrameLoop.quit) {
			double now = clock.Elapsed.TotalSeconds;
			FrameLoop.Step((float)(now - last));
			last = now;
			string command;
			if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryDequeue(out command)) {
				string[] words = command.Trim().Split(' ');
				try {
					if (words[0] == "wait") waitUntil = clock.Elapsed.TotalSeconds + double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
					else scene.Execute(command);
				} catch (Exception e) {
					Console.Error.WriteLine(e.Message);
				}
			} else if (inputEnded && commands.IsEmpty && clock.Elapsed.TotalSeconds >= waitUntil) {
				break;
			}
			Thread.Sleep(Math.Max(0, (int)(1000 / 30.0 - (clock.Elapsed.TotalSeconds - now) * 1000)));
		}
	}
}
