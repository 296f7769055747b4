// Small working replacement of the company's channel server for this client: answers the client's ApiHttpClient calls from channel-data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ChannelServer
{
    /// <summary>A refusal: the client's ApiHttpClient raises it as ApiException with this Code.</summary>
    public class RefusalException : Exception
    {
        public int Code { get; }
        public RefusalException(int code, string message) : base(message) { Code = code; }
    }

    public class Program
    {
        private static ChannelData _data;
        /// <summary>Orders made by getOrder, kept beside the data file's orders.</summary>
        private static readonly List<OrderData> _createdOrders = new();
        /// <summary>Accepted tags per order number.</summary>
        private static readonly Dictionary<string, HashSet<string>> _accepted = new();

        public static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "channel-data.json");
            _data = JsonConvert.DeserializeObject<ChannelData>(File.ReadAllText(file, Encoding.UTF8));

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"ChannelServer listening on http://127.0.0.1:{port}/ (data {file})");

            // One request at a time, so the in-memory orders and tags need no locking.
            while (true)
            {
                var ctx = listener.GetContext();
                Handle(ctx);
            }
        }

        private static void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var path = req.Url.AbsolutePath.Trim('/');
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {req.HttpMethod} /{path}{req.Url.Query} {body}");

            string reply;
            try
            {
                var token = string.IsNullOrWhiteSpace(body) ? null : JToken.Parse(body);
                var args = new Dictionary<string, JToken>(StringComparer.OrdinalIgnoreCase);
                foreach (var key in req.QueryString.AllKeys.Where(k => k != null)) args[key] = req.QueryString[key];
                if (token is JObject obj)
                    foreach (var p in obj.Properties()) args[p.Name] = p.Value;

                var data = Dispatch(path.ToLowerInvariant(), args, token);
                reply = JsonConvert.SerializeObject(new { code = 0, data });
            }
            catch (RefusalException ex)
            {
                reply = JsonConvert.SerializeObject(new { code = ex.Code, message = ex.Message });
            }
            catch (Exception ex)
            {
                reply = JsonConvert.SerializeObject(new { code = 500, message = ex.Message });
            }
            Console.WriteLine("  -> " + reply);

            var bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static object Dispatch(string path, IDictionary<string, JToken> args, JToken body)
        {
            switch (path)
            {
                case "user/login":
                    return SignIn(args);
                case "user/factorylogin":
                    Console.WriteLine($"  factory sign-in sn={Arg(args, "sn")} version={Arg(args, "version")} key={Arg(args, "key")}");
                    return SignIn(args);
                case "basicdata/getclientmenus":
                    return _data.Menus;
                case "rfid/basicdata/checkdeliveryorder":
                    return CheckDeliveryOrder(args);
                case "rfid/basicdata/getorder":
                    return GetOrder(Arg(args, "lastSiteCode"), int.Parse(Arg(args, "type") ?? "0"));
                case "rfid/basicdata/uploadrfid":
                    return UploadRfid(body);
                case "rfid/database/getregex":
                    return _data.Regex;
                case "rfid/database/getoalist":
                    {
                        var pagenum = int.Parse(Arg(args, "pagenum") ?? "1");
                        var pagesize = int.Parse(Arg(args, "pagesize") ?? "10");
                        return _data.Messages.Skip((pagenum - 1) * pagesize).Take(pagesize)
                                    .Select(m => new { m.id, m.title, m.time }).ToList();
                    }
                case "rfid/database/getoadetail":
                    {
                        var msgid = Arg(args, "msgid");
                        return _data.Messages.FirstOrDefault(m => m.id == msgid)
                               ?? throw new RefusalException(404, "消息不存在");
                    }
                case "rfid/database/getfixcategory":
                    return new { result = _data.FixCategories };
                case "update/checkupdate":
                    return CheckUpdate(args);
                case "rfid/database/vaildsn":
                    // The licence is never granted here.
                    return new { result = false };
                case "rfid/database/allvaildsns":
                    return new string[0];
                default:
                    throw new RefusalException(404, "接口不存在：" + path);
            }
        }

        private static string Arg(IDictionary<string, JToken> args, string name)
        {
            return args.TryGetValue(name, out var v) && v != null && v.Type != JTokenType.Null ? v.ToString() : null;
        }

        private static object SignIn(IDictionary<string, JToken> args)
        {
            var account = Arg(args, "account");
            var user = _data.Users.FirstOrDefault(u => u.Account == account);
            if (user == null || user.Password != Arg(args, "password"))
                throw new RefusalException(401, "用户名或密码错误");
            return user.ToReply();
        }

        private static OrderData FindOrder(string number)
        {
            return _data.Orders.Concat(_createdOrders).FirstOrDefault(o => o.DeliveryOrderNumber == number);
        }

        /// <summary>The three forms name the order, the site and the operation differently.</summary>
        private static OrderData CheckDeliveryOrder(IDictionary<string, JToken> args)
        {
            var number = Arg(args, "deliveryOrder") ?? Arg(args, "number") ?? Arg(args, "Order");
            var site = Arg(args, "scanSite");
            var type = Arg(args, "type") ?? Arg(args, "category") ?? Arg(args, "OptType");
            Console.WriteLine($"  check order {number} site={site} type={type}");
            return FindOrder(number) ?? throw new RefusalException(601, "交货单不存在：" + number);
        }

        private static OrderData GetOrder(string lastSiteCode, int type)
        {
            var order = _data.Orders.Concat(_createdOrders).FirstOrDefault(o => o.OriginCode == lastSiteCode && o.Type == type);
            if (order != null) return order;

            order = new OrderData
            {
                DeliveryOrderNumber = $"ZZZ{DateTime.Now:yyyyMMdd}{_createdOrders.Count + 1:000000}",
                OriginCode = lastSiteCode,
                LinkSiteCode = "",
                DestinationCode = "",
                DestinationName = "",
                Type = type,
            };
            _createdOrders.Add(order);
            Console.WriteLine("  created order " + JsonConvert.SerializeObject(order));
            return order;
        }

        /// <summary>Answers the failures only; the client treats every tag missing from the answer as accepted.</summary>
        private static List<object> UploadRfid(JToken body)
        {
            var items = body is JArray arr ? arr.ToObject<List<BatchUploadData>>()
                      : body is JObject ? new List<BatchUploadData> { body.ToObject<BatchUploadData>() }
                      : new List<BatchUploadData>();
            var failures = new List<object>();
            foreach (var item in items)
            {
                string why = null;
                if (FindOrder(item.batchNo) == null) why = "交货单不存在";
                else if (item.rfid == null || !Regex.IsMatch(item.rfid, _data.Regex)) why = "RFID格式不正确";
                else
                {
                    if (!_accepted.TryGetValue(item.batchNo, out var tags)) _accepted[item.batchNo] = tags = new HashSet<string>();
                    if (!tags.Add(item.rfid)) why = "该RFID已上传";
                }

                if (why == null)
                    Console.WriteLine($"  accepted {item.rfid} order={item.batchNo} type={item.type} site={item.siteCode} next={item.nextSiteCode} tray={item.trayNo} man={item.scanManCode} sn={item.pdaSn} at={item.scanDate} fix={item.RfidExceptionTypeId}");
                else
                {
                    Console.WriteLine($"  refused {item.rfid} order={item.batchNo}: {why}");
                    failures.Add(new { Code = item.rfid, DeliveryOrder = item.batchNo, Result = "Faild", Remark = why });
                }
            }
            return failures;
        }

        /// <summary>The client reads data as a JSON string holding CheckVersionRes; a data file without a latest version refuses with 603.</summary>
        private static string CheckUpdate(IDictionary<string, JToken> args)
        {
            var sent = int.TryParse(Arg(args, "editionMark"), out var mark) ? mark : 0;
            var v = _data.LatestVersion ?? throw new RefusalException(603, "设备管理系统接口异常：没有版本信息");
            var result = new
            {
                upgrade = v.editionMark > sent,
                v.force,
                v.editionNum,
                v.downloadAddress,
                v.updateExplain,
                v.hashcode,
                v.editionMark,
            };
            return JsonConvert.SerializeObject(new { status = true, result });
        }
    }
}
