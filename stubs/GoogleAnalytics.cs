// Analytics service stand-in: a screen view is printed, not sent.
public class GoogleAnalytics {

	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title) {
		System.Console.WriteLine("screen: " + title);
	}
}
