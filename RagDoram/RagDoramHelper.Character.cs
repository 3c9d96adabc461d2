/*
 * Looks up game characters over HTTP. Each public search builds a query path, and GetLookup sends
 * it under the chosen server's name to a base address taken from an environment variable or a
 * built-in default. The JSON reply is turned into CharacterInfo objects. Every public method
 * swallows exceptions and returns an empty list or null, so callers cannot tell a failed request
 * from an empty result.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using RagAccountInfo;

namespace RagDoram
{
    /// <summary>
    /// 게임의 캐릭터 조회 (서버별 이름 검색, 캐릭터, 계정, 길드)
    /// 주소는 환경 변수 RAGDORAM_CHARACTER_LOOKUP_URL, 없으면 대역 서버(stubs/CharacterLookup) 주소
    /// </summary>
    public partial class RagDoramHelper
    {
        private const string CHARACTER_LOOKUP_URL_VARIABLE = "RAGDORAM_CHARACTER_LOOKUP_URL";
        private const string DEFAULT_CHARACTER_LOOKUP_URL = "http://127.0.0.1:18081/";

        /// <summary>
        /// One HttpClient is shared by every lookup in this class rather than created per request.
        /// </summary>
        private static readonly HttpClient lookupClient = new HttpClient();

        /// <summary>
        /// {주소}/{서버}/{조회} 의 JSON, 찾지 못하면(404) null
        /// </summary>
        private static JToken GetLookup(Server server, string query)
        {
            string baseUrl = Environment.GetEnvironmentVariable(CHARACTER_LOOKUP_URL_VARIABLE);
            if (string.IsNullOrEmpty(baseUrl))
                baseUrl = DEFAULT_CHARACTER_LOOKUP_URL;
            // Example: a base ending in '/' is trimmed, and for Server.Loki with query
            // "character?charname=abc" the request goes to {base}/Loki/character?charname=abc;
            // .Result blocks the calling thread until the reply arrives.
            using (HttpResponseMessage response = lookupClient.GetAsync(baseUrl.TrimEnd('/') + "/" + server + "/" + query).Result)
            {
                // The 404 check comes before EnsureSuccessStatusCode so that a missing entry gives
                // null instead of an exception; other error codes still throw.
                if (response.StatusCode == HttpStatusCode.NotFound)
                    return null;
                response.EnsureSuccessStatusCode();
                return JToken.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }

        private static CharacterInfo ToCharacterInfo(JToken token)
        {
            // Absent JSON fields cast to string come back as null; server, image and blacklist
            // flag are left unset.
            return new CharacterInfo()
            {
                aid = (string)token["aid"],
                charname = (string)token["charname"],
                charid = (string)token["charid"],
                guildID = (string)token["guildID"],
                guildname = (string)token["guildname"],
                charjob = (string)token["charjob"],
            };
        }

        private static ObservableCollection<CharacterInfo> ToCharacterList(JToken token)
        {
            ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();
            // A null token, as returned for a 404, yields an empty list.
            foreach (JToken item in token ?? new JArray())
                list.Add(ToCharacterInfo(item));
            return list;
        }

        /// <summary>
        /// 이름에 keyword 가 들어간 캐릭터의 pageNum 페이지, 페이지 단추 묶음(minPage ~ maxPage)과 다음 묶음이 있는지
        /// </summary>
        public ObservableCollection<CharacterInfo> SearchAllCharacterInfo(string keyword, Server server, int pageNum, ref int minPage, ref int maxPage, ref bool bIsNextPageExist)
        {
            ObservableCollection<CharacterInfo> list = new ObservableCollection<CharacterInfo>();
            try
            {
                JToken result = GetLookup(server, "characters?keyword=" + Uri.EscapeDataString(keyword ?? "") + "&page=" + pageNum);
                // On a 404, result is null and indexing it throws, so the catch returns the empty
                // list with the ref values untouched. The assignments run in order, so a failure
                // after this line still returns the filled list, with only the earlier ref values
                // changed.
                list = ToCharacterList(result["characters"]);
                minPage = (int)result["minPage"];
                maxPage = (int)result["maxPage"];
                bIsNextPageExist = (bool)result["nextPageExists"];
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// 이름이 같은 캐릭터, 없으면 null
        /// </summary>
        public CharacterInfo SearchCharacterInfo(string charname, Server server)
        {
            try
            {
                JToken result = GetLookup(server, "character?charname=" + Uri.EscapeDataString(charname ?? ""));
                return result == null ? null : ToCharacterInfo(result);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 계정(aid)의 모든 캐릭터
        /// </summary>
        public ObservableCollection<CharacterInfo> SearchAccountAllInfo(string aid, Server server)
        {
            try
            {
                return ToCharacterList(GetLookup(server, "account?aid=" + Uri.EscapeDataString(aid ?? "")));
            }
            catch (Exception)
            {
            }
            return new ObservableCollection<CharacterInfo>();
        }

        /// <summary>
        /// 길드원 목록
        /// </summary>
        public ObservableCollection<CharacterInfo> SearchGuildInfo(string charid, string guildID, Server server)
        {
            try
            {
                return ToCharacterList(GetLookup(server, "guild?charid=" + Uri.EscapeDataString(charid ?? "") + "&guildID=" + Uri.EscapeDataString(guildID ?? "")));
            }
            catch (Exception)
            {
            }
            return new ObservableCollection<CharacterInfo>();
        }
    }
}
