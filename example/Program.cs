// The example: plays Unity's part for the scripts, one command a line from standard input, and prints a
// status line after each.
using System;
using System.Globalization;

Scene scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string command = words.Length > 0 ? words[0] : "";
	float[] numbers = new float[words.Length - 1];
	bool numeric = true;
	for (int i = 1; i < words.Length; i++) {
		numeric &= float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]);
	}
	if (command == "wait" && numbers.Length == 1 && numeric) {
		scene.Wait(numbers[0]);
	}
	else if (command == "press" && numbers.Length == 2 && numeric) {
		scene.Press(numbers[0], numbers[1]);
	}
	else if (command == "move" && numbers.Length == 2 && numeric) {
		scene.Move(numbers[0], numbers[1]);
	}
	else if (command == "release" && words.Length == 1) {
		scene.Release();
	}
	else if (command == "look" && words.Length == 1) {
		foreach (string seen in scene.Look()) {
			Console.WriteLine(seen);
		}
	}
	else if (!(command == "click" && words.Length == 2 && scene.Click(words[1]))) {
		Console.WriteLine("usage: wait S | press X Y | move X Y | release | click pause|continue|restart|music-off|music-on|share|start | look");
		continue;
	}
	Console.WriteLine(scene.Status());
}
