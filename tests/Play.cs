using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as its start command does: a fresh data folder, the host example's scenes, and the
// server stand-in (in this process) reached through http_proxy.
static class Play
{
	static readonly string proxy;

	static Play() { proxy = StartServer(); }

	static string StartServer()
	{
		TcpListener probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string url = "http://127.0.0.1:" + port;
		Environment.SetEnvironmentVariable("http_proxy", url);
		Environment.SetEnvironmentVariable("no_proxy", "");
		MethodInfo main = Assembly.Load("Server").EntryPoint;
		new Thread(() => main.Invoke(null, new object[] { new[] { "--urls", url, "--Logging:LogLevel:Default=Warning" } })) { IsBackground = true }.Start();
		for (int i = 0; i < 100; i++)
		{
			try { using (new TcpClient("127.0.0.1", port)) return url; }
			catch (SocketException) { Thread.Sleep(100); }
		}
		throw new Exception("server stand-in did not start");
	}

	public static string Start(string data = null)
	{
		data = data ?? Path.Combine(Path.GetTempPath(), "mm-test-" + Guid.NewGuid().ToString("N"));
		Host.Start(data);
		return data;
	}

	// Loads a scene that build makes, as a scene file's loader does: fields first, Awake after.
	public static void Scene(Action build)
	{
		string name = "test_" + Guid.NewGuid().ToString("N");
		Engine.RegisterScene(name, build);
		Engine.LoadScene(name);
	}

	// Runs typed commands; returns what the last one printed.
	public static string Do(params string[] lines)
	{
		string result = string.Empty;
		foreach (string line in lines) result = Host.Execute(line);
		return result;
	}

	// The message of the alert shown, and of the toast shown, as one line.
	public static string Alert() { return Get<JpopupAlert>("JpopupAlert").text_msg.text.Replace("\n", ""); }

	public static string Toast()
	{
		GameObject toast = JUI.instance.exist_Toast;
		return toast == null ? null : toast.GetComponent<JToast>().text_msg.text.Replace("\n", "");
	}

	// A form posted to the server stand-in through the code's own URL; its reply.
	public static string Post(string url, params string[] fields)
	{
		WWWForm form = new WWWForm();
		for (int i = 0; i < fields.Length; i += 2) form.AddField(fields[i], fields[i + 1]);
		return new WWW(url, form).text;
	}

	public static User User { get { return GameObject.Find("0_user").GetComponent<User>(); } }

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

	public static bool Shown(string name) { return Host.Find(name) != null; }

	static byte[] photoBytes;

	// A real photo and its thumbnail as JSave writes them, n seconds old.
	public static string Photo(string folder, string name, int ageSeconds)
	{
		Directory.CreateDirectory(folder);
		string jpg = Path.Combine(folder, name + ".jpg");
		byte[] bytes = photoBytes ?? (photoBytes = new JPGEncoder(new Texture2D(480, 512), 70).GetBytes());
		File.WriteAllBytes(jpg, bytes);
		File.WriteAllBytes(Path.Combine(folder, name), bytes);
		File.SetLastWriteTimeUtc(jpg, DateTime.UtcNow.AddSeconds(-ageSeconds));
		return jpg;
	}
}
