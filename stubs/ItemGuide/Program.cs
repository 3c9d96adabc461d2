// 아이템 가이드 사이트(http://ro.gnjoy.com/guide/runemidgarts/...)의 대역(stand-in) 서버.
// items.json 의 아이템으로 목록 페이지, 상세 페이지(itemview.asp), 아이템 이미지를 돌려준다.
// 사용법: dotnet run --project stubs/ItemGuide -- [포트]   (기본 18080, 127.0.0.1)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

class Item
{
    public int Seq { get; set; }
    public uint Id { get; set; }
    public string Name { get; set; }
    public string Slot { get; set; }
    public string Category { get; set; }
    public string Position { get; set; }
    public string Weight { get; set; }
    public string Price { get; set; }
    public string RequireLevel { get; set; }
    public string Level { get; set; }
    public string Attack { get; set; }
    public string Defense { get; set; }
    public string Detail { get; set; }
}

class ItemData
{
    public int PageSize { get; set; }
    public List<Item> Items { get; set; }
}

static class Program
{
    // 목록 페이지 이름 -> itemSeq (아이템 종류)
    static readonly Dictionary<string, int> Lists = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
    {
        ["itemWeaponList.asp"] = 1, ["itemdefenselist.asp"] = 2, ["itemclotheslist.asp"] = 3, ["itemshadowlist.asp"] = 4,
        ["itemcardlist.asp"] = 5, ["itemspeciallist.asp"] = 6, ["itemeventlist.asp"] = 7,
    };

    static ItemData data;
    static byte[] image;

    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "18080";
        data = JsonSerializer.Deserialize<ItemData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "items.json")),
            new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
        image = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "item.png"));

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("ItemGuide stand-in: http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try { Answer(context); }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
            finally { context.Response.Close(); }
        }
    }

    static void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        var query = context.Request.QueryString;
        string file = Path.GetFileName(path);

        if (path.StartsWith("/guide/runemidgarts/", StringComparison.OrdinalIgnoreCase) && Lists.TryGetValue(file, out int seq))
        {
            int page = int.TryParse(query["curpage"], out int n) && n > 0 ? n : 1;
            var rows = data.Items.Where(i => i.Seq == seq).Skip((page - 1) * data.PageSize).Take(data.PageSize)
                .Select(i => $"<tr><td>{i.Id}</td><td><a href=\"itemview.asp?itemSeq={i.Seq}&amp;ID={i.Id}\">{Html(i.Name)}</a></td></tr>");
            Send(context, Encoding.UTF8.GetBytes(Page("아이템 목록", "<table class=\"itemList\">\n" + string.Join("\n", rows) + "\n</table>")), "text/html; charset=utf-8");
            return;
        }

        if (path.Equals("/guide/runemidgarts/itemview.asp", StringComparison.OrdinalIgnoreCase))
        {
            Item item = data.Items.FirstOrDefault(i => i.Seq.ToString() == query["itemSeq"] && i.Id.ToString() == query["ID"]);
            if (item == null) { context.Response.StatusCode = 404; return; }
            string body = $"<img class=\"itemImage\" src=\"/image/item/{item.Id}.png\">\n<table class=\"itemInfo\">\n"
                + Row("이름", item.Name) + Row("슬롯", item.Slot) + Row("분류", item.Category) + Row("장착 위치", item.Position)
                + Row("무게", item.Weight) + Row("가격", item.Price) + Row("요구 레벨", item.RequireLevel) + Row("레벨", item.Level)
                + Row("공격력", item.Attack) + Row("방어력", item.Defense)
                + "</table>\n<div class=\"itemDetail\">" + item.Detail + "</div>";
            Send(context, Encoding.UTF8.GetBytes(Page(item.Name, body)), "text/html; charset=utf-8");
            return;
        }

        if (path.StartsWith("/image/item/", StringComparison.OrdinalIgnoreCase)
            && data.Items.Any(i => i.Id + ".png" == file))
        {
            Send(context, image, "image/png");
            return;
        }

        context.Response.StatusCode = 404;
    }

    static string Html(string text) => WebUtility.HtmlEncode(text ?? "");

    static string Row(string label, string value) => $"<tr><th>{label}</th><td>{Html(value)}</td></tr>\n";

    static string Page(string title, string body) =>
        $"<html>\n<head><meta charset=\"utf-8\"><title>{Html(title)} - 룬미드가츠 가이드</title></head>\n<body>\n{body}\n</body>\n</html>";

    static void Send(HttpListenerContext context, byte[] body, string type)
    {
        context.Response.ContentType = type;
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
    }
}
