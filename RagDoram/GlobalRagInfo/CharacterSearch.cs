using System;

namespace GlobalRagInfo
{
    /// <summary>
    /// 검색 조건 (검색할 때 정해지고, 페이지 이동과 목록 단추가 다시 쓴다)
    /// </summary>
    public class SearchInfo
    {
        public string SearchKeyword { get; set; }
        public RagServerName Server { get; set; }
    }

    /// <summary>
    /// 서버 이름, 문자열 값의 앞 두 글자가 목록의 서버 표시가 된다
    /// </summary>
    public enum RagServerName
    {
        [StringValue("Loki")] LOKI,
        [StringValue("Halpha")] LHALPHA,
        [StringValue("Triting")] LTRITING,
        [StringValue("NworldIzlude")] NworldIzlude,
        [StringValue("Naeko")] Naeko,
        [StringValue("RenewalBaphomet")] RenewalBaphomet,
    }

    public static class RagServer
    {
        /// <summary>
        /// 서버 선택 상자의 이름(Loki, Halpha, Triting ...)에 맞는 서버, 모르는 이름은 LOKI
        /// </summary>
        public static RagServerName CheckServerIdFromServerName(string serverName)
        {
            foreach (RagServerName name in Enum.GetValues(typeof(RagServerName)))
            {
                if (string.Equals(name.GetStringValue(), serverName, StringComparison.OrdinalIgnoreCase))
                    return name;
            }
            return RagServerName.LOKI;
        }

        /// <summary>
        /// 조회할 서버
        /// </summary>
        public static RagAccountInfo.Server ConvertServerName(RagServerName serverName)
        {
            switch (serverName)
            {
                case RagServerName.LHALPHA: return RagAccountInfo.Server.Halpha;
                case RagServerName.LTRITING: return RagAccountInfo.Server.Triting;
                case RagServerName.NworldIzlude: return RagAccountInfo.Server.Prerenewal;
                case RagServerName.Naeko: return RagAccountInfo.Server.Mora;
                case RagServerName.RenewalBaphomet: return RagAccountInfo.Server.Renewal;
                default: return RagAccountInfo.Server.Loki;
            }
        }
    }
}
