// Stand-in for the maker's licence server (authenticationService.asmx), which can't be had here.
// It listens on this machine at the address the licensing library's AuthenticationServerURL
// setting names, reads each authentication request and always refuses it: it never signs a key.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace TorraTia.LicenseServer
{
	public class AuthenticationService : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();
		private Thread thread;

		public AuthenticationService(string url)
		{
			Uri uri = new Uri(url);
			listener.Prefixes.Add(uri.Scheme + "://" + uri.Host + ":" + uri.Port + "/");
		}

		/// <summary>Number of requests answered.</summary>
		public int Requests { get; private set; }

		public void Start()
		{
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				using (StreamReader reader = new StreamReader(context.Request.InputStream))
					reader.ReadToEnd();
				byte[] answer = Encoding.UTF8.GetBytes("<AuthenticationResult Status=\"NotAuthenticated\" Signature=\"\" />");
				context.Response.ContentType = "text/xml";
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
				Requests++;
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
