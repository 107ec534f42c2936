// Stand-in for UnityEngine's WWW: a real HTTP GET that a coroutine can yield on, and URL escaping.
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	// The coroutine runner waits on a yielded instruction while keepWaiting is true.
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();
		internal static readonly System.Collections.Generic.List<Task> inFlight = new System.Collections.Generic.List<Task>();
		readonly Task<string> request;

		public WWW(string url)
		{
			request = Get(url);
			inFlight.Add(request);
		}

		// Resolves to the error text, or null when the server answered with success.
		static async Task<string> Get(string url)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
					return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (HttpRequestException e)
			{
				return e.Message;
			}
			catch (TaskCanceledException e)
			{
				return e.Message;
			}
		}

		public override bool keepWaiting
		{
			get { return !request.IsCompleted; }
		}

		public string error
		{
			get { return request.IsCompleted ? request.Result : null; }
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
