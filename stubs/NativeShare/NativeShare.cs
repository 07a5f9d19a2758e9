// Stand-in for the NativeShare plugin (the device's share sheet; not available here). Records what was shared.
using System.Collections.Generic;

public class NativeShare
{
    /// <summary>Every Share() call, in order.</summary>
    public static readonly List<NativeShare> Shared = new List<NativeShare>();
    public readonly List<string> Files = new List<string>();
    public string Text;

    public NativeShare AddFile(string filePath) { Files.Add(filePath); return this; }
    public NativeShare SetText(string text) { Text = text; return this; }
    public void Share() { Shared.Add(this); }
}
