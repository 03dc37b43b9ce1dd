// Stand-in for the share SDK, which cannot be had here: CallShare sends nothing anywhere and prints the text.
public class EasySDK {
	public static void CallShare(string text) {
		System.Console.WriteLine("share: " + text);
	}
}
