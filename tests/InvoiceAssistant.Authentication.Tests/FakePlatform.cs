// A tiny HTTP server on this machine's loopback that answers as an invoice platform would; each test
// gives the answers. It keeps every request (path with query, body, cookies) for the test to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class FakePlatform : IDisposable
{
    public class Request
    {
        public string Method, Path, Body, Cookies;
        public WebHeaderCollection Headers;
    }

    private readonly HttpListener listener = new HttpListener();
    private readonly Func<Request, HttpListenerResponse, string> answer;
    public readonly List<Request> Requests = new List<Request>();
    public readonly string Address;

    /// <param name="answer">writes status and headers if needed, returns the body (UTF-8)</param>
    public FakePlatform(Func<Request, HttpListenerResponse, string> answer)
    {
        this.answer = answer;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Address = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Address);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch { return; }
            Request request = new Request
            {
                Method = context.Request.HttpMethod,
                Path = context.Request.Url.PathAndQuery,
                Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd(),
                Cookies = context.Request.Headers["Cookie"] ?? "",
                Headers = new WebHeaderCollection { context.Request.Headers },
            };
            lock (Requests) Requests.Add(request);
            byte[] body;
            try { body = Encoding.UTF8.GetBytes(answer(request, context.Response) ?? ""); }
            catch (Exception e) { context.Response.StatusCode = 500; body = Encoding.UTF8.GetBytes(e.Message); }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
