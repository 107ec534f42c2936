// Stand-in for the survey server that FeedbackHandler's GET reaches: listens on 127.0.0.1 and prints the fields it received.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

public static class SurveyServer
{
	// Starts listening on a free loopback port and returns the survey page's address there.
	public static string Start()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		listener.BeginGetContext(Answer, listener);
		return "http://127.0.0.1:" + port + "/pages/survey.php";
	}

	static void Answer(IAsyncResult result)
	{
		var listener = (HttpListener)result.AsyncState;
		var context = listener.EndGetContext(result);
		listener.BeginGetContext(Answer, listener);
		var query = context.Request.QueryString;
		var line = new StringBuilder("survey server received");
		foreach (string key in query.AllKeys)
			if (!string.IsNullOrEmpty(key)) line.Append(" " + key + "=" + query[key]);
		Player.Print(line.ToString());
		var body = Encoding.UTF8.GetBytes("ok");
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
