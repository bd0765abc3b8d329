// A new phone for each test: the scene that example/ builds, its own PlayerPrefs, and the skin
// server replacement started once on a free loopback port with http_proxy pointing at it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Phone {

	protected const string app = "http://themeshop.example/kakaocontent/app/";
	protected readonly StringWriter output = new StringWriter();
	static readonly HttpClient client;

	static Phone() {
		// Port 0 makes the system pick a free port. The listener is stopped again so the server
		// can bind it.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		// This is set before any HttpClient exists, because the default proxy is read from the
		// environment once, on first use.
		Environment.SetEnvironmentVariable("http_proxy", url);
		// The server runs in this process on a background thread, so it ends with the test run.
		new Thread(() => Assembly.Load("SkinServer").EntryPoint.Invoke(null, new object[] { new[] { "--urls", url } })) { IsBackground = true }.Start();
		client = new HttpClient();
		// The test polls through the proxy up to 100 times, 100 ms apart (about 10 s), until the
		// server answers.
		for (int i = 0; i < 100 && !client.GetAsync(app + "sort-date.php").ContinueWith(t => t.IsCompletedSuccessfully).Result; i++)
			Thread.Sleep(100);
	}

	public Phone() {
		Console.SetOut(output);
		// A fresh temp file gives each test empty favourites and downloads.
		PlayerPrefs.Open(Path.GetTempFileName());
		Host.Start();
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands)
			Host.Do(command);
	}

	protected static string Get(string url) {
		return client.GetStringAsync(app + url).Result;
	}

	protected static string[] Skin(string id) {
		// The answer starts with |, so index 0 is empty and catalogue field n sits at n + 1.
		return Get("search2.php?key=" + id).Split('|');
	}

	// The ids of the skins in a list the server sends.
	protected static string[] Ids(string list) {
		string[] fields = Get(list).Split('|');
		// Each record adds an empty field plus its 9, and one empty field trails the answer. Two
		// records give 21 fields, so the ids are at 1 and 11.
		return Enumerable.Range(0, fields.Length / 10).Select(i => fields[1 + 10 * i]).ToArray();
	}

	protected static string[] Tiles(string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Select(go => go.name).ToArray();
	}

	protected static string Text(string name) {
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	protected static bool Shown(string name) {
		return GameObject.Find(name) != null;
	}
}
