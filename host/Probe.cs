// Answers MainMenuManager.HasConnection()'s probe on this machine: a listener on 127.0.0.1 set as the web proxy, so nothing leaves the machine.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Probe
{
	static TcpListener listener;

	public static int Port { get; private set; }

	public static void Start()
	{
		// The listener and thread are made only on the first call; every call points the default
		// proxy at them again.
		if (listener == null)
		{
			// Port 0 asks the OS for a free loopback port, which is read back into Port.
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Serve) { IsBackground = true }.Start();
		}
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Port);
	}

	static void Serve()
	{
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			// Each client is answered on a pool thread, so accepting goes on meanwhile.
			ThreadPool.QueueUserWorkItem(_ => Answer(client));
		}
	}

	static void Answer(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				string request = "";
				byte[] buffer = new byte[4096];
				// Reads until the blank line that ends the headers, then sends the same 200 "ok"
				// whatever was asked. If the client closes before that, it gets no reply.
				while (!request.Contains("\r\n\r\n"))
				{
					int n = stream.Read(buffer, 0, buffer.Length);
					if (n <= 0) return;
					request += Encoding.ASCII.GetString(buffer, 0, n);
				}
				byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
				stream.Write(answer, 0, answer.Length);
			}
			catch (System.IO.IOException)
			{
			}
		}
	}
}
