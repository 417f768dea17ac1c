// Stand-in for ClipboardHelper, the third-party helper script through which the game puts text on
// the device's clipboard. There is no device clipboard here: the text is kept in memory.
public static class ClipboardHelper
{
	public static string clipBoard { get; set; }
}
