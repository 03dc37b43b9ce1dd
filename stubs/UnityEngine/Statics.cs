// Stand-ins for Unity's Application, Debug, PlayerPrefs, Random, Mathf and Physics: only what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// Follows the current folder, unlike Unity, whose path comes from the project or build
		/// location.
		/// </summary>
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	// Kept in a file in the current folder, so that values outlive the program.
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, int> Load() {
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(FileName)) {
				foreach (string line in File.ReadAllLines(FileName)) {
					int eq = line.IndexOf('=');
					values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			}
			return values;
		}

		public static int GetInt(string key) {
			return Load().TryGetValue(key, out int value) ? value : 0;
		}

		/// <summary>
		/// Rewrites the whole file on each call, whereas Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			Dictionary<string, int> values = Load();
			values[key] = value;
			File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max) { return generator.Next(min, max); }

		// Both bounds are in.
		public static float Range(float min, float max) { return min + (max - min) * generator.Next((1 << 24) + 1) / (1 << 24); }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
	}
}
