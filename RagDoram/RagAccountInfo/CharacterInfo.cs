using System.Windows.Media;

namespace RagAccountInfo
{
    /// <summary>
    /// 캐릭터 조회 결과 한 줄 (검색, 계정, 길드 목록)
    /// </summary>
    public class CharacterInfo
    {
        public string aid { get; set; }
        public string charname { get; set; }
        public string charid { get; set; }
        public string guildID { get; set; }
        public string guildname { get; set; }
        public string charjob { get; set; }
        public bool bIsBlackList { get; set; }
        public ImageSource charImage { get; set; }
        /// <summary>
        /// 서버 표시 (서버 이름의 앞 두 글자)
        /// </summary>
        public string server { get; set; }

        public CharacterInfo()
        {
        }

        public CharacterInfo(CharacterInfo info)
        {
            aid = info.aid;
            charname = info.charname;
            charid = info.charid;
            guildID = info.guildID;
            guildname = info.guildname;
            charjob = info.charjob;
            bIsBlackList = info.bIsBlackList;
            charImage = info.charImage;
            server = info.server;
        }
    }

    /// <summary>
    /// aid_black_list 테이블의 행, JSON 내보내기/가져오기의 원소
    /// </summary>
    public class AID
    {
        public int aid { get; set; }
        public string detail { get; set; }
        public string extraInfo { get; set; }
    }

    /// <summary>
    /// 캐릭터 조회 서버 (캐릭터 검색: Loki, Halpha, Triting / 블랙리스트: Prerenewal, Mora, Renewal)
    /// </summary>
    public enum Server
    {
        Loki,
        Halpha,
        Triting,
        Prerenewal,
        Mora,
        Renewal,
    }
}
