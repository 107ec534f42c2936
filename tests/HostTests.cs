/*
 * Runs the host for ten scripted seconds and checks its log.
 */
using Xunit;

public class HostTests
{
	[Fact]
	public void SceneLoadsAndRunsTenSecondsWithoutException()
	{
		var output = HostRunner.Play("wait 10");
		Assert.Contains("scene loaded", output);
		Assert.Contains("10.00 end, 0 exceptions", output);
	}
}
