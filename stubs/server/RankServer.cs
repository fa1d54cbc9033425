// Stand-in for the game's ranking server: users by udid and the scores posted, in memory, answered in the
// formats the game parses. Start: dotnet run --project stubs/server -- --urls http://127.0.0.1:PORT
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public class RankServer
{
	class User
	{
		public string number, name, flag = "kr";
		public int hearts = 5, coins;
	}

	class Score
	{
		public string name, country;
		public float score;
	}

	readonly Dictionary<string, User> users = new Dictionary<string, User>();
	readonly List<Score> scores = new List<Score>();

	public static WebApplication create(string[] args)
	{
		RankServer server = new RankServer();
		WebApplication app = WebApplication.Create(args);
		app.MapPost("/skijump/RankData.php", async (HttpRequest request) => server.rankData(await request.ReadFormAsync()));
		app.MapPost("/game/main.php", async (HttpRequest request) => server.game(await request.ReadFormAsync()));
		return app;
	}

	static void Main(string[] args) { create(args).Run(); }

	User byNumber(string number) { return users.Values.FirstOrDefault(u => u.number == number); }

	string rankData(IFormCollection form)
	{
		lock (this)
		{
			switch ((string)form["select"])
			{
			case "LoadData":
				User u;
				if (!users.TryGetValue(form["udid"], out u))
				{
					string number = (users.Count + 1).ToString();
					users[form["udid"]] = u = new User { number = number, name = "user" + number };
				}
				List<Score> top = scores.OrderByDescending(s => s.score).Take(10).ToList();
				IEnumerable<string> rows = Enumerable.Range(0, 10).Select(i => (i + 1) + (i < top.Count
					? "#" + top[i].name + "#" + top[i].country + "#" + top[i].score.ToString(CultureInfo.InvariantCulture) : "###0"));
				return string.Join("@", u.number, u.hearts, u.coins, 0, u.name, u.flag, 0, 0, 0, 0, 0, 0, 0, string.Join("&", rows));
			case "setRank":
				Score posted = new Score { name = form["name"], country = form["country"], score = float.Parse(form["score"], CultureInfo.InvariantCulture) };
				scores.Add(posted);
				int place = scores.Count(s => s.score > posted.score) + 1;
				return (place <= 10 ? place : 0).ToString();
			case "useHeart":
				User player = byNumber(form["Number"]);
				if (player == null || player.hearts == 0) return "-1";
				player.hearts--;
				return "1&" + player.hearts;
			}
			return "-1";
		}
	}

	// Item n buys 100 * n coins.
	string game(IFormCollection form)
	{
		lock (this)
		{
			User u = byNumber(form["Number"]);
			if (u == null || form["select"] != "payment") return "-1";
			u.coins += 100 * int.Parse(form["item"]);
			return "1&" + u.coins;
		}
	}
}
