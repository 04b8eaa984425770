// Plain stand-in for the game's server (leaderboard host and feedback host): answers the paths the game sends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Every request is a GET to /script/Controller/Action followed by /key/value pairs (values
    /// URL-escaped). Replies are JSON carrying "msgid" (the request's message_id) and "result".
    /// </summary>
    public class Server
    {
        class User
        {
            public string Session;
            public string Name;
        }

        class Entry
        {
            public User User;
            public int Score;
            public int Seq;
        }

        class Message
        {
            public string Content;
            public string Sender;
            public string Time;
        }

        private HttpListener listener;
        private Thread thread;
        private readonly object gate = new object();
        private readonly Dictionary<string, User> usersByDevice = new Dictionary<string, User>();
        private readonly Dictionary<string, User> usersBySession = new Dictionary<string, User>();
        private readonly Dictionary<string, string> gameSessions = new Dictionary<string, string>();
        private readonly Dictionary<string, List<Entry>> rankings = new Dictionary<string, List<Entry>>();
        private readonly Dictionary<string, List<Message>> feedback = new Dictionary<string, List<Message>>();
        private readonly List<string> requests = new List<string>();
        private int seq;
        private static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public string Url { get; private set; }

        /// <summary>
        /// Starts serving on http://127.0.0.1:port/; port 0 picks a free loopback port.
        /// </summary>
        public static Server Start(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Server server = new Server();
            server.Url = "http://127.0.0.1:" + port + "/";
            server.listener = new HttpListener();
            server.listener.Prefixes.Add(server.Url);
            server.listener.Start();
            server.thread = new Thread(server.Serve);
            server.thread.IsBackground = true;
            server.thread.Start();
            return server;
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>
        /// The paths received so far, in order (as sent, still escaped).
        /// </summary>
        public List<string> Requests()
        {
            lock (gate)
            {
                return new List<string>(requests);
            }
        }

        /// <summary>
        /// Adds a message from the game's staff to a feedback session (the other side of the chat).
        /// </summary>
        public void Reply(string session, string sender, string content)
        {
            lock (gate)
            {
                AddMessage(session, sender, content);
            }
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                int status = 200;
                lock (gate)
                {
                    requests.Add(context.Request.RawUrl);
                    body = Answer(context.Request.RawUrl);
                }
                if (body == null)
                {
                    status = 404;
                    body = "unknown path";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Returns the reply body for a path, or null for a path the game never sends.
        /// </summary>
        string Answer(string rawUrl)
        {
            string path = rawUrl.Split('?')[0];
            string[] parts = path.Split('/');
            if (parts.Length < 4)
            {
                return null;
            }
            // parts[0] is empty (the leading '/'); then script, controller, action, key, value, ...
            string route = parts[1] + "/" + parts[2] + "/" + parts[3];
            Dictionary<string, string> args = new Dictionary<string, string>();
            for (int i = 4; i + 1 < parts.Length; i += 2)
            {
                args[parts[i]] = WebUtility.UrlDecode(parts[i + 1]);
            }
            int msgId = ToInt(Arg(args, "message_id"), 0);
            string session = Arg(args, "session");
            Dictionary<string, object> data = new Dictionary<string, object>();
            int result = 0;
            switch (route)
            {
                case "zodiacAnimal.php/User/Login":
                    User user = Login(Arg(args, "device_id"));
                    data["session"] = user.Session;
                    data["userName"] = user.Name;
                    break;
                case "zodiacAnimal.php/User/IsDuplicate":
                    data["isDuplicate"] = Rename(session, Arg(args, "user_name")) ? 0 : 1;
                    break;
                case "zodiacAnimal.php/RankingInfo/SubmitScore":
                    result = Submit(session, Arg(args, "ranking_id"), ToInt(Arg(args, "score"), 0)) ? 0 : 1;
                    break;
                case "zodiacAnimal.php/RankingInfo/GetPlayerRanking":
                    Ranking(session, Arg(args, "ranking_id"), ToInt(Arg(args, "start_num"), 0), ToInt(Arg(args, "size"), 10), data);
                    break;
                case "Index.php/Machine/Collection":
                    data["session"] = GameSession(Arg(args, "device_id"));
                    break;
                case "Index.php/Machine/SendTime":
                case "Index.php/Bag/Update":
                case "Index.php/Prop/Use":
                    break;
                case "Index.php/FeedBack/send":
                    AddMessage(session, "player", Arg(args, "sendContent"));
                    data["lastTime"] = Messages(session).Count;
                    break;
                case "Index.php/FeedBack/reply":
                    AddMessage(session, Arg(args, "sender"), Arg(args, "content"));
                    data["lastTime"] = Messages(session).Count;
                    break;
                case "Index.php/FeedBack/GetMessage":
                    List<Message> all = Messages(session);
                    int from = Math.Min(Math.Max(ToInt(Arg(args, "lastTime"), 0), 0), all.Count);
                    List<object> content = new List<object>();
                    for (int i = from; i < all.Count; i++)
                    {
                        content.Add(new Dictionary<string, object> { { "Content", all[i].Content }, { "Sender", all[i].Sender }, { "Time", all[i].Time } });
                    }
                    data["lastTime"] = all.Count;
                    data["content"] = content;
                    break;
                case "Index.php/FeedBack/GetLastTime":
                    // A session with no messages is over (2); the chat opens again with the next message.
                    data["isOver"] = Messages(session).Count == 0 ? 2 : 0;
                    data["lastTime"] = Messages(session).Count;
                    break;
                default:
                    return null;
            }
            Dictionary<string, object> reply = new Dictionary<string, object>();
            reply["msgid"] = msgId;
            reply["result"] = result;
            reply["data"] = data;
            return JsonSerializer.Serialize(reply, json);
        }

        static string Arg(Dictionary<string, string> args, string key)
        {
            string value;
            return args.TryGetValue(key, out value) ? value : string.Empty;
        }

        static int ToInt(string text, int fallback)
        {
            int value;
            return int.TryParse(text, out value) ? value : fallback;
        }

        /// <summary>
        /// One player per device: the first login issues a session and a name, later logins get them again.
        /// </summary>
        User Login(string deviceId)
        {
            User user;
            if (!usersByDevice.TryGetValue(deviceId, out user))
            {
                user = new User();
                user.Session = Guid.NewGuid().ToString("N");
                user.Name = "Player" + (usersByDevice.Count + 1);
                usersByDevice[deviceId] = user;
                usersBySession[user.Session] = user;
            }
            return user;
        }

        /// <summary>
        /// A name held by another player is taken (false); a free name is given to the asking player.
        /// </summary>
        bool Rename(string session, string name)
        {
            foreach (User other in usersByDevice.Values)
            {
                if (other.Name == name && other.Session != session)
                {
                    return false;
                }
            }
            User user;
            if (usersBySession.TryGetValue(session, out user))
            {
                user.Name = name;
            }
            return true;
        }

        /// <summary>
        /// Keeps each player's best score per ranking id; false for an unknown session. The totals
        /// follow: gkCount is gk_level (levels passed), scoreCount the sum of the per-level (gkN)
        /// bests. Stars are never sent, so starCount stays empty.
        /// </summary>
        bool Submit(string session, string rankingId, int score)
        {
            User user;
            if (!usersBySession.TryGetValue(session, out user))
            {
                return false;
            }
            List<Entry> entries;
            if (!rankings.TryGetValue(rankingId, out entries))
            {
                entries = new List<Entry>();
                rankings[rankingId] = entries;
            }
            Entry entry = entries.FirstOrDefault(e => e.User == user);
            if (entry == null)
            {
                entry = new Entry();
                entry.User = user;
                entry.Score = int.MinValue;
                entries.Add(entry);
            }
            if (score > entry.Score)
            {
                entry.Score = score;
                entry.Seq = ++seq;
            }
            if (rankingId == "gk_level")
            {
                Submit(session, "gkCount", score);
            }
            else if (IsLevel(rankingId))
            {
                Submit(session, "scoreCount", rankings.Where(r => IsLevel(r.Key)).Sum(r => r.Value.Where(e => e.User == user).Sum(e => e.Score)));
            }
            return true;
        }

        static bool IsLevel(string rankingId)
        {
            int level;
            return rankingId.StartsWith("gk") && int.TryParse(rankingId.Substring(2), out level);
        }

        /// <summary>
        /// High scores first (an earlier score first among equals); rank 1 is the top. "score" and
        /// "rank" are the asking player's, present only if the player has a score there.
        /// </summary>
        void Ranking(string session, string rankingId, int start, int size, Dictionary<string, object> data)
        {
            List<Entry> entries;
            if (!rankings.TryGetValue(rankingId, out entries))
            {
                entries = new List<Entry>();
            }
            List<Entry> sorted = entries.OrderByDescending(e => e.Score).ThenBy(e => e.Seq).ToList();
            List<object> others = new List<object>();
            for (int i = Math.Max(start, 0); i < sorted.Count && i < start + size; i++)
            {
                others.Add(new Dictionary<string, object> { { "userName", sorted[i].User.Name }, { "rank", i + 1 }, { "score", sorted[i].Score.ToString() } });
            }
            int mine = sorted.FindIndex(e => e.User.Session == session);
            if (mine >= 0)
            {
                data["score"] = sorted[mine].Score.ToString();
                data["rank"] = mine + 1;
            }
            data["otherPlayer"] = others;
        }

        string GameSession(string deviceId)
        {
            string session;
            if (!gameSessions.TryGetValue(deviceId, out session))
            {
                session = Guid.NewGuid().ToString("N");
                gameSessions[deviceId] = session;
            }
            return session;
        }

        List<Message> Messages(string session)
        {
            List<Message> list;
            if (!feedback.TryGetValue(session, out list))
            {
                list = new List<Message>();
                feedback[session] = list;
            }
            return list;
        }

        /// <summary>
        /// A session's lastTime is its message count, which stays small (the game reads it through a float).
        /// </summary>
        void AddMessage(string session, string sender, string content)
        {
            Message message = new Message();
            message.Content = content;
            message.Sender = sender;
            message.Time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            Messages(session).Add(message);
        }
    }
}
