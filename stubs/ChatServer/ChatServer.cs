/*
 * A small working replacement for two outside servers that can't be had here: the stand's chat
 * service that PeldeVel_GUI_Controller calls at chatBaseURL, and the music host that
 * OBREVIO_StreamBackgroundMusicFromWWW streams from. It listens on 127.0.0.1 at the given port;
 * under /unitychat/ it serves the seven chat pages with state in memory, and any other path is
 * served as a file from the given folder. It prints each request.
 *
 * Usage: dotnet run --project stubs/ChatServer -- PORT FOLDER
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace ChatServer {

	public class Server {
		class User {
			public string id, name;
			public bool loggedIn = true;
		}

		class Stand {
			public readonly List<User> users = new List<User>();
			public readonly List<string> messages = new List<string>();
			public readonly List<string> documentRequests = new List<string>();
			public readonly List<NameValueCollection> meetingRequests = new List<NameValueCollection>();
		}

		readonly HttpListener listener = new HttpListener();
		readonly string folder;
		readonly Dictionary<string, Stand> stands = new Dictionary<string, Stand>();
		int lastUserId;

		/// <summary>The server's base address, such as http://127.0.0.1:8080/.</summary>
		public readonly string Url;

		/// <summary>Each request served, as "METHOD /path?query" and the posted form.</summary>
		public readonly List<string> Requests = new List<string>();

		Server(int port, string folder) {
			this.folder = folder;
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
		}

		/// <summary>Starts serving at the port, or at a free loopback port when it is 0.</summary>
		public static Server Start(int port, string folder) {
			if (port == 0) {
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Server server = new Server(port, folder);
			server.listener.Start();
			server.Accept();
			return server;
		}

		public void Stop() { listener.Close(); }

		void Accept() {
			listener.BeginGetContext(result => {
				HttpListenerContext context;
				try {
					context = listener.EndGetContext(result);
				} catch (Exception) {
					return;
				}
				Accept();
				Serve(context);
			}, null);
		}

		void Serve(HttpListenerContext context) {
			HttpListenerRequest request = context.Request;
			string line = request.HttpMethod + " " + request.Url.PathAndQuery;
			NameValueCollection form = request.QueryString;
			if (request.HasEntityBody) {
				using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding)) {
					string posted = reader.ReadToEnd();
					line += " " + posted;
					form = HttpUtility.ParseQueryString(posted);
				}
			}
			Console.WriteLine(line);
			int status = 200;
			byte[] body;
			lock (stands) {
				Requests.Add(line);
				string path = request.Url.AbsolutePath;
				if (path.StartsWith("/unitychat/")) {
					string answer = Chat(path.Substring("/unitychat/".Length), form);
					if (answer == null) status = 404;
					body = Encoding.UTF8.GetBytes(answer ?? "Not found");
				} else {
					string file = Path.Combine(folder, Uri.UnescapeDataString(path.TrimStart('/')));
					bool found = !path.Contains("..") && File.Exists(file);
					if (!found) status = 404;
					body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("Not found");
				}
			}
			context.Response.StatusCode = status;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		// The answer of a chat page, or null for an unknown page.
		string Chat(string page, NameValueCollection form) {
			Stand stand = StandOf(form["StandID"]);
			User user = stand.users.FirstOrDefault(u => u.id == form["ChatUserID"] && u.loggedIn);
			switch (page) {
			case "GetNewUser.aspx":
				lastUserId++;
				user = new User { id = lastUserId.ToString(), name = "Visitor" + lastUserId };
				stand.users.Add(user);
				return user.id + "," + user.name;
			case "GetLoggedInUsers.aspx":
				return string.Join("\n", stand.users.Where(u => u.loggedIn).Select(u => u.name));
			case "GetMessages.aspx":
				return string.Join("\n", stand.messages);
			case "SendMessage.aspx":
				if (user != null) stand.messages.Add(user.name + ": " + form["message"]);
				return string.Empty;
			case "DocumentRequest.aspx":
				stand.documentRequests.Add(form["email"]);
				return "Document request " + stand.documentRequests.Count + " for " + form["email"] + " recorded";
			case "SendMeetingRequest.aspx":
				stand.meetingRequests.Add(form);
				return string.Empty;
			case "LogOutUser.aspx":
				if (user != null) user.loggedIn = false;
				return string.Empty;
			}
			return null;
		}

		Stand StandOf(string id) {
			Stand stand;
			if (!stands.TryGetValue(id ?? string.Empty, out stand)) stands[id ?? string.Empty] = stand = new Stand();
			return stand;
		}

		static void Main(string[] args) {
			if (args.Length != 2) {
				Console.Error.WriteLine("usage: ChatServer PORT FOLDER");
				Environment.Exit(2);
			}
			Server server = Start(int.Parse(args[0]), args[1]);
			Console.WriteLine("Serving " + server.Url + "unitychat/ and the files of " + Path.GetFullPath(args[1]) + "; Ctrl+C ends.");
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
	}
}
