// Stand-in for the UC server's REST interface (006's IO.Swagger DefaultApi, base path /rest/): login with
// nonce and secret, users and avatars, the address book, tags, function key sets, managed conferences,
// phone numbers and voicemail boxes, all answered from the server's state over System.Net.HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.values;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UcServer
{
    public class RestException : Exception
    {
        public readonly int Status;
        public RestException(int status, string message) : base(message) { Status = status; }
    }

    public sealed class Rest : IDisposable
    {
        private sealed class Request
        {
            public User User;
            public string Token;
            public Match Path;
            public JToken Body;
            public byte[] Raw;
            public HttpListenerRequest Http;
            public string this[int group] => Uri.UnescapeDataString(Path.Groups[group].Value);
            public string Query(string name) => Http.QueryString[name];
        }

        private readonly Telephony t;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, User> tokens = new Dictionary<string, User>();
        private readonly HashSet<string> nonces = new HashSet<string>();
        private readonly Dictionary<User, string> neonTokens = new Dictionary<User, string>();
        private readonly List<Tuple<string, Regex, bool, Func<Request, object>>> routes = new List<Tuple<string, Regex, bool, Func<Request, object>>>();
        private int counter;

        // A literal path is listed before a pattern that would also match it.
        public Rest(Telephony telephony, string host, int port)
        {
            t = telephony;
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
            Route("GET", "/login", false, r => { var nonce = Guid.NewGuid().ToString("N"); nonces.Add(nonce); return new JObject { ["nonce"] = nonce }; });
            Route("POST", "/login", false, Login);
            Route("DELETE", "/login/([^/]+)", true, r => { if (r[1] != r.Token) throw new RestException(403, "Only the own token can be logged out."); tokens.Remove(r.Token); return null; });
            Route("GET", "/users/me", true, r => UserJson(r.User));
            Route("GET", "/users/(\\d+)", true, r => UserJson(UserById(r[1])));
            Route("PUT", "/users/(\\d+)", true, PutUser);
            Route("GET", "/users/(\\d+)/avatar", true, r => UserById(r[1]).Avatar ?? throw new RestException(404, "No avatar."));
            Route("PUT", "/users/(\\d+)/avatar", true, r => SetAvatar(Own(r), r.Raw.Length == 0 ? null : r.Raw));
            Route("DELETE", "/users/(\\d+)/avatar", true, r => SetAvatar(Own(r), null));
            Route("GET", "/accounts", true, r => new JArray(Accounts()));
            Route("GET", "/contacts", true, ContactList);
            Route("POST", "/contacts", true, r => SaveContact(r.User, null, (JObject)r.Body));
            Route("GET", "/contacts/([^/]+)", true, r => Contact(r.User, r[1]));
            Route("PUT", "/contacts/([^/]+)", true, r => SaveContact(r.User, r[1], (JObject)r.Body));
            Route("DELETE", "/contacts/([^/]+)", true, r => { if (r.User.Contacts.RemoveAll(c => c.Id == r[1]) == 0) throw new RestException(404, "No contact " + r[1]); return null; });
            Route("GET", "/tags", true, r => new JArray(r.User.Tags.Select(tag => (JObject)tag["json"])));
            Route("POST", "/tags", true, r => { var tag = (JObject)r.Body; tag["id"] = "tag-" + Interlocked.Increment(ref counter); tag["owner"] = r.User.Login; r.User.Tags.Add(new Entry { ["id"] = (string)tag["id"], ["json"] = tag }); return tag; });
            Route("GET", "/scheme", true, r => new JObject { ["detailBlocks"] = new JArray(Block("person", Scheme)) });
            Route("GET", "/functionkeysets", true, r => new JArray(new JObject { ["id"] = UserId(r.User).ToString(), ["name"] = r.User.Name }));
            Route("GET", "/functionkeysets/([^/]+)/", true, r => new JArray(KeySet(r).FunctionKeys.OrderBy(k => k.Get<int>("position")).Select(RestKey)));
            Route("PUT", "/functionkeysets/([^/]+)/", true, PutKeys);
            Route("GET", "/functionkeysets/([^/]+)/phones", true, r => new JArray(KeySet(r).PhoneIds));
            Route("PUT", "/functionkeysets/([^/]+)/phones/([^/]+)", true, r => { if (!KeySet(r).PhoneIds.Contains(r[2])) throw new RestException(404, "No phone " + r[2]); return null; });
            Route("GET", "/functionkeysets/([^/]+)/([^/]+)/edit", true, r => EditKey(r.User, KeySet(r).FunctionKeys.FirstOrDefault(k => k.Id == r[2]) ?? throw new RestException(404, "No key " + r[2])));
            Route("GET", "/functionkeydefaults", true, r => EditKey(r.User, null));
            Route("GET", "/conferenceconfiguration", true, r => new JObject { ["userId"] = UserId(r.User), ["managedConferences"] = r.User.ManagedConferences.Count });
            Route("GET", "/users/(\\d+)/managedConferences", true, ConferenceList);
            Route("POST", "/users/(\\d+)/managedConferences", true, r => SaveConference(Own(r), null, (JObject)r.Body));
            Route("GET", "/users/(\\d+)/managedConferences/(\\d+)", true, r => (JObject)Conference(Own(r), r[2])["json"]);
            Route("PUT", "/users/(\\d+)/managedConferences/(\\d+)", true, r => SaveConference(Own(r), r[2], (JObject)r.Body));
            Route("DELETE", "/users/(\\d+)/managedConferences/(\\d+)", true, r => { Own(r).ManagedConferences.Remove(Conference(r.User, r[2])); return null; });
            Route("POST", "/users/(\\d+)/managedConferences/(\\d+)/start", true, r => { Conference(Own(r), r[2]); t.StartConference(r.User, r[2], null); return null; });
            Route("GET", "/neonauthentication", true, r => new JObject { ["id"] = Environment.MachineName, ["token"] = NeonToken(r.User) });
            Route("GET", "/phonenumbers/(\\d+)", true, r => PhoneNumber(int.Parse(r[1])));
            Route("GET", "/users/(\\d+)/phonenumberconfig", true, r => new JObject { ["primaryExternalNumberId"] = 0, ["userId"] = UserId(UserById(r[1])) });
            Route("GET", "/users/(\\d+)/phonenumberconfig/phonenumbers", true, r => new JArray(new JObject { ["phoneNumberId"] = UserId(UserById(r[1])), ["serviceId"] = 1 }));
            Route("GET", "/voicemailboxes", true, r => new JArray(t.Directory.Users.Where(u => Matches(r.Query("searchTerm"), u.Name, u.Number))
                .Select(u => new JObject { ["id"] = u.MailboxId, ["name"] = u.Name, ["number"] = u.Number })));
            Route("GET", "/files/fax/([^/]+)", true, r => File.ReadAllBytes(UciRequests.Find(r.User.Faxes, r[1]).Get<string>("file") ?? throw new RestException(404, "No file.")));
        }

        private void Route(string method, string path, bool authenticated, Func<Request, object> handler) =>
            routes.Add(Tuple.Create(method, new Regex("^" + (path.StartsWith("/files") ? "" : "/rest") + path + "$"), authenticated, handler));

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }) { IsBackground = true, Name = "REST" }.Start();
        }

        public void Dispose() => listener.Close();

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var raw = new MemoryStream();
                context.Request.InputStream.CopyTo(raw);
                var path = context.Request.Url.AbsolutePath;
                var route = routes.FirstOrDefault(r => r.Item1 == context.Request.HttpMethod && r.Item2.IsMatch(path));
                if (route == null)
                    throw new RestException(routes.Any(r => r.Item2.IsMatch(path)) ? 405 : 404, "No operation " + context.Request.HttpMethod + " " + path);
                var request = new Request { Path = route.Item2.Match(path), Raw = raw.ToArray(), Http = context.Request, Token = context.Request.Headers["authToken"] };
                var text = Encoding.UTF8.GetString(request.Raw);
                if (context.Request.ContentType?.Contains("json") == true && text.Trim().Length > 0)
                    request.Body = JToken.Parse(text);
                object result;
                lock (t.Lock)
                {
                    if (route.Item3 && (request.Token == null || !tokens.TryGetValue(request.Token, out request.User)))
                        throw new RestException(401, "Not logged in.");
                    result = route.Item4(request);
                }
                if (result is byte[] bytes)
                    Write(response, 200, MimeType(bytes), bytes);
                else if (result != null)
                    Write(response, 200, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result)));
                else
                    Write(response, 204, null, new byte[0]);
            }
            catch (Exception e)
            {
                var status = e is RestException rest ? rest.Status : e is JsonException || e is InvalidCastException || e is FormatException ? 400 : 500;
                Write(response, status, "application/json", Encoding.UTF8.GetBytes(new JObject { ["message"] = e.Message }.ToString()));
            }
        }

        private static void Write(HttpListenerResponse response, int status, string type, byte[] body)
        {
            try
            {
                response.StatusCode = status;
                if (type != null)
                    response.ContentType = type;
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
            catch (Exception) { }
        }

        public static string MimeType(byte[] data) =>
            data == null ? null : data.Length > 3 && data[0] == 0x89 && data[1] == 'P' ? "image/png" : data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8 ? "image/jpeg"
            : data.Length > 4 && data[0] == '%' && data[1] == 'P' ? "application/pdf" : "application/octet-stream";

        // The secret is the hex SHA-256 of "nonce:loginId:password" for a nonce this server gave out.
        private object Login(Request r)
        {
            var nonce = (string)r.Body?["nonce"];
            var secret = (string)r.Body?["secret"];
            if (nonce == null || !nonces.Remove(nonce))
                throw new RestException(401, "Unknown or used nonce.");
            var user = t.Directory.Users.FirstOrDefault(u => Secret(nonce, u) == secret) ?? throw new RestException(401, "Wrong login id or password.");
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = user;
            return new JObject { ["token"] = token };
        }

        public static string Secret(string nonce, User user)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(nonce + ":" + user.Login + ":" + user.Password)).Select(b => b.ToString("x2")));
        }

        // The video meeting token: one per user, issued at the first request and kept while the server runs.
        private string NeonToken(User user) => neonTokens.TryGetValue(user, out var token) ? token : neonTokens[user] = Guid.NewGuid().ToString("N");

        private int UserId(User user) => t.Directory.Users.IndexOf(user) + 1;

        private User UserById(string id) => int.TryParse(id, out var n) && n >= 1 && n <= t.Directory.Users.Count ? t.Directory.Users[n - 1] : throw new RestException(404, "No user " + id);

        private User Own(Request r) => UserById(r[1]) == r.User ? r.User : throw new RestException(403, "Only the own user can be changed.");

        private JObject UserJson(User user)
        {
            var names = user.Name.Split(new[] { ' ' }, 2);
            return new JObject { ["id"] = UserId(user), ["login"] = user.Login, ["firstName"] = names[0], ["familyName"] = names.Length > 1 ? names[1] : "", ["email"] = user.Email, ["language"] = "de" };
        }

        private object PutUser(Request r)
        {
            var user = Own(r);
            var body = (JObject)r.Body;
            if (!string.IsNullOrEmpty((string)body["password"]))
                throw new RestException(403, "Passwords are set in the server's user administration (users.txt).");
            var first = (string)body["firstName"] ?? user.Name.Split(' ')[0];
            var family = (string)body["familyName"];
            user.Name = string.IsNullOrEmpty(family) ? first : first + " " + family;
            user.Email = (string)body["email"] ?? user.Email;
            return null;
        }

        private object SetAvatar(User user, byte[] image)
        {
            user.Avatar = image;
            using (var sha = SHA1.Create())
                user.AvatarHash = image == null ? null : string.Concat(sha.ComputeHash(image).Select(b => b.ToString("x2")));
            t.PublishUserState(user);
            return null;
        }

        private IEnumerable<JObject> Accounts() =>
            t.Directory.Users.Select(u => new JObject { ["accountId"] = UserId(u), ["displayInformation"] = u.Name, ["primaryInternalPhoneNumber"] = u.Number })
            .Concat(t.Directory.Queues.Select(q => new JObject { ["accountId"] = q.Id, ["displayInformation"] = q.Name, ["primaryInternalPhoneNumber"] = q.Number }));

        private static readonly string[][] Scheme =
        {
            new[] { "firstName", "FIRSTNAME" }, new[] { "familyName", "FAMILYNAME" }, new[] { "company", "COMPANYNAME" }, new[] { "email", "EMAIL" },
            new[] { "phone", "OFFICEPHONENUMBER" }, new[] { "mobile", "MOBILEPHONENUMBER" }, new[] { "messenger", "MESSENGER" },
        };

        private static JObject Block(string name, IEnumerable<string[]> attributes, Func<string, string> value = null) =>
            new JObject { ["name"] = name, ["attributes"] = new JArray(attributes.Select(a => new JObject { ["name"] = a[0], ["displayKey"] = a[1], ["i18nDisplayName"] = a[0], ["value"] = value?.Invoke(a[0]) })) };

        // The address book: the user's own contacts and, read-only, the server's users.
        private IEnumerable<JObject> Contacts(User user) =>
            user.Contacts.Select(c => (JObject)c["json"]).Concat(t.Directory.Users.Select(u =>
            {
                var names = u.Name.Split(new[] { ' ' }, 2);
                var values = new Dictionary<string, string> { ["firstName"] = names[0], ["familyName"] = names.Length > 1 ? names[1] : "", ["email"] = u.Email, ["phone"] = u.Number, ["messenger"] = u.ChatJid(t.Server.Host) };
                return new JObject { ["id"] = "user-" + u.Login, ["editable"] = false, ["jabberId"] = u.ChatJid(t.Server.Host), ["tags"] = new JArray(),
                    ["blocks"] = new JArray(Block("person", Scheme, a => values.TryGetValue(a, out var v) ? v : null)) };
            }));

        private static Dictionary<string, string> Values(JObject contact) =>
            contact["blocks"]?.SelectMany(b => b["attributes"] ?? new JArray()).Where(a => a["name"] != null).GroupBy(a => (string)a["name"]).ToDictionary(g => g.Key, g => (string)g.First()["value"], StringComparer.OrdinalIgnoreCase) ?? new Dictionary<string, string>();

        private static bool Matches(string term, params string[] values) => string.IsNullOrEmpty(term) || values.Any(v => v != null && v.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0);

        private object ContactList(Request r)
        {
            var tags = r.Http.QueryString.GetValues("tags") ?? new string[0];
            var found = Contacts(r.User).Where(c => Matches(r.Query("searchTerms"), Values(c).Values.ToArray()))
                .Where(c => tags.All(tag => c["tags"]?.Any(x => (string)x["id"] == tag) == true)).ToList();
            int.TryParse(r.Query("page"), out var page);
            var size = int.TryParse(r.Query("pagesize"), out var s) && s > 0 ? s : int.MaxValue;
            var ordered = found.OrderBy(c => Values(c).TryGetValue(r.Query("sort") ?? "familyName", out var v) ? v : "", StringComparer.OrdinalIgnoreCase).ToList();
            if (r.Query("sortdirection")?.StartsWith("desc", StringComparison.OrdinalIgnoreCase) == true)
                ordered.Reverse();
            return new JObject
            {
                ["contacts"] = new JArray(ordered.Skip(Math.Max(0, page) * (size == int.MaxValue ? 0 : size)).Take(size).Select(c => new JObject { ["id"] = c["id"], ["additionalValues"] = JObject.FromObject(Values(c)) })),
                ["summaryBlockSchema"] = Block("summary", Scheme.Take(4)),
                ["phoneNumbersBlockSchema"] = Block("phoneNumbers", Scheme.Skip(4).Take(2)),
            };
        }

        private JObject Contact(User user, string id) => Contacts(user).FirstOrDefault(c => (string)c["id"] == id) ?? throw new RestException(404, "No contact " + id);

        private object SaveContact(User user, string id, JObject contact)
        {
            var entry = id == null ? new Entry { ["id"] = "contact-" + Interlocked.Increment(ref counter) } : user.Contacts.FirstOrDefault(c => c.Id == id)
                ?? throw new RestException(id.StartsWith("user-") ? 403 : 404, "The contact " + id + " cannot be changed.");
            contact["id"] = entry.Id;
            contact["editable"] = true;
            entry["json"] = contact;
            if (id == null)
                user.Contacts.Add(entry);
            return null;
        }

        // The UCI type first, then the names the client's REST model gives it (the first one is sent).
        private static readonly string[][] KeyTypes =
        {
            new[] { "BUSY_LAMP_FIELD", "BLF", "BusyLampField", "Blf" }, new[] { "QUICK_DIAL", "DI", "QuickDial", "Quickdial" },
            new[] { "DO_NOT_DISTURB", "DND", "DoNotDisturb", "Dnd", "ManualDnd" }, new[] { "COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBER", "CCBS", "CompletionOfCallsToBusySubscriber", "Ccbs" },
            new[] { "PARK_AND_ORBIT", "PO", "ParkAndOrbit", "Pos" }, new[] { "GROUP_LOGIN", "GROUP", "GroupLogin", "GroupLogon" },
            new[] { "FORWARD_CALL_UNCONDITIONAL", "FORWARD", "ForwardAllNumbers", "ControlFwdVoipOld" }, new[] { "FORWARD_NUMBER_UNCONDITIONAL", "FORWARDNUMBER", "ForwardSingleNumber", "ConditionBusyNoanswerOrAllOldvPbx" },
            new[] { "FORWARD_TO_TARGET", "FORWARDTOTARGET", "ForwardToTarget" }, new[] { "SIGNAL_NUMBER", "USEREVENT", "SignalNumber", "Number" },
            new[] { "MODULE_ACTIVATION", "MODECTRL", "ModuleActivation" }, new[] { "PHONE_CONTACT_LIST", "PHONEBOOK", "PhoneAddressBook", "PhoneContact", "PhoneContacts" },
            new[] { "PHONE_CALL_LIST_INCOMING", "PHONELIST", "PhoneCallList", "CallList" }, new[] { "PHONE_DTMF", "PHONEDTMF", "PhoneDTMF", "PhoneSendDtmf" },
            new[] { "PHONE_GENERIC_URL", "PHONEURL", "PhoneGenericURL", "PhoneStartUrl" }, new[] { "SEPARATOR", "SEPARATOR", "Seperator", "Separator" },
        };

        // One function key set a user: its id is the user's id; the client asks for its own set as "0".
        private User KeySet(Request r) => r[1] == "0" || r[1] == r.User.Login || UserById(r[1]) == r.User ? r.User : throw new RestException(403, "Not the own function key set.");

        private JObject RestKey(Entry key)
        {
            var blf = t.Directory.FindByNumber(key.Get<string>("phoneNumber") ?? "");
            var rest = new JObject { ["id"] = key.Id, ["position"] = key.Get<int>("position"), ["name"] = key.Get<string>("name"),
                ["functionKeyType"] = KeyTypes.FirstOrDefault(k => k[0] == key.Get<FunctionKeyType>("type").name())?[1] ?? "SEPARATOR",
                ["directCallTargetnumber"] = key.Get<string>("phoneNumber"), ["blfAccountId"] = blf == null ? t.Directory.FindQueue(key.Get<string>("phoneNumber"))?.Id : UserId(blf),
                ["groupIds"] = key.Get<List<int>>("groupIds") == null ? null : new JArray(key.Get<List<int>>("groupIds")) };
            // the other fields of a saved key (park orbit, signal number, forward numbers, ...) as the client sent them
            foreach (var field in key.Get<JObject>("json")?.Properties().Where(p => rest.Property(p.Name) == null) ?? Enumerable.Empty<JProperty>())
                rest[field.Name] = field.Value;
            return rest;
        }

        private object PutKeys(Request r)
        {
            var user = KeySet(r);
            var keys = new List<Entry>();
            foreach (JObject key in (JArray)r.Body)
            {
                var type = KeyTypes.FirstOrDefault(k => k.Skip(1).Contains((string)key["functionKeyType"])) ?? throw new RestException(400, "Unknown key type " + key["functionKeyType"]);
                var number = (string)key["directCallTargetnumber"];
                if (key["blfAccountId"]?.Type == JTokenType.Integer)
                    number = t.Directory.Queues.FirstOrDefault(q => q.Id == (int)key["blfAccountId"])?.Number ?? UserById((string)key["blfAccountId"]).Number;
                // The client marks a new key with the id "-1": it gets an id that no other key of the set has.
                var id = (string)key["id"];
                if (string.IsNullOrEmpty(id) || id == "-1")
                    do id = "fk-" + user.Login + "-" + Interlocked.Increment(ref counter);
                    while (user.FunctionKeys.Concat(keys).Any(k => k.Id == id) || ((JArray)r.Body).Any(k => (string)k["id"] == id));
                keys.Add(new Entry { ["id"] = id, ["position"] = (int?)key["position"] ?? keys.Count,
                    ["type"] = FunctionKeyType.valueOf(type[0]), ["name"] = (string)key["name"], ["phoneNumber"] = number,
                    ["groupIds"] = key["groupIds"]?.Select(g => (int)g).ToList(), ["poNumber"] = (string)key["poNumber"], ["json"] = key,
                    // a forward key switches a redirection of the user: forward all numbers the one of its forward type, the others "always"
                    ["redirectType"] = !type[0].StartsWith("FORWARD") ? null : type[0] != "FORWARD_CALL_UNCONDITIONAL" ? RedirectSettingType.ALWAYS
                        : new[] { RedirectSettingType.ALWAYS, RedirectSettingType.BUSY, RedirectSettingType.TIMEOUT }[Math.Max(0, Array.IndexOf(ForwardTypes, (string)key["forwardType"]))],
                    ["destination"] = type[0] == "FORWARD_TO_TARGET" ? (string)key["forwardTarget"] : null, ["toMailbox"] = (string)key["forwardTargetType"] == "Mailid",
                    ["active"] = user.FunctionKeys.FirstOrDefault(k => k.Id == id)?.Get<bool>("active") ?? false });
            }
            user.FunctionKeys.Clear();
            user.FunctionKeys.AddRange(keys);
            var beans = Beans.List(keys.Select(t.KeyOf));
            t.Server.Send<UciFunctionKeyEvents>(user, e => e.functionKeysChanged(beans));
            return null;
        }

        // A forward all numbers key's forward types (always, busy, timeout), as the client names them.
        private static readonly string[] ForwardTypes = { "ForwardTypeEnumAll", "ForwardTypeEnumAsap", "ForwardTypeEnumNumber" };

        // The properties of a key, one part a key type (a new key gets them empty): the client reads the part of the type it shows.
        private JObject EditKey(User user, Entry key)
        {
            var saved = key?.Get<JObject>("json") ?? new JObject();
            var name = key?.Get<string>("name");
            var blf = key == null ? null : t.Directory.FindByNumber(key.Get<string>("phoneNumber") ?? "");
            var redirected = saved["redirectNumberIds"]?.Select(n => (int?)n).ToList() ?? new List<int?>();
            var forwardTypes = new[] { "ALWAYS", "BUSY", "TIMEOUT" };
            var signal = SignalNumbers(user).FirstOrDefault(n => (int)n["id"] == ((int?)saved["displayNumberId"] ?? -1));
            var groups = t.Directory.Queues.Where(q => q.Agents.Contains(user)).ToList();
            return new JObject { ["editFunctionKeyBusyLampField"] = new JObject { ["availableAccounts"] = new JArray(Accounts()), ["name"] = name,
                ["number"] = key?.Get<string>("phoneNumber"), ["blfAccountId"] = blf == null ? null : (int?)UserId(blf), ["blfDisplayInformation"] = blf?.Name },
                ["editFunctionKeyQuickDial"] = new JObject { ["name"] = name, ["number"] = key?.Get<string>("phoneNumber") },
                ["editFunctionKeyDnd"] = new JObject { ["name"] = name }, ["editFunctionKeyCcbs"] = new JObject { ["name"] = name }, ["editFunctionKeySeperator"] = new JObject { ["name"] = name },
                // a forward key redirects the user's own number and, as group numbers, his queues' numbers
                ["editFunctionKeyForwardNumberUnconditional"] = new JObject { ["name"] = name, ["editCalledNumbers"] = new JArray(new[] { UserId(user) }.Concat(groups.Select(q => q.Id))
                    .Select(id => new JObject { ["numberId"] = id, ["number"] = PhoneNumber(id)["number"], ["group"] = id != UserId(user), ["activated"] = redirected.Contains(id) })) },
                ["editFunctionKeyForwardCall"] = new JObject { ["name"] = name, ["forwardTypes"] = new JArray(forwardTypes),
                    ["forwardType"] = forwardTypes[Math.Max(0, Array.IndexOf(ForwardTypes, (string)saved["forwardType"]))] },
                ["editFunctionKeyForwardToTarget"] = new JObject { ["name"] = name, ["forwardTarget"] = saved["forwardTarget"], ["forwardTargetType"] = (string)saved["forwardTargetType"] == "Mailid" ? "MAILBOX" : "ADDRESS",
                    ["redirectNumberIds"] = new JArray(redirected.Select(n => n.ToString())) },
                ["editFunctionKeyGroupLogin"] = new JObject { ["name"] = name, ["editFunctionKeyGlGroupSettings"] = new JArray(groups.Select(q => new JObject { ["groupId"] = q.Id, ["groupname"] = q.Name,
                    ["activated"] = key?.Get<List<int>>("groupIds")?.Contains(q.Id) == true })) },
                ["editFunctionKeyParkAndOrbit"] = new JObject { ["name"] = name, ["parkAndOrbitNumber"] = key?.Get<string>("poNumber"), ["parkAndOrbitNumbers"] = new JArray(Enumerable.Range(0, 100).Select(n => n.ToString("00"))) },
                ["editFunctionKeySignalNumber"] = new JObject { ["name"] = name, ["phoneNumberId"] = signal?["id"], ["phoneNumber"] = signal?["number"], ["possibleSignalnumbers"] = new JArray(SignalNumbers(user)) },
                ["editFunctionKeyModuleActivation"] = new JObject { ["name"] = name, ["editFunctionKeyMaModuleSettings"] = new JArray() },
                // a phone contact key opens the phone's address book (the list or the search) in a folder: the user's tags
                ["editFunctionKeyPhoneContact"] = new JObject { ["name"] = name, ["addressbookRequest"] = (string)saved["addressbookRequest"] == "Number2" ? "Contactsearch" : "Contactlist",
                    ["addressbookRequests"] = new JArray("Contactlist", "Contactsearch"), ["folders"] = new JArray(user.Tags.Select(tag => ((JObject)tag["json"])["name"])), ["selectedFolder"] = saved["addressBookFolderName"] },
                ["editFunctionKeyCallList"] = new JObject { ["name"] = name, ["callListRequest"] = (string)saved["callListRequest"] ?? "INCOMING", ["callListRequests"] = new JArray("INCOMING", "MISSED", "OUTGOING") },
                ["editFunctionKeyDtmf"] = new JObject { ["name"] = name, ["dtmf"] = saved["dtmf"] },
                ["editFunctionKeyGenericUrl"] = new JObject { ["name"] = name, ["genericURL"] = saved["genericURL"] } };
        }

        // The numbers a user can show to those he calls: his own and his queues' numbers as the trunk's extensions.
        private IEnumerable<JObject> SignalNumbers(User user) =>
            new[] { UserId(user) }.Concat(t.Directory.Queues.Where(q => q.Agents.Contains(user)).Select(q => q.Id)).Select(id =>
            {
                var number = PhoneNumber(id);
                number["type"] = "EXTERNAL";
                number["nationalPrefix"] = t.Directory.CountryCode;
                number["localPrefix"] = t.Directory.AreaCode;
                return number;
            });

        private Entry Conference(User user, string id) => user.ManagedConferences.FirstOrDefault(c => c.Id == id) ?? throw new RestException(404, "No conference " + id);

        // One page of the user's conferences (the client asks page after page until one is short).
        private object ConferenceList(Request r)
        {
            var conferences = Own(r).ManagedConferences;
            int.TryParse(r.Query("page"), out var page);
            var size = int.TryParse(r.Query("pagesize"), out var s) && s > 0 ? s : conferences.Count;
            return new JArray(conferences.Skip(Math.Max(0, page) * size).Take(size).Select(c => Summary(c)));
        }

        private static JObject Summary(Entry conference)
        {
            var json = (JObject)conference["json"];
            return new JObject { ["conferenceId"] = json["conferenceId"], ["name"] = json["name"], ["startTime"] = json["startTime"], ["isActive"] = conference.Get<bool>("isActive"), ["isReadonly"] = false, ["isTerminated"] = false };
        }

        private object SaveConference(User user, string id, JObject conference)
        {
            var entry = id == null ? new Entry { ["id"] = Interlocked.Increment(ref counter).ToString() } : Conference(user, id);
            conference["conferenceId"] = int.Parse(entry.Id);
            // the user who saves the conference takes part in it as its moderator
            var participants = conference["participants"] as JArray ?? new JArray();
            if (!participants.Any(p => (int?)p["userId"] == UserId(user)))
                participants.Add(new JObject { ["userId"] = UserId(user), ["displayName"] = user.Name, ["isModerator"] = true });
            conference["participants"] = participants;
            entry["json"] = conference;
            entry["numbers"] = (conference["participants"] ?? new JArray()).Select(p => (string)p["phoneNumber"] ?? (p["userId"]?.Type == JTokenType.Integer ? t.Directory.Queues.FirstOrDefault(q => q.Id == (int)p["userId"])?.Number ?? UserById((string)p["userId"]).Number : null))
                .Where(n => !string.IsNullOrEmpty(n) && n != user.Number).ToList();
            if (id == null)
                user.ManagedConferences.Add(entry);
            return null;
        }

        private JObject PhoneNumber(int id)
        {
            var user = id >= 1 && id <= t.Directory.Users.Count ? t.Directory.Users[id - 1] : null;
            var queue = t.Directory.Queues.FirstOrDefault(q => q.Id == id);
            if (user == null && queue == null)
                throw new RestException(404, "No phone number " + id);
            return new JObject { ["id"] = id, ["number"] = user?.Number ?? queue.Number, ["type"] = "INTERNAL", ["assigned"] = true,
                ["assignedUserAccountId"] = user == null ? null : (int?)id, ["assignedGroupAccountId"] = queue?.Id };
        }
    }
}
