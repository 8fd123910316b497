// Stand-in for the game's server (not the real one): HTTP listener, request checks and endpoints.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameServer;

public class ServerOptions
{
    public string AppKey = "YOUR_APP_KEY";
    public long Version = 20170601;
    public string Notice = "Welcome to the practice server. Scores here are kept in memory only.";
    /// <summary>Where one line per request is written; null keeps quiet.</summary>
    public TextWriter Log;
}

sealed class ApiException(int code, string msg) : Exception(msg)
{
    public int Code { get; } = code;
}

public sealed class Server : IDisposable
{
    static readonly JsonSerializerOptions Json = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly long[] RolePrices = { 0, 150, 200, 300, 400, 500, 600, 800 };
    static readonly long[] ArrowPrices = { 0, 100, 200, 300, 500 };
    static readonly Dictionary<long, long> CheckInGold = new()
    {
        [2] = 2, [4] = 3, [6] = 4, [8] = 5, [10] = 6, [12] = 7, [14] = 8, [16] = 10,
        [18] = 13, [20] = 16, [22] = 19, [24] = 22, [26] = 26, [28] = 30, [30] = 35,
    };

    readonly HttpListener listener = new();
    readonly ServerOptions options;
    readonly Store store = new();
    readonly Dictionary<string, Func<Dictionary<string, string>, object>> routes;
    readonly Thread loop;

    Server(int port, ServerOptions options)
    {
        this.options = options ?? new ServerOptions();
        routes = new()
        {
            ["/account/login.do"] = Login,
            ["/account/updateUser.do"] = UpdateUser,
            ["/account/paiming.do"] = Paiming,
            ["/mail/listMail.do"] = ListMail,
            ["/mail/readMail.do"] = ReadMail,
            ["/checkin/checkIn.do"] = CheckIn,
            ["/invite/inviteUser.do"] = InviteUser,
            ["/challenge/getLevel.do"] = d => LevelInfo(UserOf(d)),
            ["/challenge/rankingLevel.do"] = RankingLevel,
            ["/challenge/passLevel.do"] = PassLevel,
            ["/challenge/buyNum.do"] = BuyNum,
            ["/shop/priceInfo.do"] = _ => new
            {
                rolePrice = RolePrices.Select((p, i) => new { id = i, price = p }),
                arrowPrice = ArrowPrices.Select((p, i) => new { id = i, price = p }),
            },
            ["/shop/buyRole.do"] = d => Buy(d, "roleId", RolePrices, true),
            ["/shop/buyArrow.do"] = d => Buy(d, "arrowId", ArrowPrices, false),
            ["/game/sendGameResult.do"] = SendGameResult,
            ["/game/sendGameResultAddGold.do"] = SendGameResultAddGold,
        };
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        loop = new Thread(Accept) { IsBackground = true, Name = "GameServer" };
    }

    /// <summary>Binds http://127.0.0.1:{port}/ and serves on a background thread; returns once listening.</summary>
    public static Server Start(int port, ServerOptions options = null)
    {
        var server = new Server(port, options);
        try { server.listener.Start(); }
        catch { server.listener.Close(); throw; }
        server.loop.Start();
        return server;
    }

    public void Dispose()
    {
        if (!listener.IsListening) return;
        listener.Stop();
        listener.Close();
        loop.Join(2000);
    }

    void Accept()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException) { return; }
            ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
        }
    }

    void Handle(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url?.AbsolutePath ?? "";
        int code = 200;
        object data = null;
        string msg = "ok";
        try
        {
            if (!routes.TryGetValue(path, out var handler)) throw new ApiException(404, "unknown endpoint");
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var form = ParseForm(body);
            var fields = DecodeData(form.GetValueOrDefault("data"))
                ?? throw new ApiException(400, "bad data");
            if (!string.Equals(form.GetValueOrDefault("sign"), BuildSign(fields, options.AppKey), StringComparison.Ordinal))
                throw new ApiException(401, "bad sign");
            lock (store.Lock) data = handler(fields);
        }
        catch (ApiException e) { code = e.Code; msg = e.Message; data = null; }
        catch (Exception e) { code = 500; msg = "server error: " + e.Message; data = null; }

        try
        {
            byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(new { code, success = code == 200, msg, data }, Json);
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
        catch (Exception e) when (e is HttpListenerException or IOException or ObjectDisposedException) { }
        options.Log?.WriteLine($"{path} -> {code}");
    }

    // ---- request decoding and signing ----

    static Dictionary<string, string> ParseForm(string body)
    {
        var form = new Dictionary<string, string>();
        foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = Unescape(eq < 0 ? pair : pair[..eq]);
            form[key] = eq < 0 ? "" : Unescape(pair[(eq + 1)..]);
        }
        return form;
    }

    static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

    /// <summary>data = Base64(UTF-8(EscapeDataString(json))); null when it cannot be decoded.</summary>
    static Dictionary<string, string> DecodeData(string data)
    {
        if (string.IsNullOrEmpty(data)) return null;
        try
        {
            // A raw '+' in the Base64 text was turned into a space by form decoding; Base64 has no spaces.
            string escaped = Encoding.UTF8.GetString(Convert.FromBase64String(data.Replace(' ', '+')));
            using var doc = JsonDocument.Parse(Uri.UnescapeDataString(escaped));
            if (doc.RootElement.ValueKind != JsonValueKind.Object) return null;
            var fields = new Dictionary<string, string>();
            foreach (var p in doc.RootElement.EnumerateObject())
                fields[p.Name] = p.Value.ValueKind switch
                {
                    JsonValueKind.String => p.Value.GetString(),
                    JsonValueKind.Null => null,
                    _ => p.Value.GetRawText(),
                };
            return fields;
        }
        catch (Exception e) when (e is FormatException or JsonException or ArgumentException) { return null; }
    }

    /// <summary>As the client's HttpUtil.BuildSign over the data plus appKey.</summary>
    static string BuildSign(Dictionary<string, string> fields, string appKey)
    {
        var all = new Dictionary<string, string>(fields) { ["appKey"] = appKey };
        var sb = new StringBuilder();
        foreach (var kv in all.OrderBy(kv => kv.Key)) sb.Append(kv.Key).Append(':').Append(kv.Value).Append('&');
        return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(sb.ToString())));
    }

    // ---- helpers ----

    static string Get(Dictionary<string, string> d, string key) => d.GetValueOrDefault(key);

    static bool TryNum(Dictionary<string, string> d, string key, out long value) =>
        long.TryParse(Get(d, key), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);

    static long Num(Dictionary<string, string> d, string key) =>
        TryNum(d, key, out long v) ? v : throw new ApiException(400, "bad " + key);

    User UserOf(Dictionary<string, string> d) => store.FindUser(Get(d, "uid")) ?? throw new ApiException(404, "unknown user");

    static string GameTypeOf(Dictionary<string, string> d) =>
        Store.GameTypes.Contains(Get(d, "gameType")) ? Get(d, "gameType") : throw new ApiException(400, "bad gameType");

    static object Paiming(User u, long score) => new { uid = u.Id, nickName = u.Nickname, score, roleId = u.LastUseRoleId, headUrl = "" };

    // ---- account ----

    object Login(Dictionary<string, string> d)
    {
        string tag = Get(d, "deviceTag");
        if (string.IsNullOrEmpty(tag)) throw new ApiException(400, "bad deviceTag");
        var user = store.Users.FirstOrDefault(u => u.DeviceTag == tag);
        if (user == null)
        {
            user = store.AddUser(tag);
            store.AddMail(user.Id, "Welcome, archer! Here are 100 gold to start.");
        }
        var now = DateTime.Now;
        var (rank, score) = (new Dictionary<string, int>(), new Dictionary<string, long>());
        var (wRank, wScore) = (new Dictionary<string, int>(), new Dictionary<string, long>());
        var honors = new long[3, 3]; // [month/season/year, place-1]
        DateTime[] periods =
        {
            new(now.Year, now.Month, 1), new(now.Year, (now.Month - 1) / 3 * 3 + 1, 1), new(now.Year, 1, 1),
        };
        foreach (string type in Store.GameTypes)
        {
            var all = store.Board(type, DateTime.MinValue);
            var week = store.Board(type, now.AddDays(-7));
            rank[type] = Store.Place(all, user.Id);
            score[type] = rank[type] > 0 ? all[rank[type] - 1].Score : 0;
            wRank[type] = Store.Place(week, user.Id);
            wScore[type] = wRank[type] > 0 ? week[wRank[type] - 1].Score : 0;
            for (int p = 0; p < 3; p++)
            {
                int place = Store.Place(store.Board(type, periods[p]), user.Id);
                if (place is >= 1 and <= 3) honors[p, place - 1]++;
            }
        }
        var matchRoles = store.Users.Where(u => u.Id != user.Id).OrderByDescending(u => u.Id).Take(8)
            .Select(u => new { name = u.Nickname, lastUseRoleId = u.LastUseRoleId, lastUseArrowId = u.LastUseArrowId })
            .ToList();
        for (int i = 0; matchRoles.Count < 8; i++)
            matchRoles.Add(new { name = "Archer-" + (char)('A' + i), lastUseRoleId = (long)(i * 3 % 8), lastUseArrowId = (long)(i % 5) });
        return new
        {
            userId = user.Id, gameId = user.GameId, nickname = user.Nickname,
            lastUseRoleId = user.LastUseRoleId, lastUseArrowId = user.LastUseArrowId,
            birdRank = rank["LimitFast"], timeRank = rank["LimitTime"], arrowRank = rank["LimitArrow"],
            weekBirdRank = wRank["LimitFast"], weekTimeRank = wRank["LimitTime"], weekArrowRank = wRank["LimitArrow"],
            birdScore = score["LimitFast"], timeScore = score["LimitTime"], arrowScore = score["LimitArrow"],
            weekBirdScore = wScore["LimitFast"], weekTimeScore = wScore["LimitTime"], weekArrowScore = wScore["LimitArrow"],
            levelScore = user.LevelScore, goldNum = user.GoldNum,
            buyRoleFlg = user.BuyRoleFlg, buyArrowFlg = user.BuyArrowFlg,
            matchRoles,
            checkDay = user.CheckDay, canCheck = user.LastCheckDate != now.Date, shareGold = user.ShareGold,
            honorMonth1 = honors[0, 0], honorMonth2 = honors[0, 1], honorMonth3 = honors[0, 2],
            honorSeason1 = honors[1, 0], honorSeason2 = honors[1, 1], honorSeason3 = honors[1, 2],
            honorYear1 = honors[2, 0], honorYear2 = honors[2, 1], honorYear3 = honors[2, 2],
            notice = options.Notice, version = options.Version,
            openPlayAd = true, openPlayAdBetween = 2,
        };
    }

    object UpdateUser(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        string nick = Get(d, "nickName");
        if (string.IsNullOrWhiteSpace(nick)) throw new ApiException(400, "empty nickName");
        user.Nickname = nick;
        return true;
    }

    object Paiming(Dictionary<string, string> d)
    {
        string type = GameTypeOf(d);
        DateTime since = Get(d, "paimingType") switch
        {
            "Zong" => DateTime.MinValue,
            "Zhou" => DateTime.Now.AddDays(-7),
            _ => throw new ApiException(400, "bad paimingType"),
        };
        return store.Board(type, since).Take(50).Select(e => Paiming(e.User, e.Score)).ToList();
    }

    // ---- mail, check-in, invite ----

    object ListMail(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        return store.Mails.Where(m => m.Uid == user.Id).OrderByDescending(m => m.Id)
            .Select(m => new { id = m.Id, context = m.Context, date = m.Date, isRead = m.IsRead }).ToList();
    }

    object ReadMail(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        TryNum(d, "id", out long id);
        var mail = store.Mails.FirstOrDefault(m => m.Id == id && m.Uid == user.Id) ?? throw new ApiException(404, "unknown mail");
        mail.IsRead = 1;
        return true;
    }

    object CheckIn(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        var today = DateTime.Now.Date;
        if (user.LastCheckDate == today) throw new ApiException(409, "already checked in today");
        if (user.CheckDay >= 30) user.CheckDay = 0;
        long day = user.CheckDay + 1;
        long reward = CheckInGold.GetValueOrDefault(day);
        user.GoldNum += reward;
        user.CheckDay = day;
        user.LastCheckDate = today;
        return reward;
    }

    object InviteUser(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        TryNum(d, "gameId", out long gameId);
        var invited = store.Users.FirstOrDefault(u => u.GameId == gameId);
        if (invited == null || invited == user || invited.Invited) throw new ApiException(400, "cannot invite");
        invited.Invited = true;
        user.GoldNum += 20;
        user.ShareGold += 20;
        store.AddMail(invited.Id, user.Nickname + " invited you.");
        return new { addGold = 20L, inviteName = invited.Nickname };
    }

    // ---- challenge ----

    object LevelInfo(User user) => new
    {
        level = user.Level,
        order = user.Level > 0 ? store.Ladder().IndexOf(user) + 1 : 0,
    };

    object RankingLevel(Dictionary<string, string> d) => store.Ladder().Take(50).Select(u => Paiming(u, u.Level)).ToList();

    object PassLevel(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        if (!TryNum(d, "level", out long level) || level != user.Level + 1) throw new ApiException(400, "wrong level");
        user.Level = level;
        user.LevelTime = DateTime.Now;
        return LevelInfo(user);
    }

    object BuyNum(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        long gold = Num(d, "gold");
        if (gold <= 0) throw new ApiException(400, "bad gold");
        if (user.GoldNum < gold) throw new ApiException(402, "not enough gold");
        user.GoldNum -= gold;
        return user.GoldNum;
    }

    // ---- shop ----

    object Buy(Dictionary<string, string> d, string key, long[] prices, bool role)
    {
        var user = UserOf(d);
        if (!TryNum(d, key, out long id) || id < 0 || id >= prices.Length) throw new ApiException(400, "unknown " + key);
        long flags = role ? user.BuyRoleFlg : user.BuyArrowFlg;
        if ((flags & (1L << (int)id)) != 0) throw new ApiException(409, "already owned");
        if (user.GoldNum < prices[id]) throw new ApiException(402, "not enough gold");
        user.GoldNum -= prices[id];
        if (role) { user.BuyRoleFlg |= 1L << (int)id; user.LastUseRoleId = id; }
        else { user.BuyArrowFlg |= 1L << (int)id; user.LastUseArrowId = id; }
        return user.GoldNum;
    }

    // ---- game results ----

    object SendGameResult(Dictionary<string, string> d)
    {
        var user = UserOf(d);
        string type = GameTypeOf(d);
        long roleId = Num(d, "useRoleId"), arrowId = Num(d, "useArrowId");
        long levelScore = Num(d, "levelScore"), goldScore = Num(d, "goldScore"), score = Num(d, "gameScore");

        var record = new GameRecord { Id = store.Results.Count + 1, Uid = user.Id, GameType = type, Score = score, Time = DateTime.Now };
        store.Results.Add(record);
        user.LastUseRoleId = roleId;
        user.LastUseArrowId = arrowId;

        var board = store.Board(type, DateTime.MinValue);
        int playerCurrent = board.Count(e => e.User != user && Store.Better(type, e.Score, score));
        long getGold, getLevel;
        if (type == "LimitFast") { getGold = Math.Max(1, 10 - score / 30); getLevel = Math.Max(2, 20 - score / 15); }
        else { getGold = score / 50; getLevel = score / 25; }
        user.GoldNum += getGold + goldScore;
        user.LevelScore += getLevel + levelScore;
        return new { gameId = record.Id, getGold, getLevel, playerTotal = board.Count, playerCurrent };
    }

    object SendGameResultAddGold(Dictionary<string, string> d)
    {
        TryNum(d, "id", out long id);
        var record = store.Results.FirstOrDefault(r => r.Id == id) ?? throw new ApiException(404, "unknown game");
        if (record.Paid) throw new ApiException(409, "already paid");
        long gold = Random.Shared.Next(2, 11);
        store.Users.First(u => u.Id == record.Uid).GoldNum += gold;
        record.Paid = true;
        return gold;
    }
}
