// A plain stand-in for the EasySDK share SDK: it prints what would be shared.
using System;

public static class EasySDK
{
	public static void CallShare(string text) { Console.WriteLine("share: " + text); }
}
