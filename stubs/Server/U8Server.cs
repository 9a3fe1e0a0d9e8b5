// Stand-in for the game's auth, server-list and pay server: HTTP on 127.0.0.1 with its users in
// memory, the server list and the notice from the data files beside it.
// Start: dotnet Server.dll PORT APP_KEY [USERS_FILE]: the app key that the client signs its token
// checks with, and a file that keeps the accounts (not the balances) from one run to the next,
// written at each registration.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public class U8Server
{
    class User
    {
        public long Id;
        public string Name;
        public string Password;
        public int Balance;
    }

    static readonly JsonSerializerOptions s_fields = new JsonSerializerOptions { IncludeFields = true };
    readonly HttpListener m_listener = new HttpListener();
    readonly int m_port;
    readonly string m_appKey;
    readonly string m_usersFile;
    readonly List<User> m_users = new List<User>();
    readonly Dictionary<string, string> m_bindings = new Dictionary<string, string>(); // guest user id -> bound user id

    public U8Server(int port, string appKey, string usersFile = null)
    {
        m_port = port;
        m_appKey = appKey;
        m_usersFile = usersFile;
        if (File.Exists(usersFile))
            m_users.AddRange(JsonSerializer.Deserialize<List<User>>(File.ReadAllText(usersFile), s_fields));
        m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
    }

    public static void Main(string[] args)
    {
        new U8Server(int.Parse(args[0]), args[1], args.Length > 2 ? args[2] : null).Start();
        Console.WriteLine("U8Server listening on 127.0.0.1:{0}", args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        m_listener.Start();
        Task.Run(Serve);
    }

    public void Stop() { m_listener.Close(); }

    /// <summary>Adds to a user's balance; no request can do this.</summary>
    public void Credit(string name, int amount)
    {
        lock (m_users) m_users.First(u => u.Name == name).Balance += amount;
    }

    async Task Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await m_listener.GetContextAsync(); }
            catch (Exception) { return; }
            string body;
            using (var reader = new StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
            // "/u8server//user/bindGuest" and "/u8server/user/bindGuest" are the same route
            string path = string.Join("/", context.Request.Url.AbsolutePath.Split('/').Where(s => s != "" && s != "u8server"));
            string answer = null;
            try
            {
                lock (m_users) answer = Answer(path, HttpUtility.ParseQueryString(body));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("U8Server {0}: {1}", path, e.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string DataFile(string name) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name)); }

    static string Result(int result) { return "{\"result\":" + result + "}"; }

    string Answer(string path, NameValueCollection form)
    {
        User user;
        switch (path)
        {
            case "serverlist.xml":
                return DataFile(path).Replace("{address}", "127.0.0.1").Replace("{port}", m_port.ToString());
            case "notice.json":
                return DataFile(path);
            case "daldanex/register":
                if (string.IsNullOrEmpty(form["userName"]) || string.IsNullOrEmpty(form["password"])) return Result(1);
                if (m_users.Any(u => u.Name == form["userName"])) return Result(2);
                m_users.Add(new User { Id = 1001 + m_users.Count, Name = form["userName"], Password = form["password"] });
                if (m_usersFile != null)
                    File.WriteAllText(m_usersFile, JsonSerializer.Serialize(m_users.Select(u => new { u.Id, u.Name, u.Password })));
                return Result(0);
            case "daldanex/login":
                user = m_users.FirstOrDefault(u => u.Name == form["userName"] && u.Password == form["password"]);
                return user == null ? Result(1) : "{\"result\":0,\"id\":" + user.Id + "}";
            case "user/getToken":
                user = UserById(IdOf(form["extension"]));
                string sign = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(
                    "appID=" + form["appID"] + "channelID=" + form["channelID"] + "extension=" + form["extension"] + m_appKey)));
                if (user == null || sign != form["sign"]) return "{\"state\":0}";
                return JsonSerializer.Serialize(new { state = 1, data = new { userID = user.Id, token = Guid.NewGuid().ToString("N"), username = user.Name, sdkUserID = user.Name } });
            case "daldanex/pay":
                user = UserById(form["userID"]);
                int money;
                if (user == null || !int.TryParse(form["payMoney"], out money)) return Result(2);
                if (user.Balance < money) return Result(1);
                user.Balance -= money;
                return Result(0);
            case "user/bindGuest":
                string guest = form["oldUserID"], bound = form["newUserID"];
                if (m_bindings.ContainsKey(guest)) return Result(5);
                if (m_bindings.ContainsValue(bound)) return Result(8);
                m_bindings[guest] = bound;
                return Result(1);
            case "user/unBindUser":
                string key = m_bindings.FirstOrDefault(b => b.Value == form["newUserID"]).Key;
                return Result(key != null && m_bindings.Remove(key) ? 1 : 0);
        }
        return null;
    }

    User UserById(string id) { return m_users.FirstOrDefault(u => u.Id.ToString() == id); }

    static string IdOf(string extension)
    {
        try
        {
            JsonElement id;
            using (JsonDocument document = JsonDocument.Parse(extension ?? ""))
                return document.RootElement.TryGetProperty("id", out id) ? id.ToString() : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
