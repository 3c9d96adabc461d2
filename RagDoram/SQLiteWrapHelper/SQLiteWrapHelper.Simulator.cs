using System.Collections.Generic;
using GlobalRagInfo;

namespace SQLiteWrapHelper
{
    /// <summary>
    /// 시뮬레이터의 스테이터스 포인트 표 (레벨별 획득 포인트, 스탯별 소모 포인트)
    /// </summary>
    public partial class SQLiteWrapHelper
    {
        public List<RagStatusPointInfo> SelectStatusPointInfo()
        {
            return Query<RagStatusPointInfo>("SELECT * FROM status_point_info ORDER BY MinLevelBoundary");
        }

        public List<RagStatusPointWeightInfo> SelectStatusPointWeightInfo()
        {
            return Query<RagStatusPointWeightInfo>("SELECT * FROM status_point_weight_info ORDER BY MinStatusBoundary");
        }
    }
}
