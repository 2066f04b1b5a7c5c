// Stand-in for Prime31's Etcetera plug-in: the phone's web view writes the address that it opens.
using System;

public static class EtceteraAndroid
{
	public static void showWebView(string url)
	{
		Console.WriteLine("  web view: " + url);
	}
}
