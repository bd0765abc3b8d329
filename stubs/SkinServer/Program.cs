// Skin server replacement: answers the app's kakaocontent requests from the catalogue in
// skins.txt, also when they are sent to it as an HTTP proxy (absolute URLs, any host).
// Start: dotnet run --project stubs/SkinServer -- --urls http://127.0.0.1:5080
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

// One skin a line: id|name|releaseDate|author|description|downloads|market|images|date
List<string[]> skins = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "skins.txt"))
	.Where(line => line != string.Empty).Select(line => line.Split('|')).ToList();

// A blank placeholder picture, 186 x 310 like the app's largest (the skins' art is not here).
byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAALoAAAE2AQAAAAD+cLVLAAAALUlEQVR42u3JMQEAAAwCIPuX1gRLMHhJDxFCCCGEEEIIIYQQQgghhBBCCPEvBhN79JXxJ0paAAAAAElFTkSuQmCC");

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
WebApplication app = builder.Build();

// Each skin as | + its fields joined by | + |
IResult Answer(IEnumerable<string[]> list) {
	lock (skins)
		return Results.Text(string.Concat(list.Select(skin => "|" + string.Join("|", skin) + "|")), "text/plain; charset=utf-8");
}

string[] Skin(string id) {
	return skins.Find(skin => skin[0] == id);
}

app.MapGet("/kakaocontent/app/sort-date.php", () => Answer(skins.OrderByDescending(skin => long.Parse(skin[2]))));

app.MapGet("/kakaocontent/app/sort-download.php", () => Answer(skins.OrderByDescending(skin => int.Parse(skin[5]))));

// Name, author or description containing the key, case-insensitive; % stands for any run of characters.
app.MapGet("/kakaocontent/app/search.php", (HttpRequest request) => {
	string raw = request.QueryString.Value.TrimStart('?').Split('&').Select(pair => pair.Split('=', 2))
		.Where(pair => pair[0] == "key" && pair.Length == 2).Select(pair => pair[1]).FirstOrDefault() ?? string.Empty;
	Regex key = new Regex(string.Join(".*", Uri.UnescapeDataString(raw).Split('%').Select(Regex.Escape)), RegexOptions.IgnoreCase | RegexOptions.Singleline);
	return Answer(skins.Where(skin => key.IsMatch(skin[1]) || key.IsMatch(skin[3]) || key.IsMatch(skin[4])));
});

app.MapGet("/kakaocontent/app/search2.php", (string key) => Answer(skins.Where(skin => skin[0] == key)));

app.MapGet("/kakaocontent/app/change-download.php", (string id, int download) => {
	string[] skin = Skin(id);
	if (skin == null)
		return Results.NotFound();
	lock (skins)
		skin[5] = download.ToString();
	return Results.Text(skin[5]);
});

// ID_main.png, and ID_sampleI.png for I from 1 to the skin's picture count.
app.MapGet("/kakaocontent/login/image/{file}", (string file) => {
	Match match = Regex.Match(file, @"^(.+)_(main|sample(\d+))\.png$");
	string[] skin = match.Success ? Skin(match.Groups[1].Value) : null;
	if (skin == null || match.Groups[3].Success && (int.Parse(match.Groups[3].Value) < 1 || int.Parse(match.Groups[3].Value) > int.Parse(skin[7])))
		return Results.NotFound();
	return Results.Bytes(blank, "image/png");
});

app.Run();
