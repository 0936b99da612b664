// Stand-in for the game's gallery server (getaccount.php, getid.php, upload.php): an HTTP server on this machine that the example reaches through a proxy setting; uploads are stored in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public class GalleryServer
{
	private static readonly string[] UploadFields = { "app", "functionName", "uid", "itemid", "userfile" };

	private readonly string m_sFolder;
	private HttpListener m_listener;
	private int m_nLastId;

	public int Port { get; private set; }

	public GalleryServer(string storageFolder)
	{
		m_sFolder = storageFolder;
	}

	private string IdFile
	{
		get { return Path.Combine(m_sFolder, "lastid.txt"); }
	}

	public void Start()
	{
		Directory.CreateDirectory(m_sFolder);
		m_nLastId = File.Exists(IdFile) ? int.Parse(File.ReadAllText(IdFile)) : 0;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		m_listener = new HttpListener();
		m_listener.Prefixes.Add("http://+:" + Port + "/");
		m_listener.Start();
		new Thread(Serve) { IsBackground = true, Name = "GalleryServer" }.Start();
	}

	private void Serve()
	{
		HttpListener listener = m_listener;
		while (true)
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
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("[gallery] request failed: " + e.Message);
				context.Response.Abort();
			}
		}
	}

	private void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		IPAddress remote = request.RemoteEndPoint.Address;
		string path = request.Url.AbsolutePath;
		string page = path.Substring(path.LastIndexOf('/') + 1);
		if (!IPAddress.IsLoopback(remote.IsIPv4MappedToIPv6 ? remote.MapToIPv4() : remote))
		{
			Reply(context.Response, 403, "loopback only");
		}
		else if (page == "getaccount.php" || page == "getid.php")
		{
			m_nLastId++;
			File.WriteAllText(IdFile, m_nLastId.ToString());
			Console.WriteLine("[gallery] " + page + " -> " + m_nLastId);
			Reply(context.Response, 200, "{\"id\":\"" + m_nLastId + "\"}");
		}
		else if (page == "upload.php" && request.HttpMethod == "POST")
		{
			Upload(context);
		}
		else
		{
			Reply(context.Response, 404, "not found");
		}
	}

	private void Upload(HttpListenerContext context)
	{
		Dictionary<string, byte[]> fields = ReadForm(context.Request);
		string missing = Array.Find(UploadFields, f => !fields.ContainsKey(f) || fields[f].Length == 0);
		if (missing != null)
		{
			Console.WriteLine("[gallery] upload refused, no " + missing);
			Reply(context.Response, 400, "missing field " + missing);
			return;
		}
		string name = Clean(fields["uid"]) + "_" + Clean(fields["itemid"]) + ".jpg";
		File.WriteAllBytes(Path.Combine(m_sFolder, name), fields["userfile"]);
		Console.WriteLine("[gallery] stored " + name + " (" + fields["userfile"].Length + " bytes) for " + Encoding.UTF8.GetString(fields["app"]));
		Reply(context.Response, 200, "{\"status\":\"ok\"}");
	}

	private static string Clean(byte[] value)
	{
		return Regex.Replace(Encoding.UTF8.GetString(value), "[^A-Za-z0-9-]", "_");
	}

	private static Dictionary<string, byte[]> ReadForm(HttpListenerRequest request)
	{
		Dictionary<string, byte[]> fields = new Dictionary<string, byte[]>();
		Match boundary = Regex.Match(request.ContentType ?? string.Empty, "boundary=\"?([^\";]+)\"?");
		if (!boundary.Success)
		{
			return fields;
		}
		MemoryStream body = new MemoryStream();
		request.InputStream.CopyTo(body);
		byte[] data = body.ToArray();
		byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary.Groups[1].Value);
		byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
		int first = IndexOf(data, delimiter[2..], 0);
		int at = first < 0 ? -1 : first + delimiter.Length - 2;
		while (at >= 0 && at + 2 <= data.Length && data[at] == '\r')
		{
			int start = at + 2;
			int next = IndexOf(data, delimiter, start);
			int split = IndexOf(data, headerEnd, start);
			if (next < 0 || split < 0 || split > next)
			{
				break;
			}
			Match name = Regex.Match(Encoding.UTF8.GetString(data, start, split - start), "\\bname=\"?([^\";\r\n]*)\"?");
			if (name.Success)
			{
				fields[name.Groups[1].Value] = data[(split + headerEnd.Length)..next];
			}
			at = next + delimiter.Length;
		}
		return fields;
	}

	private static int IndexOf(byte[] data, byte[] pattern, int from)
	{
		int i = data.AsSpan(from).IndexOf(pattern);
		return i < 0 ? -1 : from + i;
	}

	private static void Reply(HttpListenerResponse response, int status, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		response.StatusCode = status;
		response.ContentType = status == 200 ? "application/json" : "text/plain";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
		response.Close();
	}
}
