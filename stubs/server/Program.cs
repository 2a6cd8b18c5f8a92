// Stand-in of the game's ranking server: joins, logins, uploads, rankings and votes, kept in memory.
// The game's own URLs reach it through http_proxy; it answers by path, whatever host the URL names.
// Start: dotnet run --project stubs/server -- --urls http://127.0.0.1:5081
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

WebApplication app = WebApplication.CreateBuilder(args).Build();
Dictionary<string, (string pw, string nation)> users = new Dictionary<string, (string, string)>();
List<Entry> entries = new List<Entry>();
object gate = new object();

app.MapPost("/mm/do_login.php", (HttpRequest req) =>
{
	IFormCollection f = req.Form;
	lock (gate)
	{
		if (!users.TryGetValue(f["id"], out var user)) return "no id";
		return user.pw == f["pw"] ? "success" : "wrong pw";
	}
});

app.MapPost("/mm/do_join.php", (HttpRequest req) =>
{
	IFormCollection f = req.Form;
	lock (gate)
	{
		if (users.ContainsKey(f["id"])) return "id exist";
		users[f["id"]] = (f["pw"], f["nation_code"]);
		return "success";
	}
});

app.MapPost("/mm/upload_user_image.php", (HttpRequest req) =>
{
	IFormCollection f = req.Form;
	IFormFile image = f.Files["user_image"], thumb = f.Files["user_image_thumb"];
	if (image == null || thumb == null) return "fail";
	string nick = f["user_id"];
	lock (gate)
	{
		users.TryGetValue(nick, out var user);
		entries.Add(new Entry { nick = nick, image_id = image.FileName, nation = user.nation ?? "", date = DateTime.UtcNow, seq = entries.Count,
			image = Read(image), thumb = Read(thumb) });
	}
	return "success";
});

app.MapPost("/mm/get_user_rank_list.php", (HttpRequest req) =>
{
	IFormCollection f = req.Form;
	int rows = Math.Max(1, int.Parse(f["rows_per_page"])), page = Math.Max(1, int.Parse(f["page"]));
	lock (gate)
	{
		IEnumerable<Entry> list = f["nation"] == "ALL" ? entries : entries.Where(e => e.nation == f["nation"]);
		list = f["order"] == "date" ? list.OrderByDescending(e => e.seq) : list.OrderByDescending(e => e.votes).ThenByDescending(e => e.seq);
		Entry[] all = list.ToArray();
		return Results.Json(new
		{
			result = "success",
			data = all.Skip((page - 1) * rows).Take(rows).Select(e => new { e.nick, e.image_id, e.nation, vote = e.votes.ToString() }),
			data_count = all.Length
		});
	}
});

app.MapPost("/mm/do_vote.php", (HttpRequest req) =>
{
	string nick = req.Form["user_id"];
	lock (gate)
	{
		Entry newest = entries.Where(e => e.nick == nick).OrderByDescending(e => e.seq).FirstOrDefault();
		if (newest == null) return "no image";
		newest.votes++;
		return "success";
	}
});

app.MapGet("/mm/user_image/thumb/{file}", (string file) => Image(file, true));
app.MapGet("/mm/user_image/image/{file}", (string file) => Image(file, false));

app.MapGet("/game/card/app.js", (string type) =>
{
	if (type != "get_ranking") return Results.NotFound();
	lock (gate)
	{
		return Results.Json(new
		{
			data = users.Keys.Select(nick => new { name = nick, point = entries.Where(e => e.nick == nick).Sum(e => e.votes) })
				.OrderByDescending(u => u.point).ThenBy(u => u.name).ToArray()
		});
	}
});

app.Run();

IResult Image(string file, bool isThumb)
{
	lock (gate)
	{
		Entry e = entries.FirstOrDefault(x => (isThumb ? "t_" : "") + x.nick + "_" + x.image_id + ".jpg" == file);
		if (e == null) return Results.NotFound();
		return Results.Bytes(isThumb ? e.thumb : e.image, "image/jpeg");
	}
}

static byte[] Read(IFormFile file)
{
	using MemoryStream ms = new MemoryStream();
	file.CopyTo(ms);
	return ms.ToArray();
}

class Entry
{
	public string nick, image_id, nation;
	public DateTime date;
	public int seq, votes;
	public byte[] image, thumb;
}
