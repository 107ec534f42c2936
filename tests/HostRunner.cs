using System.Diagnostics;
using System.IO;
using Xunit;

// Starts the built host as its own process (a fresh game), feeds it commands and returns what it printed.
static class HostRunner
{
	public static string Play(string commands)
	{
		var bin = new DirectoryInfo(System.AppContext.BaseDirectory);
		string config = bin.Parent.Name, framework = bin.Name;
		string root = bin.Parent.Parent.Parent.Parent.FullName;
		var info = new ProcessStartInfo("dotnet", Path.Combine(root, "host", "bin", config, framework, "Host.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		using var process = Process.Start(info);
		var output = process.StandardOutput.ReadToEndAsync();
		process.StandardInput.Write(commands + "\n");
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(120000), "the host did not end");
		string text = output.Result;
		Assert.DoesNotContain("EXCEPTION", text);
		return text;
	}
}
