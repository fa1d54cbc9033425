using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test has a fresh save folder and ranking server; the example's host builds the scene at the first command.
public class Game : IDisposable
{
	WebApplication server;
	protected string url;
	protected Host host;

	public Game()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		_Udid.ac.load();
		GameManager.Instance.isStart = false;
		server = RankServer.create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
		server.StartAsync().Wait();
		url = server.Urls.First();
		HttpClient.DefaultProxy = new WebProxy(url);
	}

	protected main game { get { return host.game; } }
	protected _Udid.optionItem saved { get { _Udid.ac.load(); return _Udid.ac._optionItems[0]; } }

	protected void run(params string[] commands)
	{
		if (host == null) host = new Host();
		foreach (string c in commands) host.command(c);
	}

	// Past the menu, the start circle looked at until GO! and a moment of skiing.
	protected void ski()
	{
		GameManager.Instance.isStart = true;
		run("look circle", "wait 6");
	}

	protected string rankData(params string[] fields)
	{
		using (HttpClient client = new HttpClient())
		{
			FormUrlEncodedContent form = new FormUrlEncodedContent(fields.Select(f => f.Split('=')).ToDictionary(f => f[0], f => f[1]));
			return client.PostAsync(url + "/skijump/RankData.php", form).Result.Content.ReadAsStringAsync().Result;
		}
	}

	protected static int[] shown(GameObject[] objects) { return Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray(); }

	public void Dispose() { server.StopAsync().Wait(); }
}
