// 대역 서버 (stand-in): 게임의 캐릭터 조회를 대신한다. 자료는 characters.json (서버별 캐릭터 목록; 계정은 aid, 길드는 guildID).
// 사용: dotnet run --project stubs/CharacterLookup [-- 포트]   (기본 18081, http://127.0.0.1:포트/)
//   GET /{서버}/characters?keyword=&page=   이름에 keyword 가 들어간 캐릭터, 한 페이지 20명, 페이지 단추 10개씩 묶음
//   GET /{서버}/character?charname=         이름이 같은 캐릭터 (없으면 404)
//   GET /{서버}/account?aid=                 계정의 모든 캐릭터
//   GET /{서버}/guild?charid=&guildID=       길드원 (guildID 가 비면 charid 캐릭터의 길드)
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

const int PAGE_SIZE = 20;
const int PAGE_BLOCK = 10;

int port = args.Length > 0 ? int.Parse(args[0]) : 18081;
JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "characters.json"))).AsObject();

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("캐릭터 조회 대역 서버: http://127.0.0.1:" + port + "/");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    try
    {
        Answer(context);
    }
    catch (Exception ex)
    {
        Console.WriteLine(ex.Message);
        context.Response.StatusCode = 500;
        context.Response.Close();
    }
}

void Answer(HttpListenerContext context)
{
    string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
    var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
    List<JsonNode> characters = path.Length == 2 && data[path[0]] is JsonArray list ? list.ToList() : new List<JsonNode>();
    string Text(JsonNode c, string name) => (string)c[name] ?? "";

    JsonNode answer = null;
    switch (path.Length == 2 ? path[1] : "")
    {
        case "characters":
            // 이름 검색에 나오지 않는 캐릭터(searchable: false)는 이름이 같을 때만 찾는다
            string keyword = query["keyword"] ?? "";
            List<JsonNode> found = characters.Where(c => (bool?)c["searchable"] != false && Text(c, "charname").Contains(keyword, StringComparison.OrdinalIgnoreCase)).ToList();
            int page = Math.Max(1, int.Parse(query["page"] ?? "1"));
            int totalPage = (found.Count + PAGE_SIZE - 1) / PAGE_SIZE;
            int minPage = totalPage == 0 ? 0 : (page - 1) / PAGE_BLOCK * PAGE_BLOCK + 1;
            answer = new JsonObject
            {
                ["characters"] = new JsonArray(found.Skip((page - 1) * PAGE_SIZE).Take(PAGE_SIZE).Select(c => c.DeepClone()).ToArray()),
                ["minPage"] = minPage,
                ["maxPage"] = Math.Min(minPage + PAGE_BLOCK - 1, totalPage),
                ["nextPageExists"] = totalPage > minPage + PAGE_BLOCK - 1,
            };
            break;
        case "character":
            answer = characters.FirstOrDefault(c => Text(c, "charname") == query["charname"])?.DeepClone();
            break;
        case "account":
            answer = new JsonArray(characters.Where(c => Text(c, "aid") == query["aid"]).Select(c => c.DeepClone()).ToArray());
            break;
        case "guild":
            string guildID = query["guildID"];
            if (string.IsNullOrEmpty(guildID))
                guildID = characters.Where(c => Text(c, "charid") == query["charid"]).Select(c => Text(c, "guildID")).FirstOrDefault();
            answer = new JsonArray(characters.Where(c => !string.IsNullOrEmpty(guildID) && Text(c, "guildID") == guildID).Select(c => c.DeepClone()).ToArray());
            break;
    }

    context.Response.StatusCode = answer == null ? 404 : 200;
    byte[] body = Encoding.UTF8.GetBytes(answer == null ? "{}" : answer.ToJsonString());
    context.Response.ContentType = "application/json; charset=utf-8";
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}
