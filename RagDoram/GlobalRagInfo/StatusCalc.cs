using System;
using RagDoramSimulator;

namespace GlobalRagInfo
{
    /// <summary>
    /// 스테이터스로 계산되는 능력치 (리뉴얼 공식), 스탯은 모두 기본값 + Extra 로 계산한다
    /// </summary>
    public class StatusCalc
    {
        public Status status { get; set; } = new Status();
        public AttrStatus attr_status { get; set; } = new AttrStatus();
        public int level { get; set; } = 1;
        public int job_level { get; set; } = 1;

        int Str { get { return status.Str + status.StrExtra; } }
        int Agi { get { return status.Agi + status.AgiExtra; } }
        int Vit { get { return status.Vit + status.VitExtra; } }
        int Int { get { return status.Int + status.IntExtra; } }
        int Dex { get { return status.Dex + status.DexExtra; } }
        int Luk { get { return status.Luk + status.LukExtra; } }
        int Pow { get { return attr_status.Pow + attr_status.PowExtra; } }
        int Sta { get { return attr_status.Sta + attr_status.StaExtra; } }
        int Wis { get { return attr_status.Wis + attr_status.WisExtra; } }
        int Spl { get { return attr_status.Spl + attr_status.SplExtra; } }
        int Con { get { return attr_status.Con + attr_status.ConExtra; } }
        int Crt { get { return attr_status.Crt + attr_status.CrtExtra; } }

        // 스테이터스 ATK: 근접은 STR, 원거리(활, 악기, 채찍, 총)는 DEX 가 주 스탯, POW 1당 +5
        public int GetAtk(bool isLongRange)
        {
            int main = isLongRange ? Dex : Str;
            int sub = isLongRange ? Str : Dex;
            return level / 4 + main + sub / 5 + Luk / 3 + Pow * 5;
        }

        // 스테이터스 MATK, SPL 1당 +5
        public int GetMatk()
        {
            return level / 4 + Int + Int / 2 + Dex / 5 + Luk / 3 + Spl * 5;
        }

        // 소프트 DEF
        public int GetDef()
        {
            return (int)((level + Vit) / 2.0 + Agi / 5.0);
        }

        // 소프트 MDEF
        public int GetMdef()
        {
            return (int)(Int + level / 4.0 + (Dex + Vit) / 5.0);
        }

        public int GetCri()
        {
            return (Luk * 10 / 3 + 10) / 10;
        }

        public int GetHit()
        {
            return 175 + level + Dex + Luk / 3 + Con * 2;
        }

        public int GetFlee()
        {
            return 100 + level + Agi + Luk / 5 + Con * 2;
        }

        // 완전회피
        public int GetPFlee()
        {
            return (Luk + 10) / 10;
        }

        // 공격 속도 중 스탯으로 오르는 부분 (직업 기본 ASPD 에 더한다)
        public double GetAspdIncreament()
        {
            return Math.Sqrt(Dex * Dex / 5.0 + Agi * Agi / 2.0) / 4;
        }

        public int GetPAtk()
        {
            return Pow / 3 + Con / 5;
        }

        public int GetSMatk()
        {
            return Spl / 3 + Con / 5;
        }

        public int GetRes()
        {
            return Sta + Sta / 3 * 5;
        }

        public int GetMres()
        {
            return Wis + Wis / 3 * 5;
        }

        public int GetHealPlus()
        {
            return Crt + Crt / 3 * 5;
        }

        public int GetCriRate()
        {
            return Crt / 3;
        }
    }

    /// <summary>
    /// status_point_info 테이블의 한 행: 이 레벨 범위에서 한 레벨 오를 때 얻는 스테이터스 포인트
    /// </summary>
    public class RagStatusPointInfo
    {
        public int MinLevelBoundary { get; set; }
        public int MaxLevelBoundary { get; set; }
        public int StatusPoint { get; set; }
    }

    /// <summary>
    /// status_point_weight_info 테이블의 한 행: 이 스탯 범위에서 1 올릴 때 드는 포인트
    /// </summary>
    public class RagStatusPointWeightInfo
    {
        public int MinStatusBoundary { get; set; }
        public int MaxStatusBoundary { get; set; }
        public int StatusPointWeight { get; set; }
    }

    /// <summary>
    /// job_level_status_weight 테이블의 한 행: 잡 레벨에 따른 기본 스탯 보너스
    /// </summary>
    public class JobLevelStatusWeightInfo
    {
        public int ClassType { get; set; }
        public int JobLevel { get; set; }
        public int statusStr { get; set; }
        public int statusAgi { get; set; }
        public int statusVit { get; set; }
        public int statusInt { get; set; }
        public int statusDex { get; set; }
        public int statusLuk { get; set; }
    }

    /// <summary>
    /// job_level_attr_status_weight 테이블의 한 행: 잡 레벨에 따른 특성 스탯 보너스
    /// </summary>
    public class JobLevelAttrStatusWeightInfo
    {
        public int ClassType { get; set; }
        public int JobLevel { get; set; }
        public int statusPower { get; set; }
        public int statusStamina { get; set; }
        public int statusWisdom { get; set; }
        public int statusSpell { get; set; }
        public int statusConcentration { get; set; }
        public int statusCreative { get; set; }
    }
}
