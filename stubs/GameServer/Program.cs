// Stand-in for the game's server: listens on 127.0.0.1 at the given port and answers the notice
// request (command 26) with the notices of a JSON file ({"notices":[{"title","content"}]}).
// Protocol of SocketConnection: one line a message, fields separated by '|'; a request is
// "cmd|data", a reply "cmd|data|status|message|json" with status 0 for success and 1 for failure.
// Usage: dotnet run --project stubs/GameServer -- PORT NOTICES.json
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer {
	const int NoticeCommand = 26;

	TcpListener listener;
	string notices;

	public void Start(int port, string file) {
		// Read once and sent compact, so the JSON fits on one line.
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			notices = JsonSerializer.Serialize(doc.RootElement);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(Accept) { IsBackground = true }.Start();
	}

	public void Stop() {
		listener.Stop();
	}

	void Accept() {
		try {
			while (true) {
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		} catch (SocketException) {
		} catch (ObjectDisposedException) {
		}
	}

	void Serve(TcpClient client) {
		using (client) {
			try {
				StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
				StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
				string line;
				while ((line = reader.ReadLine()) != null)
					writer.Write(Answer(line) + "\n");
			} catch (IOException) {
			}
		}
	}

	string Answer(string line) {
		string[] fields = line.Split('|', 2);
		string data = fields.Length > 1 ? fields[1] : "";
		if (fields[0] == NoticeCommand.ToString())
			return fields[0] + "|" + data + "|0|ok|" + notices;
		return fields[0] + "|" + data + "|1|unknown command|{}";
	}
}

public static class Program {
	public static int Main(string[] args) {
		int port;
		if (args.Length != 2 || !int.TryParse(args[0], out port)) {
			Console.Error.WriteLine("usage: GameServer PORT NOTICES.json");
			return 2;
		}
		new GameServer().Start(port, args[1]);
		Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
