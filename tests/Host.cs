using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

static class Host
{
    /// <summary>Plays the game in the example host; what each command printed, in order.</summary>
    public static string[] Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using Process host = Process.Start(start);
        host.StandardInput.Write(string.Join("\n", commands) + "\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return Regex.Split(output, "^> .*\n", RegexOptions.Multiline).Skip(1).ToArray();
    }

    /// <summary>Whether the parts stand in the text in this order.</summary>
    public static bool InOrder(string text, params string[] parts)
    {
        int at = 0;
        return parts.All(part => (at = text.IndexOf(part, at, StringComparison.Ordinal)) >= 0);
    }
}
