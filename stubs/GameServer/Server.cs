// Stand-in for the game's server, which can't be had here: an ASP.NET Core minimal API that answers
// by path whatever .example host a URL names (the client reaches it as its http_proxy). Its state is
// kept in memory, loaded from seed.json at start; replies are XML whose root's children are the rows
// the client reads. Logos, kits and faces are small PNGs made here.
using System.Text.Json;
using System.Xml.Linq;
using StbImageWriteSharp;

namespace GameServer;

public class League { public int id; public string name, country; }
public class Team { public int id, leagueId, matches, win, drew, lost, goals1, goals2, lastPosition; public string name, stadium; }
public class Account { public int id, teamId, credit; public string login, password, language, cash; public bool banned; public List<string> devices = new(); }
/// <summary>skills: Morale, Form, Leadership, Playmaking, ShortPassing, LongPassing, Keeping, Defending, Scoring, Winger, Keeper, Speed, Condition.</summary>
public class Player { public int id, teamId, number, yellow, red, injury, fatigue, strength; public string name, surname, mark, nationality; public int[] skills; }
/// <summary>kickoff: minutes after the server's start (negative: already begun). goal: 1 or 2, the side that scored.</summary>
public class Event { public int minute, goal; public string text, icon; }
public class Match { public int id, team1, team2, type, kickoff; public string date; public List<Event> events = new(); }
public class Message { public int id, from, to; public string created, text; public bool opened; }
/// <summary>What an account saved for a match; a null part is not saved yet.</summary>
public class Setup
{
	public int account, match, motivation, rest;
	public int[] tactic, specialists;
	public string formation;
	public int[] players, subs;
}

public class State
{
	public List<League> leagues;
	public List<Team> teams;
	public List<Account> accounts;
	public List<Player> players;
	public List<Match> matches;
	public List<Message> messages;
	public List<Setup> setups;
	public Dictionary<string, Dictionary<string, string>> labels;
	public Dictionary<string, string> tactic, specialist;
	public DateTime start = DateTime.UtcNow;

	static readonly JsonSerializerOptions options = new() { IncludeFields = true };

	public static State Load()
	{
		return JsonSerializer.Deserialize<State>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")), options);
	}

	/// <summary>The minute a match has reached: below 0 before kickoff, 90 once finished.</summary>
	public int Minute(Match match)
	{
		int minute = (int)Math.Floor((DateTime.UtcNow - start).TotalMinutes) - match.kickoff;
		return Math.Min(minute, 90);
	}

	public Team Team(int id) { return teams.Find(t => t.id == id); }
	public Account ByDevice(string device) { return accounts.Find(a => a.devices.Contains(device)); }

	public Setup Setup(Account account, int match)
	{
		Setup setup = setups.Find(s => s.account == account.id && s.match == match);
		if (setup == null) setups.Add(setup = new Setup { account = account.id, match = match });
		return setup;
	}

	public int[] Score(Match match)
	{
		int minute = Minute(match);
		int[] score = new int[3];
		foreach (Event e in match.events) if (e.minute <= minute) score[e.goal]++;
		return score;
	}

	/// <summary>Teams of a league by points, then goal difference, then goals.</summary>
	public List<Team> Table(int leagueId)
	{
		return teams.Where(t => t.leagueId == leagueId)
			.OrderByDescending(t => t.win * 3 + t.drew).ThenByDescending(t => t.goals1 - t.goals2).ThenByDescending(t => t.goals1).ToList();
	}
}

public static class Server
{
	public static State state = State.Load();

	public static void Reset() { state = State.Load(); }

	public static void Main(string[] args) { Build(args).Run(); }

	public static WebApplication Build(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();
		app.MapGet("/action/{page}", (string page, HttpRequest request) => {
			lock (state) return Results.Text(Reply(page.ToLowerInvariant(), request.Query).ToString(), "text/xml");
		});
		app.MapGet("/{kind}/{id}.png", (string kind, int id) => Results.Bytes(Picture(kind, id), "image/png"));
		return app;
	}

	static XElement Rows(IEnumerable<XElement> rows) { return new XElement("data", rows); }

	static XElement Row(params object[] namesAndValues)
	{
		XElement row = new XElement("row");
		for (int i = 0; i < namesAndValues.Length; i += 2) row.Add(new XElement((string)namesAndValues[i], namesAndValues[i + 1] ?? ""));
		return row;
	}

	static XElement Row(Dictionary<string, string> texts)
	{
		return new XElement("row", texts.Select(t => new XElement(t.Key, t.Value)));
	}

	static XElement Status(int status) { return Rows(new[] { Row("StatusID", status) }); }

	static string Url(string kind, int id) { return "http://img.game-server.example/" + kind + "/" + id + ".png"; }

	static XElement Reply(string page, IQueryCollection query)
	{
		string Q(string name) { return query[name].ToString(); }
		int N(string name) { int.TryParse(Q(name), out int n); return n; }
		Account account = state.ByDevice(Q("device"));
		// Query names are matched without case, so this serves MatchID and matchID alike.
		Match match = state.matches.Find(m => m.id == N("MatchID"));
		switch (page) {
		case "labels2.asp":
			Dictionary<string, string> labels;
			return state.labels.TryGetValue(Q("language"), out labels)
				? Rows(new[] { Row(labels) }) : Rows(null);
		case "loginv3.asp": return Login(Q("Login"), Q("Password"), Q("device"));
		case "registrationv4.asp":
			if (state.accounts.Exists(a => a.login == Q("login"))) return Status(3);
			foreach (Account other in state.accounts) other.devices.Remove(Q("device"));
			state.accounts.Add(new Account { id = state.accounts.Max(a => a.id) + 1, login = Q("login"), password = Q("password"), language = Q("language"), cash = "0", devices = { Q("device") } });
			return Status(1);
		case "teams2.asp":
			return Rows(FreeTeams().Take(10).Select(t => {
				League league = state.leagues.Find(l => l.id == t.leagueId);
				return Row("League", league.name, "Country", league.country, "TeamID", t.id, "TeamName", t.name);
			}));
		case "androidgetteam.asp":
			Team free = FreeTeams().FirstOrDefault(t => t.id == N("TeamID"));
			if (account == null || free == null) return Status(0);
			account.teamId = free.id;
			return Status(1);
		case "leaguestable.asp":
			List<Team> table = state.Table(N("LeagueID"));
			return Rows(table.Select((t, i) => {
				League league = state.leagues.Find(l => l.id == t.leagueId);
				return Row("Country", league.country, "League", league.name, "LeagueID", league.id, "Position", i + 1, "TeamID", t.id, "TeamName", t.name,
					"Matches", t.matches, "Win", t.win, "Drew", t.drew, "Lost", t.lost, "Goal_1", t.goals1, "Goal_2", t.goals2,
					"Points", t.win * 3 + t.drew, "LeaguePosition", t.lastPosition, "pkid", i + 1);
			}));
		case "players.asp":
			if (account == null) return Rows(null);
			return Rows(state.players.Where(p => p.teamId == account.teamId).Select(p => {
				string[] skills = { "Morale", "Form", "Leadership", "Playmaking", "ShortPassing", "LongPassing", "Keeping", "Defending", "Scoring", "Winger", "Keeper", "Speed", "Condition" };
				XElement row = Row("PlayerID", p.id, "Number", p.number, "Name", p.name, "Surname", p.surname, "YellowCard", p.yellow, "RedCard", p.red, "Injury", p.injury, "Fatigue", p.fatigue);
				for (int i = 0; i < skills.Length; i++) row.Add(new XElement(skills[i], p.skills[i]));
				row.Add(Row("Strenght", p.strength, "Mark", p.mark, "Nationality", p.nationality, "Face", Url("face", p.id)).Elements());
				return row;
			}));
		case "playedmatches2.asp":
			return Rows(state.matches.Where(m => (m.team1 == N("teamID") || m.team2 == N("teamID")) && state.Minute(m) == 90)
				.OrderBy(m => m.kickoff).Reverse().Take(10).Select(m => {
					int[] score = state.Score(m);
					int own = m.team1 == N("teamID") ? 1 : 2;
					int result = score[1] == score[2] ? 0 : score[own] > score[3 - own] ? 1 : 2;
					return MatchRow(m, "Result", score[1] + ":" + score[2], "State", result, "MatchTypeID", m.type);
				}));
		case "nextmatches2.asp":
			if (account == null) return Rows(null);
			return Rows(state.matches.Where(m => (m.team1 == account.teamId || m.team2 == account.teamId) && state.Minute(m) < 0)
				.OrderBy(m => m.kickoff).Select(m => {
					Setup s = state.Setup(account, m.id);
					return MatchRow(m, "ok", s.tactic != null && s.players != null && s.specialists != null ? 1 : 0, "MatchTypeID", m.type);
				}));
		case "matchsetup2.asp":
			if (account == null || match == null) return Rows(null);
			Setup setup = state.Setup(account, match.id);
			return Rows(new[] { Row("Tactic", setup.tactic != null ? 1 : 0, "Players", setup.players != null ? 1 : 0, "Specialist", setup.specialists != null ? 1 : 0,
				"Kick", setup.specialists != null && setup.specialists[2] != 0 ? 1 : 0, "Rest", setup.rest != 0 ? 1 : 0, "Motivation", setup.motivation != 0 ? 1 : 0,
				"MotivationID", setup.motivation, "RestID", setup.rest) });
		case "tactic.asp":
			if (account == null || match == null) return Rows(null);
			int[] tactic = state.Setup(account, match.id).tactic ?? new int[4];
			XElement options = Row(state.tactic);
			options.Add(Row("Offensive_selected", tactic[3], "Passing_selected", tactic[1], "Mentality_selected", tactic[2], "Style_selected", tactic[0]).Elements());
			return Rows(new[] { options });
		case "tacticsave.asp":
			if (account == null || match == null) return Status(0);
			state.Setup(account, match.id).tactic = new[] { N("PlayStyleID"), N("PassingID"), N("MentalityID"), N("OfensiveID") };
			return Status(1);
		case "match_players.asp":
			if (account == null) return Rows(null);
			List<Player> squad = state.players.Where(p => p.teamId == account.teamId).ToList();
			Setup lineup = match == null ? new Setup() : state.Setup(account, match.id);
			int[] onField = lineup.players ?? squad.Take(11).Select(p => p.id).ToArray();
			int[] bench = lineup.subs ?? squad.Skip(11).Take(6).Select(p => p.id).ToArray();
			return Rows(squad.Select(p => Row("PlayerID", p.id, "PositionID", Array.IndexOf(onField, p.id) + 1,
				"cmbSubstitute", Array.IndexOf(bench, p.id) < 0 ? "" : "cmbSubstitute_" + (Array.IndexOf(bench, p.id) * 2 + 1), "setup", lineup.formation ?? "4-4-2")));
		case "setplayersv2a.asp":
			if (account == null || match == null) return Status(0);
			Setup saved = state.Setup(account, match.id);
			saved.formation = Q("setuptab1");
			saved.players = Enumerable.Range(1, 11).Select(i => N("ID" + i)).ToArray();
			saved.subs = Enumerable.Range(0, 6).Select(i => N("substID" + (i * 2 + 1))).ToArray();
			return Status(1);
		case "specialista.asp":
			if (account == null || match == null) return Rows(null);
			int[] chosen = state.Setup(account, match.id).specialists ?? new int[4];
			XElement specialists = Row(state.specialist);
			for (int i = 0; i < 4; i++) specialists.Add(new XElement("Specialist_" + i + "_selected", chosen[i]));
			return Rows(new[] { specialists });
		case "specialistsave.asp":
			if (account == null || match == null) return Status(0);
			state.Setup(account, match.id).specialists = new[] { N("CaptainID"), N("CornerID"), N("DirectKickID"), N("PenaltyID") };
			return Status(1);
		case "bonus2.asp":
			if (account == null || match == null) return Status(0);
			if (N("Typ1") == 1) state.Setup(account, match.id).motivation = N("Typ"); else state.Setup(account, match.id).rest = N("Typ");
			return Status(1);
		case "messages.asp":
			if (account == null) return Rows(null);
			return Rows(state.messages.Where(m => m.from == account.id || m.to == account.id).OrderByDescending(m => m.id)
				.Select(m => Row("MessageID", m.id, "FromNick", Nick(m.from), "ToNick", Nick(m.to), "Created", m.created, "Opened", m.opened ? 1 : 0, "Message", m.text)));
		case "message.asp":
			Message message = state.messages.Find(m => account != null && m.id == N("MessageID") && (m.from == account.id || m.to == account.id));
			if (message == null) return Rows(null);
			XElement reply = Row("MessageID", message.id, "Message", message.text, "FromUserID", message.from, "FromNick", Nick(message.from),
				"ToNick", Nick(message.to), "Created", message.created, "Opened", message.opened ? 1 : 0);
			if (message.to == account.id) message.opened = true;
			return Rows(new[] { reply });
		case "messagesend.asp":
			if (account == null || !state.accounts.Exists(a => a.id == N("ToUserID"))) return Status(0);
			state.messages.Add(new Message { id = state.messages.Max(m => m.id) + 1, from = account.id, to = N("ToUserID"), created = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), text = Q("Message") });
			return Status(1);
		case "match_online.asp":
			return Rows(state.matches.Where(m => (m.team1 == N("teamID") || m.team2 == N("teamID")) && state.Minute(m) >= 0 && state.Minute(m) < 90)
				.Select(m => Row("MatchID", m.id)));
		case "match_data.asp":
			if (match == null) return Rows(null);
			int[] status = state.Score(match);
			Team home = state.Team(match.team1), visitor = state.Team(match.team2);
			return Rows(new[] { Row("Stadion", home.stadium, "Field", "grass", "TeamName1", home.name, "Dress1", Url("dress", home.id), "Team1ID", home.id,
				"TeamName2", visitor.name, "Dress2", Url("dress", visitor.id), "Team2ID", visitor.id, "Status", status[1] + ":" + status[2], "Minute", Math.Max(0, state.Minute(match))) });
		case "match_trace.asp":
			if (match == null) return Rows(null);
			int minute = Math.Max(0, state.Minute(match));
			IEnumerable<XElement> events = match.events.Where(e => e.minute <= minute).OrderByDescending(e => e.minute).Select(e => Row("Minute", e.minute, "Text", e.text, "icon", e.icon));
			return Rows(new[] { Row("Minute", minute, "Text", minute == 90 ? "Full time" : "Live", "icon", "") }.Concat(events));
		}
		return Rows(null);
	}

	static XElement Login(string login, string password, string device)
	{
		Account account = login == string.Empty ? state.ByDevice(device) : state.accounts.Find(a => a.login == login && a.password == password);
		if (account == null) return Status(1);
		if (account.banned) return Status(2);
		if (login != string.Empty) {
			foreach (Account other in state.accounts) other.devices.Remove(device);
			account.devices.Add(device);
		}
		Team team = state.Team(account.teamId);
		Match next = state.matches.Where(m => (m.team1 == account.teamId || m.team2 == account.teamId) && state.Minute(m) < 0).OrderBy(m => m.kickoff).FirstOrDefault();
		return Rows(new[] { Row("StatusID", 4, "Login", account.login, "LeagueID", team?.leagueId ?? 0, "TotalPoints", team == null ? 0 : team.win * 3 + team.drew,
			"Credit", account.credit, "TeamName", team?.name, "NextMatch", next == null ? "" : next.date + " " + state.Team(next.team1).name + " - " + state.Team(next.team2).name,
			"UrlLogo", Url("logo", account.teamId), "Cash", account.cash, "TeamID", account.teamId) });
	}

	static IEnumerable<Team> FreeTeams() { return state.teams.Where(t => !state.accounts.Exists(a => a.teamId == t.id)); }

	static string Nick(int accountId) { return state.accounts.Find(a => a.id == accountId)?.login; }

	static XElement MatchRow(Match m, params object[] more)
	{
		XElement row = Row("MatchID", m.id, "Date", m.date, "Team1ID", m.team1, "Team2ID", m.team2, "TeamName1", state.Team(m.team1).name, "TeamName2", state.Team(m.team2).name);
		row.Add(Row(more).Elements());
		return row;
	}

	/// <summary>A 32x32 PNG in colours made from the id: a face has a plain background and a figure, a logo or kit a shape on white.</summary>
	static byte[] Picture(string kind, int id)
	{
		byte[] colour = { (byte)(40 + id * 67 % 120), (byte)(40 + id * 131 % 120), (byte)(40 + id * 29 % 120), 255 };
		byte[] background = kind == "face" ? new byte[] { 235, 235, 220, 255 } : new byte[] { 255, 255, 255, 255 };
		byte[] data = new byte[32 * 32 * 4];
		for (int y = 0; y < 32; y++)
			for (int x = 0; x < 32; x++) {
				bool figure = kind == "face" ? (x - 16) * (x - 16) + (y - 11) * (y - 11) < 36 || (y > 19 && Math.Abs(x - 16) < 4 + (y - 19))
					: kind == "dress" ? (y > 4 && Math.Abs(x - 16) < 7) || (y > 4 && y < 12 && Math.Abs(x - 16) < 14)
					: (x - 16) * (x - 16) + (y - 16) * (y - 16) < 196;
				Array.Copy(figure ? colour : background, 0, data, (y * 32 + x) * 4, 4);
			}
		MemoryStream stream = new MemoryStream();
		new ImageWriter().WritePng(data, 32, 32, ColorComponents.RedGreenBlueAlpha, stream);
		return stream.ToArray();
	}
}
