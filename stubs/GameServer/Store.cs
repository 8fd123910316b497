// Stand-in for the game's server (not the real one): in-memory users, results and mails.
namespace GameServer;

sealed class User
{
    public long Id, GameId, LastUseRoleId, LastUseArrowId, GoldNum = 100, LevelScore;
    public long BuyRoleFlg = 1, BuyArrowFlg = 1, CheckDay, ShareGold, Level;
    public string DeviceTag, Nickname;
    public DateTime? LastCheckDate;
    public DateTime LevelTime;
    public bool Invited;
}

sealed class GameRecord
{
    public long Id, Uid, Score;
    public string GameType;
    public DateTime Time;
    public bool Paid;
}

sealed class MailRecord
{
    public long Id, Uid, IsRead;
    public string Context, Date;
}

/// <summary>One user's best score in one mode, and when it was first reached.</summary>
sealed record BoardEntry(User User, long Score, DateTime Time, long ResultId);

sealed class Store
{
    public static readonly string[] GameTypes = { "LimitFast", "LimitTime", "LimitArrow" };

    public readonly object Lock = new();
    public readonly List<User> Users = new();
    public readonly List<GameRecord> Results = new();
    public readonly List<MailRecord> Mails = new();

    public User FindUser(string uid) =>
        long.TryParse(uid, out long id) ? Users.FirstOrDefault(u => u.Id == id) : null;

    public User AddUser(string deviceTag)
    {
        long id = Users.Count + 1;
        var user = new User { Id = id, GameId = 10000 + id * 7, DeviceTag = deviceTag };
        user.Nickname = "Archer" + user.GameId;
        Users.Add(user);
        return user;
    }

    public MailRecord AddMail(long uid, string context)
    {
        var mail = new MailRecord
        {
            Id = Mails.Count + 1, Uid = uid, Context = context,
            Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture),
        };
        Mails.Add(mail);
        return mail;
    }

    /// <summary>LimitFast counts time taken, so lower is better there; elsewhere higher is better.</summary>
    public static bool Better(string gameType, long a, long b) => gameType == "LimitFast" ? a < b : a > b;

    /// <summary>Each user's best result of that mode since the given time, best first (ties: reached earlier first).</summary>
    public List<BoardEntry> Board(string gameType, DateTime since)
    {
        var best = new Dictionary<long, GameRecord>();
        foreach (var r in Results) // kept in id order, which is also time order
        {
            if (r.GameType != gameType || r.Time < since) continue;
            if (!best.TryGetValue(r.Uid, out var b) || Better(gameType, r.Score, b.Score)) best[r.Uid] = r;
        }
        var entries = best.Values.Select(r => new BoardEntry(Users.First(u => u.Id == r.Uid), r.Score, r.Time, r.Id));
        var sorted = gameType == "LimitFast" ? entries.OrderBy(e => e.Score) : entries.OrderByDescending(e => e.Score);
        return sorted.ThenBy(e => e.Time).ThenBy(e => e.ResultId).ToList();
    }

    /// <summary>1-based place of the user on the board, 0 when absent.</summary>
    public static int Place(List<BoardEntry> board, long uid) => board.FindIndex(e => e.User.Id == uid) + 1;

    /// <summary>Users who reached a challenge level, higher first (ties: reached earlier first).</summary>
    public List<User> Ladder() =>
        Users.Where(u => u.Level > 0).OrderByDescending(u => u.Level).ThenBy(u => u.LevelTime).ThenBy(u => u.Id).ToList();
}
